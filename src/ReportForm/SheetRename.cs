using System;
using System.Windows.Forms;

namespace EldeBex.ReportForm
{
    public partial class SheetRename : Form
    {
        //新的sheet名称
        public string sheetNewName;

        public SheetRename()
        {
            InitializeComponent();
        }

        //确定: 名称为空时提示，窗口不关闭
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtName.Text))
            {
                MessageBox.Show("请输入sheet名称");
                return;
            }
            // Read by the caller after DialogResult.OK; it stays null after a cancel.
            sheetNewName = txtName.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
