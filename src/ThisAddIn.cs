/*
 * Runs inside Excel as an add-in that keeps a per-workbook report template, stored as XML text in
 * TEMPLATE_DEFINE, in step with edits the user makes on the sheet. At startup it hooks key presses
 * and adds Insert, Delete and sheet-rename buttons to the cell context menu. Each button opens a
 * dialog, performs the chosen edit in Excel, and then shifts or removes the matching <cell row
 * col> elements under the active sheet's <sheet name> node. It saves the result through
 * ReportXml.updateReportInfo. The Delete key removes stored cell properties for the selection, and
 * shutdown undoes the menu and hook setup and deletes a temporary report folder.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Office = Microsoft.Office.Core;
using EldeBex.ReportClass;
using System.Xml;
using Report.Com;
using EldeBex.ReportForm;
using Report.Model;


namespace EldeBex
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        /// <summary>
        /// Host Excel application, assigned in Initialize; every menu handler and template update
        /// reads the active workbook, sheet, cell or selection through it.
        /// </summary>
        internal Excel.Application Application;
        /// <summary>
        /// Created in InitializeControls and disposed in OnShutdown; BeginInitialization and
        /// EndInitialization also use it, so it must exist before data binding starts.
        /// </summary>
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        /// <summary>
        /// Created and disposed together with CustomTaskPanes, and initialised in the same bracket.
        /// </summary>
        internal Microsoft.Office.Tools.SmartTagCollection VstoSmartTags;
        /// <summary>
        /// Passed for the optional arguments of CommandBarControls.Add so that COM applies its own
        /// defaults.
        /// </summary>
        private object missing = Type.Missing;

        /// <summary>
        /// Raised through the Startup event that InternalStartup wires up, so it runs only after
        /// Initialize has set Application, which AddCellRightMenu needs.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            InstallHook();

            //添加鼠标右键菜单
            AddCellRightMenu();
        }

        /// <summary>
        /// Runs the startup steps in reverse: the context menu is restored and the hook removed
        /// before the temporary folder is deleted.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            //重置鼠标右键菜单
            ResetRightMenu();

            // Detaches the keyboard hook before the add-in is torn down so h_OnKeyDown no longer
            // runs against an Application that is shutting down.
            UnInstallHook();

            //清理临时报表文件夹
            clearTempReport();
        }

        //清理临时报表文件夹
        public void clearTempReport()
        {
            // Fixed folder on the C drive; MyFileHelper.DeleteFolder removes it at every shutdown.
            string dirPath = "c://TempReport";
            MyFileHelper.DeleteFolder(dirPath);
        }

        //生成XPath字符串字面量
        internal static string XPathLiteral(string value)
        {
            // A null sheet name is treated as empty, which produces the literal '' and matches
            // only a sheet whose name attribute is empty.
            if (value == null) value = "";
            // XPath 1.0 has no escape character inside literals, so the quote style is chosen from
            // the content: Sheet1 becomes 'Sheet1', and O'Brien has no double quote, so it becomes
            // "O'Brien".
            if (!value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";
            // When both quote kinds occur, the value is split at each apostrophe and rejoined with
            // concat; for a'b"c the result is concat('a',"'",'b"c'), which XPath evaluates back to
            // the original text.
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }


        /// <summary>
        /// Created with the add-in instance; InstallHook subscribes h_OnKeyDown to its OnKeyDown
        /// before installing it, and UnInstallHook is called at shutdown.
        /// </summary>
        Report.Com.Hook.Hook keyHook = new Report.Com.Hook.Hook();
        #region 安装键盘钩子
        /// <summary>
        /// The handler is attached before the hook goes live, so no key press is missed between the
        /// two calls.
        /// </summary>
        public void InstallHook()
        {
            keyHook.OnKeyDown += new System.Windows.Forms.KeyEventHandler(h_OnKeyDown);
            keyHook.InstallHook();
        }

        /// <summary>
        /// Only the Delete key is handled; every other key passes through untouched.
        /// </summary>
        private void h_OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The hook sees the Delete key before Excel clears the cells, and the stored
            // properties are removed for every cell in the selection.
            if (e.KeyCode == Keys.Delete)
            {
                // Properties are keyed by workbook name without extension, sheet name and 1-based
                // row and column, the same key the template methods below use.
                string fileName = ExcelOperator.getActiveWorkBookNameNoExtension();
                string sheetName = this.Application.ActiveSheet.Name;
                Excel.Range range = this.Application.Selection;
                // Enumerating a multi-cell Range yields one single-cell Range per cell, so a 3-row
                // by 2-column selection makes six deleteCellProperty calls.
                foreach (Excel.Range r in range)
                {
                    int row = r.Row;
                    int col = r.Column;
                    ReportXml.deleteCellProperty(fileName, sheetName, row, col);
                }
                
            }
        }
        #endregion

        #region 卸载键盘钩子
        public void UnInstallHook()
        {
           keyHook.UnInstallHook();
        }
        #endregion

        #region 添加鼠标右键菜单
        //添加鼠标右键菜单: 插入、删除、sheet重命名
        private void AddCellRightMenu()
        {
            // "cell" is the built-in command bar shown on right-clicking a worksheet cell; the
            // buttons are appended after its existing items.
            Microsoft.Office.Core.CommandBar bar = this.Application.CommandBars["cell"];
            // The final true is the Temporary argument, so Excel drops these buttons when it
            // closes, and ResetRightMenu also removes them at shutdown.
            menuInserCell = (Office.CommandBarButton)bar.Controls.Add(Office.MsoControlType.msoControlButton, missing, missing, missing, true);
            // The returned button is stored in a field instead of a local so the object carrying
            // the Click handler stays referenced for the add-in's lifetime.
            menuInserCell.Caption = "插入";
            menuInserCell.Click += menuInsertCommand_Click;
            menuDeleteCell = (Office.CommandBarButton)bar.Controls.Add(Office.MsoControlType.msoControlButton, missing, missing, missing, true);
            menuDeleteCell.Caption = "删除";
            menuDeleteCell.Click += menuDeleteCommand_Click;
            menuSheetRename = (Office.CommandBarButton)bar.Controls.Add(Office.MsoControlType.msoControlButton, missing, missing, missing, true);
            menuSheetRename.Caption = "sheet重命名";
            menuSheetRename.Click += menuSheetRenameCommand_Click;
        }
        #endregion

        #region 还原excel原始右键菜单（很常用）
        //还原excel原始右键菜单
        private void ResetRightMenu()
        {
            // Reset restores the built-in layout of the command bar, which also discards the three
            // buttons added at startup.
            Microsoft.Office.Core.CommandBar bar = this.Application.CommandBars["cell"];
            bar.Reset();
        }
        #endregion

        #region 插入操作
        //插入
        Microsoft.Office.Core.CommandBarButton menuInserCell;
        /// <summary>
        /// Excel performs the insert first and the template is updated afterwards; both steps act
        /// on the active cell, so they rely on it naming the same row and column throughout.
        /// </summary>
        private void menuInsertCommand_Click(Microsoft.Office.Core.CommandBarButton Ctrl,
       ref bool CancelDefault)
        {
            // The dialog's mode string chooses the branch; a cancelled dialog or an unknown mode
            // leaves both the sheet and the template unchanged.
            CellInsert f = new CellInsert();
            f.StartPosition = FormStartPosition.CenterParent;
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                String mode = f.mode;
                if (mode == "celldown")
                {
                    this.Application.ActiveCell.Insert(Excel.XlInsertShiftDirection.xlShiftDown);
                    InsertCellDown();
                }
                else if (mode == "cellright")
                {
                    this.Application.ActiveCell.Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
                    InsertCellRight();
                }
                else if (mode == "row")
                {
                    this.Application.ActiveCell.EntireRow.Insert();
                    InsertEntireRow();
                }
                else if (mode == "col")
                {
                    this.Application.ActiveCell.EntireColumn.Insert();
                    InsertEntireCol();
                }
            }
        }

        //行下移
        public void InsertCellDown()
        {
            // Coordinates are 1-based Excel indices, matching the row and col attributes stored in
            // the template.
            int row = this.Application.ActiveCell.Row;
            int col = this.Application.ActiveCell.Column;

            string filenameNoExt = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = this.Application.ActiveSheet.Name;
            modelReport report = ReportXml.getReportInfo(filenameNoExt);

            // Workbooks without a template id are not report templates, so nothing is rewritten or
            // saved for them.
            if (!string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                //更新报表结构
                XmlDocument xmdoc_1 = new XmlDocument();
                xmdoc_1.LoadXml(report.TEMPLATE_DEFINE);
                // The >= comparison in XPath 1.0 is numeric, so row '10' correctly counts as at or
                // below row '5'; the col = test is a string match on the stored text.
                XmlNodeList nodeList_1 = xmdoc_1.SelectNodes("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@row>='" + (row) + "'][@col='" + (col) + "']");

                // Example: with the active cell at row 5, column 3, cells at (5,3) and (9,3) move
                // to rows 6 and 10, while (9,4) is not selected and keeps its row.
                for (int i = 0; i < nodeList_1.Count; i++)
                {
                    // The attribute must be integer text or int.Parse throws, and then the
                    // template is not saved.
                    int currentRow = int.Parse(nodeList_1[i].Attributes["row"].Value) + 1;
                    //移动单元格
                    XmlElement xe = (XmlElement)nodeList_1[i];
                    xe.SetAttribute("row", currentRow.ToString());
                }
                // Changes are made on the parsed copy; they take effect only when the serialised
                // XML is written back and saved on the next line.
                report.TEMPLATE_DEFINE = MyXmlHelper.ConvertXmlToString(xmdoc_1);
                ReportXml.updateReportInfo(report);
            }
        }

        //列右移
        public void InsertCellRight()
        {
            int row = this.Application.ActiveCell.Row;
            int col = this.Application.ActiveCell.Column;

            string filenameNoExt = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = this.Application.ActiveSheet.Name;
            modelReport report = ReportXml.getReportInfo(filenameNoExt);

            if (!string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                //更新报表结构
                XmlDocument xmdoc_1 = new XmlDocument();
                xmdoc_1.LoadXml(report.TEMPLATE_DEFINE);
                // Mirrors InsertCellDown along the other axis: only cells in the active row at or
                // right of the active column are selected.
                XmlNodeList nodeList_1 = xmdoc_1.SelectNodes("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@row='" + (row) + "'][@col>='" + (col) + "']");

                for (int i = 0; i < nodeList_1.Count; i++)
                {
                    // Example: at row 2, column 4, cells (2,4) and (2,7) become columns 5 and 8,
                    // and (3,7) is left alone.
                    int currentCol = int.Parse(nodeList_1[i].Attributes["col"].Value) + 1;
                    //移动单元格
                    XmlElement xe = (XmlElement)nodeList_1[i];
                    xe.SetAttribute("col", currentCol.ToString());
                }
                report.TEMPLATE_DEFINE = MyXmlHelper.ConvertXmlToString(xmdoc_1);
                ReportXml.updateReportInfo(report);
            }
        }

        //整行下移并空行
        public void InsertEntireRow()
        {
            int row = this.Application.ActiveCell.Row;
            int col = this.Application.ActiveCell.Column;

            string filenameNoExt = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = this.Application.ActiveSheet.Name;
            modelReport report = ReportXml.getReportInfo(filenameNoExt);

            if (!string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                //更新报表结构
                XmlDocument xmdoc_1 = new XmlDocument();
                xmdoc_1.LoadXml(report.TEMPLATE_DEFINE);
                // Only a row filter is applied, so every column of the sheet shifts; the active
                // column is read but plays no part in the query.
                XmlNodeList nodeList_1 = xmdoc_1.SelectNodes("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@row>='" + (row) + "']");

                for (int i = 0; i < nodeList_1.Count; i++)
                {
                    // Example: inserting a row at row 3 moves (3,1) to (4,1) and (8,5) to (9,5),
                    // leaving rows 1 and 2 unchanged.
                    int currentRow = int.Parse(nodeList_1[i].Attributes["row"].Value) + 1;
                    //移动单元格
                    XmlElement xe = (XmlElement)nodeList_1[i];
                    xe.SetAttribute("row", currentRow.ToString());
                }
                report.TEMPLATE_DEFINE = MyXmlHelper.ConvertXmlToString(xmdoc_1);
                ReportXml.updateReportInfo(report);
            }
        }

        //整列右移并空列
        public void InsertEntireCol()
        {
            int row = this.Application.ActiveCell.Row;
            int col = this.Application.ActiveCell.Column;

            string filenameNoExt = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = this.Application.ActiveSheet.Name;
            modelReport report = ReportXml.getReportInfo(filenameNoExt);

            if (!string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                //更新报表结构
                XmlDocument xmdoc_1 = new XmlDocument();
                xmdoc_1.LoadXml(report.TEMPLATE_DEFINE);
                // Only a column filter is applied, so every row shifts; the active row is read but
                // plays no part in the query.
                XmlNodeList nodeList_1 = xmdoc_1.SelectNodes("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@col>='" + (col) + "']");

                for (int i = 0; i < nodeList_1.Count; i++)
                {
                    // Example: inserting a column at column 2 moves (1,2) to (1,3) and (6,4) to
                    // (6,5).
                    int currentCol = int.Parse(nodeList_1[i].Attributes["col"].Value) + 1;
                    //移动单元格
                    XmlElement xe = (XmlElement)nodeList_1[i];
                    xe.SetAttribute("col", currentCol.ToString());
                }
                report.TEMPLATE_DEFINE = MyXmlHelper.ConvertXmlToString(xmdoc_1);
                ReportXml.updateReportInfo(report);
            }
        }
        #endregion

        #region 删除操作
        //删除
        Microsoft.Office.Core.CommandBarButton menuDeleteCell;
        /// <summary>
        /// Same pattern as the insert handler: Excel deletes first, then the matching method
        /// removes and shifts template cells for the same active cell.
        /// </summary>
        private void menuDeleteCommand_Click(Microsoft.Office.Core.CommandBarButton Ctrl,
       ref bool CancelDefault)
        {
            CellDelete f = new CellDelete();
            f.StartPosition = FormStartPosition.CenterParent;
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                String mode = f.mode;
                if (mode == "cellup")
                {
                    // Excel shifts the cells below up into the gap; DeleteCellUp then mirrors that
                    // shift in the template.
                    this.Application.ActiveCell.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                    DeleteCellUp();
                }
                else if (mode == "cellleft")
                {
                    this.Application.ActiveCell.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                    DeleteCellLeft();
                }
                else if (mode == "row")
                {
                    // Type.Missing fills Range.Delete's optional shift argument, which is
                    // irrelevant when a whole row or column is removed.
                    this.Application.ActiveCell.EntireRow.Delete(Type.Missing);
                    DeleteEntireRow();
                }
                else if (mode == "col")
                {
                    this.Application.ActiveCell.EntireColumn.Delete(Type.Missing);
                    DeleteEntireCol();
                }
            }
        }

        //行上移
        public void DeleteCellUp()
        {
            int row = this.Application.ActiveCell.Row;
            int col = this.Application.ActiveCell.Column;

            string filenameNoExt = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = this.Application.ActiveSheet.Name;
            modelReport report = ReportXml.getReportInfo(filenameNoExt);

            if (!string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                //更新报表结构
                XmlDocument xmdoc_1 = new XmlDocument();
                xmdoc_1.LoadXml(report.TEMPLATE_DEFINE);
                //删除该单元格
                XmlNode nodeDel = xmdoc_1.SelectSingleNode("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@row='" + (row) + "'][@col='" + (col) + "']");
                // A cell with no stored definition has nothing to remove, but the cells below it
                // are still shifted.
                if (nodeDel != null)
                {
                    // Removal must happen before the shift; otherwise the cell moved up from row+1
                    // would also match this row and column.
                    nodeDel.ParentNode.RemoveChild(nodeDel);
                }
                //下面的全部上移
                XmlNodeList nodeList_1 = xmdoc_1.SelectNodes("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@row>'" + (row) + "'][@col='" + (col) + "']");

                for (int i = 0; i < nodeList_1.Count; i++)
                {
                    // A row value that is not integer text makes int.Parse throw, and then the
                    // template is not saved.
                    int currentRow = int.Parse(nodeList_1[i].Attributes["row"].Value) - 1;
                    //移动单元格
                    XmlElement xe = (XmlElement)nodeList_1[i];
                    xe.SetAttribute("row", currentRow.ToString());
                }
                report.TEMPLATE_DEFINE = MyXmlHelper.ConvertXmlToString(xmdoc_1);
                ReportXml.updateReportInfo(report);
            }
        }

        //列左移
        public void DeleteCellLeft()
        {
            int row = this.Application.ActiveCell.Row;
            int col = this.Application.ActiveCell.Column;

            string filenameNoExt = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = this.Application.ActiveSheet.Name;
            modelReport report = ReportXml.getReportInfo(filenameNoExt);

            if (!string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                //更新报表结构
                XmlDocument xmdoc_1 = new XmlDocument();
                xmdoc_1.LoadXml(report.TEMPLATE_DEFINE);
                //删除该单元格
                XmlNode nodeDel = xmdoc_1.SelectSingleNode("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@row='" + (row) + "'][@col='" + (col) + "']");
                if (nodeDel != null)
                {
                    nodeDel.ParentNode.RemoveChild(nodeDel);
                }
                //右边的全部左移
                XmlNodeList nodeList_1 = xmdoc_1.SelectNodes("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@row='" + (row) + "'][@col>'" + (col) + "']");

                for (int i = 0; i < nodeList_1.Count; i++)
                {
                    int currentCol = int.Parse(nodeList_1[i].Attributes["col"].Value) - 1;
                    //移动单元格
                    XmlElement xe = (XmlElement)nodeList_1[i];
                    xe.SetAttribute("col", currentCol.ToString());
                }
                report.TEMPLATE_DEFINE = MyXmlHelper.ConvertXmlToString(xmdoc_1);
                ReportXml.updateReportInfo(report);
            }
        }

        //整行删除
        public void DeleteEntireRow()
        {
            int row = this.Application.ActiveCell.Row;
            int col = this.Application.ActiveCell.Column;

            string filenameNoExt = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = this.Application.ActiveSheet.Name;
            modelReport report = ReportXml.getReportInfo(filenameNoExt);

            if (!string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                //更新报表结构
                XmlDocument xmdoc_1 = new XmlDocument();
                xmdoc_1.LoadXml(report.TEMPLATE_DEFINE);

                //删除所有当前行
                XmlNodeList nodeListDel = xmdoc_1.SelectNodes("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@row='" + (row) + "']");
                foreach (XmlNode nodeDel in nodeListDel)
                {
                    nodeDel.ParentNode.RemoveChild(nodeDel);
                }
                //下面的全部上移
                XmlNodeList nodeList_1 = xmdoc_1.SelectNodes("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@row>'" + (row) + "']");

                for (int i = 0; i < nodeList_1.Count; i++)
                {
                    int currentRow = int.Parse(nodeList_1[i].Attributes["row"].Value) - 1;
                    //移动单元格
                    XmlElement xe = (XmlElement)nodeList_1[i];
                    xe.SetAttribute("row", currentRow.ToString());
                }
                report.TEMPLATE_DEFINE = MyXmlHelper.ConvertXmlToString(xmdoc_1);
                ReportXml.updateReportInfo(report);
            }
        }

        //整列删除
        public void DeleteEntireCol()
        {
            int row = this.Application.ActiveCell.Row;
            int col = this.Application.ActiveCell.Column;

            string filenameNoExt = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = this.Application.ActiveSheet.Name;
            modelReport report = ReportXml.getReportInfo(filenameNoExt);

            if (!string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                //更新报表结构
                XmlDocument xmdoc_1 = new XmlDocument();
                xmdoc_1.LoadXml(report.TEMPLATE_DEFINE);
                //删除所有当前列
                XmlNodeList nodeListDel = xmdoc_1.SelectNodes("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@col='" + (col) + "']");
                foreach (XmlNode nodeDel in nodeListDel)
                {
                    nodeDel.ParentNode.RemoveChild(nodeDel);
                }
                //右边的全部左移
                XmlNodeList nodeList_1 = xmdoc_1.SelectNodes("/report/sheet[@name=" + XPathLiteral(sheetName) + "]/cell[@col>'" + (col) + "']");

                for (int i = 0; i < nodeList_1.Count; i++)
                {
                    int currentCol = int.Parse(nodeList_1[i].Attributes["col"].Value) - 1;
                    //移动单元格
                    XmlElement xe = (XmlElement)nodeList_1[i];
                    xe.SetAttribute("col", currentCol.ToString());
                }
                report.TEMPLATE_DEFINE = MyXmlHelper.ConvertXmlToString(xmdoc_1);
                ReportXml.updateReportInfo(report);
            }
        }
        #endregion

        #region sheet重命名
        //sheet重命名
        Microsoft.Office.Core.CommandBarButton menuSheetRename;
        /// <summary>
        /// The dialog supplies only the new name; the old name is read from Excel first, then the
        /// sheet is renamed, then the template text is rewritten.
        /// </summary>
        private void menuSheetRenameCommand_Click(Microsoft.Office.Core.CommandBarButton Ctrl,
       ref bool CancelDefault)
        {
            SheetRename f = new SheetRename();
            f.StartPosition = FormStartPosition.CenterParent;
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Must be read before the assignment on the next line, since after it
                // ActiveSheet.Name returns the new name.
                String sheetOldName = this.Application.ActiveSheet.Name;
                String sheetNewName = f.sheetNewName;
                // If Excel rejects the name, this assignment throws and RenameSheet is not
                // reached, so the template stays unchanged.
                this.Application.ActiveSheet.Name = sheetNewName;
                RenameSheet(sheetOldName, sheetNewName);
            }
        }

        public void RenameSheet(string sheetOldName, string sheetNewName)
        {
            // The template is looked up by the active workbook's name without extension, the same
            // key the cell methods use.
            string fileName = ExcelOperator.getActiveWorkBookNameNoExtension();
            //加载报表模板
            modelReport modelreport = ReportXml.getReportInfo(fileName);
            //更新sheet名称
            string content = modelreport.TEMPLATE_DEFINE;
            // This is a plain text replace on the serialised template, not an XPath query. Every
            // occurrence of name="old" anywhere in the definition is rewritten. Both names are
            // written as the serialised attribute is, so characters such as & stay escaped.
            XmlAttribute nameAttr = new XmlDocument().CreateAttribute("name");
            // One attribute object is reused: its OuterXml is read once after each Value
            // assignment, giving the search text and then the replacement.
            nameAttr.Value = sheetOldName;
            sheetOldName = nameAttr.OuterXml;
            nameAttr.Value = sheetNewName;
            sheetNewName = nameAttr.OuterXml;
            // String.Replace is ordinal and case-sensitive, so only text that matches the
            // serialised old attribute exactly is rewritten.
            modelreport.TEMPLATE_DEFINE = content.Replace(sheetOldName, sheetNewName);
            ReportXml.updateReportInfo(modelreport);
        }
        #endregion

        #region VSTO 生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InternalStartup()
        {
            // Wires the handlers that FinishInitialization's OnStartup call and the later shutdown
            // will raise.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public ThisAddIn(Microsoft.Office.Tools.Excel.ApplicationFactory factory, IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            // Stored globally before Initialize runs, because InitializeControls creates the task
            // pane and smart tag collections through Globals.Factory.
            Globals.Factory = factory;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            base.Initialize();
            // Application is assigned before Globals.ThisAddIn, so any code reaching the add-in
            // through Globals sees a usable host.
            this.Application = this.GetHostItem<Excel.Application>(typeof(Excel.Application), "Application");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            // Cached data, then controls, components and data run in that order; InitializeData
            // and InitializeComponents have empty bodies.
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            // Handlers must be attached before OnStartup raises Startup, or ThisAddIn_Startup
            // would never run.
            this.InternalStartup();
            this.OnStartup();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            // Binding happens between BeginInit and EndInit so the collections are not treated as
            // fully set up mid-binding; BindToData has an empty body.
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            // Without a data host there is no cached data to restore, so initialisation continues
            // without it.
            if (this.DataHost == null)
            {
                return;
            }
            if (this.DataHost.IsCacheInitialized)
            {
                // Restores cached member values into this instance only after the host reports its
                // cache is ready.
                this.DataHost.FillCachedData(this);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeData()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName)
        {
            // This method and the other caching helpers forward to DataHost with this add-in and
            // the member name.
            this.DataHost.StartCaching(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName)
        {
            this.DataHost.StopCaching(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName)
        {
            return this.DataHost.IsCached(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BeginInitialization()
        {
            // The add-in, then the task panes, then the smart tags begin init; EndInitialization
            // closes them in reverse order.
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
            this.VstoSmartTags.BeginInit();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization()
        {
            this.VstoSmartTags.EndInit();
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            // The null arguments are passed through to the factory unchanged; each collection is
            // created with this add-in as its owner.
            this.CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
            this.VstoSmartTags = Globals.Factory.CreateSmartTagCollection(null, null, "VstoSmartTags", "VstoSmartTags", this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName)
        {
            return this.DataHost.NeedsFill(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            // Smart tags and task panes are disposed before base.OnShutdown, in the reverse of the
            // order they were created.
            this.VstoSmartTags.Dispose();
            this.CustomTaskPanes.Dispose();
            base.OnShutdown();
        }
        #endregion

    }
}
