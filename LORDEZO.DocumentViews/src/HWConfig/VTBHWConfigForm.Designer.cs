namespace LORDEZO.DocumentViews.HWConfig
{
    partial class VTBHWConfigForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VTBHWConfigForm));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tvHWObjects = new System.Windows.Forms.TreeView();
            this.imgListTree = new System.Windows.Forms.ImageList(this.components);
            this.hwPager = new LORDEZO.Core.Controls.ELSAVIAPager();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tvHWObjects);
            this.splitContainer.Panel1MinSize = 200;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.hwPager);
            this.splitContainer.Size = new System.Drawing.Size(582, 458);
            this.splitContainer.SplitterDistance = 200;
            this.splitContainer.TabIndex = 2;
            // 
            // tvHWObjects
            // 
            this.tvHWObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvHWObjects.ImageIndex = 0;
            this.tvHWObjects.ImageList = this.imgListTree;
            this.tvHWObjects.Location = new System.Drawing.Point(3, 3);
            this.tvHWObjects.Name = "tvHWObjects";
            this.tvHWObjects.SelectedImageIndex = 0;
            this.tvHWObjects.Size = new System.Drawing.Size(194, 452);
            this.tvHWObjects.StateImageList = this.imgListTree;
            this.tvHWObjects.TabIndex = 0;
            this.tvHWObjects.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvHWObjects_AfterSelect);
            // 
            // imgListTree
            // 
            this.imgListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListTree.ImageStream")));
            this.imgListTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListTree.Images.SetKeyName(0, "cpu.png");
            this.imgListTree.Images.SetKeyName(1, "exp.png");
            this.imgListTree.Images.SetKeyName(2, "CANOpen.png");
            this.imgListTree.Images.SetKeyName(3, "hwethercat.png");
            // 
            // hwPager
            // 
            this.hwPager.BackColor = System.Drawing.Color.Transparent;
            this.hwPager.CurrentPage = null;
            this.hwPager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hwPager.Location = new System.Drawing.Point(0, 0);
            this.hwPager.Name = "hwPager";
            this.hwPager.Size = new System.Drawing.Size(378, 458);
            this.hwPager.TabIndex = 0;
            // 
            // VTBHWConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "VTBHWConfigForm";
            this.Size = new System.Drawing.Size(582, 458);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView tvHWObjects;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.ImageList imgListTree;
        private LORDEZO.Core.Controls.ELSAVIAPager hwPager;
    }
}
