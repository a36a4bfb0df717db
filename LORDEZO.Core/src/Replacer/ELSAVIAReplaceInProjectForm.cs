/*
 * A modal dialog that collects a search text, a replacement text and, through check boxes, the
 * project areas to search. On load it fills the combo with the saved search history and ticks the
 * areas stored in the shared find settings. On closing with OK and a non-empty search text it adds
 * that text to the history, stores the chosen areas and saves the settings; with an empty search
 * text it turns the result into Cancel.
 */
using Velrazo.Globalization;
using System;
using System.Windows.Forms;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Finder;

namespace LORDEZO.Core.Replacer
{
	/// <summary>
	/// Summary description for ELSAVIAReplaceInProjectForm.
	/// </summary>
	public class ELSAVIAReplaceInProjectForm : Form
	{
		private Velrazo.Globalization.LocaleMng localeMng;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbTextToFind;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cbVariables;
		private System.Windows.Forms.CheckBox cbCode;
		private System.Windows.Forms.Button btnClearHistory;
		private System.Windows.Forms.CheckBox cbObjects;
		private System.Windows.Forms.CheckBox cbStructures;
		private System.Windows.Forms.CheckBox cbCANOpen;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbTextToReplace;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Taken from the settings service in OnLoad, so it is null until the form loads.
		/// </summary>
		private ELSAVIAFindSettings _fSettings;

		public ELSAVIAReplaceInProjectForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Testo da cercare
		/// </summary>
		public string TextToFind
		{
			get{return cbTextToFind.Text;}
			set{cbTextToFind.Text = value;}
		}

		/// <summary>
		/// The replacement text is only exposed to the caller and never stored in the history.
		/// </summary>
		public string TextToReplace
		{
			get { return tbTextToReplace.Text; }
			set { tbTextToReplace.Text = value; }
		}

		/// <summary>
		/// Tipologia degli oggetti da cercare
		/// </summary>
		public FindSourceType FindSourceType
		{
			get
			{
				// Flags for all checked boxes are OR-ed together; with none checked the result
				// stays fstNull.
				FindSourceType fst = FindSourceType.fstNull;

				if (cbVariables.Checked)
					fst |= FindSourceType.fstVariables;

				if (cbCode.Checked)
					fst |= FindSourceType.fstCode;
				
				if (cbObjects.Checked)
					fst |= FindSourceType.fstObjects;

				if (cbStructures.Checked)
					fst |= FindSourceType.fstStructs;

                if (cbCANOpen.Checked)
                    fst |= FindSourceType.fstCANOpen;

                return fst;
			}
			set
			{
				// The setter only ticks boxes and never clears them, so it relies on the boxes
				// starting unchecked.
				if ((value & FindSourceType.fstVariables) != 0)
					cbVariables.Checked = true;

				if ((value & FindSourceType.fstCode) != 0)
					cbCode.Checked = true;

				if ((value & FindSourceType.fstObjects) != 0)
					cbObjects.Checked = true;

				if ((value & FindSourceType.fstStructs) != 0)
					cbStructures.Checked = true;

                if ((value & FindSourceType.fstCANOpen) != 0)
                    cbCANOpen.Checked = true;
            }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			_fSettings = ELSAVIAServiceManager.SettingsService.FindSettings;

            // Walking the list from its end puts its last entry first in the combo.
            for (int i = _fSettings.FindStrings.Count - 1; i >= 0; i--)
			{
				string s = _fSettings.FindStrings[i];
				cbTextToFind.Items.Add(s);
			}

			FindSourceType = _fSettings.FindSourceType;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
                // An empty search text on OK switches the result to Cancel, so nothing is recorded
                // and callers see a cancelled dialog.
                if (!string.IsNullOrEmpty(TextToFind))
				{
					_fSettings.FindStrings.AddFindString(TextToFind);
					_fSettings.FindSourceType = FindSourceType;
					
					ELSAVIAServiceManager.SettingsService.Save();
				}
				else
					DialogResult = DialogResult.Cancel;
			}
			base.OnFormClosed (e);
		}

		private void btnClearHistory_Click(object sender, EventArgs e)
		{
			// This clears the shared settings list in memory at once; it is saved to storage only
			// by a later OK close.
			_fSettings.FindStrings.Clear();
			cbTextToFind.Items.Clear();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.cbTextToFind = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCode = new System.Windows.Forms.CheckBox();
            this.cbVariables = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbCANOpen = new System.Windows.Forms.CheckBox();
            this.cbStructures = new System.Windows.Forms.CheckBox();
            this.cbObjects = new System.Windows.Forms.CheckBox();
            this.btnClearHistory = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbTextToReplace = new System.Windows.Forms.TextBox();
            this.localeMng = new Velrazo.Globalization.LocaleMng();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(306, 238);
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
            this.btnFind.Location = new System.Drawing.Point(225, 238);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 10;
            this.btnFind.Text = "@_Sostituisci";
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
            this.groupBox1.Controls.Add(this.cbVariables);
            this.groupBox1.Controls.Add(this.cbCode);
            this.groupBox1.Location = new System.Drawing.Point(12, 91);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(369, 141);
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
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "@_Sostituisci con";
            // 
            // tbTextToReplace
            // 
            this.tbTextToReplace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTextToReplace.Location = new System.Drawing.Point(12, 65);
            this.tbTextToReplace.Name = "tbTextToReplace";
            this.tbTextToReplace.Size = new System.Drawing.Size(301, 20);
            this.tbTextToReplace.TabIndex = 12;
            // 
            // localeMng
            // 
            this.localeMng.Form = this;
            // 
            // ELSAVIAReplaceInProjectForm
            // 
            this.AcceptButton = this.btnFind;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(393, 273);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbTextToReplace);
            this.Controls.Add(this.btnClearHistory);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbTextToFind);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ELSAVIAReplaceInProjectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "@_Sostituisci nel progetto";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
