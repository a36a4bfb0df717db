namespace LORDEZO.Core.Bookmarks
{
    partial class ELSAVIABookmarksPanel
    {
        private System.ComponentModel.IContainer components;
        private ELSAVIABookmarksList elsaviaBookmarksList;
        private System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.ColumnHeader colLine;
        private System.Windows.Forms.ColumnHeader colDocument;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIABookmarksPanel));
            this.elsaviaBookmarksList = new ELSAVIABookmarksList();
            this.colLine = new System.Windows.Forms.ColumnHeader();
            this.colDocument = new System.Windows.Forms.ColumnHeader();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.SuspendLayout();
            // 
            // elsaviaBookmarksList
            // 
            this.elsaviaBookmarksList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.elsaviaBookmarksList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colLine,
            this.colDocument});
            this.elsaviaBookmarksList.FullRowSelect = true;
            this.elsaviaBookmarksList.GridLines = true;
            this.elsaviaBookmarksList.HideSelection = false;
            this.elsaviaBookmarksList.Location = new System.Drawing.Point(0, 28);
            this.elsaviaBookmarksList.MultiSelect = false;
            this.elsaviaBookmarksList.Name = "elsaviaBookmarksList";
            this.elsaviaBookmarksList.Size = new System.Drawing.Size(285, 339);
            this.elsaviaBookmarksList.TabIndex = 0;
            this.elsaviaBookmarksList.UseCompatibleStateImageBehavior = false;
            this.elsaviaBookmarksList.View = System.Windows.Forms.View.Details;
            this.elsaviaBookmarksList.DoubleClick += new System.EventHandler(this.elsaviaBookmarksList_DoubleClick);
            // 
            // colLine
            // 
            this.colLine.Text = "@_Linea";
            // 
            // colDocument
            // 
            this.colDocument.Text = "@_Documento";
            this.colDocument.Width = 400;
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(111, 25);
            this.mainToolStrip.TabIndex = 1;
            this.mainToolStrip.Text = "toolStrip1";
            // 
            // ELSAVIABookmarksPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(284, 367);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.elsaviaBookmarksList);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ELSAVIABookmarksPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
