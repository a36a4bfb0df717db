namespace LORDEZO.DocumentViews.HWConfig
{
    partial class VTBHWEthercatPage
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VTBHWEthercatPage));
            this.lbTitle = new System.Windows.Forms.Label();
            this.mainToolbar = new System.Windows.Forms.ToolStrip();
            this.btnEnableEthercat = new LORDEZO.DocumentViews.HWConfig.PxCheckToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnImport = new System.Windows.Forms.ToolStripButton();
            this.mainToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.BackColor = System.Drawing.SystemColors.Highlight;
            this.lbTitle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(0, 0);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(503, 20);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "@_Configurazione Ethercat";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mainToolbar
            // 
            this.mainToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnEnableEthercat,
            this.toolStripSeparator1,
            this.btnImport});
            this.mainToolbar.Location = new System.Drawing.Point(0, 20);
            this.mainToolbar.Name = "mainToolbar";
            this.mainToolbar.Size = new System.Drawing.Size(503, 25);
            this.mainToolbar.TabIndex = 2;
            this.mainToolbar.Text = "toolStrip1";
            // 
            // btnEnableEthercat
            // 
            this.btnEnableEthercat.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnEnableEthercat.Name = "btnEnableEthercat";
            this.btnEnableEthercat.Size = new System.Drawing.Size(107, 22);
            this.btnEnableEthercat.Text = "@_Abilita Ethercat";
            this.btnEnableEthercat.SelectedBackColor = System.Drawing.Color.Red;
            this.btnEnableEthercat.SelectedForeColor = System.Drawing.Color.White;
            this.btnEnableEthercat.Click += new System.EventHandler(this.btnEnableEthercat_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnImport
            // 
            this.btnImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));
            this.btnImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(23, 22);
            this.btnImport.Text = "@_Importa";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // VTBHWEthercatPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainToolbar);
            this.Controls.Add(this.lbTitle);
            this.Name = "VTBHWEthercatPage";
            this.Size = new System.Drawing.Size(503, 349);
            this.mainToolbar.ResumeLayout(false);
            this.mainToolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.ToolStrip mainToolbar;
        private System.Windows.Forms.ToolStripButton btnImport;
        private PxCheckToolStripButton btnEnableEthercat;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
