namespace EldeBex.ReportForm
{
    partial class CellInsert
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rbCellDown = new System.Windows.Forms.RadioButton();
            this.rbCellRight = new System.Windows.Forms.RadioButton();
            this.rbRow = new System.Windows.Forms.RadioButton();
            this.rbCol = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbCellDown
            // 
            this.rbCellDown.Checked = true;
            this.rbCellDown.Location = new System.Drawing.Point(24, 16);
            this.rbCellDown.Name = "rbCellDown";
            this.rbCellDown.Size = new System.Drawing.Size(160, 24);
            this.rbCellDown.Text = "活动单元格下移";
            // 
            // rbCellRight
            // 
            this.rbCellRight.Location = new System.Drawing.Point(24, 44);
            this.rbCellRight.Name = "rbCellRight";
            this.rbCellRight.Size = new System.Drawing.Size(160, 24);
            this.rbCellRight.Text = "活动单元格右移";
            // 
            // rbRow
            // 
            this.rbRow.Location = new System.Drawing.Point(24, 72);
            this.rbRow.Name = "rbRow";
            this.rbRow.Size = new System.Drawing.Size(160, 24);
            this.rbRow.Text = "整行";
            // 
            // rbCol
            // 
            this.rbCol.Location = new System.Drawing.Point(24, 100);
            this.rbCol.Name = "rbCol";
            this.rbCol.Size = new System.Drawing.Size(160, 24);
            this.rbCol.Text = "整列";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(24, 136);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 26);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(112, 136);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.Text = "取消";
            // 
            // CellInsert
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(212, 176);
            this.Controls.Add(this.rbCellDown);
            this.Controls.Add(this.rbCellRight);
            this.Controls.Add(this.rbRow);
            this.Controls.Add(this.rbCol);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CellInsert";
            this.Text = "插入";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton rbCellDown;
        private System.Windows.Forms.RadioButton rbCellRight;
        private System.Windows.Forms.RadioButton rbRow;
        private System.Windows.Forms.RadioButton rbCol;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
