namespace LORDEZO.DocumentViews.Structures
{
    partial class ELSAVIAStructuresForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIAStructuresForm));
			this.tsMain = new System.Windows.Forms.ToolStrip();
			this.tsbAddStruct = new System.Windows.Forms.ToolStripButton();
			this.tsbRemoveStruct = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbAddItem = new System.Windows.Forms.ToolStripButton();
			this.tsbRemoveItem = new System.Windows.Forms.ToolStripButton();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.slStructures = new LORDEZO.DocumentViews.Structures.ELSAVIAStructuresListView();
			this.tsMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// tsMain
			// 
			this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddStruct,
            this.tsbRemoveStruct,
            this.toolStripSeparator1,
            this.tsbAddItem,
            this.tsbRemoveItem});
			this.tsMain.Location = new System.Drawing.Point(0, 0);
			this.tsMain.Name = "tsMain";
			this.tsMain.Size = new System.Drawing.Size(493, 25);
			this.tsMain.TabIndex = 0;
			this.tsMain.Text = "toolStrip1";
			// 
			// tsbAddStruct
			// 
			this.tsbAddStruct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAddStruct.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddStruct.Image")));
			this.tsbAddStruct.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddStruct.Name = "tsbAddStruct";
			this.tsbAddStruct.Size = new System.Drawing.Size(23, 22);
			this.tsbAddStruct.Text = "@_Aggiunge struttura";
			this.tsbAddStruct.Click += new System.EventHandler(this.tsbAddStruct_Click);
			// 
			// tsbRemoveStruct
			// 
			this.tsbRemoveStruct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRemoveStruct.Image = ((System.Drawing.Image)(resources.GetObject("tsbRemoveStruct.Image")));
			this.tsbRemoveStruct.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRemoveStruct.Name = "tsbRemoveStruct";
			this.tsbRemoveStruct.Size = new System.Drawing.Size(23, 22);
			this.tsbRemoveStruct.Text = "@_Rimuove struttura";
			this.tsbRemoveStruct.Click += new System.EventHandler(this.tsbRemoveStruct_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbAddItem
			// 
			this.tsbAddItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAddItem.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddItem.Image")));
			this.tsbAddItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddItem.Name = "tsbAddItem";
			this.tsbAddItem.Size = new System.Drawing.Size(23, 22);
			this.tsbAddItem.Text = "@_Aggiunge elemento";
			this.tsbAddItem.Click += new System.EventHandler(this.tsbAddItem_Click);
			// 
			// tsbRemoveItem
			// 
			this.tsbRemoveItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRemoveItem.Image = ((System.Drawing.Image)(resources.GetObject("tsbRemoveItem.Image")));
			this.tsbRemoveItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRemoveItem.Name = "tsbRemoveItem";
			this.tsbRemoveItem.Size = new System.Drawing.Size(23, 22);
			this.tsbRemoveItem.Text = "@_Rimuove elemento";
			this.tsbRemoveItem.Click += new System.EventHandler(this.tsbRemoveItem_Click);
			// 
			// imgList
			// 
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			this.imgList.Images.SetKeyName(0, "structure.png");
			this.imgList.Images.SetKeyName(1, "bit.png");
			// 
			// slStructures
			// 
			this.slStructures.AllowColumnRisize = true;
			this.slStructures.AllowSubitemEdit = true;
			this.slStructures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.slStructures.AutoScroll = true;
			this.slStructures.AutoScrollMinSize = new System.Drawing.Size(500, 22);
			this.slStructures.BackColor = System.Drawing.Color.White;
			this.slStructures.CurrEditor = null;
			this.slStructures.EditorProvider = null;
			this.slStructures.HeaderHeight = 20;
			this.slStructures.ImageList = this.imgList;
			this.slStructures.ItemHeight = 20;
			this.slStructures.LinesColor = System.Drawing.SystemColors.Control;
			this.slStructures.Location = new System.Drawing.Point(3, 28);
			this.slStructures.Name = "slStructures";
			this.slStructures.OwnerDraw = true;
			this.slStructures.SendEvents = true;
			this.slStructures.ShowLines = true;
			this.slStructures.Size = new System.Drawing.Size(487, 305);
			this.slStructures.TabIndex = 1;
			this.slStructures.Target = null;
			// 
			// ELSAVIAStructuresForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.slStructures);
			this.Controls.Add(this.tsMain);
			this.Name = "ELSAVIAStructuresForm";
			this.Size = new System.Drawing.Size(493, 336);
			this.tsMain.ResumeLayout(false);
			this.tsMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip tsMain;
        private LORDEZO.DocumentViews.Structures.ELSAVIAStructuresListView slStructures;
        private System.Windows.Forms.ToolStripButton tsbAddItem;
        private System.Windows.Forms.ToolStripButton tsbRemoveItem;
        private System.Windows.Forms.ToolStripButton tsbAddStruct;
        private System.Windows.Forms.ToolStripButton tsbRemoveStruct;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ImageList imgList;
    }
}
