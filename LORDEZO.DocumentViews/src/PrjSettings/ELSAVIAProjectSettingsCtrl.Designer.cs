namespace LORDEZO.DocumentViews.PrjSettings
{
    partial class ELSAVIAProjectSettingsCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIAProjectSettingsCtrl));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbXamarinFramework = new System.Windows.Forms.RadioButton();
            this.cbExportClassNameToUpper = new System.Windows.Forms.CheckBox();
            this.cbCFTargets = new System.Windows.Forms.ComboBox();
            this.cbNETTargets = new System.Windows.Forms.ComboBox();
            this.tbComponentName = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.rbCEFramework = new System.Windows.Forms.RadioButton();
            this.rbXPFramework = new System.Windows.Forms.RadioButton();
            this.rbNoFramework = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelectTarget = new System.Windows.Forms.Button();
            this.lvTargets = new System.Windows.Forms.ListView();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.lbTaskTime = new System.Windows.Forms.Label();
            this.lbMulTAU = new System.Windows.Forms.Label();
            this.tbTaskTime = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbStartPage = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbTAUTime = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rbShowExadecimal = new System.Windows.Forms.RadioButton();
            this.rbShowDecimal = new System.Windows.Forms.RadioButton();
            this.ntbDynamicDim = new Velrazo.Forms.PxNumericTextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbSeriale = new System.Windows.Forms.RadioButton();
            this.rbEthernet = new System.Windows.Forms.RadioButton();
            this.cbSerialPorts = new System.Windows.Forms.ComboBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rbDebugSeriale = new System.Windows.Forms.RadioButton();
            this.rbDebugEthernet = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.ipAddress = new LORDEZO.Forms.Controls.IPAddressControl();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.gbUploadCode = new System.Windows.Forms.GroupBox();
            this.btnShowPassword = new System.Windows.Forms.Button();
            this.cbUploadCode = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbUploadPassword = new System.Windows.Forms.TextBox();
            this.localeMng = new Velrazo.Globalization.LocaleMng();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.gbUploadCode.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbXamarinFramework);
            this.groupBox3.Controls.Add(this.cbExportClassNameToUpper);
            this.groupBox3.Controls.Add(this.cbCFTargets);
            this.groupBox3.Controls.Add(this.cbNETTargets);
            this.groupBox3.Controls.Add(this.tbComponentName);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.rbCEFramework);
            this.groupBox3.Controls.Add(this.rbXPFramework);
            this.groupBox3.Controls.Add(this.rbNoFramework);
            this.groupBox3.Location = new System.Drawing.Point(408, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(299, 195);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "@_Framework .NET";
            // 
            // rbXamarinFramework
            // 
            this.rbXamarinFramework.Location = new System.Drawing.Point(26, 95);
            this.rbXamarinFramework.Name = "rbXamarinFramework";
            this.rbXamarinFramework.Size = new System.Drawing.Size(166, 24);
            this.rbXamarinFramework.TabIndex = 21;
            this.rbXamarinFramework.TabStop = true;
            this.rbXamarinFramework.Text = "@_Xamarin (Solo file *.cs)";
            this.rbXamarinFramework.UseVisualStyleBackColor = true;
            this.rbXamarinFramework.CheckedChanged += new System.EventHandler(this.rbXamarinFramework_CheckedChanged);
            // 
            // cbExportClassNameToUpper
            // 
            this.cbExportClassNameToUpper.AutoSize = true;
            this.cbExportClassNameToUpper.Location = new System.Drawing.Point(26, 130);
            this.cbExportClassNameToUpper.Name = "cbExportClassNameToUpper";
            this.cbExportClassNameToUpper.Size = new System.Drawing.Size(230, 17);
            this.cbExportClassNameToUpper.TabIndex = 20;
            this.cbExportClassNameToUpper.Text = "@_Esporta il nome della classi in maiuscolo";
            this.cbExportClassNameToUpper.UseVisualStyleBackColor = true;
            this.cbExportClassNameToUpper.CheckedChanged += new System.EventHandler(this.cbExportClassNameToUpper_CheckedChanged);
            // 
            // cbCFTargets
            // 
            this.cbCFTargets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCFTargets.Enabled = false;
            this.cbCFTargets.FormattingEnabled = true;
            this.cbCFTargets.Location = new System.Drawing.Point(198, 73);
            this.cbCFTargets.Name = "cbCFTargets";
            this.cbCFTargets.Size = new System.Drawing.Size(67, 21);
            this.cbCFTargets.TabIndex = 17;
            this.cbCFTargets.Visible = false;
            this.cbCFTargets.SelectedIndexChanged += new System.EventHandler(this.cbCFTargets_SelectedIndexChanged);
            // 
            // cbNETTargets
            // 
            this.cbNETTargets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNETTargets.Enabled = false;
            this.cbNETTargets.FormattingEnabled = true;
            this.cbNETTargets.Location = new System.Drawing.Point(198, 48);
            this.cbNETTargets.Name = "cbNETTargets";
            this.cbNETTargets.Size = new System.Drawing.Size(67, 21);
            this.cbNETTargets.TabIndex = 16;
            this.cbNETTargets.Visible = false;
            this.cbNETTargets.SelectedIndexChanged += new System.EventHandler(this.cbNETTargets_SelectedIndexChanged);
            // 
            // tbComponentName
            // 
            this.tbComponentName.Location = new System.Drawing.Point(26, 167);
            this.tbComponentName.Name = "tbComponentName";
            this.tbComponentName.Size = new System.Drawing.Size(248, 20);
            this.tbComponentName.TabIndex = 15;
            this.tbComponentName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbComponentName.TextChanged += new System.EventHandler(this.tbComponentName_TextChanged);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(23, 151);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(140, 13);
            this.label15.TabIndex = 8;
            this.label15.Text = "@_Nome componente";
            // 
            // rbCEFramework
            // 
            this.rbCEFramework.Location = new System.Drawing.Point(26, 70);
            this.rbCEFramework.Name = "rbCEFramework";
            this.rbCEFramework.Size = new System.Drawing.Size(166, 24);
            this.rbCEFramework.TabIndex = 2;
            this.rbCEFramework.TabStop = true;
            this.rbCEFramework.Text = "@_Windows CE";
            this.rbCEFramework.UseVisualStyleBackColor = true;
            this.rbCEFramework.CheckedChanged += new System.EventHandler(this.rbCEFramework_CheckedChanged);
            // 
            // rbXPFramework
            // 
            this.rbXPFramework.Location = new System.Drawing.Point(26, 45);
            this.rbXPFramework.Name = "rbXPFramework";
            this.rbXPFramework.Size = new System.Drawing.Size(166, 24);
            this.rbXPFramework.TabIndex = 1;
            this.rbXPFramework.TabStop = true;
            this.rbXPFramework.Text = "@_Windows XP e superiori";
            this.rbXPFramework.UseVisualStyleBackColor = true;
            this.rbXPFramework.CheckedChanged += new System.EventHandler(this.rbXPFramework_CheckedChanged);
            // 
            // rbNoFramework
            // 
            this.rbNoFramework.Location = new System.Drawing.Point(26, 19);
            this.rbNoFramework.Name = "rbNoFramework";
            this.rbNoFramework.Size = new System.Drawing.Size(219, 24);
            this.rbNoFramework.TabIndex = 0;
            this.rbNoFramework.TabStop = true;
            this.rbNoFramework.Text = "@_Non creare framework";
            this.rbNoFramework.UseVisualStyleBackColor = true;
            this.rbNoFramework.CheckedChanged += new System.EventHandler(this.rbNoFramework_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSelectTarget);
            this.groupBox1.Controls.Add(this.lvTargets);
            this.groupBox1.Location = new System.Drawing.Point(15, 57);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(387, 141);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "@_Tipo";
            // 
            // btnSelectTarget
            // 
            this.btnSelectTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectTarget.Location = new System.Drawing.Point(303, 112);
            this.btnSelectTarget.Name = "btnSelectTarget";
            this.btnSelectTarget.Size = new System.Drawing.Size(78, 23);
            this.btnSelectTarget.TabIndex = 1;
            this.btnSelectTarget.Text = "@_Seleziona";
            this.btnSelectTarget.UseVisualStyleBackColor = true;
            this.btnSelectTarget.Click += new System.EventHandler(this.btnSelectTarget_Click);
            // 
            // lvTargets
            // 
            this.lvTargets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvTargets.HideSelection = false;
            this.lvTargets.Location = new System.Drawing.Point(6, 17);
            this.lvTargets.Name = "lvTargets";
            this.lvTargets.Size = new System.Drawing.Size(375, 91);
            this.lvTargets.TabIndex = 0;
            this.lvTargets.UseCompatibleStateImageBehavior = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label17);
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Controls.Add(this.lbTaskTime);
            this.groupBox5.Controls.Add(this.lbMulTAU);
            this.groupBox5.Controls.Add(this.tbTaskTime);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.tbStartPage);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.tbTAUTime);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Location = new System.Drawing.Point(15, 204);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(387, 98);
            this.groupBox5.TabIndex = 13;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "@_Generali";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(319, 45);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(33, 20);
            this.label17.TabIndex = 16;
            this.label17.Text = "ms";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(212, 21);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(33, 20);
            this.label16.TabIndex = 15;
            this.label16.Text = "ms";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbTaskTime
            // 
            this.lbTaskTime.BackColor = System.Drawing.Color.Firebrick;
            this.lbTaskTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbTaskTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTaskTime.ForeColor = System.Drawing.Color.White;
            this.lbTaskTime.Location = new System.Drawing.Point(267, 45);
            this.lbTaskTime.Name = "lbTaskTime";
            this.lbTaskTime.Size = new System.Drawing.Size(46, 20);
            this.lbTaskTime.TabIndex = 12;
            this.lbTaskTime.Text = "0";
            this.lbTaskTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbMulTAU
            // 
            this.lbMulTAU.Location = new System.Drawing.Point(212, 45);
            this.lbMulTAU.Name = "lbMulTAU";
            this.lbMulTAU.Size = new System.Drawing.Size(49, 20);
            this.lbMulTAU.TabIndex = 11;
            this.lbMulTAU.Text = "x   0   =";
            this.lbMulTAU.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTaskTime
            // 
            this.tbTaskTime.Location = new System.Drawing.Point(160, 45);
            this.tbTaskTime.Name = "tbTaskTime";
            this.tbTaskTime.Size = new System.Drawing.Size(46, 20);
            this.tbTaskTime.TabIndex = 10;
            this.tbTaskTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbTaskTime.TextChanged += new System.EventHandler(this.tbTaskTime_TextChanged);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(13, 48);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(114, 13);
            this.label14.TabIndex = 9;
            this.label14.Text = "@_Task Time";
            // 
            // tbStartPage
            // 
            this.tbStartPage.Location = new System.Drawing.Point(160, 69);
            this.tbStartPage.Name = "tbStartPage";
            this.tbStartPage.Size = new System.Drawing.Size(46, 20);
            this.tbStartPage.TabIndex = 8;
            this.tbStartPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbStartPage.Visible = false;
            this.tbStartPage.TextChanged += new System.EventHandler(this.tbStartPage_TextChanged);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(13, 72);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(114, 13);
            this.label13.TabIndex = 7;
            this.label13.Text = "@_Pagina di start";
            this.label13.Visible = false;
            // 
            // tbTAUTime
            // 
            this.tbTAUTime.Location = new System.Drawing.Point(160, 21);
            this.tbTAUTime.Name = "tbTAUTime";
            this.tbTAUTime.Size = new System.Drawing.Size(46, 20);
            this.tbTAUTime.TabIndex = 6;
            this.tbTAUTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbTAUTime.TextChanged += new System.EventHandler(this.tbTAUTime_TextChanged);
            this.tbTAUTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbTAUTime_KeyPress);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(13, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(114, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "@_Campionamento";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rbShowExadecimal);
            this.groupBox4.Controls.Add(this.rbShowDecimal);
            this.groupBox4.Controls.Add(this.ntbDynamicDim);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Location = new System.Drawing.Point(408, 310);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(299, 98);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "@_Memoria dinamica";
            this.groupBox4.Visible = false;
            // 
            // rbShowExadecimal
            // 
            this.rbShowExadecimal.AutoSize = true;
            this.rbShowExadecimal.Location = new System.Drawing.Point(126, 75);
            this.rbShowExadecimal.Name = "rbShowExadecimal";
            this.rbShowExadecimal.Size = new System.Drawing.Size(102, 17);
            this.rbShowExadecimal.TabIndex = 14;
            this.rbShowExadecimal.TabStop = true;
            this.rbShowExadecimal.Text = "@_Esadecimale";
            this.rbShowExadecimal.UseVisualStyleBackColor = true;
            this.rbShowExadecimal.CheckedChanged += new System.EventHandler(this.rbShowExadecimal_CheckedChanged);
            // 
            // rbShowDecimal
            // 
            this.rbShowDecimal.AutoSize = true;
            this.rbShowDecimal.Location = new System.Drawing.Point(21, 75);
            this.rbShowDecimal.Name = "rbShowDecimal";
            this.rbShowDecimal.Size = new System.Drawing.Size(86, 17);
            this.rbShowDecimal.TabIndex = 13;
            this.rbShowDecimal.TabStop = true;
            this.rbShowDecimal.Text = "@_Decimale";
            this.rbShowDecimal.UseVisualStyleBackColor = true;
            this.rbShowDecimal.CheckedChanged += new System.EventHandler(this.rbShowDecimal_CheckedChanged);
            // 
            // ntbDynamicDim
            // 
            this.ntbDynamicDim.Location = new System.Drawing.Point(21, 48);
            this.ntbDynamicDim.Name = "ntbDynamicDim";
            this.ntbDynamicDim.ShowExadecimal = true;
            this.ntbDynamicDim.Size = new System.Drawing.Size(163, 20);
            this.ntbDynamicDim.TabIndex = 12;
            this.ntbDynamicDim.Text = "0";
            this.ntbDynamicDim.Value = 0;
            this.ntbDynamicDim.ValueChanged += new Velrazo.ValueChanged(this.ntbDynamicDim_ValueChanged);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(198, 48);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(33, 20);
            this.label19.TabIndex = 11;
            this.label19.Text = "Bytes";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "@_Dimensione memoria dinamica";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbSeriale);
            this.groupBox2.Controls.Add(this.rbEthernet);
            this.groupBox2.Location = new System.Drawing.Point(15, 308);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(195, 79);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "@_Impostazioni per upload";
            // 
            // rbSeriale
            // 
            this.rbSeriale.AutoSize = true;
            this.rbSeriale.Location = new System.Drawing.Point(18, 24);
            this.rbSeriale.Name = "rbSeriale";
            this.rbSeriale.Size = new System.Drawing.Size(74, 17);
            this.rbSeriale.TabIndex = 5;
            this.rbSeriale.TabStop = true;
            this.rbSeriale.Text = "@_Seriale";
            this.rbSeriale.UseVisualStyleBackColor = true;
            this.rbSeriale.CheckedChanged += new System.EventHandler(this.rbSeriale_CheckedChanged);
            // 
            // rbEthernet
            // 
            this.rbEthernet.AutoSize = true;
            this.rbEthernet.Location = new System.Drawing.Point(18, 47);
            this.rbEthernet.Name = "rbEthernet";
            this.rbEthernet.Size = new System.Drawing.Size(82, 17);
            this.rbEthernet.TabIndex = 6;
            this.rbEthernet.TabStop = true;
            this.rbEthernet.Text = "@_Ethernet";
            this.rbEthernet.UseVisualStyleBackColor = true;
            this.rbEthernet.CheckedChanged += new System.EventHandler(this.rbEthernet_CheckedChanged);
            // 
            // cbSerialPorts
            // 
            this.cbSerialPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSerialPorts.FormattingEnabled = true;
            this.cbSerialPorts.Location = new System.Drawing.Point(44, 36);
            this.cbSerialPorts.Name = "cbSerialPorts";
            this.cbSerialPorts.Size = new System.Drawing.Size(121, 21);
            this.cbSerialPorts.TabIndex = 7;
            this.cbSerialPorts.SelectedIndexChanged += new System.EventHandler(this.cbSerialPorts_SelectedIndexChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rbDebugSeriale);
            this.groupBox6.Controls.Add(this.rbDebugEthernet);
            this.groupBox6.Location = new System.Drawing.Point(216, 308);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(186, 79);
            this.groupBox6.TabIndex = 16;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "@_Impostazioni per debug";
            // 
            // rbDebugSeriale
            // 
            this.rbDebugSeriale.AutoSize = true;
            this.rbDebugSeriale.Location = new System.Drawing.Point(22, 24);
            this.rbDebugSeriale.Name = "rbDebugSeriale";
            this.rbDebugSeriale.Size = new System.Drawing.Size(74, 17);
            this.rbDebugSeriale.TabIndex = 5;
            this.rbDebugSeriale.TabStop = true;
            this.rbDebugSeriale.Text = "@_Seriale";
            this.rbDebugSeriale.UseVisualStyleBackColor = true;
            this.rbDebugSeriale.CheckedChanged += new System.EventHandler(this.rbDebugSeriale_CheckedChanged);
            // 
            // rbDebugEthernet
            // 
            this.rbDebugEthernet.AutoSize = true;
            this.rbDebugEthernet.Location = new System.Drawing.Point(22, 47);
            this.rbDebugEthernet.Name = "rbDebugEthernet";
            this.rbDebugEthernet.Size = new System.Drawing.Size(82, 17);
            this.rbDebugEthernet.TabIndex = 6;
            this.rbDebugEthernet.TabStop = true;
            this.rbDebugEthernet.Text = "@_Ethernet";
            this.rbDebugEthernet.UseVisualStyleBackColor = true;
            this.rbDebugEthernet.CheckedChanged += new System.EventHandler(this.rbDebugEthernet_CheckedChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label20);
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Controls.Add(this.cbSerialPorts);
            this.groupBox7.Controls.Add(this.ipAddress);
            this.groupBox7.Location = new System.Drawing.Point(15, 393);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(387, 66);
            this.groupBox7.TabIndex = 17;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "@_Parametri di connessione";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(212, 20);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(64, 13);
            this.label20.TabIndex = 10;
            this.label20.Text = "@_Ethernet";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(41, 20);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(56, 13);
            this.label18.TabIndex = 9;
            this.label18.Text = "@_Seriale";
            // 
            // ipAddress
            // 
            this.ipAddress.AllowInternalTab = false;
            this.ipAddress.AutoHeight = true;
            this.ipAddress.BackColor = System.Drawing.SystemColors.Window;
            this.ipAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipAddress.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ipAddress.Location = new System.Drawing.Point(215, 36);
            this.ipAddress.MinimumSize = new System.Drawing.Size(87, 20);
            this.ipAddress.Name = "ipAddress";
            this.ipAddress.ReadOnly = false;
            this.ipAddress.Size = new System.Drawing.Size(121, 20);
            this.ipAddress.TabIndex = 8;
            this.ipAddress.Text = "...";
            this.ipAddress.FieldChangedEvent += new System.EventHandler<LORDEZO.Forms.Controls.FieldChangedEventArgs>(this.ipAddress_FieldChangedEvent);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.tbDescription);
            this.groupBox8.Location = new System.Drawing.Point(15, 5);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(387, 50);
            this.groupBox8.TabIndex = 18;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "@_Descrizione";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(6, 18);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(375, 20);
            this.tbDescription.TabIndex = 0;
            // 
            // gbUploadCode
            // 
            this.gbUploadCode.Controls.Add(this.btnShowPassword);
            this.gbUploadCode.Controls.Add(this.cbUploadCode);
            this.gbUploadCode.Controls.Add(this.label2);
            this.gbUploadCode.Controls.Add(this.tbUploadPassword);
            this.gbUploadCode.Location = new System.Drawing.Point(408, 206);
            this.gbUploadCode.Name = "gbUploadCode";
            this.gbUploadCode.Size = new System.Drawing.Size(299, 98);
            this.gbUploadCode.TabIndex = 19;
            this.gbUploadCode.TabStop = false;
            this.gbUploadCode.Text = "@_Upload codice";
            // 
            // btnShowPassword
            // 
            this.btnShowPassword.Image = ((System.Drawing.Image)(resources.GetObject("btnShowPassword.Image")));
            this.btnShowPassword.Location = new System.Drawing.Point(246, 65);
            this.btnShowPassword.Name = "btnShowPassword";
            this.btnShowPassword.Size = new System.Drawing.Size(28, 23);
            this.btnShowPassword.TabIndex = 22;
            this.btnShowPassword.UseVisualStyleBackColor = true;
            this.btnShowPassword.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnShowPassword_MouseDown);
            this.btnShowPassword.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnShowPassword_MouseUp);
            // 
            // cbUploadCode
            // 
            this.cbUploadCode.AutoSize = true;
            this.cbUploadCode.Location = new System.Drawing.Point(21, 22);
            this.cbUploadCode.Name = "cbUploadCode";
            this.cbUploadCode.Size = new System.Drawing.Size(218, 17);
            this.cbUploadCode.TabIndex = 21;
            this.cbUploadCode.Text = "@_Abilita upload del codice nel controllo";
            this.cbUploadCode.UseVisualStyleBackColor = true;
            this.cbUploadCode.CheckedChanged += new System.EventHandler(this.cbUploadCode_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(203, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "@_Password per la protezione del codice";
            // 
            // tbUploadPassword
            // 
            this.tbUploadPassword.Location = new System.Drawing.Point(21, 67);
            this.tbUploadPassword.Name = "tbUploadPassword";
            this.tbUploadPassword.Size = new System.Drawing.Size(218, 20);
            this.tbUploadPassword.TabIndex = 15;
            this.tbUploadPassword.UseSystemPasswordChar = true;
            this.tbUploadPassword.TextChanged += new System.EventHandler(this.tbUploadPassword_TextChanged);
            this.tbUploadPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbUploadPassword_KeyPress);
            // 
            // localeMng
            // 
            this.localeMng.Form = this;
            // 
            // ELSAVIAProjectSettingsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.gbUploadCode);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Name = "ELSAVIAProjectSettingsCtrl";
            this.Size = new System.Drawing.Size(715, 467);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.gbUploadCode.ResumeLayout(false);
            this.gbUploadCode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Velrazo.Globalization.LocaleMng localeMng;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label lbTaskTime;
        private System.Windows.Forms.Label lbMulTAU;
        private System.Windows.Forms.TextBox tbTaskTime;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbStartPage;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbTAUTime;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tbComponentName;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.RadioButton rbCEFramework;
        private System.Windows.Forms.RadioButton rbXPFramework;
        private System.Windows.Forms.RadioButton rbNoFramework;
        private System.Windows.Forms.ComboBox cbCFTargets;
        private System.Windows.Forms.ComboBox cbNETTargets;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label1;
        private Velrazo.Forms.PxNumericTextBox ntbDynamicDim;
        private System.Windows.Forms.RadioButton rbShowExadecimal;
        private System.Windows.Forms.RadioButton rbShowDecimal;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.RadioButton rbDebugSeriale;
        private System.Windows.Forms.RadioButton rbDebugEthernet;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbSeriale;
        private System.Windows.Forms.RadioButton rbEthernet;
        private System.Windows.Forms.ComboBox cbSerialPorts;
        private LORDEZO.Forms.Controls.IPAddressControl ipAddress;
        private System.Windows.Forms.ListView lvTargets;
        private System.Windows.Forms.Button btnSelectTarget;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.CheckBox cbExportClassNameToUpper;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.RadioButton rbXamarinFramework;
        private System.Windows.Forms.GroupBox gbUploadCode;
        private System.Windows.Forms.CheckBox cbUploadCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbUploadPassword;
        private System.Windows.Forms.Button btnShowPassword;
    }
}
