/*
 * Asks how to insert cells and returns the choice as a mode string. The caller shows the dialog
 * modally and reads mode only after DialogResult.OK; after a cancel, mode keeps its earlier value,
 * which is null on a new form.
 */
using System;
using System.Windows.Forms;

namespace EldeBex.ReportForm
{
    public partial class CellInsert : Form
    {
        //插入方式: celldown, cellright, row, col
        public string mode;

        public CellInsert()
        {
            InitializeComponent();
        }

        //确定
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rbCellDown.Checked)
            {
                mode = "celldown";
            }
            else if (rbCellRight.Checked)
            {
                mode = "cellright";
            }
            else if (rbRow.Checked)
            {
                mode = "row";
            }
            else
            {
                // rbCol is the fallback. rbCellDown starts checked, and choosing a radio button
                // clears the others, so one button is always checked.
                mode = "col";
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
