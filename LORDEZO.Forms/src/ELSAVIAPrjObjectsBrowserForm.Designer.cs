namespace LORDEZO.Forms
{
  partial class ELSAVIAPrjObjectsBrowserForm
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
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Codice generato da Progettazione Windows Form

    /// <summary>
    /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
    /// il contenuto del metodo con l'editor di codice.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ELSAVIAPrjObjectsBrowserForm ) );
      this.localeMng = new Velrazo.Globalization.LocaleMng();
      this.tcMain = new System.Windows.Forms.TabControl();
      this.tpVariables = new System.Windows.Forms.TabPage();
      this.cbPageDefined = new System.Windows.Forms.CheckBox();
      this.tsVars = new System.Windows.Forms.ToolStrip();
      this.tbShowList = new System.Windows.Forms.ToolStripButton();
      this.tbShowDetails = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.cbDefineVars = new System.Windows.Forms.CheckBox();
      this.cbAllVars = new System.Windows.Forms.CheckBox();
      this.cbFixedVars = new System.Windows.Forms.CheckBox();
      this.cbVCBVars = new System.Windows.Forms.CheckBox();
      this.cbStaticVars = new System.Windows.Forms.CheckBox();
      this.cbBitVars = new System.Windows.Forms.CheckBox();
      this.cbInternalVars = new System.Windows.Forms.CheckBox();
      this.lvVars = new System.Windows.Forms.ListView();
      this.colName = new System.Windows.Forms.ColumnHeader();
      this.colDescr = new System.Windows.Forms.ColumnHeader();
      this.cbSysVars = new System.Windows.Forms.CheckBox();
      this.tpFunctions = new System.Windows.Forms.TabPage();
      this.tsFunctions = new System.Windows.Forms.ToolStrip();
      this.tbShowListFn = new System.Windows.Forms.ToolStripButton();
      this.tbShowDetailsFn = new System.Windows.Forms.ToolStripButton();
      this.lvFunctions = new System.Windows.Forms.ListView();
      this.colFnName = new System.Windows.Forms.ColumnHeader();
      this.colPOU = new System.Windows.Forms.ColumnHeader();
      this.colFnDescription = new System.Windows.Forms.ColumnHeader();
      this.tpObjects = new System.Windows.Forms.TabPage();
      this.lbObjects = new System.Windows.Forms.ListBox();
      this.lvObjects = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.tsObjects = new System.Windows.Forms.ToolStrip();
      this.tbShowListObjects = new System.Windows.Forms.ToolStripButton();
      this.tbShowDetailObjects = new System.Windows.Forms.ToolStripButton();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      this.tstFilter = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.colType = new System.Windows.Forms.ColumnHeader();
      this.tcMain.SuspendLayout();
      this.tpVariables.SuspendLayout();
      this.tsVars.SuspendLayout();
      this.tpFunctions.SuspendLayout();
      this.tsFunctions.SuspendLayout();
      this.tpObjects.SuspendLayout();
      this.tsObjects.SuspendLayout();
      this.SuspendLayout();
      // 
      // localeMng
      // 
      this.localeMng.Form = this;
      // 
      // tcMain
      // 
      this.tcMain.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.tcMain.Controls.Add( this.tpVariables );
      this.tcMain.Controls.Add( this.tpFunctions );
      this.tcMain.Controls.Add( this.tpObjects );
      this.tcMain.Location = new System.Drawing.Point( 12, 31 );
      this.tcMain.Name = "tcMain";
      this.tcMain.SelectedIndex = 0;
      this.tcMain.Size = new System.Drawing.Size( 575, 343 );
      this.tcMain.TabIndex = 0;
      // 
      // tpVariables
      // 
      this.tpVariables.Controls.Add( this.cbPageDefined );
      this.tpVariables.Controls.Add( this.tsVars );
      this.tpVariables.Controls.Add( this.cbDefineVars );
      this.tpVariables.Controls.Add( this.cbAllVars );
      this.tpVariables.Controls.Add( this.cbFixedVars );
      this.tpVariables.Controls.Add( this.cbVCBVars );
      this.tpVariables.Controls.Add( this.cbStaticVars );
      this.tpVariables.Controls.Add( this.cbBitVars );
      this.tpVariables.Controls.Add( this.cbInternalVars );
      this.tpVariables.Controls.Add( this.lvVars );
      this.tpVariables.Controls.Add( this.cbSysVars );
      this.tpVariables.Location = new System.Drawing.Point( 4, 22 );
      this.tpVariables.Name = "tpVariables";
      this.tpVariables.Padding = new System.Windows.Forms.Padding( 3 );
      this.tpVariables.Size = new System.Drawing.Size( 567, 317 );
      this.tpVariables.TabIndex = 0;
      this.tpVariables.Text = "@_Variabili";
      this.tpVariables.UseVisualStyleBackColor = true;
      // 
      // cbPageDefined
      // 
      this.cbPageDefined.AutoSize = true;
      this.cbPageDefined.Location = new System.Drawing.Point( 6, 204 );
      this.cbPageDefined.Name = "cbPageDefined";
      this.cbPageDefined.Size = new System.Drawing.Size( 139, 17 );
      this.cbPageDefined.TabIndex = 10;
      this.cbPageDefined.Text = "@_Definite nelle pagine";
      this.cbPageDefined.UseVisualStyleBackColor = true;
      this.cbPageDefined.CheckedChanged += new System.EventHandler( this.cbPageDefined_CheckedChanged );
      // 
      // tsVars
      // 
      this.tsVars.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) );
      this.tsVars.AutoSize = false;
      this.tsVars.Dock = System.Windows.Forms.DockStyle.None;
      this.tsVars.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.tbShowList,
            this.tbShowDetails,
            this.toolStripSeparator1} );
      this.tsVars.Location = new System.Drawing.Point( 151, 6 );
      this.tsVars.Name = "tsVars";
      this.tsVars.Size = new System.Drawing.Size( 410, 25 );
      this.tsVars.TabIndex = 9;
      this.tsVars.Text = "toolStrip1";
      // 
      // tbShowList
      // 
      this.tbShowList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tbShowList.Image = ( (System.Drawing.Image)( resources.GetObject( "tbShowList.Image" ) ) );
      this.tbShowList.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tbShowList.Name = "tbShowList";
      this.tbShowList.Size = new System.Drawing.Size( 23, 22 );
      this.tbShowList.Text = "@_Lista";
      this.tbShowList.Click += new System.EventHandler( this.tbShowList_Click );
      // 
      // tbShowDetails
      // 
      this.tbShowDetails.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tbShowDetails.Image = ( (System.Drawing.Image)( resources.GetObject( "tbShowDetails.Image" ) ) );
      this.tbShowDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tbShowDetails.Name = "tbShowDetails";
      this.tbShowDetails.Size = new System.Drawing.Size( 23, 22 );
      this.tbShowDetails.Text = "@_Dettagli";
      this.tbShowDetails.Click += new System.EventHandler( this.tbShowDetails_Click );
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size( 6, 25 );
      // 
      // cbDefineVars
      // 
      this.cbDefineVars.AutoSize = true;
      this.cbDefineVars.Location = new System.Drawing.Point( 6, 181 );
      this.cbDefineVars.Name = "cbDefineVars";
      this.cbDefineVars.Size = new System.Drawing.Size( 74, 17 );
      this.cbDefineVars.TabIndex = 8;
      this.cbDefineVars.Text = "@_Define";
      this.cbDefineVars.UseVisualStyleBackColor = true;
      this.cbDefineVars.CheckedChanged += new System.EventHandler( this.cbDefineVars_CheckedChanged );
      // 
      // cbAllVars
      // 
      this.cbAllVars.AutoSize = true;
      this.cbAllVars.Location = new System.Drawing.Point( 6, 6 );
      this.cbAllVars.Name = "cbAllVars";
      this.cbAllVars.Size = new System.Drawing.Size( 68, 17 );
      this.cbAllVars.TabIndex = 7;
      this.cbAllVars.Text = "@_Tutte";
      this.cbAllVars.UseVisualStyleBackColor = true;
      this.cbAllVars.CheckedChanged += new System.EventHandler( this.cbAllVars_CheckedChanged );
      // 
      // cbFixedVars
      // 
      this.cbFixedVars.AutoSize = true;
      this.cbFixedVars.Location = new System.Drawing.Point( 6, 158 );
      this.cbFixedVars.Name = "cbFixedVars";
      this.cbFixedVars.Size = new System.Drawing.Size( 68, 17 );
      this.cbFixedVars.TabIndex = 6;
      this.cbFixedVars.Text = "@_Fixed";
      this.cbFixedVars.UseVisualStyleBackColor = true;
      this.cbFixedVars.CheckedChanged += new System.EventHandler( this.cbFixedVars_CheckedChanged );
      // 
      // cbVCBVars
      // 
      this.cbVCBVars.AutoSize = true;
      this.cbVCBVars.Location = new System.Drawing.Point( 6, 135 );
      this.cbVCBVars.Name = "cbVCBVars";
      this.cbVCBVars.Size = new System.Drawing.Size( 64, 17 );
      this.cbVCBVars.TabIndex = 5;
      this.cbVCBVars.Text = "@_VCB";
      this.cbVCBVars.UseVisualStyleBackColor = true;
      this.cbVCBVars.CheckedChanged += new System.EventHandler( this.cbVCBVars_CheckedChanged );
      // 
      // cbStaticVars
      // 
      this.cbStaticVars.AutoSize = true;
      this.cbStaticVars.Location = new System.Drawing.Point( 6, 112 );
      this.cbStaticVars.Name = "cbStaticVars";
      this.cbStaticVars.Size = new System.Drawing.Size( 70, 17 );
      this.cbStaticVars.TabIndex = 4;
      this.cbStaticVars.Text = "@_Static";
      this.cbStaticVars.UseVisualStyleBackColor = true;
      this.cbStaticVars.CheckedChanged += new System.EventHandler( this.cbStaticVars_CheckedChanged );
      // 
      // cbBitVars
      // 
      this.cbBitVars.AutoSize = true;
      this.cbBitVars.Location = new System.Drawing.Point( 6, 89 );
      this.cbBitVars.Name = "cbBitVars";
      this.cbBitVars.Size = new System.Drawing.Size( 55, 17 );
      this.cbBitVars.TabIndex = 3;
      this.cbBitVars.Text = "@_Bit";
      this.cbBitVars.UseVisualStyleBackColor = true;
      this.cbBitVars.CheckedChanged += new System.EventHandler( this.cbBitVars_CheckedChanged );
      // 
      // cbInternalVars
      // 
      this.cbInternalVars.AutoSize = true;
      this.cbInternalVars.Location = new System.Drawing.Point( 6, 66 );
      this.cbInternalVars.Name = "cbInternalVars";
      this.cbInternalVars.Size = new System.Drawing.Size( 75, 17 );
      this.cbInternalVars.TabIndex = 2;
      this.cbInternalVars.Text = "@_Globali";
      this.cbInternalVars.UseVisualStyleBackColor = true;
      this.cbInternalVars.CheckedChanged += new System.EventHandler( this.cbInternalVars_CheckedChanged );
      // 
      // lvVars
      // 
      this.lvVars.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.lvVars.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colType,
            this.colDescr} );
      this.lvVars.FullRowSelect = true;
      this.lvVars.GridLines = true;
      this.lvVars.HideSelection = false;
      this.lvVars.Location = new System.Drawing.Point( 151, 34 );
      this.lvVars.MultiSelect = false;
      this.lvVars.Name = "lvVars";
      this.lvVars.Size = new System.Drawing.Size( 410, 277 );
      this.lvVars.TabIndex = 1;
      this.lvVars.UseCompatibleStateImageBehavior = false;
      this.lvVars.View = System.Windows.Forms.View.List;
      this.lvVars.VirtualMode = true;
      this.lvVars.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler( this.lvVars_RetrieveVirtualItem );
      this.lvVars.DoubleClick += new System.EventHandler( this.lvVars_DoubleClick );
      // 
      // colName
      // 
      this.colName.Text = "@_Nome";
      this.colName.Width = 150;
      // 
      // colDescr
      // 
      this.colDescr.Text = "@_Descrizione";
      this.colDescr.Width = 200;
      // 
      // cbSysVars
      // 
      this.cbSysVars.AutoSize = true;
      this.cbSysVars.Location = new System.Drawing.Point( 6, 43 );
      this.cbSysVars.Name = "cbSysVars";
      this.cbSysVars.Size = new System.Drawing.Size( 80, 17 );
      this.cbSysVars.TabIndex = 0;
      this.cbSysVars.Text = "@_Sistema";
      this.cbSysVars.UseVisualStyleBackColor = true;
      this.cbSysVars.CheckedChanged += new System.EventHandler( this.cbSysVars_CheckedChanged );
      // 
      // tpFunctions
      // 
      this.tpFunctions.Controls.Add( this.tsFunctions );
      this.tpFunctions.Controls.Add( this.lvFunctions );
      this.tpFunctions.Location = new System.Drawing.Point( 4, 22 );
      this.tpFunctions.Name = "tpFunctions";
      this.tpFunctions.Padding = new System.Windows.Forms.Padding( 3 );
      this.tpFunctions.Size = new System.Drawing.Size( 567, 317 );
      this.tpFunctions.TabIndex = 1;
      this.tpFunctions.Text = "@_Funzioni";
      this.tpFunctions.UseVisualStyleBackColor = true;
      // 
      // tsFunctions
      // 
      this.tsFunctions.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) );
      this.tsFunctions.AutoSize = false;
      this.tsFunctions.Dock = System.Windows.Forms.DockStyle.None;
      this.tsFunctions.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.tbShowListFn,
            this.tbShowDetailsFn} );
      this.tsFunctions.Location = new System.Drawing.Point( 3, 6 );
      this.tsFunctions.Name = "tsFunctions";
      this.tsFunctions.Size = new System.Drawing.Size( 558, 25 );
      this.tsFunctions.TabIndex = 12;
      this.tsFunctions.Text = "toolStrip2";
      // 
      // tbShowListFn
      // 
      this.tbShowListFn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tbShowListFn.Image = ( (System.Drawing.Image)( resources.GetObject( "tbShowListFn.Image" ) ) );
      this.tbShowListFn.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tbShowListFn.Name = "tbShowListFn";
      this.tbShowListFn.Size = new System.Drawing.Size( 23, 22 );
      this.tbShowListFn.Text = "@_Lista";
      this.tbShowListFn.Click += new System.EventHandler( this.tbShowListFn_Click );
      // 
      // tbShowDetailsFn
      // 
      this.tbShowDetailsFn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tbShowDetailsFn.Image = ( (System.Drawing.Image)( resources.GetObject( "tbShowDetailsFn.Image" ) ) );
      this.tbShowDetailsFn.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tbShowDetailsFn.Name = "tbShowDetailsFn";
      this.tbShowDetailsFn.Size = new System.Drawing.Size( 23, 22 );
      this.tbShowDetailsFn.Text = "@_Dettagli";
      this.tbShowDetailsFn.Click += new System.EventHandler( this.tbShowDetailsFn_Click );
      // 
      // lvFunctions
      // 
      this.lvFunctions.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.lvFunctions.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.colFnName,
            this.colPOU,
            this.colFnDescription} );
      this.lvFunctions.FullRowSelect = true;
      this.lvFunctions.GridLines = true;
      this.lvFunctions.HideSelection = false;
      this.lvFunctions.Location = new System.Drawing.Point( 3, 34 );
      this.lvFunctions.MultiSelect = false;
      this.lvFunctions.Name = "lvFunctions";
      this.lvFunctions.Size = new System.Drawing.Size( 558, 277 );
      this.lvFunctions.TabIndex = 10;
      this.lvFunctions.UseCompatibleStateImageBehavior = false;
      this.lvFunctions.View = System.Windows.Forms.View.List;
      this.lvFunctions.VirtualMode = true;
      this.lvFunctions.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler( this.lvFunctions_RetrieveVirtualItem );
      this.lvFunctions.DoubleClick += new System.EventHandler( this.lvFunctions_DoubleClick );
      // 
      // colFnName
      // 
      this.colFnName.Text = "@_Nome";
      this.colFnName.Width = 150;
      // 
      // colPOU
      // 
      this.colPOU.Text = "@_Documento";
      this.colPOU.Width = 90;
      // 
      // colFnDescription
      // 
      this.colFnDescription.Text = "@_Descrizione";
      this.colFnDescription.Width = 200;
      // 
      // tpObjects
      // 
      this.tpObjects.Controls.Add( this.lbObjects );
      this.tpObjects.Controls.Add( this.lvObjects );
      this.tpObjects.Controls.Add( this.tsObjects );
      this.tpObjects.Location = new System.Drawing.Point( 4, 22 );
      this.tpObjects.Name = "tpObjects";
      this.tpObjects.Size = new System.Drawing.Size( 567, 317 );
      this.tpObjects.TabIndex = 2;
      this.tpObjects.Text = "@_Oggetti";
      this.tpObjects.UseVisualStyleBackColor = true;
      // 
      // lbObjects
      // 
      this.lbObjects.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left ) ) );
      this.lbObjects.FormattingEnabled = true;
      this.lbObjects.IntegralHeight = false;
      this.lbObjects.Location = new System.Drawing.Point( 3, 34 );
      this.lbObjects.Name = "lbObjects";
      this.lbObjects.Size = new System.Drawing.Size( 144, 277 );
      this.lbObjects.TabIndex = 15;
      this.lbObjects.SelectedIndexChanged += new System.EventHandler( this.lbObjects_SelectedIndexChanged );
      this.lbObjects.DoubleClick += new System.EventHandler( this.lbObjects_DoubleClick );
      // 
      // lvObjects
      // 
      this.lvObjects.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.lvObjects.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3} );
      this.lvObjects.FullRowSelect = true;
      this.lvObjects.GridLines = true;
      this.lvObjects.HideSelection = false;
      this.lvObjects.Location = new System.Drawing.Point( 153, 34 );
      this.lvObjects.MultiSelect = false;
      this.lvObjects.Name = "lvObjects";
      this.lvObjects.Size = new System.Drawing.Size( 408, 277 );
      this.lvObjects.TabIndex = 14;
      this.lvObjects.UseCompatibleStateImageBehavior = false;
      this.lvObjects.View = System.Windows.Forms.View.List;
      this.lvObjects.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.lvObjects_DoubleClick );
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "@_Nome";
      this.columnHeader1.Width = 150;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "@_Documento";
      this.columnHeader2.Width = 90;
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "@_Descrizione";
      this.columnHeader3.Width = 200;
      // 
      // tsObjects
      // 
      this.tsObjects.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) );
      this.tsObjects.AutoSize = false;
      this.tsObjects.Dock = System.Windows.Forms.DockStyle.None;
      this.tsObjects.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.tbShowListObjects,
            this.tbShowDetailObjects} );
      this.tsObjects.Location = new System.Drawing.Point( 3, 6 );
      this.tsObjects.Name = "tsObjects";
      this.tsObjects.Size = new System.Drawing.Size( 558, 25 );
      this.tsObjects.TabIndex = 13;
      this.tsObjects.Text = "toolStrip2";
      // 
      // tbShowListObjects
      // 
      this.tbShowListObjects.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tbShowListObjects.Image = ( (System.Drawing.Image)( resources.GetObject( "tbShowListObjects.Image" ) ) );
      this.tbShowListObjects.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tbShowListObjects.Name = "tbShowListObjects";
      this.tbShowListObjects.Size = new System.Drawing.Size( 23, 22 );
      this.tbShowListObjects.Text = "@_Lista";
      this.tbShowListObjects.Click += new System.EventHandler( this.tbShowListObjects_Click );
      // 
      // tbShowDetailObjects
      // 
      this.tbShowDetailObjects.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tbShowDetailObjects.Image = ( (System.Drawing.Image)( resources.GetObject( "tbShowDetailObjects.Image" ) ) );
      this.tbShowDetailObjects.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tbShowDetailObjects.Name = "tbShowDetailObjects";
      this.tbShowDetailObjects.Size = new System.Drawing.Size( 23, 22 );
      this.tbShowDetailObjects.Text = "@_Dettagli";
      this.tbShowDetailObjects.Click += new System.EventHandler( this.tbShowDetailObjects_Click );
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom ) ) );
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point( 512, 380 );
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "@_Annulla";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom ) ) );
      this.btnOk.Location = new System.Drawing.Point( 431, 380 );
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size( 75, 23 );
      this.btnOk.TabIndex = 2;
      this.btnOk.Text = "@_Ok";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler( this.btnOk_Click );
      // 
      // tstFilter
      // 
      this.tstFilter.Location = new System.Drawing.Point( 431, 8 );
      this.tstFilter.Name = "tstFilter";
      this.tstFilter.Size = new System.Drawing.Size( 152, 20 );
      this.tstFilter.TabIndex = 3;
      this.tstFilter.TextChanged += new System.EventHandler( this.tstFilter_TextChanged );
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point( 325, 8 );
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size( 100, 20 );
      this.label1.TabIndex = 4;
      this.label1.Text = "@_Filtro:";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // colType
      // 
      this.colType.Text = "@_Tipo";
      this.colType.Width = 120;
      // 
      // ELSAVIAPrjObjectsBrowserForm
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size( 599, 406 );
      this.Controls.Add( this.label1 );
      this.Controls.Add( this.tstFilter );
      this.Controls.Add( this.btnOk );
      this.Controls.Add( this.btnCancel );
      this.Controls.Add( this.tcMain );
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ELSAVIAPrjObjectsBrowserForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "@_Browser oggetti progetto";
      this.tcMain.ResumeLayout( false );
      this.tpVariables.ResumeLayout( false );
      this.tpVariables.PerformLayout();
      this.tsVars.ResumeLayout( false );
      this.tsVars.PerformLayout();
      this.tpFunctions.ResumeLayout( false );
      this.tsFunctions.ResumeLayout( false );
      this.tsFunctions.PerformLayout();
      this.tpObjects.ResumeLayout( false );
      this.tsObjects.ResumeLayout( false );
      this.tsObjects.PerformLayout();
      this.ResumeLayout( false );
      this.PerformLayout();

    }

    #endregion

    private Velrazo.Globalization.LocaleMng localeMng;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.TabControl tcMain;
    private System.Windows.Forms.TabPage tpVariables;
    private System.Windows.Forms.TabPage tpFunctions;
    private System.Windows.Forms.CheckBox cbSysVars;
    private System.Windows.Forms.ListView lvVars;
    private System.Windows.Forms.CheckBox cbInternalVars;
    private System.Windows.Forms.CheckBox cbBitVars;
    private System.Windows.Forms.CheckBox cbAllVars;
    private System.Windows.Forms.CheckBox cbFixedVars;
    private System.Windows.Forms.CheckBox cbVCBVars;
    private System.Windows.Forms.CheckBox cbStaticVars;
    private System.Windows.Forms.CheckBox cbDefineVars;
    private System.Windows.Forms.ToolStrip tsVars;
    private System.Windows.Forms.ToolStripButton tbShowList;
    private System.Windows.Forms.ToolStripButton tbShowDetails;
    private System.Windows.Forms.ColumnHeader colName;
    private System.Windows.Forms.ColumnHeader colDescr;
    private System.Windows.Forms.CheckBox cbPageDefined;
    private System.Windows.Forms.ToolStrip tsFunctions;
    private System.Windows.Forms.ToolStripButton tbShowListFn;
    private System.Windows.Forms.ToolStripButton tbShowDetailsFn;
    private System.Windows.Forms.ListView lvFunctions;
    private System.Windows.Forms.ColumnHeader colFnName;
    private System.Windows.Forms.ColumnHeader colFnDescription;
    private System.Windows.Forms.ColumnHeader colPOU;
    private System.Windows.Forms.TabPage tpObjects;
    private System.Windows.Forms.ListView lvObjects;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ToolStrip tsObjects;
    private System.Windows.Forms.ToolStripButton tbShowListObjects;
    private System.Windows.Forms.ToolStripButton tbShowDetailObjects;
    private System.Windows.Forms.ListBox lbObjects;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TextBox tstFilter;
        private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ColumnHeader colType;
  }
}
