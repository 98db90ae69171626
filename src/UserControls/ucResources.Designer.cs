namespace EldeBex.UserControls
{
    partial class ucResources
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
            this.tvResources = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // tvResources
            // 
            this.tvResources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvResources.Name = "tvResources";
            this.tvResources.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvResources_ItemDrag);
            this.tvResources.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvResources_NodeMouseDoubleClick);
            // 
            // ucResources
            // 
            this.Controls.Add(this.tvResources);
            this.Name = "ucResources";
            this.Size = new System.Drawing.Size(240, 480);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TreeView tvResources;
    }
}
