/*
 * Asks how to delete cells and returns the choice as a mode string. The caller shows the dialog
 * modally and reads mode only after DialogResult.OK; after a cancel, mode keeps its earlier value,
 * which is null on a new form.
 */
using System;
using System.Windows.Forms;

namespace EldeBex.ReportForm
{
    public partial class CellDelete : Form
    {
        //删除方式: cellleft, cellup, row, col
        public string mode;

        public CellDelete()
        {
            InitializeComponent();
        }

        //确定
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rbCellLeft.Checked)
            {
                mode = "cellleft";
            }
            else if (rbCellUp.Checked)
            {
                mode = "cellup";
            }
            else if (rbRow.Checked)
            {
                mode = "row";
            }
            else
            {
                // rbCol is the fallback. rbCellLeft starts checked, and choosing a radio button
                // clears the others, so one button is always checked.
                mode = "col";
            }
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }
    }
}
