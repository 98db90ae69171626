// 替身: Excel 宿主程序在这里不能运行。Excel.exe <EldeBex.dll 的路径> [工作簿文件]
// 像 Office 一样在以加载项的 .dll.config 为配置的应用程序域里加载加载项，显示一个窗口:
// 功能区工具栏、工作簿和工作表的选择、活动工作表的表格、单元格右键菜单和任务窗格。
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace StandIn
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string addInPath = Path.GetFullPath(args[0]);
            if (AppDomain.CurrentDomain.IsDefaultAppDomain())
            {
                AppDomainSetup setup = new AppDomainSetup
                {
                    ApplicationBase = Path.GetDirectoryName(addInPath),
                    ConfigurationFile = addInPath + ".config"
                };
                return AppDomain.CreateDomain("AddIn", null, setup).ExecuteAssembly(typeof(Program).Assembly.Location, args);
            }
            Application app = new Application();
            foreach (string file in args.Skip(1)) app.Workbooks.Open(file);
            AddInBase addIn = Load(addInPath, app);
            System.Windows.Forms.Application.Run(new HostForm(app, addIn));
            return 0;
        }

        //加载加载项: 创建标有 StartupObject 的类，初始化并启动，然后创建各功能区并引发 Load
        public static AddInBase Load(string addInPath, Application app)
        {
            Assembly assembly = Assembly.LoadFrom(addInPath);
            Microsoft.Office.Tools.Excel.ApplicationFactory factory = new Microsoft.Office.Tools.Excel.ApplicationFactory();
            Type startup = assembly.GetTypes().First(t => t.IsDefined(typeof(StartupObjectAttribute)));
            AddInBase addIn = (AddInBase)Activator.CreateInstance(startup, factory, app);
            addIn.Start();
            foreach (Type type in assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(RibbonBase))))
            {
                ((RibbonBase)Activator.CreateInstance(type, true)).OnLoad();
            }
            return addIn;
        }
    }

    internal class HostForm : Form
    {
        private readonly Application app;
        /// <summary>
        /// Only columns A to Z and rows 1 to 100 are shown, far fewer than an Excel worksheet.
        /// Cells outside that block stay in memory but never appear in the grid.
        /// </summary>
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ColumnCount = 26, RowCount = 100, AllowDrop = true, AllowUserToAddRows = false };
        private readonly ToolStripComboBox books = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ToolStripComboBox sheets = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private bool showing;

        public HostForm(Application app, AddInBase addIn)
        {
            this.app = app;
            Text = "Excel";
            Size = new Size(1200, 720);
            for (int c = 0; c < grid.ColumnCount; c++) grid.Columns[c].HeaderText = ((char)('A' + c)).ToString();
            for (int r = 0; r < grid.RowCount; r++) grid.Rows[r].HeaderCell.Value = (r + 1).ToString();
            grid.RowHeadersWidth = 60;
            grid.ContextMenuStrip = new ContextMenuStrip();
            Controls.Add(grid);
            ToolStrip bookBar = new ToolStrip();
            bookBar.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("工作簿"), books, new ToolStripLabel("工作表"), sheets });
            Controls.Add(bookBar);
            foreach (RibbonTab tab in addIn.factory.GetRibbonFactory().Ribbons.SelectMany(r => r.Tabs))
            {
                ToolStrip strip = new ToolStrip { LayoutStyle = ToolStripLayoutStyle.Flow };
                strip.Items.Add(new ToolStripLabel(tab.Label));
                foreach (RibbonControl control in tab.Groups.SelectMany(g => g.Items.Prepend(null)))
                {
                    RibbonComboBox combo = control as RibbonComboBox;
                    if (control == null) strip.Items.Add(new ToolStripSeparator());
                    else if (combo != null)
                    {
                        strip.Items.Add(new ToolStripLabel(combo.Label));
                        ((ToolStripComboBox)combo.Item).Items.AddRange(combo.Items.Select(i => i.Label).ToArray());
                    }
                    else control.Item.Text = control.Label;
                    if (control != null) strip.Items.Add(control.Item);
                }
                Controls.Add(strip);
            }

            CustomTaskPane.Shown = pane =>
            {
                // The fifth entry sends a floating pane (msoCTPDockPositionFloating) to the right
                // edge, whereas Excel lets such a pane float free of the window.
                pane.Control.Dock = new[] { DockStyle.Left, DockStyle.Top, DockStyle.Right, DockStyle.Bottom, DockStyle.Right }[(int)pane.DockPosition];
                pane.Control.Width = 260;
                Controls.Add(pane.Control);
            };
            app.Changed += (s, e) => ShowSheet();
            books.SelectedIndexChanged += (s, e) => Pick(() => app.ActiveWorkbook = app.Workbooks[books.SelectedIndex]);
            sheets.SelectedIndexChanged += (s, e) => Pick(() => app.ActiveWorkbook.ActiveSheet = app.Sheets[sheets.SelectedIndex]);
            grid.SelectionChanged += (s, e) => Pick(() => SelectedRange().Select());
            grid.CellEndEdit += (s, e) => Pick(() => Change(app.ActiveSheet.Cells[e.RowIndex + 1, e.ColumnIndex + 1], grid[e.ColumnIndex, e.RowIndex].Value));
            grid.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Delete) Change(app.Selection, null);
            };
            grid.DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
            grid.DragDrop += (s, e) =>
            {
                Point p = grid.PointToClient(new Point(e.X, e.Y));
                DataGridView.HitTestInfo hit = grid.HitTest(p.X, p.Y);
                if (hit.RowIndex >= 0 && hit.ColumnIndex >= 0) Change(app.ActiveSheet.Cells[hit.RowIndex + 1, hit.ColumnIndex + 1], e.Data.GetData(DataFormats.Text));
            };
            grid.CellMouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0 && !grid[e.ColumnIndex, e.RowIndex].Selected)
                {
                    grid.CurrentCell = grid[e.ColumnIndex, e.RowIndex];
                }
            };
            grid.ContextMenuStrip.Opening += (s, e) =>
            {
                grid.ContextMenuStrip.Items.Clear();
                // The menu holds only the buttons the add-in put on the "cell" bar, with none of
                // Excel's built-in commands. If there are none, the menu is not shown at all.
                foreach (CommandBarButton button in app.CommandBars["cell"].Controls)
                {
                    grid.ContextMenuStrip.Items.Add(button.Caption, null, (o, a) => button.Execute());
                }
                e.Cancel = grid.ContextMenuStrip.Items.Count == 0;
            };
            FormClosed += (s, e) => addIn.Stop();
            ShowSheet();
        }

        //用户在窗口里的操作; 重画表格时不当作操作
        private void Pick(System.Action action)
        {
            if (showing) return;
            action();
            ShowSheet();
        }

        //单元格被用户改变: 写入值，引发 SheetChange
        private void Change(Range target, object value)
        {
            target.value = value;
            app.OnSheetChange(target);
        }

        private Range SelectedRange()
        {
            DataGridViewCell[] cells = grid.SelectedCells.Cast<DataGridViewCell>().ToArray();
            if (cells.Length == 0) return app.Selection;
            return new Range(app.ActiveSheet, cells.Min(c => c.RowIndex) + 1, cells.Min(c => c.ColumnIndex) + 1, cells.Max(c => c.RowIndex) + 1, cells.Max(c => c.ColumnIndex) + 1);
        }

        private void ShowSheet()
        {
            if (showing || app.ActiveSheet == null) return;
            showing = true;
            grid.CancelEdit();
            books.Items.Clear();
            books.Items.AddRange(app.Workbooks.Select(w => w.Name).ToArray());
            books.SelectedIndex = app.Workbooks.IndexOf(app.ActiveWorkbook);
            sheets.Items.Clear();
            sheets.Items.AddRange(app.Sheets.Select(w => w.Name).ToArray());
            sheets.SelectedIndex = app.Sheets.IndexOf(app.ActiveSheet);
            foreach (DataGridViewRow row in grid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = app.ActiveSheet.Cells[row.Index + 1, cell.ColumnIndex + 1].value;
                }
            }
            showing = false;
        }
    }
}
