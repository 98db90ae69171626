/*
 * Shows a tree with two roots. Template nodes carry their TEMPLATE_ID string in Tag, and field
 * nodes under each dataset carry a modelCell in Tag. Double-clicking a template node downloads the
 * template, records it in ReportXml and opens it in Excel. Dragging a field node sets the public
 * dragCell for the length of the drag, so code handling the drop can read which dataset and field
 * were dropped.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using EldeBex.ReportClass;
using Report.Biz;
using Report.Model;

namespace EldeBex.UserControls
{
    //资源面板: 报表模板和数据集(含字段)
    public partial class ucResources : UserControl
    {
        //正在拖拽的字段(数据集和字段); 没有拖拽时为 null
        public modelCell dragCell;

        public ucResources()
        {
            InitializeComponent();
            // Loading in the constructor queries the database when the control is created, so
            // database errors surface there.
            loadResources();
        }

        //加载报表模板和数据集
        public void loadResources()
        {
            // Roots are added without clearing the tree, so each call adds another pair of roots.
            TreeNode templates = tvResources.Nodes.Add("报表模板");
            foreach (DataRow row in bllReportDefine.GetTemplateList().Rows)
            {
                templates.Nodes.Add(new TreeNode(row["TEMPLATE_NAME"].ToString()) { Tag = row["TEMPLATE_ID"].ToString() });
            }
            TreeNode datasets = tvResources.Nodes.Add("数据集");
            foreach (DataRow row in bllReportDefine.GetDataSetList().Rows)
            {
                TreeNode dataset = datasets.Nodes.Add(row["DATASET_NAME"].ToString());
                // Each dataset's SQL is run in full only to read its column names; the rows are
                // discarded.
                foreach (DataColumn column in bllReportDefine.GetDataByDataSetId(row["DATASET_ID"].ToString()).Columns)
                {
                    modelCell field = new modelCell();
                    field.dataset_id = row["DATASET_ID"].ToString();
                    field.dataset_name = dataset.Text;
                    field.field_id = column.ColumnName;
                    field.field_name = column.ColumnName;
                    dataset.Nodes.Add(new TreeNode(field.field_name) { Tag = field });
                }
            }
            tvResources.ExpandAll();
        }

        //打开报表模板: 下载到临时报表文件夹，记录模板信息，用Excel打开
        public void openTemplate(string templateId)
        {
            modelReport report = bllReportDefine.GetReportById(templateId);
            // Done before the file is written. updateReportInfo creates the folder, which
            // WriteAllBytes needs, and registers the name under which getReportInfo later finds
            // this template.
            ReportXml.updateReportInfo(report);
            // A template named Sales becomes Sales.xls, so the workbook's name without its
            // extension gives back the template key Sales.
            string path = Path.Combine(ReportXml.tempReportPath, report.TEMPLATE_NAME + ".xls");
            // Overwrites any earlier download with the same name.
            File.WriteAllBytes(path, report.TEMPLATE_CONTENT);
            Globals.ThisAddIn.Application.Workbooks.Open(path);
        }

        //双击模板打开
        private void tvResources_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only template nodes have string tags. The roots and dataset nodes have no Tag, and
            // field nodes hold a modelCell, so those are ignored.
            if (e.Node.Tag is string)
            {
                openTemplate((string)e.Node.Tag);
            }
        }

        //拖拽字段: 拖拽期间记录数据集和字段
        private void tvResources_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = (TreeNode)e.Item;
            if (node.Tag is modelCell)
            {
                dragCell = (modelCell)node.Tag;
                // DoDragDrop blocks until the drop or cancel, so dragCell is set only during the
                // drag. The data carried is the field's display text.
                DoDragDrop(node.Text, DragDropEffects.Copy);
                dragCell = null;
            }
        }
    }
}
