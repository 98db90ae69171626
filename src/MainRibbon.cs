/*
 * Ribbon logic for an Excel add-in that edits report templates. Each cell's report settings
 * (dataset, field, expansion direction and mode, data config, sum type) are stored through
 * ReportXml under the workbook name without extension, the sheet name, the row and the column. The
 * combo boxes show these settings when a single cell is selected and write them back when they
 * change. Logging in enables the controls and subscribes to Excel's save, change and selection
 * events. Saving uploads the workbook file. Generating fills a copy of the workbook with data. The
 * web buttons open report pages in a browser.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Report.Biz;
using Report.Com;
using Report.Model;
using EldeBex.UserControls;
using EldeBex.ReportClass;
using EldeBex.ReportForm;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;
namespace EldeBex
{
    public partial class MainRibbon : RibbonBase
    {
        /// <summary>
        /// Every control except login starts disabled, so nothing can touch ReportXml or the server
        /// before a successful login.
        /// </summary>
        private void MainRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            initControl();
        }

        //保存后事件
        private void Application_WorkbookAfterSave(
            Microsoft.Office.Interop.Excel.Workbook Wb, bool Success)
        {
            // Screen updating stays off while saveReport closes and reopens the workbook. It is
            // turned back on at the end whether or not the save succeeded.
            Globals.ThisAddIn.Application.ScreenUpdating = false;
            if (Success)
            {
                // saveReport returns 1 when the upload succeeded, -1 when it failed, and 0 when
                // the workbook has no template id; 0 shows no message at all.
                int saveFlag = saveReport(Wb);
                if (saveFlag==1)
                {
                    MessageBox.Show("保存成功！");
                }
                else if(saveFlag==-1)
                {
                    MessageBox.Show("保存失败！");
                }
            }
            Globals.ThisAddIn.Application.ScreenUpdating = true;
        }
        
        //单元格改变事件
        void Application_SheetChange(object Sh, Range Target)
        {
            Globals.ThisAddIn.Application.ScreenUpdating = false;

            dragDrop(Target);

            Globals.ThisAddIn.Application.ScreenUpdating = true;
        }

        //拖拽字段到单元格: 资源面板正拖着字段时，在该单元格记录数据集和字段
        public void dragDrop(Range Target)
        {
            // The drag source lives in the resources pane, so no field is recorded until
            // OpenResources has created it and a field is being dragged (dragCell not null).
            modelCell field = ctpResources == null ? null : ((ucResources)ctpResources.Control).dragCell;
            if (field != null)
            {
                string bookName = ExcelOperator.getActiveWorkBookNameNoExtension();
                string sheetName = Globals.ThisAddIn.Application.ActiveSheet.Name;
                // Target.Row and Target.Column are those of the range's first cell, so a
                // multi-cell change records the field on its top-left cell only.
                ReportXml.setCellProperty(bookName, sheetName, Target.Row, Target.Column, enumReport.Element_DefineField.dataset_id.ToString(), field.dataset_id);
                ReportXml.setCellProperty(bookName, sheetName, Target.Row, Target.Column, enumReport.Element_DefineField.dataset_name.ToString(), field.dataset_name);
                ReportXml.setCellProperty(bookName, sheetName, Target.Row, Target.Column, enumReport.Element_DefineField.field_id.ToString(), field.field_id);
                ReportXml.setCellProperty(bookName, sheetName, Target.Row, Target.Column, enumReport.Element_DefineField.field_name.ToString(), field.field_name);
            }
        }

        //单元格选择改变
        void Application_SheetSelectionChange(object Sh, Range Target)
        {
            getCellProperty(Target);
        }

        //获取指定单元格属性
        public void getCellProperty(Range Target)
        {
            // Properties are read only when exactly one cell is selected. A property that is
            // stored empty leaves its combo box showing whatever it showed before.
            if (Target.Cells.Count == 1)
            {
                int targetCellRow = Target.Row;
                int targetCellCol = Target.Column;
                string activeBookName = ExcelOperator.getActiveWorkBookNameNoExtension();
                string activeSheet = Globals.ThisAddIn.Application.ActiveSheet.Name;
                // Properties are stored as integer strings. For example, a stored "2" becomes the
                // name of the Cell_ExpansionDirection member whose value is 2. int.Parse throws if
                // the stored text is not a number.
                string direct = ReportXml.getCellProperty(activeBookName, activeSheet, targetCellRow, targetCellCol, Report.Model.enumReport.Element_DefineField.expansion_direction.ToString());
                if (!string.IsNullOrEmpty(direct))
                {
                    cbExpDirect.Text = Enum.GetName(typeof(enumReport.Cell_ExpansionDirection), int.Parse(direct));
                }

                string mode = ReportXml.getCellProperty(activeBookName, activeSheet, targetCellRow, targetCellCol, Report.Model.enumReport.Element_DefineField.expansion_mode.ToString());
                if (!string.IsNullOrEmpty(mode))
                {
                    cbExpMode.Text = Enum.GetName(typeof(enumReport.Cell_ExpansionMode), int.Parse(mode));
                }

                string dataConfig = ReportXml.getCellProperty(activeBookName, activeSheet, targetCellRow, targetCellCol, Report.Model.enumReport.Element_DefineField.data_config.ToString());
                if (!string.IsNullOrEmpty(dataConfig))
                {
                    cbDataConfig.Text = Enum.GetName(typeof(enumReport.Cell_DataConfig), int.Parse(dataConfig));
                    // A sum type only applies when the data config is 汇总. Any other config
                    // disables cbSumType and shows 无 without writing anything to the cell.
                    if (cbDataConfig.Text == enumReport.Cell_DataConfig.汇总.ToString())
                    {
                        cbSumType.Enabled = true;
                        string sumType = ReportXml.getCellProperty(activeBookName, activeSheet, targetCellRow, targetCellCol, Report.Model.enumReport.Element_DefineField.sum_type.ToString());
                        if (!string.IsNullOrEmpty(sumType))
                        {
                            cbSumType.Text = Enum.GetName(typeof(enumReport.Cell_SumType), int.Parse(sumType));
                        }
                    }
                    else
                    {
                        cbSumType.Enabled = false;
                        cbSumType.Text = enumReport.Cell_SumType.无.ToString();
                    }
                }
            }
        }
        #region 控件事件
        //初始化控件状态
        public void initControl()
        {
            // btnGenerate is hidden as well as disabled. setControlStatus never sets Visible, so
            // it stays hidden after login.
            btnResouces.Enabled = false;
            btnGenerate.Enabled = false;
            btnGenerate.Visible = false;
            btnSave.Enabled = false;
            btnWebScan.Enabled = false;
            cbDataConfig.Enabled = false;
            cbExpDirect.Enabled = false;
            cbExpMode.Enabled = false;
            cbSumType.Enabled = false;
        }

        //设置其他控件为可以使用状态
        public void setControlStatus()
        {
            // Called only after a successful login. It re-enables everything initControl disabled,
            // including cbSumType, which getCellProperty may disable again for non-summary cells.
            btnResouces.Enabled = true;
            btnGenerate.Enabled = true;
            btnSave.Enabled = true;
            btnWebScan.Enabled = true;
            cbDataConfig.Enabled = true;
            cbExpDirect.Enabled = true;
            cbExpMode.Enabled = true;
            cbSumType.Enabled = true;
        }

        #region 工具栏按钮事件
        //登陆: 用户名和密码正确时启用控件，并只订阅一次 Excel 事件
        private void btnLogin_Click(object sender, RibbonControlEventArgs e)
        {
            Login f = new Login();
            f.StartPosition = FormStartPosition.CenterParent;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // Only a dialog closed with OK is checked against the server; cancelling the
                // dialog does nothing.
                if (bllReportDefine.Login(f.userName, f.password))
                {
                    setControlStatus();
                    Application app = Globals.ThisAddIn.Application;
                    // Each handler is removed before it is added, so logging in again does not
                    // attach a second copy and fire every event twice.
                    app.WorkbookAfterSave -= Application_WorkbookAfterSave;
                    app.WorkbookAfterSave += Application_WorkbookAfterSave;
                    app.SheetChange -= Application_SheetChange;
                    app.SheetChange += Application_SheetChange;
                    app.SheetSelectionChange -= Application_SheetSelectionChange;
                    app.SheetSelectionChange += Application_SheetSelectionChange;
                }
                else
                {
                    MessageBox.Show("用户名或密码错误！");
                }
            }
        }

        //资源面板
        private void btnResouces_Click(object sender, RibbonControlEventArgs e)
        {
            OpenResources();
        }

        /// <summary>
        /// Shared between OpenResources, which creates it once, and dragDrop, which reads the
        /// dragged field from its control.
        /// </summary>
        Microsoft.Office.Tools.CustomTaskPane ctpResources;

        //打开资源面板方法
        public void OpenResources()
        {
            // The pane is created and docked on the left only the first time. Later calls just
            // show it again, so its ucResources state (including dragCell) is kept.
            if (ctpResources == null)
            {
                ucResources resources = new ucResources();
                ctpResources = Globals.ThisAddIn.CustomTaskPanes.Add(resources, "资源面板");
                ctpResources.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionLeft;
                ctpResources.Visible = true;
            }
            else
            {
                ctpResources.Visible = true;
            }
        }

        //保存
        private void btnSave_Click(object sender, RibbonControlEventArgs e)
        {
            // The actual upload happens in Application_WorkbookAfterSave, which is subscribed only
            // after login.
            Globals.ThisAddIn.Application.ActiveWorkbook.Save();
        }

        //保存方法
        public int saveReport(Workbook Wb)
        {
            // flag starts at -1, so it stays -1 unless UpdateReport returns true, and becomes 0
            // when there is no template id.
            string userName = "admin";
            int flag = -1;
            string bookName = System.IO.Path.GetFileNameWithoutExtension(Wb.Name);
            modelReport report = ReportXml.getReportInfo(bookName);
            if (!string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                string currentWB = Wb.FullName;
                // The workbook is closed before its file is read into TEMPLATE_CONTENT, then
                // reopened from the same full path. The Wb object is not used after the close.
                Wb.Close();
                report.TEMPLATE_CONTENT = MyFileHelper.FileToStreamByte(currentWB);
                Globals.ThisAddIn.Application.Workbooks.Open(currentWB);

                if (bllReportDefine.UpdateReport(report, userName))
                {
                    flag = 1;
                }
            }
            else
            {
                flag = 0;
            }
            return flag;
        }

        //生成报表
        private void btnGenerate_Click(object sender, RibbonControlEventArgs e)
        {
            GenerateReport();
        }

        //生成报表方法
        public void GenerateReport()
        {
            Globals.ThisAddIn.Application.ScreenUpdating = false;

            string bookName = ExcelOperator.getActiveWorkBookNameNoExtension();
            modelReport report = ReportXml.getReportInfo(bookName);
            if (!string.IsNullOrEmpty(report.TEMPLATE_DEFINE))
            {
                // ToFileTime adds a number taken from the current time, so each generated copy
                // gets a distinct file name that keeps the original extension.
                string reportName = report.TEMPLATE_NAME + "_" + DateTime.Now.ToFileTime();
                string path = System.IO.Path.Combine(ReportXml.tempReportPath, reportName + System.IO.Path.GetExtension(Globals.ThisAddIn.Application.ActiveWorkbook.Name));
                // The template itself is not changed. A copy is written to the temp folder and
                // opened, and data is written into the sheets of the opened copy, which Excel
                // makes the active workbook.
                Globals.ThisAddIn.Application.ActiveWorkbook.SaveCopyAs(path);
                Globals.ThisAddIn.Application.Workbooks.Open(path);
                XmlDocument xml = new XmlDocument();
                xml.LoadXml(report.TEMPLATE_DEFINE);
                // Selects every dataset_id attribute anywhere in the definition. The loop below
                // keeps each distinct id once, so every dataset is fetched from the server only a
                // single time.
                XmlNodeList datasetIds = xml.SelectNodes("//@" + enumReport.Element_DefineField.dataset_id.ToString());
                List<string> ids = new List<string>();
                DataSet ds = new DataSet();
                foreach (XmlNode id in datasetIds)
                {
                    string idstr = id.Value;
                    if (!ids.Contains(idstr))
                    {
                        ids.Add(idstr);
                        DataTable dt = bllReportDefine.GetDataByDataSetId(idstr);
                        // Copy gives a table that belongs to no other DataSet, so it can be
                        // renamed to its dataset id and added. setCellValueByCellProperty later
                        // finds it by that id.
                        DataTable dtCopy = dt.Copy();
                        dtCopy.TableName = idstr;
                        ds.Tables.Add(dtCopy);
                    }

                }

                XmlNodeList sheetList = xml.SelectNodes("/report/sheet");
                foreach (XmlNode sheet in sheetList)
                {
                    string sheetName = bllReportDefine.GetNodeAttrValue(sheet, "name");
                    // The sheet name read from the definition becomes an XPath literal, so only
                    // that sheet's cell elements are selected.
                    XmlNodeList cellList = xml.SelectNodes("/report/sheet[@name=" + ThisAddIn.XPathLiteral(sheetName) + "]/" + enumReport.Element_DefineField.cell.ToString());
                    foreach (XmlNode cell in cellList)
                    {
                        // row and col must be integer attributes on every cell element; int.Parse
                        // throws otherwise and generation stops partway.
                        int row = int.Parse(bllReportDefine.GetNodeAttrValue(cell, enumReport.Element_DefineField.row.ToString()));
                        int col = int.Parse(bllReportDefine.GetNodeAttrValue(cell, enumReport.Element_DefineField.col.ToString()));
                        modelCell modelCell = new modelCell();
                        modelCell.sheet = sheetName;
                        modelCell.dataset_id = bllReportDefine.GetNodeAttrValue(cell, enumReport.Element_DefineField.dataset_id.ToString());
                        modelCell.dataset_name = bllReportDefine.GetNodeAttrValue(cell, enumReport.Element_DefineField.dataset_name.ToString());
                        modelCell.field_id = bllReportDefine.GetNodeAttrValue(cell, enumReport.Element_DefineField.field_id.ToString());
                        modelCell.field_name = bllReportDefine.GetNodeAttrValue(cell, enumReport.Element_DefineField.field_name.ToString());
                        modelCell.expansion_direction = bllReportDefine.GetNodeAttrValue(cell, enumReport.Element_DefineField.expansion_direction.ToString());
                        modelCell.expansion_mode = bllReportDefine.GetNodeAttrValue(cell, enumReport.Element_DefineField.expansion_mode.ToString());
                        modelCell.data_config = bllReportDefine.GetNodeAttrValue(cell, enumReport.Element_DefineField.data_config.ToString());
                        modelCell.sum_type = bllReportDefine.GetNodeAttrValue(cell, enumReport.Element_DefineField.sum_type.ToString());
                        // Cells are filled in document order. An insert-mode cell shifts the sheet
                        // cells after it, while later cells still use their stored row and column.
                        setCellValueByCellProperty(row, col, ds, modelCell);
                    }
                }
            }

            Globals.ThisAddIn.Application.ScreenUpdating = true;
        }

        //根据单元格属性设置单元格值
        public void setCellValueByCellProperty(int row, int col, DataSet ds, modelCell cell)
        {
            // The table is looked up by the cell's dataset id, matching the names given in
            // GenerateReport. Each data row supplies one value, taken from the column named by
            // field_id.
            DataTable dt = ds.Tables[cell.dataset_id];
            // Direction and mode are compared as integer strings. A cell whose direction is
            // neither top-to-bottom nor left-to-right, such as 不扩展, gets no value here.
            if (cell.expansion_direction == ((int)Report.Model.enumReport.Cell_ExpansionDirection.从上至下).ToString())
            {
                if (cell.expansion_mode == ((int)Report.Model.enumReport.Cell_ExpansionMode.插入).ToString())
                {
                    // Example: a cell at row 3 with 4 data rows. Row 3 is written first, then a
                    // cell is inserted at each of rows 4, 5 and 6 before it is written, so what
                    // stood at row 4 ends at row 7. With no data rows nothing is written.
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        // Each row after the first gets a new cell, so what stood below moves down.
                        if (j > 0) Globals.ThisAddIn.Application.Sheets[cell.sheet].Cells[row + j, col].Insert(XlInsertShiftDirection.xlShiftDown);
                        Globals.ThisAddIn.Application.Sheets[cell.sheet].Cells[row + j, col].value = dt.Rows[j][cell.field_id].ToString();
                    }
                }
                else
                {
                    // Overwrite mode writes the same rows, 3 to 6 in the example above, directly
                    // over whatever those cells held, without moving anything.
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        Globals.ThisAddIn.Application.Sheets[cell.sheet].Cells[row + j, col].value = dt.Rows[j][cell.field_id].ToString();
                    }
                }
            }
            else if (cell.expansion_direction == ((int)Report.Model.enumReport.Cell_ExpansionDirection.从左至右).ToString())
            {
                // Same as above but along the row: data row j goes to column col + j, and insert
                // mode pushes the existing cells to the right.
                if (cell.expansion_mode == ((int)Report.Model.enumReport.Cell_ExpansionMode.插入).ToString())
                {
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        // Each column after the first gets a new cell, so what stood to the right moves right.
                        if (j > 0) Globals.ThisAddIn.Application.Sheets[cell.sheet].Cells[row, col + j].Insert(XlInsertShiftDirection.xlShiftToRight);
                        Globals.ThisAddIn.Application.Sheets[cell.sheet].Cells[row, col + j].value = dt.Rows[j][cell.field_id].ToString();
                    }
                }
                else
                {
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        Globals.ThisAddIn.Application.Sheets[cell.sheet].Cells[row, col + j].value = dt.Rows[j][cell.field_id].ToString();
                    }
                }
            }
        }

        //dataset转换成2维数组
        public static object ConvertDsToArray(DataTable dt, string column, string HOrV)
        {
            // "V" builds an n×1 array, one value per row in a single column. Any other value of
            // HOrV builds a 1×n array. Example: 3 rows with "V" gives result[0..2, 0]. Zero rows
            // gives an empty array.
            if (HOrV == "V")
            {
                var result = new object[dt.Rows.Count, 1];
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        result[i, 0] = dt.Rows[i][column];
                    }
                }

                return result;
            }
            else
            {
                var result = new object[1, dt.Rows.Count];
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        result[0, i] = dt.Rows[i][column];
                    }
                }
                return result;
            }
        }
        #endregion

        #region 单元格属性快捷设置
        //扩展方向
        private void cbExpDirect_TextChanged(object sender, RibbonControlEventArgs e)
        {
            cbExpDirectChange();
        }

        //扩展方向
        public void cbExpDirectChange()
        {
            // Every change to the combo is written to the active cell of the active sheet at once.
            setExpDirect();
        }

        //设置扩展方向
        public void setExpDirect()
        {
            int targetCellRow = Globals.ThisAddIn.Application.ActiveCell.Row;
            int targetCellCol = Globals.ThisAddIn.Application.ActiveCell.Column;
            string bookName = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = Globals.ThisAddIn.Application.ActiveSheet.Name;
            // The combo text must be exactly the name of a Cell_ExpansionDirection member;
            // Enum.Parse throws otherwise. The member's integer value is what gets stored.
            Report.Model.enumReport.Cell_ExpansionDirection expValue = (Report.Model.enumReport.Cell_ExpansionDirection)Enum.Parse(typeof(Report.Model.enumReport.Cell_ExpansionDirection), cbExpDirect.Text);
            ReportXml.setCellProperty(bookName, sheetName, targetCellRow, targetCellCol, Report.Model.enumReport.Element_DefineField.expansion_direction.ToString(), ((int)expValue).ToString());
        }

        //扩展模式
        private void cbExpMode_TextChanged(object sender, RibbonControlEventArgs e)
        {
            cbExpModeChange();
        }

        //扩展模式
        public void cbExpModeChange()
        {
            setExpMode();
        }

        //设置扩展模式
        public void setExpMode()
        {
            int targetCellRow = Globals.ThisAddIn.Application.ActiveCell.Row;
            int targetCellCol = Globals.ThisAddIn.Application.ActiveCell.Column;
            string bookName = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = Globals.ThisAddIn.Application.ActiveSheet.Name;
            // Same pattern as setExpDirect: the member name in cbExpMode becomes its integer,
            // stored as expansion_mode.
            Report.Model.enumReport.Cell_ExpansionMode expValue = (Report.Model.enumReport.Cell_ExpansionMode)Enum.Parse(typeof(Report.Model.enumReport.Cell_ExpansionMode), cbExpMode.Text);
            ReportXml.setCellProperty(bookName, sheetName, targetCellRow, targetCellCol, Report.Model.enumReport.Element_DefineField.expansion_mode.ToString(), ((int)expValue).ToString());
        }

        //数据设置
        private void cbDataConfig_TextChanged(object sender, RibbonControlEventArgs e)
        {
            cbDataConfigChange();
        }

        //数据设置
        public void cbDataConfigChange()
        {
            // The new config is stored first; the direction and sum type are then adjusted to
            // match it.
            setDataConfig();

            if (cbDataConfig.Text == Report.Model.enumReport.Cell_DataConfig.汇总.ToString())
            {
                cbSumType.Enabled = true;

                // A summary cell is forced to 不扩展 and, if its sum type is 无, to 求和. Each forced
                // value is stored at once through its set method.
                if (cbExpDirect.Text != Report.Model.enumReport.Cell_ExpansionDirection.不扩展.ToString())
                {
                    cbExpDirect.Text = Report.Model.enumReport.Cell_ExpansionDirection.不扩展.ToString();
                    setExpDirect();
                }
                if (cbSumType.Text == Report.Model.enumReport.Cell_SumType.无.ToString())
                {
                    cbSumType.Text = Report.Model.enumReport.Cell_SumType.求和.ToString();
                    setSumType();
                }
            }
            else
            {
                cbSumType.Enabled = false;


                // A non-summary cell cannot stay at 不扩展, so it moves to 从上至下 and that direction is
                // stored.
                if (cbExpDirect.Text == Report.Model.enumReport.Cell_ExpansionDirection.不扩展.ToString())
                {
                    cbExpDirect.Text = Report.Model.enumReport.Cell_ExpansionDirection.从上至下.ToString();
                    setExpDirect();
                }
                if (cbSumType.Text != Report.Model.enumReport.Cell_SumType.无.ToString())
                {
                    // Here only the shown text goes back to 无; setSumType is not called, so the
                    // stored sum_type is not written by this step.
                    cbSumType.Text = Report.Model.enumReport.Cell_SumType.无.ToString();
                }
            }
        }

        //设置数据配置
        public void setDataConfig()
        {
            int targetCellRow = Globals.ThisAddIn.Application.ActiveCell.Row;
            int targetCellCol = Globals.ThisAddIn.Application.ActiveCell.Column;
            string bookName = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = Globals.ThisAddIn.Application.ActiveSheet.Name;
            // Enum.Parse needs cbDataConfig.Text to be a Cell_DataConfig member name; it throws
            // otherwise.
            Report.Model.enumReport.Cell_DataConfig config = (Report.Model.enumReport.Cell_DataConfig)Enum.Parse(typeof(Report.Model.enumReport.Cell_DataConfig), cbDataConfig.Text);
            ReportXml.setCellProperty(bookName, sheetName, targetCellRow, targetCellCol, Report.Model.enumReport.Element_DefineField.data_config.ToString(), ((int)config).ToString());
        }

        //汇总方式
        private void cbSumType_TextChanged(object sender, RibbonControlEventArgs e)
        {
            cbSumTypeChange();
        }

        //汇总方式
        public void cbSumTypeChange()
        {
            setSumType();
        }

        //设置汇总方式
        public void setSumType()
        {
            int targetCellRow = Globals.ThisAddIn.Application.ActiveCell.Row;
            int targetCellCol = Globals.ThisAddIn.Application.ActiveCell.Column;
            string bookName = ExcelOperator.getActiveWorkBookNameNoExtension();
            string sheetName = Globals.ThisAddIn.Application.ActiveSheet.Name;
            // Stores the integer value of the chosen Cell_SumType, the same value getCellProperty
            // turns back into a name.
            Report.Model.enumReport.Cell_SumType config = (Report.Model.enumReport.Cell_SumType)Enum.Parse(typeof(Report.Model.enumReport.Cell_SumType), cbSumType.Text);
            ReportXml.setCellProperty(bookName, sheetName, targetCellRow, targetCellCol, Report.Model.enumReport.Element_DefineField.sum_type.ToString(), ((int)config).ToString());
        }

        #endregion

        #region 服务控制按钮
        //在线查看
        private void btnWebScan_Click(object sender, RibbonControlEventArgs e)
        {
            reportBrower();
        }

        //在线查看方法
        public void reportBrower()
        {
            string bookName = ExcelOperator.getActiveWorkBookNameNoExtension();
            modelReport report = ReportXml.getReportInfo(bookName);
            // Only a workbook whose report info has a template id can be viewed; the id is added
            // to the page address as a query value.
            if (!string.IsNullOrEmpty(report.TEMPLATE_ID))
            {
                string url = "http://localhost/Report.WebSite/ReportBrower.aspx?ID="+report.TEMPLATE_ID;
                openWin(url);
            }
            else
            {
                MessageBox.Show("请打开要查看的报表");
            }
        }

        //在线查看(弹出窗口查看)
        public void openWin(string url)
        {
            // The script opens the given address in a new window at the top-left corner, sized
            // from the screen's available width minus 10 and its full available height.
            string script = @"<script language='javascript' type='text/javascript'>  
                                       function openUrl(url){  
                                       window.open(url,'','top=0,left=0,width='+ (screen.availWidth-10) +',height='+ (screen.availHeight) +'');  
                                      }</script>";
            WebBrowser wb = new WebBrowser();
            wb.DocumentText = "<html > <head> <Title>报表查看</Title>" + script + "</head><body></body></html>";
            // The script can only be invoked once the generated page has loaded. The browser
            // control is disposed right after the call.
            wb.DocumentCompleted += (o, args) =>
            {
                wb.Document.InvokeScript("openUrl", new object[] { url });
                wb.Dispose();
            };
        }

        //报表站点
        private void btnWebReport_Click(object sender, RibbonControlEventArgs e)
        {
            string url = "http://localhost/Report.WebSite/ReportHome.aspx";
            WebBrowser browser = new WebBrowser();
            // The second argument opens the site in a new browser window, so the hidden control is
            // no longer needed and is disposed at once.
            browser.Navigate(url, true);
            browser.Dispose();
        }
        #endregion

        #endregion
    }
}
