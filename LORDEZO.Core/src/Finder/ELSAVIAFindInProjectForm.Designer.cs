namespace LORDEZO.Core.Finder
{
    partial class ELSAVIAFindInProjectForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.cbTextToFind = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbMaiuscole = new System.Windows.Forms.CheckBox();
            this.cbParolaIntera = new System.Windows.Forms.CheckBox();
            this.cbCode = new System.Windows.Forms.CheckBox();
            this.cbVariables = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbCANOpen = new System.Windows.Forms.CheckBox();
            this.cbStructures = new System.Windows.Forms.CheckBox();
            this.cbObjects = new System.Windows.Forms.CheckBox();
            this.btnClearHistory = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbAllOpenedDocuments = new System.Windows.Forms.RadioButton();
            this.rbAllProject = new System.Windows.Forms.RadioButton();
            this.localeMng = new Velrazo.Globalization.LocaleMng();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(306, 278);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "@_Annulla";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnFind
            // 
            this.btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFind.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnFind.Location = new System.Drawing.Point(225, 278);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 10;
            this.btnFind.Text = "@_Cerca";
            this.btnFind.UseVisualStyleBackColor = true;
            // 
            // cbTextToFind
            // 
            this.cbTextToFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTextToFind.FormattingEnabled = true;
            this.cbTextToFind.Location = new System.Drawing.Point(12, 25);
            this.cbTextToFind.Name = "cbTextToFind";
            this.cbTextToFind.Size = new System.Drawing.Size(301, 21);
            this.cbTextToFind.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "@_Trova";
            // 
            // cbMaiuscole
            // 
            this.cbMaiuscole.AutoSize = true;
            this.cbMaiuscole.Location = new System.Drawing.Point(201, 22);
            this.cbMaiuscole.Name = "cbMaiuscole";
            this.cbMaiuscole.Size = new System.Drawing.Size(149, 17);
            this.cbMaiuscole.TabIndex = 8;
            this.cbMaiuscole.Text = "@_Maiuscole / minuscole";
            this.cbMaiuscole.UseVisualStyleBackColor = true;
            this.cbMaiuscole.CheckedChanged += new System.EventHandler(this.cbMaiuscole_CheckedChanged);
            // 
            // cbParolaIntera
            // 
            this.cbParolaIntera.AutoSize = true;
            this.cbParolaIntera.Location = new System.Drawing.Point(201, 45);
            this.cbParolaIntera.Name = "cbParolaIntera";
            this.cbParolaIntera.Size = new System.Drawing.Size(102, 17);
            this.cbParolaIntera.TabIndex = 9;
            this.cbParolaIntera.Text = "@_Parola intera";
            this.cbParolaIntera.UseVisualStyleBackColor = true;
            this.cbParolaIntera.Visible = false;
            this.cbParolaIntera.CheckedChanged += new System.EventHandler(this.cbParolaIntera_CheckedChanged);
            // 
            // cbCode
            // 
            this.cbCode.AutoSize = true;
            this.cbCode.Location = new System.Drawing.Point(11, 45);
            this.cbCode.Name = "cbCode";
            this.cbCode.Size = new System.Drawing.Size(76, 17);
            this.cbCode.TabIndex = 7;
            this.cbCode.Text = "@_Codice";
            this.cbCode.UseVisualStyleBackColor = true;
            // 
            // cbVariables
            // 
            this.cbVariables.AutoSize = true;
            this.cbVariables.Location = new System.Drawing.Point(11, 22);
            this.cbVariables.Name = "cbVariables";
            this.cbVariables.Size = new System.Drawing.Size(79, 17);
            this.cbVariables.TabIndex = 6;
            this.cbVariables.Text = "@_Variabili";
            this.cbVariables.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cbCANOpen);
            this.groupBox1.Controls.Add(this.cbStructures);
            this.groupBox1.Controls.Add(this.cbObjects);
            this.groupBox1.Controls.Add(this.cbMaiuscole);
            this.groupBox1.Controls.Add(this.cbParolaIntera);
            this.groupBox1.Controls.Add(this.cbVariables);
            this.groupBox1.Controls.Add(this.cbCode);
            this.groupBox1.Location = new System.Drawing.Point(12, 128);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(369, 144);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "@_Opzioni di ricerca";
            // 
            // cbCANOpen
            // 
            this.cbCANOpen.AutoSize = true;
            this.cbCANOpen.Location = new System.Drawing.Point(11, 114);
            this.cbCANOpen.Name = "cbCANOpen";
            this.cbCANOpen.Size = new System.Drawing.Size(164, 17);
            this.cbCANOpen.TabIndex = 12;
            this.cbCANOpen.Text = "@_Configurazione CANOpen";
            this.cbCANOpen.UseVisualStyleBackColor = true;
            // 
            // cbStructures
            // 
            this.cbStructures.AutoSize = true;
            this.cbStructures.Location = new System.Drawing.Point(11, 91);
            this.cbStructures.Name = "cbStructures";
            this.cbStructures.Size = new System.Drawing.Size(83, 17);
            this.cbStructures.TabIndex = 11;
            this.cbStructures.Text = "@_Strutture";
            this.cbStructures.UseVisualStyleBackColor = true;
            // 
            // cbObjects
            // 
            this.cbObjects.AutoSize = true;
            this.cbObjects.Location = new System.Drawing.Point(11, 68);
            this.cbObjects.Name = "cbObjects";
            this.cbObjects.Size = new System.Drawing.Size(77, 17);
            this.cbObjects.TabIndex = 10;
            this.cbObjects.Text = "@_Oggetti";
            this.cbObjects.UseVisualStyleBackColor = true;
            // 
            // btnClearHistory
            // 
            this.btnClearHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearHistory.Location = new System.Drawing.Point(319, 23);
            this.btnClearHistory.Name = "btnClearHistory";
            this.btnClearHistory.Size = new System.Drawing.Size(62, 23);
            this.btnClearHistory.TabIndex = 1;
            this.btnClearHistory.Text = "@_Svuota";
            this.btnClearHistory.UseVisualStyleBackColor = true;
            this.btnClearHistory.Click += new System.EventHandler(this.btnClearHistory_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.rbAllOpenedDocuments);
            this.groupBox3.Controls.Add(this.rbAllProject);
            this.groupBox3.Location = new System.Drawing.Point(12, 53);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(369, 70);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "@_Cerca in";
            // 
            // rbAllOpenedDocuments
            // 
            this.rbAllOpenedDocuments.Location = new System.Drawing.Point(11, 42);
            this.rbAllOpenedDocuments.Name = "rbAllOpenedDocuments";
            this.rbAllOpenedDocuments.Size = new System.Drawing.Size(243, 17);
            this.rbAllOpenedDocuments.TabIndex = 4;
            this.rbAllOpenedDocuments.TabStop = true;
            this.rbAllOpenedDocuments.Text = "@_Documenti aperti";
            this.rbAllOpenedDocuments.UseVisualStyleBackColor = true;
            this.rbAllOpenedDocuments.Visible = false;
            // 
            // rbAllProject
            // 
            this.rbAllProject.Location = new System.Drawing.Point(11, 19);
            this.rbAllProject.Name = "rbAllProject";
            this.rbAllProject.Size = new System.Drawing.Size(243, 17);
            this.rbAllProject.TabIndex = 3;
            this.rbAllProject.TabStop = true;
            this.rbAllProject.Text = "@_Tutto il progetto";
            this.rbAllProject.UseVisualStyleBackColor = true;
            // 
            // localeMng
            // 
            this.localeMng.Form = this;
            // 
            // ELSAVIAFindInProjectForm
            // 
            this.AcceptButton = this.btnFind;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(393, 313);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnClearHistory);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbTextToFind);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ELSAVIAFindInProjectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "@_Cerca nel progetto";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private Velrazo.Globalization.LocaleMng localeMng;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbTextToFind;
        private System.Windows.Forms.CheckBox cbParolaIntera;
        private System.Windows.Forms.CheckBox cbMaiuscole;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbVariables;
        private System.Windows.Forms.CheckBox cbCode;
        private System.Windows.Forms.Button btnClearHistory;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbAllOpenedDocuments;
        private System.Windows.Forms.RadioButton rbAllProject;
        private System.Windows.Forms.CheckBox cbObjects;
        private System.Windows.Forms.CheckBox cbStructures;
        private System.Windows.Forms.CheckBox cbCANOpen;


    }
}
