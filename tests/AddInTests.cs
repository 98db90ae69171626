using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using EldeBex.ReportClass;
using EldeBex.UserControls;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Report.Biz;
using Report.Model;
using Xunit;
using Application = Microsoft.Office.Interop.Excel.Application;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EldeBex.Tests
{
    //经宿主的加载器加载加载项，像用户一样点功能区和菜单、回答对话框
    public class AddInTests : IDisposable
    {
        /// <summary>
        /// This name is the key that ReportXml uses for the open template, and it is also the
        /// workbook's base name: the resources test expects 销售报表.xls.
        /// </summary>
        private const string Template = "销售报表";
        private readonly Application app = new Application();
        private readonly AddInBase addIn;
        /// <summary>
        /// This is the Windows Forms timer, so its Tick runs on the UI thread. It keeps firing
        /// inside the message loop of a dialog that the test thread opened with ShowDialog, and
        /// that is how the queued steps reach the dialog.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };
        //模态窗口出现时依次执行的操作；没有操作时关掉它
        private readonly Queue<Action<Form>> steps = new Queue<Action<Form>>();
        private Form last;
        //出现过的模态窗口(对话框、消息框)的类型名
        private readonly List<string> shown = new List<string>();
        private bool stopped;

        public AddInTests()
        {
            // Report 1 is reset to an empty definition and empty content before each test, so
            // stored results from an earlier test do not leak into the next one.
            bllReportDefine.UpdateReport(new modelReport { TEMPLATE_ID = "1", TEMPLATE_DEFINE = "<report></report>", TEMPLATE_CONTENT = new byte[0] }, "admin");
            // Load creates ThisAddIn, starts it and raises Load on every ribbon, so
            // Globals.Ribbons and the cell menu are ready before any test runs.
            addIn = StandIn.Program.Load(typeof(ThisAddIn).Assembly.Location, app);
            timer.Tick += (s, e) =>
            {
                // The last open form that is both modal and visible is taken as the dialog waiting
                // for an answer.
                Form f = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
                // Comparing with last handles each dialog instance only once, even though ticks
                // keep coming while its step runs. A dialog shown again after another one in
                // between counts as new: the login test records Login, MessageBoxForm, Login.
                if (f == null || f == last) return;
                last = f;
                shown.Add(f.GetType().Name);
                // When no step is queued, the dialog is simply closed. Unexpected message boxes
                // are dismissed this way, but they are still recorded in shown.
                Action<Form> step = steps.Count > 0 ? steps.Dequeue() : Close;
                // BeginInvoke posts the step to the dialog's own message loop, so it runs after
                // this tick handler has returned.
                f.BeginInvoke(step, f);
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Stop();
            // The startup test stops the add-in itself; this check keeps Stop from running a
            // second time.
            if (!stopped) addIn.Stop();
        }

        private MainRibbon ribbon => Globals.Ribbons.MainRibbon;

        private void Answer(params Action<Form>[] more)
        {
            foreach (Action<Form> step in more) steps.Enqueue(step);
        }

        private static void Close(Form f)
        {
            f.Close();
        }

        /// <summary>
        /// The radio button is found by its exact text and btnOK is then clicked. First throws if
        /// no button has that text, which makes the test fail at once.
        /// </summary>
        private static Action<Form> Pick(string choice)
        {
            return f =>
            {
                f.Controls.OfType<RadioButton>().First(r => r.Text == choice).Checked = true;
                ((Button)f.Controls["btnOK"]).PerformClick();
            };
        }

        private static Action<Form> Type(string box, string text)
        {
            return f =>
            {
                f.Controls[box].Text = text;
                ((Button)f.Controls["btnOK"]).PerformClick();
            };
        }

        /// <summary>
        /// PerformClick on the ToolStripButton raises the RibbonButton's Click event through the
        /// handler wired in the stub's constructor.
        /// </summary>
        private static void Click(RibbonButton button)
        {
            button.Item.PerformClick();
        }

        private void Login(string user, string password)
        {
            // Fills the password box, then reuses Type to enter the user name and press OK.
            Answer(f => { f.Controls["txtPassword"].Text = password; Type("txtUserName", user)(f); });
            Click(ribbon.btnLogin);
        }

        private Worksheet sheet => app.ActiveSheet;

        //登陆，从资源面板打开模板，模板和表格里放上给定的单元格
        private ucResources OpenTemplate(string cells)
        {
            Login("admin", "admin123");
            Click(ribbon.btnResouces);
            // The resources panel is assumed to be the first task pane the add-in created.
            ucResources resources = (ucResources)Globals.ThisAddIn.CustomTaskPanes[0].Control;
            resources.openTemplate("1");
            // Overwrites the definition of the open template with the given cell elements, all
            // under Sheet1.
            ReportXml.updateReportInfo(new modelReport { TEMPLATE_ID = "1", TEMPLATE_NAME = Template, TEMPLATE_DEFINE = "<report><sheet name=\"Sheet1\">" + cells + "</sheet></report>" });
            // Each defined cell's field_name is written at its row and column, so the sheet and
            // the definition agree before the test acts.
            foreach (XmlElement cell in DefineCells()) sheet.Cells[Row(cell), Col(cell)].value = cell.GetAttribute("field_name");
            return resources;
        }

        /// <summary>
        /// Example: Cell("b2", 2, 2) gives row="2" col="2" dataset_id="1" field_id="AREA"
        /// field_name="b2" expansion_direction="0". The name doubles as the text placed in the
        /// sheet.
        /// </summary>
        private static string Cell(string name, int row, int col, string field = "AREA", int direction = 0)
        {
            return "<cell row=\"" + row + "\" col=\"" + col + "\" dataset_id=\"1\" field_id=\"" + field + "\" field_name=\"" + name + "\" expansion_direction=\"" + direction + "\"/>";
        }

        private static int Row(XmlElement cell) => int.Parse(cell.GetAttribute("row"));
        private static int Col(XmlElement cell) => int.Parse(cell.GetAttribute("col"));

        private List<XmlElement> DefineCells()
        {
            XmlDocument define = new XmlDocument();
            define.LoadXml(ReportXml.getReportInfo(Template).TEMPLATE_DEFINE);
            return define.SelectNodes("//cell").Cast<XmlElement>().ToList();
        }

        //报表结构的单元格(按名称)及其位置，并检查表格里同一位置是同一个名称
        private string Positions()
        {
            List<XmlElement> cells = DefineCells();
            foreach (XmlElement cell in cells) Assert.Equal(cell.GetAttribute("field_name"), sheet.Cells[Row(cell), Col(cell)].value);
            // Every stored sheet cell must belong to the definition: a cell left behind by a shift
            // makes the counts differ.
            Assert.Equal(cells.Count, sheet.cells.Count);
            // Each cell becomes name:ColumnRow. For example, b2 at row 3 and column 2 gives
            // "b2:B3", since 'A' + 2 - 1 is 'B'. The entries are sorted so the order of the XML
            // does not matter, and only columns A to Z can be written this way.
            return string.Join(" ", cells.Select(c => c.GetAttribute("field_name") + ":" + (char)('A' + Col(c) - 1) + Row(c)).OrderBy(s => s));
        }

        private void Menu(string caption)
        {
            // First throws if no button has this caption.
            app.CommandBars["cell"].Controls.First(b => b.Caption == caption).Execute();
        }

        [Fact]
        public void StartupAddsCellMenuAndShutdownUndoesIt()
        {
            // Startup must add exactly these three cell-menu buttons, in this order.
            Assert.Equal(new[] { "插入", "删除", "sheet重命名" }, app.CommandBars["cell"].Controls.Select(b => b.Caption));
            Assert.True(ribbon.btnLogin.Enabled && ribbon.btnServer.Enabled);
            Assert.False(ribbon.btnResouces.Enabled || ribbon.btnSave.Enabled || ribbon.btnWebScan.Enabled || ribbon.cbExpDirect.Enabled || ribbon.cbSumType.Enabled);
            Assert.False(ribbon.btnGenerate.Visible);
            // The temporary folder is created here so the test can check that Stop removes it.
            Directory.CreateDirectory(ReportXml.tempReportPath);

            addIn.Stop();
            stopped = true;
            Assert.Empty(app.CommandBars["cell"].Controls);
            Assert.False(Directory.Exists(ReportXml.tempReportPath));
        }

        [Fact]
        public void LoginNeedsNameAndRightPassword()
        {
            // The first login is answered with an empty name, the resulting message box is closed,
            // and the login shown again is cancelled.
            Answer(Type("txtUserName", ""), Close, f => ((Button)f.Controls["btnCancel"]).PerformClick());
            Click(ribbon.btnLogin);
            Assert.Equal(new[] { "Login", "MessageBoxForm", "Login" }, shown);

            shown.Clear();
            // A wrong password brings a message box, which the default step closes, and the ribbon
            // stays locked.
            Login("admin", "wrong");
            Assert.Equal(new[] { "Login", "MessageBoxForm" }, shown);
            Assert.False(ribbon.btnSave.Enabled);

            Login("admin", "admin123");
            Assert.True(ribbon.btnSave.Enabled && ribbon.btnResouces.Enabled && ribbon.cbDataConfig.Enabled);
        }

        [Fact]
        public void ResourcesPanelListsTemplatesAndDatasetsAndOpensATemplate()
        {
            ucResources resources = OpenTemplate("");
            TreeNodeCollection nodes = resources.Controls.OfType<TreeView>().Single().Nodes;
            Assert.Equal(Template, nodes[0].Nodes[0].Text);
            Assert.Equal(new[] { "AREA", "PRODUCT", "AMOUNT" }, nodes[1].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "PRODUCT", "TOTAL" }, nodes[1].Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(Template + ".xls", app.ActiveWorkbook.Name);
            Assert.Equal("1", ReportXml.getReportInfo(Template).TEMPLATE_ID);
        }

        [Fact]
        public void DroppingAFieldRecordsItOnlyWhileDragging()
        {
            ucResources resources = OpenTemplate("");
            TreeNode area = resources.Controls.OfType<TreeView>().Single().Nodes[1].Nodes[0].Nodes[0];
            resources.dragCell = (modelCell)area.Tag;
            // OnSheetChange stands in for a drop onto B2. Only this first change, made while
            // dragCell is set, may be recorded.
            app.OnSheetChange(sheet.Cells[2, 2]);
            resources.dragCell = null;
            app.OnSheetChange(sheet.Cells[2, 3]);

            Assert.Equal("<report><sheet name=\"Sheet1\"><cell row=\"2\" col=\"2\" dataset_id=\"1\" dataset_name=\"销售明细\" field_id=\"AREA\" field_name=\"AREA\" /></sheet></report>", ReportXml.getReportInfo(Template).TEMPLATE_DEFINE);
        }

        [Fact]
        public void PropertyCombosStoreTheActiveCellAndFollowTheSummaryRules()
        {
            OpenTemplate(Cell("b2", 2, 2));
            sheet.Cells[2, 2].Select();
            ribbon.cbExpMode.Text = "覆盖";
            ribbon.cbExpModeChange();
            ribbon.cbDataConfig.Text = "列表";
            ribbon.cbDataConfigChange();
            Assert.False(ribbon.cbSumType.Enabled);
            Assert.Equal("无", ribbon.cbSumType.Text);
            ribbon.cbDataConfig.Text = "汇总";
            ribbon.cbDataConfigChange();
            Assert.True(ribbon.cbSumType.Enabled);
            Assert.Equal("求和", ribbon.cbSumType.Text);
            Assert.Equal("不扩展", ribbon.cbExpDirect.Text);
            Func<string, string> stored = p => ReportXml.getCellProperty(Template, "Sheet1", 2, 2, p);
            Assert.Equal("1 2 2 1", string.Join(" ", stored("expansion_mode"), stored("data_config"), stored("expansion_direction"), stored("sum_type")));

            // The combos are cleared, then another cell is selected and B2 again. Select raises
            // SheetSelectionChange each time, so the add-in must refill the combos from the stored
            // properties of B2.
            ribbon.cbExpMode.Text = ribbon.cbDataConfig.Text = ribbon.cbSumType.Text = "";
            sheet.Cells[2, 3].Select();
            sheet.Cells[2, 2].Select();
            Assert.Equal("覆盖 汇总 求和", ribbon.cbExpMode.Text + " " + ribbon.cbDataConfig.Text + " " + ribbon.cbSumType.Text);

            ribbon.cbDataConfig.Text = "列表";
            ribbon.cbDataConfigChange();
            Assert.Equal("从上至下 无", ribbon.cbExpDirect.Text + " " + ribbon.cbSumType.Text);
            Assert.Equal("1 0", stored("data_config") + " " + stored("expansion_direction"));
            ribbon.cbExpDirect.Text = "从左至右";
            ribbon.cbExpDirectChange();
            Assert.Equal("1", stored("expansion_direction"));
        }

        /// <summary>
        /// Worked case for a single-cell selection at B2: shifting down moves the column-B cells
        /// from row 2 on, so b2 goes to B3 and b3 to B4 while c2 stays. Deleting with a left shift
        /// removes b2 and pulls c2 from C2 to B2.
        /// </summary>
        [Theory]
        [InlineData("插入", "活动单元格下移", "b2:B3 b3:B4 c2:C2")]
        [InlineData("插入", "活动单元格右移", "b2:C2 b3:B3 c2:D2")]
        [InlineData("插入", "整行", "b2:B3 b3:B4 c2:C3")]
        [InlineData("插入", "整列", "b2:C2 b3:C3 c2:D2")]
        [InlineData("删除", "右侧单元格左移", "b3:B3 c2:B2")]
        [InlineData("删除", "下方单元格上移", "b3:B2 c2:C2")]
        [InlineData("删除", "整行", "b3:B2")]
        [InlineData("删除", "整列", "c2:B2")]
        public void CellMenuShiftsSheetAndDefinitionAlike(string menu, string choice, string expected)
        {
            OpenTemplate(Cell("b2", 2, 2) + Cell("b3", 3, 2) + Cell("c2", 2, 3));
            sheet.Cells[2, 2].Select();
            // The cell-menu command opens a dialog with radio buttons, and the queued step picks
            // the option being tested.
            Answer(Pick(choice));
            Menu(menu);
            Assert.Equal(expected, Positions());
        }

        [Fact]
        public void SheetRenameNeedsANameAndRenamesTheDefinition()
        {
            OpenTemplate(Cell("b2", 2, 2));
            // An empty name brings a message box, which is closed, and the dialog is shown again.
            // The next name is accepted, and the third step answers the second rename.
            Answer(Type("txtName", ""), Close, Type("txtName", "R&D"), Type("txtName", "汇总表"));
            Menu("sheet重命名");
            Assert.Equal(new[] { "Login", "SheetRename", "MessageBoxForm", "SheetRename" }, shown);
            Assert.Equal("R&D", sheet.Name);
            Assert.Equal("AREA", ReportXml.getCellProperty(Template, "R&D", 2, 2, "field_id"));
            Menu("sheet重命名");
            Assert.Equal("汇总表", sheet.Name);
            Assert.Equal("AREA", ReportXml.getCellProperty(Template, "汇总表", 2, 2, "field_id"));
        }

        [Fact]
        public void DeleteKeyDropsEverySelectedCell()
        {
            OpenTemplate(Cell("b2", 2, 2) + Cell("b3", 3, 2) + Cell("c2", 2, 3));
            // Selects B2:B3, so a Delete should drop b2 and b3 but keep c2.
            new Range(sheet, 2, 2, 3, 2).Select();
            //在单元格编辑框或对话框的输入框里按 Delete 只删文字
            Message key = Message.Create(new TextBox().Handle, 0x0100, (IntPtr)46, IntPtr.Zero);
            System.Windows.Forms.Application.FilterMessage(ref key);
            Assert.Equal(3, DefineCells().Count);
            // The same message with no window handle counts as Delete on the sheet, and both
            // selected cells leave the definition.
            key = Message.Create(IntPtr.Zero, 0x0100, (IntPtr)46, IntPtr.Zero);
            System.Windows.Forms.Application.FilterMessage(ref key);
            Assert.Equal("c2", string.Join(" ", DefineCells().Select(c => c.GetAttribute("field_name"))));
        }

        [Fact]
        public void WorkbookThatIsNoTemplateOnlyChangesTheSheet()
        {
            Login("admin", "admin123");
            sheet.Cells[2, 2].value = "x";
            sheet.Cells[2, 2].Select();
            Answer(Pick("活动单元格下移"), Type("txtName", "改名"));
            Menu("插入");
            Menu("sheet重命名");
            Assert.Equal("x", sheet.Cells[3, 2].value);
            Assert.Equal("改名", sheet.Name);
            // Book1 is not a template, so the insert and the rename touch only the sheet and
            // record nothing for it.
            Assert.Equal("", ReportXml.getReportInfo("Book1").TEMPLATE_ID);

            Click(ribbon.btnSave);
            Click(ribbon.btnWebScan);
            // Save and web preview on a non-template workbook give only one message box in total,
            // and stored report 1 keeps its empty definition.
            Assert.Equal(new[] { "Login", "CellInsert", "SheetRename", "MessageBoxForm" }, shown);
            Assert.Equal("<report></report>", bllReportDefine.GetReportById("1").TEMPLATE_DEFINE);
        }

        [Fact]
        public void SaveUploadsDefinitionAndWorkbookOnce()
        {
            Login("admin", "admin123");
            OpenTemplate(Cell("b2", 2, 2));
            string file = app.ActiveWorkbook.FullName;
            Click(ribbon.btnSave);

            Assert.Equal(new[] { "Login", "Login", "MessageBoxForm" }, shown);
            modelReport saved = bllReportDefine.GetReportById("1");
            Assert.Equal(ReportXml.getReportInfo(Template).TEMPLATE_DEFINE, saved.TEMPLATE_DEFINE);
            Assert.Equal(File.ReadAllBytes(file), saved.TEMPLATE_CONTENT);
            // Reopening the saved file proves the cell text reached disk. The uploaded bytes were
            // compared with this same file just above.
            Assert.Equal("b2", app.Workbooks.Open(file).Worksheets["Sheet1"].Cells[2, 2].value);

            //保存的不是活动工作簿时，上传的是保存的那个
            Workbook saving = app.ActiveWorkbook;
            ReportXml.setCellProperty(Template, "Sheet1", 2, 2, "field_id", "AMOUNT");
            // Book1 is made the active workbook before the template workbook is saved, so the
            // upload has to come from the workbook named in WorkbookAfterSave, not from the active
            // one.
            app.ActiveWorkbook = app.Workbooks[0];
            saving.Save();
            Assert.Equal(ReportXml.getReportInfo(Template).TEMPLATE_DEFINE, bllReportDefine.GetReportById("1").TEMPLATE_DEFINE);
        }

        [Fact]
        public void GenerateReportFillsACopyDownwardsAndRightwards()
        {
            //B2 插入方式: 下面的合计随之下移; 工作簿是 xlsx 时副本也是
            OpenTemplate(Cell("b2", 2, 2, "AREA", 0).Replace("/>", " expansion_mode=\"0\"/>") + Cell("c2", 2, 3, "AMOUNT", 1));
            sheet.Cells[3, 2].value = "合计";
            string xlsx = Path.Combine(ReportXml.tempReportPath, Template + ".xlsx");
            app.ActiveWorkbook.SaveCopyAs(xlsx);
            // Opening the xlsx copy makes it the active workbook, so the report is generated from
            // it.
            Workbook template = app.Workbooks.Open(xlsx);
            ribbon.GenerateReport();

            Assert.NotSame(template, app.ActiveWorkbook);
            Assert.StartsWith(Template + "_", app.ActiveWorkbook.Name);
            Assert.EndsWith(".xlsx", app.ActiveWorkbook.Name);
            // B2 grows into three areas downwards, and the 合计 text typed at B3 is pushed down to
            // B5.
            Assert.Equal("华东 华北 华南 合计", string.Join(" ", sheet.Cells[2, 2].value, sheet.Cells[3, 2].value, sheet.Cells[4, 2].value, sheet.Cells[5, 2].value));
            Assert.Equal("1200.00 860.50 430.00", string.Join(" ", sheet.Cells[2, 3].value, sheet.Cells[2, 4].value, sheet.Cells[2, 5].value));
            // The template workbook itself is left unfilled: only the generated copy changes.
            Assert.Equal("合计", template.Worksheets["Sheet1"].Cells[3, 2].value);
        }
    }
}
