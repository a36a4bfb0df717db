using System;

namespace LORDEZO.DocumentViews.ObjectsEditor {
	partial class ELSAVIAObjectsEditorNewCtrl : System.Windows.Forms.UserControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				System.Windows.Forms.Application.Idle -= new EventHandler(Application_Idle);
			}
			if (disposing && (components != null)) {
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIAObjectsEditorNewCtrl));
			this.tcMain = new System.Windows.Forms.TabControl();
			this.tpGenerals = new System.Windows.Forms.TabPage();
			this.tbVersion = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.tbID = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tbObjectName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnSelectEDS = new System.Windows.Forms.Button();
			this.lbEDSFilename = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnSelectImage = new System.Windows.Forms.Button();
			this.pbImage = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbEnableEthercat = new System.Windows.Forms.CheckBox();
			this.cbEnableCANOpen = new System.Windows.Forms.CheckBox();
			this.tpProperties = new System.Windows.Forms.TabPage();
			this.label5 = new System.Windows.Forms.Label();
			this.pnEvents = new System.Windows.Forms.Panel();
			this.lvEvents = new LORDEZO.DocumentViews.ObjectsEditor.ELSAVIAObjectEditorEventsListView();
			this.toolStripEvents = new System.Windows.Forms.ToolStrip();
			this.tsbtnAddEvent = new System.Windows.Forms.ToolStripButton();
			this.tsbtnRemoveEvent = new System.Windows.Forms.ToolStripButton();
			this.label4 = new System.Windows.Forms.Label();
			this.pnProperties = new System.Windows.Forms.Panel();
			this.toolStripProperties = new System.Windows.Forms.ToolStrip();
			this.tsbtnAddProperty = new System.Windows.Forms.ToolStripButton();
			this.tsbtnRemoveProperties = new System.Windows.Forms.ToolStripButton();
			this.tsbtnMoveUp = new System.Windows.Forms.ToolStripButton();
			this.tsbtmMoveDown = new System.Windows.Forms.ToolStripButton();
			this.lvProperties = new LORDEZO.DocumentViews.ObjectsEditor.ELSAVIAObjectEditorPropertiesListView();
			this.tpVariables = new System.Windows.Forms.TabPage();
			this.rbVarProperties = new System.Windows.Forms.RadioButton();
			this.cbFixed = new System.Windows.Forms.RadioButton();
			this.cbStatic = new System.Windows.Forms.RadioButton();
			this.cbSDO = new System.Windows.Forms.RadioButton();
			this.cbDefines = new System.Windows.Forms.RadioButton();
			this.cbBits = new System.Windows.Forms.RadioButton();
			this.cbGlobals = new System.Windows.Forms.RadioButton();
			this.tbVariablesCode = new FastColoredTextBoxNS.FastColoredTextBox();
			this.tpCode = new System.Windows.Forms.TabPage();
			this.rbMainFunctions = new System.Windows.Forms.RadioButton();
			this.rbMainCycle = new System.Windows.Forms.RadioButton();
			this.rbMainMasterEvent = new System.Windows.Forms.RadioButton();
			this.rbMainInit = new System.Windows.Forms.RadioButton();
			this.rbTaskTimeCycle = new System.Windows.Forms.RadioButton();
			this.rbTaskPlcCycle = new System.Windows.Forms.RadioButton();
			this.rbTaskplcInit = new System.Windows.Forms.RadioButton();
			this.tbSourceCode = new ValmeTix.Forms.Editors.Text.ELSAVIA.PxELSAVIATextCodeEditor();
			this.tsMain = new System.Windows.Forms.ToolStrip();
			this.btnSave = new System.Windows.Forms.ToolStripButton();
			this.btnInsertCryptTags = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnCryptCode = new System.Windows.Forms.ToolStripButton();
			this.btnDecryptCode = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.tbPassword = new System.Windows.Forms.ToolStripTextBox();
			this.tcMain.SuspendLayout();
			this.tpGenerals.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
			this.tpProperties.SuspendLayout();
			this.pnEvents.SuspendLayout();
			this.toolStripEvents.SuspendLayout();
			this.pnProperties.SuspendLayout();
			this.toolStripProperties.SuspendLayout();
			this.tpVariables.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbVariablesCode)).BeginInit();
			this.tpCode.SuspendLayout();
			this.tsMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcMain
			// 
			this.tcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tcMain.Controls.Add(this.tpGenerals);
			this.tcMain.Controls.Add(this.tpProperties);
			this.tcMain.Controls.Add(this.tpVariables);
			this.tcMain.Controls.Add(this.tpCode);
			this.tcMain.Location = new System.Drawing.Point(0, 28);
			this.tcMain.Name = "tcMain";
			this.tcMain.SelectedIndex = 0;
			this.tcMain.Size = new System.Drawing.Size(708, 340);
			this.tcMain.TabIndex = 3;
			// 
			// tpGenerals
			// 
			this.tpGenerals.Controls.Add(this.tbVersion);
			this.tpGenerals.Controls.Add(this.label7);
			this.tpGenerals.Controls.Add(this.tbID);
			this.tpGenerals.Controls.Add(this.label6);
			this.tpGenerals.Controls.Add(this.tbObjectName);
			this.tpGenerals.Controls.Add(this.label3);
			this.tpGenerals.Controls.Add(this.btnSelectEDS);
			this.tpGenerals.Controls.Add(this.lbEDSFilename);
			this.tpGenerals.Controls.Add(this.label2);
			this.tpGenerals.Controls.Add(this.btnSelectImage);
			this.tpGenerals.Controls.Add(this.pbImage);
			this.tpGenerals.Controls.Add(this.label1);
			this.tpGenerals.Controls.Add(this.cbEnableEthercat);
			this.tpGenerals.Controls.Add(this.cbEnableCANOpen);
			this.tpGenerals.Location = new System.Drawing.Point(4, 22);
			this.tpGenerals.Name = "tpGenerals";
			this.tpGenerals.Size = new System.Drawing.Size(700, 314);
			this.tpGenerals.TabIndex = 5;
			this.tpGenerals.Text = "@_Impostazioni generali";
			this.tpGenerals.UseVisualStyleBackColor = true;
			// 
			// tbVersion
			// 
			this.tbVersion.Location = new System.Drawing.Point(318, 45);
			this.tbVersion.Name = "tbVersion";
			this.tbVersion.Size = new System.Drawing.Size(72, 20);
			this.tbVersion.TabIndex = 13;
			this.tbVersion.TextChanged += new System.EventHandler(this.Input_TextChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(316, 19);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(74, 23);
			this.label7.TabIndex = 12;
			this.label7.Text = "@_Versione";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbID
			// 
			this.tbID.Location = new System.Drawing.Point(223, 45);
			this.tbID.Name = "tbID";
			this.tbID.Size = new System.Drawing.Size(72, 20);
			this.tbID.TabIndex = 11;
			this.tbID.TextChanged += new System.EventHandler(this.Input_TextChanged);
			this.tbID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbID_KeyPress);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(220, 19);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(54, 23);
			this.label6.TabIndex = 10;
			this.label6.Text = "@_ID";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbObjectName
			// 
			this.tbObjectName.Location = new System.Drawing.Point(37, 46);
			this.tbObjectName.Name = "tbObjectName";
			this.tbObjectName.Size = new System.Drawing.Size(163, 20);
			this.tbObjectName.TabIndex = 9;
			this.tbObjectName.TextChanged += new System.EventHandler(this.Input_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(34, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(83, 23);
			this.label3.TabIndex = 8;
			this.label3.Text = "@_Nome";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnSelectEDS
			// 
			this.btnSelectEDS.Location = new System.Drawing.Point(292, 122);
			this.btnSelectEDS.Name = "btnSelectEDS";
			this.btnSelectEDS.Size = new System.Drawing.Size(37, 23);
			this.btnSelectEDS.TabIndex = 7;
			this.btnSelectEDS.Text = "...";
			this.btnSelectEDS.UseVisualStyleBackColor = true;
			this.btnSelectEDS.Click += new System.EventHandler(this.btnSelectEDS_Click);
			// 
			// lbEDSFilename
			// 
			this.lbEDSFilename.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbEDSFilename.Location = new System.Drawing.Point(123, 124);
			this.lbEDSFilename.Name = "lbEDSFilename";
			this.lbEDSFilename.Size = new System.Drawing.Size(163, 20);
			this.lbEDSFilename.TabIndex = 6;
			this.lbEDSFilename.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(34, 122);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(83, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "@_File EDS";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnSelectImage
			// 
			this.btnSelectImage.Location = new System.Drawing.Point(177, 261);
			this.btnSelectImage.Name = "btnSelectImage";
			this.btnSelectImage.Size = new System.Drawing.Size(37, 23);
			this.btnSelectImage.TabIndex = 4;
			this.btnSelectImage.Text = "...";
			this.btnSelectImage.UseVisualStyleBackColor = true;
			this.btnSelectImage.Click += new System.EventHandler(this.btnSelectImage_Click);
			// 
			// pbImage
			// 
			this.pbImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbImage.Location = new System.Drawing.Point(123, 256);
			this.pbImage.Name = "pbImage";
			this.pbImage.Size = new System.Drawing.Size(32, 32);
			this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbImage.TabIndex = 3;
			this.pbImage.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(34, 256);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(83, 32);
			this.label1.TabIndex = 2;
			this.label1.Text = "@_Immagine";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbEnableEthercat
			// 
			this.cbEnableEthercat.Location = new System.Drawing.Point(37, 188);
			this.cbEnableEthercat.Name = "cbEnableEthercat";
			this.cbEnableEthercat.Size = new System.Drawing.Size(177, 24);
			this.cbEnableEthercat.TabIndex = 1;
			this.cbEnableEthercat.Text = "@_Abilita Ethercat";
			this.cbEnableEthercat.UseVisualStyleBackColor = true;
			this.cbEnableEthercat.CheckedChanged += new System.EventHandler(this.cbEnableEthercat_CheckedChanged);
			// 
			// cbEnableCANOpen
			// 
			this.cbEnableCANOpen.Location = new System.Drawing.Point(37, 95);
			this.cbEnableCANOpen.Name = "cbEnableCANOpen";
			this.cbEnableCANOpen.Size = new System.Drawing.Size(137, 24);
			this.cbEnableCANOpen.TabIndex = 0;
			this.cbEnableCANOpen.Text = "@_Abilita CANOpen";
			this.cbEnableCANOpen.UseVisualStyleBackColor = true;
			this.cbEnableCANOpen.CheckedChanged += new System.EventHandler(this.cbEnableCANOpen_CheckedChanged);
			// 
			// tpProperties
			// 
			this.tpProperties.Controls.Add(this.label5);
			this.tpProperties.Controls.Add(this.pnEvents);
			this.tpProperties.Controls.Add(this.label4);
			this.tpProperties.Controls.Add(this.pnProperties);
			this.tpProperties.Location = new System.Drawing.Point(4, 22);
			this.tpProperties.Name = "tpProperties";
			this.tpProperties.Padding = new System.Windows.Forms.Padding(3);
			this.tpProperties.Size = new System.Drawing.Size(700, 314);
			this.tpProperties.TabIndex = 0;
			this.tpProperties.Text = "@_Proprietà ed eventi";
			this.tpProperties.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.BackColor = System.Drawing.SystemColors.Highlight;
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label5.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.label5.Location = new System.Drawing.Point(6, 145);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(688, 19);
			this.label5.TabIndex = 6;
			this.label5.Text = "@_Eventi";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnEvents
			// 
			this.pnEvents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnEvents.Controls.Add(this.lvEvents);
			this.pnEvents.Controls.Add(this.toolStripEvents);
			this.pnEvents.Location = new System.Drawing.Point(0, 167);
			this.pnEvents.Name = "pnEvents";
			this.pnEvents.Size = new System.Drawing.Size(700, 147);
			this.pnEvents.TabIndex = 6;
			// 
			// lvEvents
			// 
			this.lvEvents.AllowColumnRisize = true;
			this.lvEvents.AllowSubitemEdit = true;
			this.lvEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvEvents.AutoScroll = true;
			this.lvEvents.AutoScrollMinSize = new System.Drawing.Size(580, 22);
			this.lvEvents.CurrEditor = null;
			this.lvEvents.EditorProvider = null;
			this.lvEvents.HeaderHeight = 20;
			this.lvEvents.ImageList = null;
			this.lvEvents.ItemHeight = 20;
			this.lvEvents.LinesColor = System.Drawing.SystemColors.Control;
			this.lvEvents.Location = new System.Drawing.Point(0, 25);
			this.lvEvents.Name = "lvEvents";
			this.lvEvents.ObjectEvents = null;
			this.lvEvents.OwnerDraw = true;
			this.lvEvents.SendEvents = true;
			this.lvEvents.ShowLines = true;
			this.lvEvents.Size = new System.Drawing.Size(700, 123);
			this.lvEvents.TabIndex = 4;
			this.lvEvents.SubItemEndEdit += new Velrazo.TreeListView.SubItemEndEdit(this.lvEvents_SubItemEndEdit);
			// 
			// toolStripEvents
			// 
			this.toolStripEvents.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAddEvent,
            this.tsbtnRemoveEvent});
			this.toolStripEvents.Location = new System.Drawing.Point(0, 0);
			this.toolStripEvents.Name = "toolStripEvents";
			this.toolStripEvents.Size = new System.Drawing.Size(700, 25);
			this.toolStripEvents.TabIndex = 3;
			this.toolStripEvents.Text = "toolStripEvents";
			// 
			// tsbtnAddEvent
			// 
			this.tsbtnAddEvent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnAddEvent.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAddEvent.Image")));
			this.tsbtnAddEvent.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnAddEvent.Name = "tsbtnAddEvent";
			this.tsbtnAddEvent.Size = new System.Drawing.Size(23, 22);
			this.tsbtnAddEvent.Text = "@_Aggiungi";
			this.tsbtnAddEvent.Click += new System.EventHandler(this.tsbtnAddEvent_Click);
			// 
			// tsbtnRemoveEvent
			// 
			this.tsbtnRemoveEvent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnRemoveEvent.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRemoveEvent.Image")));
			this.tsbtnRemoveEvent.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnRemoveEvent.Name = "tsbtnRemoveEvent";
			this.tsbtnRemoveEvent.Size = new System.Drawing.Size(23, 22);
			this.tsbtnRemoveEvent.Text = "@_Rimuovi";
			this.tsbtnRemoveEvent.Click += new System.EventHandler(this.tsbtnRemoveEvent_Click);
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.BackColor = System.Drawing.SystemColors.Highlight;
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label4.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.label4.Location = new System.Drawing.Point(6, 3);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(688, 19);
			this.label4.TabIndex = 5;
			this.label4.Text = "@_Proprietà";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnProperties
			// 
			this.pnProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnProperties.Controls.Add(this.toolStripProperties);
			this.pnProperties.Controls.Add(this.lvProperties);
			this.pnProperties.Location = new System.Drawing.Point(0, 22);
			this.pnProperties.Name = "pnProperties";
			this.pnProperties.Size = new System.Drawing.Size(700, 120);
			this.pnProperties.TabIndex = 4;
			// 
			// toolStripProperties
			// 
			this.toolStripProperties.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAddProperty,
            this.tsbtnRemoveProperties,
            this.tsbtnMoveUp,
            this.tsbtmMoveDown});
			this.toolStripProperties.Location = new System.Drawing.Point(0, 0);
			this.toolStripProperties.Name = "toolStripProperties";
			this.toolStripProperties.Size = new System.Drawing.Size(700, 25);
			this.toolStripProperties.TabIndex = 2;
			this.toolStripProperties.Text = "toolStripInternalVars";
			// 
			// tsbtnAddProperty
			// 
			this.tsbtnAddProperty.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnAddProperty.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAddProperty.Image")));
			this.tsbtnAddProperty.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnAddProperty.Name = "tsbtnAddProperty";
			this.tsbtnAddProperty.Size = new System.Drawing.Size(23, 22);
			this.tsbtnAddProperty.Text = "@_Aggiungi";
			this.tsbtnAddProperty.Click += new System.EventHandler(this.tsbtnAddProperty_Click);
			// 
			// tsbtnRemoveProperties
			// 
			this.tsbtnRemoveProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnRemoveProperties.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRemoveProperties.Image")));
			this.tsbtnRemoveProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnRemoveProperties.Name = "tsbtnRemoveProperties";
			this.tsbtnRemoveProperties.Size = new System.Drawing.Size(23, 22);
			this.tsbtnRemoveProperties.Text = "@_Rimuovi";
			this.tsbtnRemoveProperties.Click += new System.EventHandler(this.tsbtnRemoveProperties_Click);
			// 
			// tsbtnMoveUp
			// 
			this.tsbtnMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnMoveUp.Image")));
			this.tsbtnMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnMoveUp.Name = "tsbtnMoveUp";
			this.tsbtnMoveUp.Size = new System.Drawing.Size(23, 22);
			this.tsbtnMoveUp.Text = "@_Sposta su";
			this.tsbtnMoveUp.Visible = false;
			// 
			// tsbtmMoveDown
			// 
			this.tsbtmMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtmMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("tsbtmMoveDown.Image")));
			this.tsbtmMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtmMoveDown.Name = "tsbtmMoveDown";
			this.tsbtmMoveDown.Size = new System.Drawing.Size(23, 22);
			this.tsbtmMoveDown.Text = "@_Sposta giu";
			this.tsbtmMoveDown.Visible = false;
			// 
			// lvProperties
			// 
			this.lvProperties.AllowColumnRisize = true;
			this.lvProperties.AllowSubitemEdit = true;
			this.lvProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvProperties.AutoScroll = true;
			this.lvProperties.AutoScrollMinSize = new System.Drawing.Size(980, 22);
			this.lvProperties.CurrEditor = null;
			this.lvProperties.EditorProvider = this.lvProperties;
			this.lvProperties.HeaderHeight = 20;
			this.lvProperties.ImageList = null;
			this.lvProperties.ItemHeight = 20;
			this.lvProperties.LinesColor = System.Drawing.SystemColors.Control;
			this.lvProperties.Location = new System.Drawing.Point(0, 24);
			this.lvProperties.Name = "lvProperties";
			this.lvProperties.OwnerDraw = true;
			this.lvProperties.Properties = null;
			this.lvProperties.SendEvents = true;
			this.lvProperties.ShowLines = true;
			this.lvProperties.Size = new System.Drawing.Size(700, 96);
			this.lvProperties.TabIndex = 3;
			this.lvProperties.SubItemEndEdit += new Velrazo.TreeListView.SubItemEndEdit(this.lvProperties_SubItemEndEdit);
			// 
			// tpVariables
			// 
			this.tpVariables.Controls.Add(this.rbVarProperties);
			this.tpVariables.Controls.Add(this.cbFixed);
			this.tpVariables.Controls.Add(this.cbStatic);
			this.tpVariables.Controls.Add(this.cbSDO);
			this.tpVariables.Controls.Add(this.cbDefines);
			this.tpVariables.Controls.Add(this.cbBits);
			this.tpVariables.Controls.Add(this.cbGlobals);
			this.tpVariables.Controls.Add(this.tbVariablesCode);
			this.tpVariables.Location = new System.Drawing.Point(4, 22);
			this.tpVariables.Name = "tpVariables";
			this.tpVariables.Padding = new System.Windows.Forms.Padding(3);
			this.tpVariables.Size = new System.Drawing.Size(700, 314);
			this.tpVariables.TabIndex = 1;
			this.tpVariables.Text = "@_Variabili";
			this.tpVariables.UseVisualStyleBackColor = true;
			// 
			// rbVarProperties
			// 
			this.rbVarProperties.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbVarProperties.Location = new System.Drawing.Point(284, 0);
			this.rbVarProperties.Name = "rbVarProperties";
			this.rbVarProperties.Size = new System.Drawing.Size(70, 25);
			this.rbVarProperties.TabIndex = 6;
			this.rbVarProperties.TabStop = true;
			this.rbVarProperties.Text = "Properties";
			this.rbVarProperties.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbVarProperties.UseVisualStyleBackColor = true;
			this.rbVarProperties.CheckedChanged += new System.EventHandler(this.rbVariables_CheckedChanged);
			// 
			// cbFixed
			// 
			this.cbFixed.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbFixed.Location = new System.Drawing.Point(355, 0);
			this.cbFixed.Name = "cbFixed";
			this.cbFixed.Size = new System.Drawing.Size(70, 25);
			this.cbFixed.TabIndex = 6;
			this.cbFixed.TabStop = true;
			this.cbFixed.Text = "Fixed";
			this.cbFixed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbFixed.UseVisualStyleBackColor = true;
			this.cbFixed.Visible = false;
			this.cbFixed.CheckedChanged += new System.EventHandler(this.rbVariables_CheckedChanged);
			// 
			// cbStatic
			// 
			this.cbStatic.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbStatic.Location = new System.Drawing.Point(426, 0);
			this.cbStatic.Name = "cbStatic";
			this.cbStatic.Size = new System.Drawing.Size(70, 25);
			this.cbStatic.TabIndex = 5;
			this.cbStatic.TabStop = true;
			this.cbStatic.Text = "Static";
			this.cbStatic.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbStatic.UseVisualStyleBackColor = true;
			this.cbStatic.Visible = false;
			this.cbStatic.CheckedChanged += new System.EventHandler(this.rbVariables_CheckedChanged);
			// 
			// cbSDO
			// 
			this.cbSDO.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbSDO.Location = new System.Drawing.Point(213, 0);
			this.cbSDO.Name = "cbSDO";
			this.cbSDO.Size = new System.Drawing.Size(70, 25);
			this.cbSDO.TabIndex = 4;
			this.cbSDO.TabStop = true;
			this.cbSDO.Text = "SDO";
			this.cbSDO.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbSDO.UseVisualStyleBackColor = true;
			this.cbSDO.CheckedChanged += new System.EventHandler(this.rbVariables_CheckedChanged);
			// 
			// cbDefines
			// 
			this.cbDefines.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbDefines.Location = new System.Drawing.Point(142, 0);
			this.cbDefines.Name = "cbDefines";
			this.cbDefines.Size = new System.Drawing.Size(70, 25);
			this.cbDefines.TabIndex = 3;
			this.cbDefines.TabStop = true;
			this.cbDefines.Text = "Defines";
			this.cbDefines.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbDefines.UseVisualStyleBackColor = true;
			this.cbDefines.CheckedChanged += new System.EventHandler(this.rbVariables_CheckedChanged);
			// 
			// cbBits
			// 
			this.cbBits.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbBits.Location = new System.Drawing.Point(71, 0);
			this.cbBits.Name = "cbBits";
			this.cbBits.Size = new System.Drawing.Size(70, 25);
			this.cbBits.TabIndex = 2;
			this.cbBits.TabStop = true;
			this.cbBits.Text = "Bits";
			this.cbBits.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbBits.UseVisualStyleBackColor = true;
			this.cbBits.CheckedChanged += new System.EventHandler(this.rbVariables_CheckedChanged);
			// 
			// cbGlobals
			// 
			this.cbGlobals.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbGlobals.Location = new System.Drawing.Point(0, 0);
			this.cbGlobals.Name = "cbGlobals";
			this.cbGlobals.Size = new System.Drawing.Size(70, 25);
			this.cbGlobals.TabIndex = 1;
			this.cbGlobals.TabStop = true;
			this.cbGlobals.Text = "Globals";
			this.cbGlobals.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbGlobals.UseVisualStyleBackColor = true;
			this.cbGlobals.CheckedChanged += new System.EventHandler(this.rbVariables_CheckedChanged);
			// 
			// tbVariablesCode
			// 
			this.tbVariablesCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbVariablesCode.AutoScrollMinSize = new System.Drawing.Size(2, 14);
			this.tbVariablesCode.BackBrush = null;
			this.tbVariablesCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbVariablesCode.CharHeight = 14;
			this.tbVariablesCode.CharWidth = 8;
			this.tbVariablesCode.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.tbVariablesCode.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.tbVariablesCode.IsReplaceMode = false;
			this.tbVariablesCode.Location = new System.Drawing.Point(0, 25);
			this.tbVariablesCode.Name = "tbVariablesCode";
			this.tbVariablesCode.Paddings = new System.Windows.Forms.Padding(0);
			this.tbVariablesCode.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
			this.tbVariablesCode.Size = new System.Drawing.Size(699, 288);
			this.tbVariablesCode.TabIndex = 0;
			this.tbVariablesCode.Zoom = 100;
			this.tbVariablesCode.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.TbSourceCode_TextChanged);
			// 
			// tpCode
			// 
			this.tpCode.Controls.Add(this.rbMainFunctions);
			this.tpCode.Controls.Add(this.rbMainCycle);
			this.tpCode.Controls.Add(this.rbMainMasterEvent);
			this.tpCode.Controls.Add(this.rbMainInit);
			this.tpCode.Controls.Add(this.rbTaskTimeCycle);
			this.tpCode.Controls.Add(this.rbTaskPlcCycle);
			this.tpCode.Controls.Add(this.rbTaskplcInit);
			this.tpCode.Controls.Add(this.tbSourceCode);
			this.tpCode.Location = new System.Drawing.Point(4, 22);
			this.tpCode.Name = "tpCode";
			this.tpCode.Size = new System.Drawing.Size(700, 314);
			this.tpCode.TabIndex = 4;
			this.tpCode.Text = "@_Codice";
			this.tpCode.UseVisualStyleBackColor = true;
			// 
			// rbMainFunctions
			// 
			this.rbMainFunctions.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbMainFunctions.Location = new System.Drawing.Point(682, 0);
			this.rbMainFunctions.Name = "rbMainFunctions";
			this.rbMainFunctions.Size = new System.Drawing.Size(100, 25);
			this.rbMainFunctions.TabIndex = 9;
			this.rbMainFunctions.TabStop = true;
			this.rbMainFunctions.Text = "Main - Functions";
			this.rbMainFunctions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbMainFunctions.UseVisualStyleBackColor = true;
			this.rbMainFunctions.CheckedChanged += new System.EventHandler(this.rbCode_CheckedChanged);
			// 
			// rbMainCycle
			// 
			this.rbMainCycle.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbMainCycle.Location = new System.Drawing.Point(572, 0);
			this.rbMainCycle.Name = "rbMainCycle";
			this.rbMainCycle.Size = new System.Drawing.Size(110, 25);
			this.rbMainCycle.TabIndex = 8;
			this.rbMainCycle.TabStop = true;
			this.rbMainCycle.Text = "Main - Cycle";
			this.rbMainCycle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbMainCycle.UseVisualStyleBackColor = true;
			this.rbMainCycle.CheckedChanged += new System.EventHandler(this.rbCode_CheckedChanged);
			// 
			// rbMainMasterEvent
			// 
			this.rbMainMasterEvent.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbMainMasterEvent.Location = new System.Drawing.Point(460, 0);
			this.rbMainMasterEvent.Name = "rbMainMasterEvent";
			this.rbMainMasterEvent.Size = new System.Drawing.Size(112, 25);
			this.rbMainMasterEvent.TabIndex = 7;
			this.rbMainMasterEvent.TabStop = true;
			this.rbMainMasterEvent.Text = "Main - MasterEvents";
			this.rbMainMasterEvent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbMainMasterEvent.UseVisualStyleBackColor = true;
			this.rbMainMasterEvent.CheckedChanged += new System.EventHandler(this.rbCode_CheckedChanged);
			// 
			// rbMainInit
			// 
			this.rbMainInit.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbMainInit.Location = new System.Drawing.Point(348, 0);
			this.rbMainInit.Name = "rbMainInit";
			this.rbMainInit.Size = new System.Drawing.Size(112, 25);
			this.rbMainInit.TabIndex = 6;
			this.rbMainInit.TabStop = true;
			this.rbMainInit.Text = "Main - Init";
			this.rbMainInit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbMainInit.UseVisualStyleBackColor = true;
			this.rbMainInit.CheckedChanged += new System.EventHandler(this.rbCode_CheckedChanged);
			// 
			// rbTaskTimeCycle
			// 
			this.rbTaskTimeCycle.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbTaskTimeCycle.Location = new System.Drawing.Point(230, 0);
			this.rbTaskTimeCycle.Name = "rbTaskTimeCycle";
			this.rbTaskTimeCycle.Size = new System.Drawing.Size(112, 25);
			this.rbTaskTimeCycle.TabIndex = 5;
			this.rbTaskTimeCycle.TabStop = true;
			this.rbTaskTimeCycle.Text = "TaskTime - Cycle";
			this.rbTaskTimeCycle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbTaskTimeCycle.UseVisualStyleBackColor = true;
			this.rbTaskTimeCycle.CheckedChanged += new System.EventHandler(this.rbCode_CheckedChanged);
			// 
			// rbTaskPlcCycle
			// 
			this.rbTaskPlcCycle.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbTaskPlcCycle.Location = new System.Drawing.Point(112, 0);
			this.rbTaskPlcCycle.Name = "rbTaskPlcCycle";
			this.rbTaskPlcCycle.Size = new System.Drawing.Size(112, 25);
			this.rbTaskPlcCycle.TabIndex = 3;
			this.rbTaskPlcCycle.TabStop = true;
			this.rbTaskPlcCycle.Text = "TaskPlc - Cycle";
			this.rbTaskPlcCycle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbTaskPlcCycle.UseVisualStyleBackColor = true;
			this.rbTaskPlcCycle.CheckedChanged += new System.EventHandler(this.rbCode_CheckedChanged);
			// 
			// rbTaskplcInit
			// 
			this.rbTaskplcInit.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbTaskplcInit.Location = new System.Drawing.Point(0, 0);
			this.rbTaskplcInit.Name = "rbTaskplcInit";
			this.rbTaskplcInit.Size = new System.Drawing.Size(112, 25);
			this.rbTaskplcInit.TabIndex = 2;
			this.rbTaskplcInit.TabStop = true;
			this.rbTaskplcInit.Text = "TaskPlc - Init";
			this.rbTaskplcInit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbTaskplcInit.UseVisualStyleBackColor = true;
			this.rbTaskplcInit.CheckedChanged += new System.EventHandler(this.rbCode_CheckedChanged);
			// 
			// tbSourceCode
			// 
			this.tbSourceCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSourceCode.AutocompleteProvider = null;
			this.tbSourceCode.AutoScroll = true;
			this.tbSourceCode.AutoScrollMinSize = new System.Drawing.Size(27, 14);
			this.tbSourceCode.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.tbSourceCode.Debugger = null;
			this.tbSourceCode.DebugMode = false;
			this.tbSourceCode.DescriptionFile = null;
			this.tbSourceCode.Location = new System.Drawing.Point(0, 25);
			this.tbSourceCode.Name = "tbSourceCode";
			this.tbSourceCode.Provider = null;
			this.tbSourceCode.ReadOnly = false;
			this.tbSourceCode.Size = new System.Drawing.Size(699, 289);
			this.tbSourceCode.TabIndex = 1;
			// 
			// tsMain
			// 
			this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnInsertCryptTags,
            this.toolStripSeparator1,
            this.btnCryptCode,
            this.btnDecryptCode,
            this.toolStripLabel1,
            this.tbPassword});
			this.tsMain.Location = new System.Drawing.Point(0, 0);
			this.tsMain.Name = "tsMain";
			this.tsMain.Size = new System.Drawing.Size(708, 25);
			this.tsMain.TabIndex = 4;
			this.tsMain.Text = "toolStrip1";
			this.tsMain.Visible = false;
			// 
			// btnSave
			// 
			this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
			this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(23, 22);
			this.btnSave.Text = "@_Salva oggetto";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnInsertCryptTags
			// 
			this.btnInsertCryptTags.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnInsertCryptTags.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertCryptTags.Image")));
			this.btnInsertCryptTags.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInsertCryptTags.Name = "btnInsertCryptTags";
			this.btnInsertCryptTags.Size = new System.Drawing.Size(23, 22);
			this.btnInsertCryptTags.Text = "@_Inserisci i riferimenti per cifartura";
			this.btnInsertCryptTags.Click += new System.EventHandler(this.btnInsertCryptTags_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// btnCryptCode
			// 
			this.btnCryptCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCryptCode.Image = ((System.Drawing.Image)(resources.GetObject("btnCryptCode.Image")));
			this.btnCryptCode.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCryptCode.Name = "btnCryptCode";
			this.btnCryptCode.Size = new System.Drawing.Size(23, 22);
			this.btnCryptCode.Text = "@_Cifra codice";
			this.btnCryptCode.Click += new System.EventHandler(this.btnCryptCode_Click);
			// 
			// btnDecryptCode
			// 
			this.btnDecryptCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDecryptCode.Image = ((System.Drawing.Image)(resources.GetObject("btnDecryptCode.Image")));
			this.btnDecryptCode.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDecryptCode.Name = "btnDecryptCode";
			this.btnDecryptCode.Size = new System.Drawing.Size(23, 22);
			this.btnDecryptCode.Text = "@_Decifra codice";
			this.btnDecryptCode.Click += new System.EventHandler(this.btnDecryptCode_Click);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(57, 22);
			this.toolStripLabel1.Text = "Password";
			// 
			// tbPassword
			// 
			this.tbPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.Size = new System.Drawing.Size(100, 25);
			// 
			// ELSAVIAObjectsEditorNewCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.tsMain);
			this.Controls.Add(this.tcMain);
			this.Name = "ELSAVIAObjectsEditorNewCtrl";
			this.Size = new System.Drawing.Size(708, 368);
			this.tcMain.ResumeLayout(false);
			this.tpGenerals.ResumeLayout(false);
			this.tpGenerals.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
			this.tpProperties.ResumeLayout(false);
			this.pnEvents.ResumeLayout(false);
			this.pnEvents.PerformLayout();
			this.toolStripEvents.ResumeLayout(false);
			this.toolStripEvents.PerformLayout();
			this.pnProperties.ResumeLayout(false);
			this.pnProperties.PerformLayout();
			this.toolStripProperties.ResumeLayout(false);
			this.toolStripProperties.PerformLayout();
			this.tpVariables.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbVariablesCode)).EndInit();
			this.tpCode.ResumeLayout(false);
			this.tsMain.ResumeLayout(false);
			this.tsMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.TabControl tcMain;
		private System.Windows.Forms.TabPage tpProperties;
		private System.Windows.Forms.TabPage tpVariables;
		private System.Windows.Forms.TabPage tpCode;
		private System.Windows.Forms.RadioButton cbFixed;
		private System.Windows.Forms.RadioButton cbStatic;
		private System.Windows.Forms.RadioButton cbSDO;
		private System.Windows.Forms.RadioButton cbDefines;
		private System.Windows.Forms.RadioButton cbBits;
		private System.Windows.Forms.RadioButton cbGlobals;
		private FastColoredTextBoxNS.FastColoredTextBox tbVariablesCode;
		private ValmeTix.Forms.Editors.Text.ELSAVIA.PxELSAVIATextCodeEditor tbSourceCode;
		private System.Windows.Forms.RadioButton rbMainFunctions;
		private System.Windows.Forms.RadioButton rbMainCycle;
		private System.Windows.Forms.RadioButton rbMainMasterEvent;
		private System.Windows.Forms.RadioButton rbMainInit;
		private System.Windows.Forms.RadioButton rbTaskTimeCycle;
		private System.Windows.Forms.RadioButton rbTaskPlcCycle;
		private System.Windows.Forms.RadioButton rbTaskplcInit;
		private System.Windows.Forms.RadioButton rbVarProperties;
		private System.Windows.Forms.ToolStrip toolStripProperties;
		private System.Windows.Forms.ToolStripButton tsbtnAddProperty;
		private System.Windows.Forms.ToolStripButton tsbtnRemoveProperties;
		private ELSAVIAObjectEditorPropertiesListView lvProperties;
		private System.Windows.Forms.ToolStripButton tsbtnMoveUp;
		private System.Windows.Forms.ToolStripButton tsbtmMoveDown;
		private System.Windows.Forms.Panel pnProperties;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel pnEvents;
		private System.Windows.Forms.ToolStrip toolStripEvents;
		private System.Windows.Forms.ToolStripButton tsbtnAddEvent;
		private System.Windows.Forms.ToolStripButton tsbtnRemoveEvent;
		private ELSAVIAObjectEditorEventsListView lvEvents;
		private System.Windows.Forms.TabPage tpGenerals;
		private System.Windows.Forms.Button btnSelectImage;
		private System.Windows.Forms.PictureBox pbImage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox cbEnableEthercat;
		private System.Windows.Forms.CheckBox cbEnableCANOpen;
		private System.Windows.Forms.Button btnSelectEDS;
		private System.Windows.Forms.Label lbEDSFilename;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbVersion;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox tbID;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox tbObjectName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ToolStrip tsMain;
		private System.Windows.Forms.ToolStripButton btnCryptCode;
		private System.Windows.Forms.ToolStripButton btnDecryptCode;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripTextBox tbPassword;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton btnSave;
		private System.Windows.Forms.ToolStripButton btnInsertCryptTags;
	}

}
