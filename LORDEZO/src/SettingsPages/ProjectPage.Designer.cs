namespace LORDEZO.SettingsPages
{
    partial class ProjectPage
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
            this.lbTitle = new System.Windows.Forms.Label();
            this.cbSavePrjBeforeCompile = new System.Windows.Forms.CheckBox();
            this.cbExecBackupOnSave = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbExecMultipleBackup = new System.Windows.Forms.CheckBox();
            this.cbSendProjectSourceToControl = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbVerboseData = new System.Windows.Forms.CheckBox();
            this.cbUseFastLDInstructions = new System.Windows.Forms.CheckBox();
            this.gbDebugSettings = new System.Windows.Forms.GroupBox();
            this.cbAdvancedDebug = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbDebugSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTitle.BackColor = System.Drawing.Color.DodgerBlue;
            this.lbTitle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(0, 0);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(548, 23);
            this.lbTitle.TabIndex = 2;
            this.lbTitle.Text = "@_Progetto";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbSavePrjBeforeCompile
            // 
            this.cbSavePrjBeforeCompile.AutoSize = true;
            this.cbSavePrjBeforeCompile.Location = new System.Drawing.Point(19, 30);
            this.cbSavePrjBeforeCompile.Name = "cbSavePrjBeforeCompile";
            this.cbSavePrjBeforeCompile.Size = new System.Drawing.Size(229, 17);
            this.cbSavePrjBeforeCompile.TabIndex = 3;
            this.cbSavePrjBeforeCompile.Text = "@_Salva progetto prima della compilazione";
            this.cbSavePrjBeforeCompile.UseVisualStyleBackColor = true;
            // 
            // cbExecBackupOnSave
            // 
            this.cbExecBackupOnSave.AutoSize = true;
            this.cbExecBackupOnSave.Location = new System.Drawing.Point(19, 53);
            this.cbExecBackupOnSave.Name = "cbExecBackupOnSave";
            this.cbExecBackupOnSave.Size = new System.Drawing.Size(248, 17);
            this.cbExecBackupOnSave.TabIndex = 4;
            this.cbExecBackupOnSave.Text = "@_Esegui il backup del progetto al salvataggio";
            this.cbExecBackupOnSave.UseVisualStyleBackColor = true;
            this.cbExecBackupOnSave.CheckedChanged += new System.EventHandler(this.cbExecBackupOnSave_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cbExecMultipleBackup);
            this.groupBox1.Controls.Add(this.cbSendProjectSourceToControl);
            this.groupBox1.Controls.Add(this.cbSavePrjBeforeCompile);
            this.groupBox1.Controls.Add(this.cbExecBackupOnSave);
            this.groupBox1.Location = new System.Drawing.Point(0, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(545, 150);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "@_Backup e salvataggi automatici";
            // 
            // cbExecMultipleBackup
            // 
            this.cbExecMultipleBackup.AutoSize = true;
            this.cbExecMultipleBackup.Location = new System.Drawing.Point(39, 76);
            this.cbExecMultipleBackup.Name = "cbExecMultipleBackup";
            this.cbExecMultipleBackup.Size = new System.Drawing.Size(148, 17);
            this.cbExecMultipleBackup.TabIndex = 6;
            this.cbExecMultipleBackup.Text = "@_Esegui backup multipli";
            this.cbExecMultipleBackup.UseVisualStyleBackColor = true;
            // 
            // cbSendProjectSourceToControl
            // 
            this.cbSendProjectSourceToControl.AutoSize = true;
            this.cbSendProjectSourceToControl.Location = new System.Drawing.Point(19, 99);
            this.cbSendProjectSourceToControl.Name = "cbSendProjectSourceToControl";
            this.cbSendProjectSourceToControl.Size = new System.Drawing.Size(349, 17);
            this.cbSendProjectSourceToControl.TabIndex = 5;
            this.cbSendProjectSourceToControl.Text = "@_Invia il sorgente del progetto ELSAVIA al controllo durante il download";
            this.cbSendProjectSourceToControl.UseVisualStyleBackColor = true;
            this.cbSendProjectSourceToControl.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbVerboseData);
            this.groupBox2.Controls.Add(this.cbUseFastLDInstructions);
            this.groupBox2.Location = new System.Drawing.Point(0, 182);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(548, 70);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "@_Opzioni di compilazione";
            // 
            // cbVerboseData
            // 
            this.cbVerboseData.AutoSize = true;
            this.cbVerboseData.Location = new System.Drawing.Point(19, 23);
            this.cbVerboseData.Name = "cbVerboseData";
            this.cbVerboseData.Size = new System.Drawing.Size(181, 17);
            this.cbVerboseData.TabIndex = 4;
            this.cbVerboseData.Text = "@_Visualizza informazioni estese";
            this.cbVerboseData.UseVisualStyleBackColor = true;
            // 
            // cbUseFastLDInstructions
            // 
            this.cbUseFastLDInstructions.AutoSize = true;
            this.cbUseFastLDInstructions.Location = new System.Drawing.Point(19, 46);
            this.cbUseFastLDInstructions.Name = "cbUseFastLDInstructions";
            this.cbUseFastLDInstructions.Size = new System.Drawing.Size(222, 17);
            this.cbUseFastLDInstructions.TabIndex = 4;
            this.cbUseFastLDInstructions.Text = "@_Usa funzioni veloci per schemi Ladder";
            this.cbUseFastLDInstructions.UseVisualStyleBackColor = true;
            this.cbUseFastLDInstructions.Visible = false;
            // 
            // gbDebugSettings
            // 
            this.gbDebugSettings.Controls.Add(this.cbAdvancedDebug);
            this.gbDebugSettings.Location = new System.Drawing.Point(0, 258);
            this.gbDebugSettings.Name = "gbDebugSettings";
            this.gbDebugSettings.Size = new System.Drawing.Size(548, 83);
            this.gbDebugSettings.TabIndex = 7;
            this.gbDebugSettings.TabStop = false;
            this.gbDebugSettings.Text = "@_Opzioni di debug";
            // 
            // cbAdvancedDebug
            // 
            this.cbAdvancedDebug.AutoSize = true;
            this.cbAdvancedDebug.Location = new System.Drawing.Point(19, 23);
            this.cbAdvancedDebug.Name = "cbAdvancedDebug";
            this.cbAdvancedDebug.Size = new System.Drawing.Size(151, 17);
            this.cbAdvancedDebug.TabIndex = 5;
            this.cbAdvancedDebug.Text = "@_Abilita debug avanzato";
            this.cbAdvancedDebug.UseVisualStyleBackColor = true;
            this.cbAdvancedDebug.CheckedChanged += new System.EventHandler(this.cbAdvancedDebug_CheckedChanged);
            // 
            // ProjectPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gbDebugSettings);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbTitle);
            this.Name = "ProjectPage";
            this.Size = new System.Drawing.Size(548, 379);
            this.Title = "@_Progetto";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbDebugSettings.ResumeLayout(false);
            this.gbDebugSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.CheckBox cbSavePrjBeforeCompile;
        private System.Windows.Forms.CheckBox cbExecBackupOnSave;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbUseFastLDInstructions;
        private System.Windows.Forms.CheckBox cbSendProjectSourceToControl;
        private System.Windows.Forms.CheckBox cbExecMultipleBackup;
        private System.Windows.Forms.GroupBox gbDebugSettings;
        private System.Windows.Forms.CheckBox cbVerboseData;
        private System.Windows.Forms.CheckBox cbAdvancedDebug;
    }
}
