namespace PxEtCatConfig
{
	partial class MainForm
	{
		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private PxEtCatConfig.MainCtrl mainCtrl;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.Button BtnInfo;
		private System.Windows.Forms.Button BtnGenera;
		private System.Windows.Forms.Button BtnImportCfg;

		/// <summary>
		/// Liberare le risorse in uso.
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

		#region Codice generato da Progettazione Windows Form

		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnInfo = new System.Windows.Forms.Button();
            this.BtnGenera = new System.Windows.Forms.Button();
            this.BtnImportCfg = new System.Windows.Forms.Button();
            this.mainCtrl = new PxEtCatConfig.MainCtrl();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BtnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnClose.Image = global::PxEtCatConfig.Properties.Resources.exit;
            this.BtnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnClose.Location = new System.Drawing.Point(261, 3);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(80, 39);
            this.BtnClose.TabIndex = 8;
            this.BtnClose.Text = "Exit";
            this.BtnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // BtnInfo
            // 
            this.BtnInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BtnInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnInfo.Image = global::PxEtCatConfig.Properties.Resources.about;
            this.BtnInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnInfo.Location = new System.Drawing.Point(175, 3);
            this.BtnInfo.Name = "BtnInfo";
            this.BtnInfo.Size = new System.Drawing.Size(80, 39);
            this.BtnInfo.TabIndex = 7;
            this.BtnInfo.Text = "Info";
            this.BtnInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnInfo.UseVisualStyleBackColor = true;
            this.BtnInfo.Click += new System.EventHandler(this.BtnInfo_Click);
            // 
            // BtnGenera
            // 
            this.BtnGenera.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BtnGenera.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnGenera.Image = global::PxEtCatConfig.Properties.Resources.disk_blue;
            this.BtnGenera.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnGenera.Location = new System.Drawing.Point(89, 3);
            this.BtnGenera.Name = "BtnGenera";
            this.BtnGenera.Size = new System.Drawing.Size(80, 39);
            this.BtnGenera.TabIndex = 6;
            this.BtnGenera.Text = "Save";
            this.BtnGenera.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnGenera.UseVisualStyleBackColor = true;
            this.BtnGenera.Click += new System.EventHandler(this.BtnGenera_Click);
            // 
            // BtnImportCfg
            // 
            this.BtnImportCfg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BtnImportCfg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnImportCfg.Image = global::PxEtCatConfig.Properties.Resources.folder_out;
            this.BtnImportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnImportCfg.Location = new System.Drawing.Point(3, 3);
            this.BtnImportCfg.Name = "BtnImportCfg";
            this.BtnImportCfg.Size = new System.Drawing.Size(80, 39);
            this.BtnImportCfg.TabIndex = 5;
            this.BtnImportCfg.Text = "Import";
            this.BtnImportCfg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnImportCfg.UseVisualStyleBackColor = true;
            this.BtnImportCfg.Click += new System.EventHandler(this.BtnImportCfg_Click);
            // 
            // mainCtrl
            // 
            this.mainCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainCtrl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mainCtrl.Location = new System.Drawing.Point(0, 43);
            this.mainCtrl.Name = "mainCtrl";
            this.mainCtrl.Size = new System.Drawing.Size(826, 415);
            this.mainCtrl.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(826, 458);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.BtnInfo);
            this.Controls.Add(this.BtnGenera);
            this.Controls.Add(this.BtnImportCfg);
            this.Controls.Add(this.mainCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.ResumeLayout(false);

		}

		#endregion
	}
}
