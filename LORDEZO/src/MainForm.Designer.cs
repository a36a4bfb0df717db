using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using FastColoredTextBoxNS;

namespace LORDEZO {  
	public partial class MainForm {
		#region Codice generato da Progettazione Windows Form

		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent() {
			components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.statusMain = new StatusStrip();
            this.tsslTargetType = new ToolStripStatusLabel();
            this.tsslTAU = new ToolStripStatusLabel();
            this.tsslProtocolls = new ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.tsslState = new ToolStripStatusLabel();
            this.toolStripContainer = new ToolStripContainer();
            this.graphToolbar = new ValmeTix.Forms.Editors.Graphic.ValmeTixGraphToolbar();
            this.ldToolbar = new ValmeTix.Forms.Editors.Graphic.LD.ValmeTixLDToolbar();
            this.networksToolbar = new ValmeTix.Forms.Editors.Graphic.ValmeTixNetworksToolbar();
            this.compileToolBar = new ToolStrip();
            this.tbProjectSettings = new ToolStripButton();
            this.tbObjsBrowser = new ToolStripButton();
            this.toolStripSeparator15 = new ToolStripSeparator();
            this.tsbtnCANOpenConfig = new ToolStripButton();
            this.tsbtnEtercatConfig = new ToolStripButton();
            this.tsbtnDrivesSettings = new ToolStripButton();
            this.toolStripSeparator19 = new ToolStripSeparator();
            this.cbCurrentConfiguration = new ToolStripComboBox();
            this.tbCompile = new ToolStripButton();
            this.tbSendData = new ToolStripButton();
            this.tbDownloadCode = new ToolStripButton();
            this.mainToolBar = new ToolStrip();
            this.tbNewProject = new ToolStripButton();
            this.tbOpenProject = new ToolStripButton();
            this.tbSave = new ToolStripButton();
            this.tbPrint = new ToolStripButton();
            this.toolStripSeparator11 = new ToolStripSeparator();
            this.tpUndo = new ToolStripButton();
            this.tpRedo = new ToolStripButton();
            this.toolStripSeparator10 = new ToolStripSeparator();
            this.tpCut = new ToolStripButton();
            this.tpCopy = new ToolStripButton();
            this.tpPaste = new ToolStripButton();
            this.tpDelete = new ToolStripButton();
            this.toolStripSeparator16 = new ToolStripSeparator();
            this.tpFindInProject = new ToolStripButton();
            this.mainDockPanel = new DockPanel();
            this.contextDocuments = new ContextMenuStrip(this.components);
            this.cmDocumentsClose = new ToolStripMenuItem();
            this.cmDocumentsCloseAll = new ToolStripMenuItem();
            this.cmDocumentsCloseAllNotThis = new ToolStripMenuItem();
            this.bookmarksToolBar = new ToolStrip();
            this.tbToogleBookmark = new ToolStripButton();
            this.tbPrevBookmark = new ToolStripButton();
            this.tbNextBookmark = new ToolStripButton();
            this.tbClearBookmarks = new ToolStripButton();
            this.tbGotoPosition = new ToolStripButton();
            this.debugToolbar = new ToolStrip();
            this.tbStartDebug = new ToolStripButton();
            this.tbStopDebug = new ToolStripButton();
            this.tbToogleBreakpoint = new ToolStripButton();
            this.menuMain = new MenuStrip();
            this.miFile = new ToolStripMenuItem();
            this.miFileNewProject = new ToolStripMenuItem();
            this.miFileOpenProject = new ToolStripMenuItem();
            this.miFileSaveProject = new ToolStripMenuItem();
            this.miFileSaveProjectAs = new ToolStripMenuItem();
            this.miFileCreateTemplate = new ToolStripMenuItem();
            this.miFileClose = new ToolStripMenuItem();
            this.toolStripSeparator14 = new ToolStripSeparator();
            this.miFileImportProject = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.miFilePrint = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.miFileRecenti = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.miFileExit = new ToolStripMenuItem();
            this.miEdit = new ToolStripMenuItem();
            this.miEditUndo = new ToolStripMenuItem();
            this.miEditRedo = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.miEditCut = new ToolStripMenuItem();
            this.miEditCopy = new ToolStripMenuItem();
            this.miEditPaste = new ToolStripMenuItem();
            this.miEditDelete = new ToolStripMenuItem();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.miEditSelectAll = new ToolStripMenuItem();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.miEditBookmarks = new ToolStripMenuItem();
            this.miEditBookmarksToogle = new ToolStripMenuItem();
            this.miEditBookmarksPrev = new ToolStripMenuItem();
            this.miEditBookmarksNext = new ToolStripMenuItem();
            this.miEditBookmarksClear = new ToolStripMenuItem();
            this.toolStripSeparator21 = new ToolStripSeparator();
            this.miEditBookmarkGotoLine = new ToolStripMenuItem();
            this.miEditFindAndReplace = new ToolStripMenuItem();
            this.miEditFind = new ToolStripMenuItem();
            this.miFindInProject = new ToolStripMenuItem();
            this.toolStripSeparator22 = new ToolStripSeparator();
            this.miEditReplace = new ToolStripMenuItem();
            this.miEditReplaceInProject = new ToolStripMenuItem();
            this.miEditAdvanced = new ToolStripMenuItem();
            this.miEditAdvancedCommentSelection = new ToolStripMenuItem();
            this.miEditAdvancedUncommentSelection = new ToolStripMenuItem();
            this.miEditAdvancedUnusedVars = new ToolStripMenuItem();
            this.progettoToolStripMenuItem = new ToolStripMenuItem();
            this.miProjectAddModule = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.miProjectVariables = new ToolStripMenuItem();
            this.miProjectStructures = new ToolStripMenuItem();
            this.miProjectHWConfiguration = new ToolStripMenuItem();
            this.toolStripSeparator17 = new ToolStripSeparator();
            this.miProjectUpdateObjects = new ToolStripMenuItem();
            this.toolStripSeparator23 = new ToolStripSeparator();
            this.miProjectCANOpenConfiguration = new ToolStripMenuItem();
            this.miProjectEthercatConfiguration = new ToolStripMenuItem();
            this.miProjectDrivesSettings = new ToolStripMenuItem();
            this.toolStripSeparator20 = new ToolStripSeparator();
            this.miProjectObjsBrowser = new ToolStripMenuItem();
            this.toolStripSeparator13 = new ToolStripSeparator();
            this.miProjectCompile = new ToolStripMenuItem();
            this.miProjectDownload = new ToolStripMenuItem();
            this.miProjectDownloadCode = new ToolStripMenuItem();
            this.toolStripSeparator24 = new ToolStripSeparator();
            this.miProjectSettings = new ToolStripMenuItem();
            this.miProjectConfigurations = new ToolStripMenuItem();
            this.miDebug = new ToolStripMenuItem();
            this.miDebugStart = new ToolStripMenuItem();
            this.miDebugStop = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.miDebugBreakpoints = new ToolStripMenuItem();
            this.miDebugBreakpointsToogle = new ToolStripMenuItem();
            this.miView = new ToolStripMenuItem();
            this.miViewProject = new ToolStripMenuItem();
            this.miViewFunctions = new ToolStripMenuItem();
            this.miViewObjects = new ToolStripMenuItem();
            this.miViewOutput = new ToolStripMenuItem();
            this.miViewFind = new ToolStripMenuItem();
            this.miViewBookmarks = new ToolStripMenuItem();
            this.miViewErrors = new ToolStripMenuItem();
            this.miViewToolbox = new ToolStripMenuItem();
            this.miStrumenti = new ToolStripMenuItem();
            this.miStrumentiOpzioni = new ToolStripMenuItem();
            this.miStrumentiTargets = new ToolStripMenuItem();
            this.miStrumentiPlugins = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.miStrumentiEsterni = new ToolStripMenuItem();
            this.miStrumentiEsterniGestisci = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.miStrumentiAggiornamenti = new ToolStripMenuItem();
            this.miStrumentiAggiornamentiControllo = new ToolStripMenuItem();
            this.miStrumentiAggiornamentiRipristino = new ToolStripMenuItem();
            this.toolStripSeparator18 = new ToolStripSeparator();
            this.miHelp = new ToolStripMenuItem();
            this.miHelpManual = new ToolStripMenuItem();
            this.miHelpTipsAndRequests = new ToolStripMenuItem();
            this.miHelpSendTip = new ToolStripMenuItem();
            this.miHelpSendBug = new ToolStripMenuItem();
            this.miHelpAbout = new ToolStripMenuItem();
            this.imgListState = new ImageList(this.components);
            this.localeMng = new Velrazo.Globalization.LocaleMng();
            this.statusMain.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.compileToolBar.SuspendLayout();
            this.mainToolBar.SuspendLayout();
            this.contextDocuments.SuspendLayout();
            this.bookmarksToolBar.SuspendLayout();
            this.debugToolbar.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.SuspendLayout();
			// 
			// statusMain
			// 
			this.statusMain.Items.AddRange(new ToolStripItem[] { this.tsslTargetType, this.tsslTAU, this.tsslProtocolls, this.toolStripStatusLabel1, this.tsslState });
			this.statusMain.Location = new System.Drawing.Point(0, 397);
			this.statusMain.Name = "statusMain";
			this.statusMain.Size = new System.Drawing.Size(1121, 22);
			this.statusMain.TabIndex = 0;
			this.statusMain.Text = "statusStrip1";
			// 
			// tsslTargetType
			// 
			this.tsslTargetType.AutoSize = false;
            this.tsslTargetType.BorderSides = ToolStripStatusLabelBorderSides.Right;
			this.tsslTargetType.Name = "tsslTargetType";
			this.tsslTargetType.Size = new System.Drawing.Size(200, 17);
			this.tsslTargetType.Text = "@_Tipo target :";
			this.tsslTargetType.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tsslTAU
			// 
			this.tsslTAU.AutoSize = false;
			this.tsslTAU.BorderSides = ToolStripStatusLabelBorderSides.Right;
			this.tsslTAU.Name = "tsslTAU";
			this.tsslTAU.Size = new System.Drawing.Size(80, 17);
			this.tsslTAU.Text = "TAU :";
			this.tsslTAU.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tsslProtocolls
			// 
			this.tsslProtocolls.AutoSize = false;
			this.tsslProtocolls.BorderSides = ToolStripStatusLabelBorderSides.Right;
			this.tsslProtocolls.Name = "tsslProtocolls";
			this.tsslProtocolls.Size = new System.Drawing.Size(300, 17);
			this.tsslProtocolls.Text = "@_Protocolli :";
			this.tsslProtocolls.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.BorderSides = ToolStripStatusLabelBorderSides.Right;
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(509, 17);
			this.toolStripStatusLabel1.Spring = true;
			// 
			// tsslState
			// 
			this.tsslState.AutoSize = false;
			this.tsslState.ImageAlign = ContentAlignment.MiddleRight;
			this.tsslState.ImageScaling = ToolStripItemImageScaling.None;
			this.tsslState.Name = "tsslState";
			this.tsslState.Size = new System.Drawing.Size(17, 17);
			this.tsslState.TextAlign = ContentAlignment.MiddleLeft;
			this.tsslState.TextImageRelation = TextImageRelation.TextBeforeImage;
			// 
			// toolStripContainer
			// 
			// 
			// toolStripContainer.BottomToolStripPanel
			// 
			this.toolStripContainer.BottomToolStripPanelVisible = false;
			// 
			// toolStripContainer.ContentPanel
			// 
			this.toolStripContainer.ContentPanel.AllowDrop = true;
			this.toolStripContainer.ContentPanel.Controls.Add(this.graphToolbar);
			this.toolStripContainer.ContentPanel.Controls.Add(this.ldToolbar);
			this.toolStripContainer.ContentPanel.Controls.Add(this.networksToolbar);
			this.toolStripContainer.ContentPanel.Controls.Add(this.compileToolBar);
			this.toolStripContainer.ContentPanel.Controls.Add(this.mainToolBar);
			this.toolStripContainer.ContentPanel.Controls.Add(this.mainDockPanel);
			this.toolStripContainer.ContentPanel.Controls.Add(this.bookmarksToolBar);
			this.toolStripContainer.ContentPanel.Controls.Add(this.debugToolbar);
			this.toolStripContainer.ContentPanel.Size = new Size(1121, 373);
			this.toolStripContainer.Dock = DockStyle.Fill;
			// 
			// toolStripContainer.LeftToolStripPanel
			// 
			this.toolStripContainer.LeftToolStripPanelVisible = false;
			this.toolStripContainer.Location = new Point(0, 24);
			this.toolStripContainer.Name = "toolStripContainer";
			// 
			// toolStripContainer.RightToolStripPanel
			// 
			this.toolStripContainer.RightToolStripPanelVisible = false;
			this.toolStripContainer.Size = new Size(1121, 373);
			this.toolStripContainer.TabIndex = 1;
			this.toolStripContainer.Text = "toolStripContainer1";
			// 
			// toolStripContainer.TopToolStripPanel
			// 
			this.toolStripContainer.TopToolStripPanelVisible = false;
			// 
			// graphToolbar
			// 
			this.graphToolbar.Dock = DockStyle.None;
			this.graphToolbar.Location = new Point(949, 0);
			this.graphToolbar.Name = "graphToolbar";
			this.graphToolbar.Size = new Size(111, 25);
			this.graphToolbar.TabIndex = 6;
			this.graphToolbar.Text = "valmeTixGraphToolbar1";
			this.graphToolbar.Visible = false;
			// 
			// ldToolbar
			// 
			this.ldToolbar.Dock = DockStyle.None;
			this.ldToolbar.Location = new Point(1013, 0);
			this.ldToolbar.Name = "ldToolbar";
			this.ldToolbar.Size = new Size(111, 25);
			this.ldToolbar.TabIndex = 5;
			this.ldToolbar.Text = "valmeTixLDToolbar1";
			this.ldToolbar.Visible = false;
			// 
			// networksToolbar
			// 
			this.networksToolbar.Dock = DockStyle.None;
			this.networksToolbar.Location = new Point(776, 0);
			this.networksToolbar.Name = "networksToolbar";
			this.networksToolbar.Size = new Size(111, 25);
			this.networksToolbar.TabIndex = 7;
			this.networksToolbar.Text = "valmeTixNetworksToolbar1";
			this.networksToolbar.Visible = false;
			// 
			// compileToolBar
			// 
			this.compileToolBar.CanOverflow = false;
			this.compileToolBar.Dock = DockStyle.None;
			this.compileToolBar.Items.AddRange(new ToolStripItem[] { 
			this.tbProjectSettings,
            this.tbObjsBrowser,
            this.toolStripSeparator15,
            this.tsbtnCANOpenConfig,
            this.tsbtnEtercatConfig,
            this.tsbtnDrivesSettings,
            this.toolStripSeparator19,
            this.cbCurrentConfiguration,
            this.tbCompile,
            this.tbSendData,
            this.tbDownloadCode});
			this.compileToolBar.Location = new Point(283, 0);
			this.compileToolBar.Name = "compileToolBar";
			this.compileToolBar.Size = new Size(441, 25);
			this.compileToolBar.TabIndex = 1;
			this.compileToolBar.Text = "compileToolbar";
			// 
			// tbProjectSettings
			// 
			this.tbProjectSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbProjectSettings.Image = ((Image)(resources.GetObject("tbProjectSettings.Image")));
			this.tbProjectSettings.ImageTransparentColor = Color.Magenta;
			this.tbProjectSettings.Name = "tbProjectSettings";
			this.tbProjectSettings.Size = new Size(23, 22);
			this.tbProjectSettings.Text = "@_Impostazioni progetto";
			this.tbProjectSettings.Click += new System.EventHandler(this.tbProjectSettings_Click);
			// 
			// tbObjsBrowser
			// 
			this.tbObjsBrowser.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbObjsBrowser.Image = ((Image)(resources.GetObject("tbObjsBrowser.Image")));
			this.tbObjsBrowser.ImageTransparentColor = Color.Magenta;
			this.tbObjsBrowser.Name = "tbObjsBrowser";
			this.tbObjsBrowser.Size = new Size(23, 22);
			this.tbObjsBrowser.Text = "@_Browser progetto";
			this.tbObjsBrowser.Click += new System.EventHandler(this.tbObjsBrowser_Click);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new Size(6, 25);
			// 
			// tsbtnCANOpenConfig
			// 
			this.tsbtnCANOpenConfig.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbtnCANOpenConfig.Image = ((Image)(resources.GetObject("tsbtnCANOpenConfig.Image")));
			this.tsbtnCANOpenConfig.ImageTransparentColor = Color.Magenta;
			this.tsbtnCANOpenConfig.Name = "tsbtnCANOpenConfig";
			this.tsbtnCANOpenConfig.Size = new Size(23, 22);
			this.tsbtnCANOpenConfig.Text = "@_Configurazione CANOpen";
			this.tsbtnCANOpenConfig.Click += new System.EventHandler(this.tsbtnCANOpenConfig_Click);
			// 
			// tsbtnEtercatConfig
			// 
			this.tsbtnEtercatConfig.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbtnEtercatConfig.Image = ((Image)(resources.GetObject("tsbtnEtercatConfig.Image")));
			this.tsbtnEtercatConfig.ImageTransparentColor = Color.Magenta;
			this.tsbtnEtercatConfig.Name = "tsbtnEtercatConfig";
			this.tsbtnEtercatConfig.Size = new Size(23, 22);
			this.tsbtnEtercatConfig.Text = "@_Configurazione Ethercat";
			this.tsbtnEtercatConfig.Click += new System.EventHandler(this.tsbtnEtercatConfig_Click);
			// 
			// tsbtnDrivesSettings
			// 
			this.tsbtnDrivesSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbtnDrivesSettings.Image = ((Image)(resources.GetObject("tsbtnDrivesSettings.Image")));
			this.tsbtnDrivesSettings.ImageTransparentColor = Color.Magenta;
			this.tsbtnDrivesSettings.Name = "tsbtnDrivesSettings";
			this.tsbtnDrivesSettings.Size = new Size(23, 22);
			this.tsbtnDrivesSettings.Text = "@_Configurazione drives";
			this.tsbtnDrivesSettings.Click += new System.EventHandler(this.tsbtnDrivesSettings_Click);
			// 
			// toolStripSeparator19
			// 
			this.toolStripSeparator19.Name = "toolStripSeparator19";
			this.toolStripSeparator19.Size = new Size(6, 25);
			// 
			// cbCurrentConfiguration
			// 
			this.cbCurrentConfiguration.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbCurrentConfiguration.FlatStyle = FlatStyle.Standard;
			this.cbCurrentConfiguration.Name = "cbCurrentConfiguration";
			this.cbCurrentConfiguration.Size = new Size(200, 25);
			this.cbCurrentConfiguration.ToolTipText = "@_Selezione della configurazione corrente";
			this.cbCurrentConfiguration.SelectedIndexChanged += new System.EventHandler(this.cbCurrentConfiguration_SelectedIndexChanged);
			// 
			// tbCompile
			// 
			this.tbCompile.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbCompile.Image = ((Image)(resources.GetObject("tbCompile.Image")));
			this.tbCompile.ImageTransparentColor = Color.Magenta;
			this.tbCompile.Name = "tbCompile";
			this.tbCompile.Size = new Size(23, 22);
			this.tbCompile.Text = "@_Compila";
            this.tbCompile.TextImageRelation = TextImageRelation.TextAboveImage;
			this.tbCompile.Click += new System.EventHandler(this.tbCompile_Click);
			// 
			// tbSendData
			// 
			this.tbSendData.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbSendData.Image = ((Image)(resources.GetObject("tbSendData.Image")));
			this.tbSendData.ImageTransparentColor = Color.Magenta;
			this.tbSendData.Name = "tbSendData";
			this.tbSendData.Size = new Size(23, 22);
			this.tbSendData.Text = "@_Invia";
			this.tbSendData.Click += new System.EventHandler(this.tbSendData_Click);
			// 
			// tbDownloadCode
			// 
			this.tbDownloadCode.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbDownloadCode.Image = ((Image)(resources.GetObject("tbDownloadCode.Image")));
			this.tbDownloadCode.ImageTransparentColor = Color.Magenta;
			this.tbDownloadCode.Name = "tbDownloadCode";
			this.tbDownloadCode.Size = new Size(23, 22);
			this.tbDownloadCode.Text = "@_Scarica codice";
            this.tbDownloadCode.ToolTipText = "@_Scarica codice";
			this.tbDownloadCode.Click += new System.EventHandler(this.tbDownloadCode_Click);
			// 
			// mainToolBar
			// 
			this.mainToolBar.CanOverflow = false;
			this.mainToolBar.Dock = DockStyle.None;
			this.mainToolBar.Items.AddRange(new ToolStripItem[] { 
			this.tbNewProject,
            this.tbOpenProject,
            this.tbSave,
            this.tbPrint,
            this.toolStripSeparator11,
            this.tpUndo,
            this.tpRedo,
            this.toolStripSeparator10,
            this.tpCut,
            this.tpCopy,
            this.tpPaste,
            this.tpDelete,
            this.toolStripSeparator16,
            this.tpFindInProject});
			this.mainToolBar.Location = new Point(0, 0);
			this.mainToolBar.Name = "mainToolBar";
			this.mainToolBar.Size = new Size(283, 25);
			this.mainToolBar.TabIndex = 0;
			this.mainToolBar.Text = "mainToolBar";
			// 
			// tbNewProject
			// 
			this.tbNewProject.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbNewProject.Image = ((Image)(resources.GetObject("tbNewProject.Image")));
			this.tbNewProject.ImageTransparentColor = Color.Magenta;
			this.tbNewProject.Name = "tbNewProject";
			this.tbNewProject.Size = new Size(23, 22);
			this.tbNewProject.Text = "@_Nuovo progetto";
            this.tbNewProject.ToolTipText = "@_Nuovo progetto";
			this.tbNewProject.Click += new System.EventHandler(this.tbNewProject_Click);
			// 
			// tbOpenProject
			// 
			this.tbOpenProject.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbOpenProject.Image = ((Image)(resources.GetObject("tbOpenProject.Image")));
			this.tbOpenProject.ImageTransparentColor = Color.Magenta;
			this.tbOpenProject.Name = "tbOpenProject";
			this.tbOpenProject.Size = new Size(23, 22);
			this.tbOpenProject.Text = "@_Apri progetto";
			this.tbOpenProject.Click += new System.EventHandler(this.tbOpenProject_Click);
			// 
			// tbSave
			// 
			this.tbSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbSave.Image = ((Image)(resources.GetObject("tbSave.Image")));
			this.tbSave.ImageTransparentColor = Color.Magenta;
			this.tbSave.Name = "tbSave";
			this.tbSave.Size = new Size(23, 22);
			this.tbSave.Text = "@_Salva";
			this.tbSave.Click += new System.EventHandler(this.tbSave_Click);
			// 
			// tbPrint
			// 
			this.tbPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbPrint.Image = ((Image)(resources.GetObject("tbPrint.Image")));
			this.tbPrint.ImageTransparentColor = Color.Magenta;
			this.tbPrint.Name = "tbPrint";
			this.tbPrint.Size = new Size(23, 22);
			this.tbPrint.Text = "@_Stampa";
			this.tbPrint.Click += new System.EventHandler(this.tbPrint_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new Size(6, 25);
			// 
			// tpUndo
			// 
			this.tpUndo.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tpUndo.Image = ((Image)(resources.GetObject("tpUndo.Image")));
			this.tpUndo.ImageTransparentColor = Color.Magenta;
			this.tpUndo.Name = "tpUndo";
			this.tpUndo.Size = new Size(23, 22);
			this.tpUndo.Text = "@_Annulla";
            this.tpUndo.TextImageRelation = TextImageRelation.TextAboveImage;
			this.tpUndo.Click += new System.EventHandler(this.tpUndo_Click);
			// 
			// tpRedo
			// 
			this.tpRedo.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tpRedo.Image = ((Image)(resources.GetObject("tpRedo.Image")));
			this.tpRedo.ImageTransparentColor = Color.Magenta;
			this.tpRedo.Name = "tpRedo";
			this.tpRedo.Size = new Size(23, 22);
			this.tpRedo.Text = "@_Ripeti";
			this.tpRedo.Click += new System.EventHandler(this.tpRedo_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new Size(6, 25);
			// 
			// tpCut
			// 
			this.tpCut.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tpCut.Image = ((Image)(resources.GetObject("tpCut.Image")));
			this.tpCut.ImageTransparentColor = Color.Magenta;
			this.tpCut.Name = "tpCut";
			this.tpCut.Size = new Size(23, 22);
			this.tpCut.Text = "@_Taglia";
			this.tpCut.Click += new System.EventHandler(this.tpCut_Click);
			// 
			// tpCopy
			// 
			this.tpCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tpCopy.Image = ((Image)(resources.GetObject("tpCopy.Image")));
			this.tpCopy.ImageTransparentColor = Color.Magenta;
			this.tpCopy.Name = "tpCopy";
			this.tpCopy.Size = new Size(23, 22);
			this.tpCopy.Text = "@_Copia";
			this.tpCopy.Click += new System.EventHandler(this.tpCopy_Click);
			// 
			// tpPaste
			// 
			this.tpPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tpPaste.Image = ((Image)(resources.GetObject("tpPaste.Image")));
			this.tpPaste.ImageTransparentColor = Color.Magenta;
			this.tpPaste.Name = "tpPaste";
			this.tpPaste.Size = new Size(23, 22);
			this.tpPaste.Text = "@_Incolla";
			this.tpPaste.Click += new System.EventHandler(this.tpPaste_Click);
			// 
			// tpDelete
			// 
			this.tpDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tpDelete.Image = ((Image)(resources.GetObject("tpDelete.Image")));
			this.tpDelete.ImageTransparentColor = Color.Magenta;
			this.tpDelete.Name = "tpDelete";
			this.tpDelete.Size = new Size(23, 22);
			this.tpDelete.Text = "@_Elimina";
            this.tpDelete.Click += new System.EventHandler(this.tpDelete_Click);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new Size(6, 25);
			// 
			// tpFindInProject
			// 
			this.tpFindInProject.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tpFindInProject.Image = ((Image)(resources.GetObject("tpFindInProject.Image")));
			this.tpFindInProject.ImageTransparentColor = Color.Magenta;
			this.tpFindInProject.Name = "tpFindInProject";
			this.tpFindInProject.Size = new Size(23, 22);
			this.tpFindInProject.Text = "@_Cerca nel progetto";
			this.tpFindInProject.Click += new System.EventHandler(this.tpFindInProject_Click);
			// 
			// mainDockPanel
			// 
			this.mainDockPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.mainDockPanel.BackColor = SystemColors.Control;
			this.mainDockPanel.ContextMenuStrip = this.contextDocuments;
			this.mainDockPanel.DockBackColor = SystemColors.ControlDark;
			this.mainDockPanel.DocumentStyle = DocumentStyle.DockingWindow;
			this.mainDockPanel.Location = new Point(0, 28);
			this.mainDockPanel.Name = "mainDockPanel";
			this.mainDockPanel.ShowDocumentIcon = true;
			this.mainDockPanel.Size = new Size(1121, 320);
			this.mainDockPanel.TabIndex = 2;
			this.mainDockPanel.ActiveDocumentChanged += new System.EventHandler(this.mainDockPanel_ActiveDocumentChanged);
			this.mainDockPanel.ActiveContentChanged += new System.EventHandler(this.mainDockPanel_ActiveContentChanged);
			// 
			// contextDocuments
			// 
			this.contextDocuments.Items.AddRange(new ToolStripItem[] { 
			this.cmDocumentsClose,
            this.cmDocumentsCloseAll,
            this.cmDocumentsCloseAllNotThis});
			this.contextDocuments.Name = "contextDocuments";
			this.contextDocuments.Size = new Size(294, 70);
			this.contextDocuments.Opening += new System.ComponentModel.CancelEventHandler(this.contextDocuments_Opening);
			// 
			// cmDocumentsClose
			// 
			this.cmDocumentsClose.Name = "cmDocumentsClose";
			this.cmDocumentsClose.Size = new Size(293, 22);
			this.cmDocumentsClose.Text = "@_Chiudi documento";
			this.cmDocumentsClose.Click += new System.EventHandler(this.cmDocumentsClose_Click);
			// 
			// cmDocumentsCloseAll
			// 
			this.cmDocumentsCloseAll.Name = "cmDocumentsCloseAll";
			this.cmDocumentsCloseAll.Size = new Size(293, 22);
			this.cmDocumentsCloseAll.Text = "@_Chiudi tutti i documenti";
			this.cmDocumentsCloseAll.Click += new System.EventHandler(this.cmDocumentsCloseAll_Click);
			// 
			// cmDocumentsCloseAllNotThis
			// 
			this.cmDocumentsCloseAllNotThis.Name = "cmDocumentsCloseAllNotThis";
			this.cmDocumentsCloseAllNotThis.Size = new Size(293, 22);
			this.cmDocumentsCloseAllNotThis.Text = "@_Chiudi tutti i documenti tranne questo";
			this.cmDocumentsCloseAllNotThis.Click += new System.EventHandler(this.cmDocumentsCloseAllNotThis_Click);
			// 
			// bookmarksToolBar
			// 
			this.bookmarksToolBar.CanOverflow = false;
			this.bookmarksToolBar.Dock = DockStyle.None;
			this.bookmarksToolBar.Items.AddRange(new ToolStripItem[] { 
			this.tbToogleBookmark,
            this.tbPrevBookmark,
            this.tbNextBookmark,
            this.tbClearBookmarks,
            this.tbGotoPosition});
			this.bookmarksToolBar.Location = new Point(614, 0);
			this.bookmarksToolBar.Name = "bookmarksToolBar";
			this.bookmarksToolBar.Size = new Size(127, 25);
			this.bookmarksToolBar.TabIndex = 2;
			this.bookmarksToolBar.Text = "bookmarksToolBar";
			// 
			// tbToogleBookmark
			// 
			this.tbToogleBookmark.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbToogleBookmark.ImageTransparentColor = Color.Magenta;
			this.tbToogleBookmark.Name = "tbToogleBookmark";
			this.tbToogleBookmark.Size = new Size(23, 22);
			this.tbToogleBookmark.Text = "@_Aggiungi/Togli segnalibro";
            this.tbToogleBookmark.TextImageRelation = TextImageRelation.TextAboveImage;
			this.tbToogleBookmark.Click += new System.EventHandler(this.tbToogleBookmark_Click);
			// 
			// tbPrevBookmark
			// 
			this.tbPrevBookmark.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbPrevBookmark.Image = ((Image)(resources.GetObject("tbPrevBookmark.Image")));
			this.tbPrevBookmark.ImageTransparentColor = Color.Magenta;
			this.tbPrevBookmark.Name = "tbPrevBookmark";
			this.tbPrevBookmark.Size = new Size(23, 22);
			this.tbPrevBookmark.Text = "@_Segnalibro precedente";
			this.tbPrevBookmark.Click += new System.EventHandler(this.tbPrevBookmark_Click);
			// 
			// tbNextBookmark
			// 
			this.tbNextBookmark.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbNextBookmark.Image = ((Image)(resources.GetObject("tbNextBookmark.Image")));
			this.tbNextBookmark.ImageTransparentColor = Color.Magenta;
			this.tbNextBookmark.Name = "tbNextBookmark";
			this.tbNextBookmark.Size = new Size(23, 22);
			this.tbNextBookmark.Text = "@_Segnalibro successivo";
			this.tbNextBookmark.Click += new System.EventHandler(this.tbNextBookmark_Click);
			// 
			// tbClearBookmarks
			// 
			this.tbClearBookmarks.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbClearBookmarks.Image = ((Image)(resources.GetObject("tbClearBookmarks.Image")));
			this.tbClearBookmarks.ImageTransparentColor = Color.Magenta;
			this.tbClearBookmarks.Name = "tbClearBookmarks";
			this.tbClearBookmarks.Size = new Size(23, 22);
			this.tbClearBookmarks.Text = "@_Elimina segnalibri";
			this.tbClearBookmarks.Click += new System.EventHandler(this.tbClearBookmarks_Click);
			// 
			// tbGotoPosition
			// 
			this.tbGotoPosition.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbGotoPosition.Image = ((Image)(resources.GetObject("tbGotoPosition.Image")));
			this.tbGotoPosition.ImageTransparentColor = Color.Magenta;
			this.tbGotoPosition.Name = "tbGotoPosition";
			this.tbGotoPosition.Size = new Size(23, 22);
			this.tbGotoPosition.Text = "@_Vai alla linea";
			this.tbGotoPosition.Click += new System.EventHandler(this.tbGotoPosition_Click);
			// 
			// debugToolbar
			// 
			this.debugToolbar.AutoSize = false;
			this.debugToolbar.CanOverflow = false;
			this.debugToolbar.Dock = DockStyle.None;
			this.debugToolbar.Items.AddRange(new ToolStripItem[] { 
			this.tbStartDebug,
            this.tbStopDebug,
            this.tbToogleBreakpoint});
			this.debugToolbar.Location = new Point(741, 0);
			this.debugToolbar.Name = "debugToolbar";
			this.debugToolbar.Size = new Size(58, 25);
			this.debugToolbar.TabIndex = 3;
			this.debugToolbar.Text = "toolStrip1";
			// 
			// tbStartDebug
			// 
			this.tbStartDebug.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbStartDebug.ImageTransparentColor = Color.Magenta;
			this.tbStartDebug.Name = "tbStartDebug";
			this.tbStartDebug.Size = new Size(23, 22);
			this.tbStartDebug.Text = "@_Avvia debug";
			this.tbStartDebug.TextImageRelation = TextImageRelation.TextAboveImage;
			this.tbStartDebug.Click += new System.EventHandler(this.tbStartDebug_Click);
			// 
			// tbStopDebug
			// 
			this.tbStopDebug.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbStopDebug.Image = ((Image)(resources.GetObject("tbStopDebug.Image")));
			this.tbStopDebug.ImageTransparentColor = Color.Magenta;
			this.tbStopDebug.Name = "tbStopDebug";
			this.tbStopDebug.Size = new Size(23, 22);
			this.tbStopDebug.Text = "@_Ferma debug";
			this.tbStopDebug.Click += new System.EventHandler(this.tbStopDebug_Click);
			// 
			// tbToogleBreakpoint
			// 
			this.tbToogleBreakpoint.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tbToogleBreakpoint.Image = ((Image)(resources.GetObject("tbToogleBreakpoint.Image")));
			this.tbToogleBreakpoint.ImageTransparentColor = Color.Magenta;
			this.tbToogleBreakpoint.Name = "tbToogleBreakpoint";
			this.tbToogleBreakpoint.Size = new Size(23, 22);
			this.tbToogleBreakpoint.Text = "@_Aggiungi/togli breakpoint";
			this.tbToogleBreakpoint.Visible = false;
			this.tbToogleBreakpoint.Click += new System.EventHandler(this.tbToogleBreakpoint_Click);
			// 
			// menuMain
			// 
			this.menuMain.Items.AddRange(new ToolStripItem[] { 
			this.miFile,
            this.miEdit,
            this.progettoToolStripMenuItem,
            this.miDebug,
            this.miView,
            this.miStrumenti,
            this.miHelp});
			this.menuMain.Location = new Point(0, 0);
			this.menuMain.Name = "menuMain";
			this.menuMain.Size = new Size(1121, 24);
			this.menuMain.TabIndex = 3;
			this.menuMain.Text = "menuMain";
			// 
			// miFile
			// 
			this.miFile.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miFileNewProject,
            this.miFileOpenProject,
            this.miFileSaveProject,
            this.miFileSaveProjectAs,
            this.miFileCreateTemplate,
            this.miFileClose,
            this.toolStripSeparator14,
            this.miFileImportProject,
            this.toolStripSeparator2,
            this.miFilePrint,
            this.toolStripSeparator1,
            this.miFileRecenti,
            this.toolStripSeparator3,
            this.miFileExit});
			this.miFile.Name = "miFile";
			this.miFile.Size = new Size(53, 20);
			this.miFile.Text = "@_&File";
			// 
			// miFileNewProject
			// 
			this.miFileNewProject.Image = ((Image)(resources.GetObject("miFileNewProject.Image")));
			this.miFileNewProject.Name = "miFileNewProject";
			this.miFileNewProject.Size = new Size(208, 22);
			this.miFileNewProject.Text = "@_&Nuovo progetto";
			this.miFileNewProject.Click += new System.EventHandler(this.miFileNewProject_Click);
			// 
			// miFileOpenProject
			// 
			this.miFileOpenProject.Image = ((Image)(resources.GetObject("miFileOpenProject.Image")));
			this.miFileOpenProject.Name = "miFileOpenProject";
			this.miFileOpenProject.Size = new Size(208, 22);
			this.miFileOpenProject.Text = "@_&Apri progetto";
			this.miFileOpenProject.Click += new System.EventHandler(this.miFileOpenProject_Click);
			// 
			// miFileSaveProject
			// 
			this.miFileSaveProject.Image = ((Image)(resources.GetObject("miFileSaveProject.Image")));
			this.miFileSaveProject.Name = "miFileSaveProject";
			this.miFileSaveProject.Size = new Size(208, 22);
			this.miFileSaveProject.Text = "@_&Salva progetto";
			this.miFileSaveProject.Click += new System.EventHandler(this.miFileSaveProject_Click);
			// 
			// miFileSaveProjectAs
			// 
			this.miFileSaveProjectAs.Enabled = false;
			this.miFileSaveProjectAs.Name = "miFileSaveProjectAs";
			this.miFileSaveProjectAs.Size = new Size(208, 22);
			this.miFileSaveProjectAs.Text = "@_Salva progetto come...";
			this.miFileSaveProjectAs.Click += new System.EventHandler(this.miFileSaveProjectAs_Click);
			// 
			// miFileCreateTemplate
			// 
			this.miFileCreateTemplate.Name = "miFileCreateTemplate";
			this.miFileCreateTemplate.Size = new Size(208, 22);
			this.miFileCreateTemplate.Text = "@_&Genera template";
			this.miFileCreateTemplate.Click += new System.EventHandler(this.miFileCreateTemplate_Click);
			// 
			// miFileClose
			// 
			this.miFileClose.Name = "miFileClose";
			this.miFileClose.Size = new Size(208, 22);
			this.miFileClose.Text = "@_&Chiudi";
			this.miFileClose.Click += new System.EventHandler(this.miFileClose_Click);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new Size(205, 6);
			// 
			// miFileImportProject
			// 
			this.miFileImportProject.Name = "miFileImportProject";
			this.miFileImportProject.Size = new Size(208, 22);
			this.miFileImportProject.Text = "@_&Importa progetto";
			this.miFileImportProject.Click += new System.EventHandler(this.miFileImportProject_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(205, 6);
			// 
			// miFilePrint
			// 
			this.miFilePrint.Image = ((Image)(resources.GetObject("miFilePrint.Image")));
			this.miFilePrint.Name = "miFilePrint";
			this.miFilePrint.Size = new Size(208, 22);
			this.miFilePrint.Text = "@_&Stampa";
			this.miFilePrint.Click += new System.EventHandler(this.miFilePrint_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(205, 6);
			// 
			// miFileRecenti
			// 
			this.miFileRecenti.Name = "miFileRecenti";
			this.miFileRecenti.Size = new Size(208, 22);
			this.miFileRecenti.Text = "@_&Recenti";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(205, 6);
			// 
			// miFileExit
			// 
			this.miFileExit.Name = "miFileExit";
			this.miFileExit.Size = new Size(208, 22);
			this.miFileExit.Text = "@_&Esci";
			this.miFileExit.Click += new System.EventHandler(this.miFileExit_Click);
			// 
			// miEdit
			// 
			this.miEdit.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miEditUndo,
            this.miEditRedo,
            this.toolStripSeparator7,
            this.miEditCut,
            this.miEditCopy,
            this.miEditPaste,
            this.miEditDelete,
            this.toolStripSeparator8,
            this.miEditSelectAll,
            this.toolStripSeparator9,
            this.miEditBookmarks,
            this.miEditFindAndReplace,
            this.miEditAdvanced});
			this.miEdit.Name = "miEdit";
			this.miEdit.Size = new Size(82, 20);
			this.miEdit.Text = "@_&Modifica";
			// 
			// miEditUndo
			// 
			this.miEditUndo.Image = ((Image)(resources.GetObject("miEditUndo.Image")));
			this.miEditUndo.Name = "miEditUndo";
			this.miEditUndo.Size = new Size(184, 22);
			this.miEditUndo.Text = "@_&Annulla";
			this.miEditUndo.Click += new System.EventHandler(this.miEditUndo_Click);
			// 
			// miEditRedo
			// 
			this.miEditRedo.Image = ((Image)(resources.GetObject("miEditRedo.Image")));
			this.miEditRedo.Name = "miEditRedo";
			this.miEditRedo.Size = new Size(184, 22);
			this.miEditRedo.Text = "@_&Ripeti";
			this.miEditRedo.Click += new System.EventHandler(this.miEditRedo_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new Size(181, 6);
			// 
			// miEditCut
			// 
			this.miEditCut.Image = ((Image)(resources.GetObject("miEditCut.Image")));
			this.miEditCut.Name = "miEditCut";
			this.miEditCut.Size = new Size(184, 22);
			this.miEditCut.Text = "@_&Taglia";
			this.miEditCut.Click += new System.EventHandler(this.miEditCut_Click);
			// 
			// miEditCopy
			// 
			this.miEditCopy.Image = ((Image)(resources.GetObject("miEditCopy.Image")));
			this.miEditCopy.Name = "miEditCopy";
			this.miEditCopy.Size = new Size(184, 22);
			this.miEditCopy.Text = "@_&Copia";
			this.miEditCopy.Click += new System.EventHandler(this.miEditCopy_Click);
			// 
			// miEditPaste
			// 
			this.miEditPaste.Image = ((Image)(resources.GetObject("miEditPaste.Image")));
			this.miEditPaste.Name = "miEditPaste";
			this.miEditPaste.Size = new Size(184, 22);
			this.miEditPaste.Text = "@_&Incolla";
			this.miEditPaste.Click += new System.EventHandler(this.miEditPaste_Click);
			// 
			// miEditDelete
			// 
			this.miEditDelete.Image = ((Image)(resources.GetObject("miEditDelete.Image")));
			this.miEditDelete.Name = "miEditDelete";
			this.miEditDelete.Size = new Size(184, 22);
			this.miEditDelete.Text = "@_&Elimina";
			this.miEditDelete.Click += new System.EventHandler(this.miEditDelete_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new Size(181, 6);
			// 
			// miEditSelectAll
			// 
			this.miEditSelectAll.Name = "miEditSelectAll";
			this.miEditSelectAll.Size = new Size(184, 22);
			this.miEditSelectAll.Text = "@_Se&leziona tutto";
			this.miEditSelectAll.Click += new System.EventHandler(this.miEditSelectAll_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new Size(181, 6);
			// 
			// miEditBookmarks
			// 
			this.miEditBookmarks.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miEditBookmarksToogle,
            this.miEditBookmarksPrev,
            this.miEditBookmarksNext,
            this.miEditBookmarksClear,
            this.toolStripSeparator21,
            this.miEditBookmarkGotoLine});
			this.miEditBookmarks.Name = "miEditBookmarks";
			this.miEditBookmarks.Size = new Size(184, 22);
			this.miEditBookmarks.Text = "@_&Segnalibri";
			// 
			// miEditBookmarksToogle
			// 
			this.miEditBookmarksToogle.Name = "miEditBookmarksToogle";
			this.miEditBookmarksToogle.Size = new Size(169, 22);
			this.miEditBookmarksToogle.Text = "@_&Aggiungi/Togli";
			this.miEditBookmarksToogle.Click += new System.EventHandler(this.miEditBookmarksToogle_Click);
			// 
			// miEditBookmarksPrev
			// 
			this.miEditBookmarksPrev.Name = "miEditBookmarksPrev";
			this.miEditBookmarksPrev.Size = new Size(169, 22);
			this.miEditBookmarksPrev.Text = "@_&Precedente";
			this.miEditBookmarksPrev.Click += new System.EventHandler(this.miEditBookmarksPrev_Click);
			// 
			// miEditBookmarksNext
			// 
			this.miEditBookmarksNext.Name = "miEditBookmarksNext";
			this.miEditBookmarksNext.Size = new Size(169, 22);
			this.miEditBookmarksNext.Text = "@_&Successivo";
			this.miEditBookmarksNext.Click += new System.EventHandler(this.miEditBookmarksNext_Click);
			// 
			// miEditBookmarksClear
			// 
			this.miEditBookmarksClear.Name = "miEditBookmarksClear";
			this.miEditBookmarksClear.Size = new Size(169, 22);
			this.miEditBookmarksClear.Text = "@_&Cancella tutti";
			this.miEditBookmarksClear.Click += new System.EventHandler(this.miEditBookmarksClear_Click);
			// 
			// toolStripSeparator21
			// 
			this.toolStripSeparator21.Name = "toolStripSeparator21";
			this.toolStripSeparator21.Size = new Size(166, 6);
			// 
			// miEditBookmarkGotoLine
			// 
			this.miEditBookmarkGotoLine.Name = "miEditBookmarkGotoLine";
			this.miEditBookmarkGotoLine.Size = new Size(169, 22);
			this.miEditBookmarkGotoLine.Text = "@_&Vai alla linea";
			this.miEditBookmarkGotoLine.Click += new System.EventHandler(this.miEditBookmarkGotoLine_Click);
			// 
			// miEditFindAndReplace
			// 
			this.miEditFindAndReplace.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miEditFind,
            this.miFindInProject,
            this.toolStripSeparator22,
            this.miEditReplace,
            this.miEditReplaceInProject});
			this.miEditFindAndReplace.Name = "miEditFindAndReplace";
			this.miEditFindAndReplace.Size = new Size(184, 22);
			this.miEditFindAndReplace.Text = "@_Cerca e sostituisci";
			// 
			// miEditFind
			// 
			this.miEditFind.Enabled = false;
			this.miEditFind.Image = ((Image)(resources.GetObject("miEditFind.Image")));
			this.miEditFind.Name = "miEditFind";
			this.miEditFind.Size = new Size(211, 22);
			this.miEditFind.Text = "@_Cerca";
			this.miEditFind.Visible = false;
			this.miEditFind.Click += new System.EventHandler(this.miEditFind_Click);
			// 
			// miFindInProject
			// 
			this.miFindInProject.Image = ((Image)(resources.GetObject("miFindInProject.Image")));
			this.miFindInProject.Name = "miFindInProject";
			this.miFindInProject.Size = new Size(211, 22);
			this.miFindInProject.Text = "@_Cerca nel progetto";
			this.miFindInProject.Click += new System.EventHandler(this.miFindInProject_Click);
			// 
			// toolStripSeparator22
			// 
			this.toolStripSeparator22.Name = "toolStripSeparator22";
			this.toolStripSeparator22.Size = new Size(208, 6);
			this.toolStripSeparator22.Visible = false;
			// 
			// miEditReplace
			// 
			this.miEditReplace.Name = "miEditReplace";
			this.miEditReplace.Size = new Size(211, 22);
			this.miEditReplace.Text = "@_Sostituisci";
			this.miEditReplace.Visible = false;
			this.miEditReplace.Click += new System.EventHandler(this.miEditReplace_Click);
			// 
			// miEditReplaceInProject
			// 
			this.miEditReplaceInProject.Name = "miEditReplaceInProject";
			this.miEditReplaceInProject.Size = new Size(211, 22);
			this.miEditReplaceInProject.Text = "@_Sostituisci nel progetto";
			this.miEditReplaceInProject.Click += new System.EventHandler(this.miEditReplaceInProject_Click);
			// 
			// miEditAdvanced
			// 
			this.miEditAdvanced.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miEditAdvancedCommentSelection,
            this.miEditAdvancedUncommentSelection,
            this.miEditAdvancedUnusedVars});
			this.miEditAdvanced.Name = "miEditAdvanced";
			this.miEditAdvanced.Size = new Size(184, 22);
			this.miEditAdvanced.Text = "@_Avanzate";
			// 
			// miEditAdvancedCommentSelection
			// 
			this.miEditAdvancedCommentSelection.Name = "miEditAdvancedCommentSelection";
			this.miEditAdvancedCommentSelection.Size = new Size(213, 22);
			this.miEditAdvancedCommentSelection.Text = "@_Commenta selezione";
			this.miEditAdvancedCommentSelection.Click += new System.EventHandler(this.miEditAdvancedCommentSelection_Click);
			// 
			// miEditAdvancedUncommentSelection
			// 
			this.miEditAdvancedUncommentSelection.Name = "miEditAdvancedUncommentSelection";
			this.miEditAdvancedUncommentSelection.Size = new Size(213, 22);
			this.miEditAdvancedUncommentSelection.Text = "@_Decommenta selezione";
			this.miEditAdvancedUncommentSelection.Click += new System.EventHandler(this.miEditAdvancedUncommentSelection_Click);
			// 
			// miEditAdvancedUnusedVars
			// 
			this.miEditAdvancedUnusedVars.Name = "miEditAdvancedUnusedVars";
			this.miEditAdvancedUnusedVars.Size = new Size(213, 22);
			this.miEditAdvancedUnusedVars.Text = "@_Variabili non utilizzate";
			this.miEditAdvancedUnusedVars.Click += new System.EventHandler(this.miFindUnusedVars_Click);
			// 
			// progettoToolStripMenuItem
			// 
			this.progettoToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miProjectAddModule,
            this.toolStripSeparator12,
            this.miProjectVariables,
            this.miProjectStructures,
            this.miProjectHWConfiguration,
            this.toolStripSeparator17,
            this.miProjectUpdateObjects,
            this.toolStripSeparator23,
            this.miProjectCANOpenConfiguration,
            this.miProjectEthercatConfiguration,
            this.miProjectDrivesSettings,
            this.toolStripSeparator20,
            this.miProjectObjsBrowser,
            this.toolStripSeparator13,
            this.miProjectCompile,
            this.miProjectDownload,
            this.miProjectDownloadCode,
            this.toolStripSeparator24,
            this.miProjectSettings,
            this.miProjectConfigurations});
			this.progettoToolStripMenuItem.Name = "progettoToolStripMenuItem";
			this.progettoToolStripMenuItem.Size = new Size(81, 20);
			this.progettoToolStripMenuItem.Text = "@_&Progetto";
			// 
			// miProjectAddModule
			// 
			this.miProjectAddModule.Name = "miProjectAddModule";
			this.miProjectAddModule.Size = new Size(251, 22);
			this.miProjectAddModule.Text = "@_&Nuovo modulo";
			this.miProjectAddModule.Click += new System.EventHandler(this.miProjectAddNewModule_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new Size(248, 6);
			this.toolStripSeparator12.Visible = false;
			// 
			// miProjectVariables
			// 
			this.miProjectVariables.Name = "miProjectVariables";
			this.miProjectVariables.Size = new Size(251, 22);
			this.miProjectVariables.Text = "@_&Variabili";
			this.miProjectVariables.Click += new System.EventHandler(this.miProjectVariables_Click);
			// 
			// miProjectStructures
			// 
			this.miProjectStructures.Name = "miProjectStructures";
			this.miProjectStructures.Size = new Size(251, 22);
			this.miProjectStructures.Text = "@_&Strutture";
			this.miProjectStructures.Click += new System.EventHandler(this.miProjectStructures_Click);
			// 
			// miProjectHWConfiguration
			// 
			this.miProjectHWConfiguration.Name = "miProjectHWConfiguration";
			this.miProjectHWConfiguration.Size = new Size(251, 22);
			this.miProjectHWConfiguration.Text = "@_Configurazione &hardware";
			this.miProjectHWConfiguration.Click += new System.EventHandler(this.miProjectHWConfiguration_Click);
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new Size(248, 6);
            // 
            // miProjectUpdateObjects
            // 
            this.miProjectUpdateObjects.Name = "miProjectUpdateObjects";
			this.miProjectUpdateObjects.Size = new Size(251, 22);
			this.miProjectUpdateObjects.Text = "@_Aggiorna oggetti";
			this.miProjectUpdateObjects.Click += new System.EventHandler(this.miProjectUpdateObjects_Click);
			// 
			// toolStripSeparator23
			// 
			this.toolStripSeparator23.Name = "toolStripSeparator23";
			this.toolStripSeparator23.Size = new Size(248, 6);
			// 
			// miProjectCANOpenConfiguration
			// 
			this.miProjectCANOpenConfiguration.Name = "miProjectCANOpenConfiguration";
			this.miProjectCANOpenConfiguration.Size = new Size(251, 22);
			this.miProjectCANOpenConfiguration.Text = "@_Configurazione CANOpen";
			this.miProjectCANOpenConfiguration.Click += new System.EventHandler(this.miProjectCANOpenConfiguration_Click);
			// 
			// miProjectEthercatConfiguration
			// 
			this.miProjectEthercatConfiguration.Name = "miProjectEthercatConfiguration";
			this.miProjectEthercatConfiguration.Size = new Size(251, 22);
			this.miProjectEthercatConfiguration.Text = "@_Configurazione Ethercat";
			this.miProjectEthercatConfiguration.Click += new System.EventHandler(this.miProjectEthercatConfiguration_Click);
			// 
			// miProjectDrivesSettings
			// 
			this.miProjectDrivesSettings.Name = "miProjectDrivesSettings";
			this.miProjectDrivesSettings.Size = new Size(251, 22);
			this.miProjectDrivesSettings.Text = "@_Configurazione drives";
			this.miProjectDrivesSettings.Click += new System.EventHandler(this.miProjectDrivesSettings_Click);
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new Size(248, 6);
			// 
			// miProjectObjsBrowser
			// 
			this.miProjectObjsBrowser.Image = ((Image)(resources.GetObject("miProjectObjsBrowser.Image")));
			this.miProjectObjsBrowser.Name = "miProjectObjsBrowser";
			this.miProjectObjsBrowser.Size = new Size(251, 22);
			this.miProjectObjsBrowser.Text = "@_&Browser progetto";
			this.miProjectObjsBrowser.Click += new System.EventHandler(this.miProjectObjsBrowser_Click);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new Size(248, 6);
			// 
			// miProjectCompile
			// 
			this.miProjectCompile.Image = ((Image)(resources.GetObject("miProjectCompile.Image")));
			this.miProjectCompile.Name = "miProjectCompile";
			this.miProjectCompile.Size = new Size(251, 22);
			this.miProjectCompile.Text = "@_&Compila";
			this.miProjectCompile.Click += new System.EventHandler(this.miProjectCompile_Click);
			// 
			// miProjectDownload
			// 
			this.miProjectDownload.Image = ((Image)(resources.GetObject("miProjectDownload.Image")));
			this.miProjectDownload.Name = "miProjectDownload";
			this.miProjectDownload.Size = new Size(251, 22);
			this.miProjectDownload.Text = "@_&Invia applicazione";
			this.miProjectDownload.Click += new System.EventHandler(this.miProjectDownload_Click);
			// 
			// miProjectDownloadCode
			// 
			this.miProjectDownloadCode.Name = "miProjectDownloadCode";
			this.miProjectDownloadCode.Size = new Size(251, 22);
			this.miProjectDownloadCode.Text = "@_Scarica codice";
			this.miProjectDownloadCode.Click += new System.EventHandler(this.miProjectDownloadCode_Click);
			// 
			// toolStripSeparator24
			// 
			this.toolStripSeparator24.Name = "toolStripSeparator24";
			this.toolStripSeparator24.Size = new Size(248, 6);
			// 
			// miProjectSettings
			// 
			this.miProjectSettings.Image = ((Image)(resources.GetObject("miProjectSettings.Image")));
			this.miProjectSettings.Name = "miProjectSettings";
			this.miProjectSettings.Size = new Size(251, 22);
			this.miProjectSettings.Text = "@_&Impostazioni";
			this.miProjectSettings.Click += new System.EventHandler(this.miProjectSettings_Click);
			// 
			// miProjectConfigurations
			// 
			this.miProjectConfigurations.Name = "miProjectConfigurations";
			this.miProjectConfigurations.Size = new Size(251, 22);
			this.miProjectConfigurations.Text = "@_C&onfigurazioni compilazione...";
			this.miProjectConfigurations.Click += new System.EventHandler(this.miProjectConfigurations_Click);
			// 
			// miDebug
			// 
			this.miDebug.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miDebugStart,
            this.miDebugStop,
            this.toolStripSeparator5,
            this.miDebugBreakpoints});
			this.miDebug.Name = "miDebug";
			this.miDebug.Size = new Size(70, 20);
			this.miDebug.Text = "@_&Debug";
			// 
			// miDebugStart
			// 
			this.miDebugStart.Name = "miDebugStart";
			this.miDebugStart.Size = new Size(152, 22);
			this.miDebugStart.Text = "@_&Avvia";
			this.miDebugStart.Click += new System.EventHandler(this.miDebugStart_Click);
			// 
			// miDebugStop
			// 
			this.miDebugStop.Name = "miDebugStop";
			this.miDebugStop.Size = new Size(152, 22);
			this.miDebugStop.Text = "@_&Ferma";
			this.miDebugStop.Click += new System.EventHandler(this.miDebugStop_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new Size(149, 6);
			this.toolStripSeparator5.Visible = false;
			// 
			// miDebugBreakpoints
			// 
			this.miDebugBreakpoints.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miDebugBreakpointsToogle});
			this.miDebugBreakpoints.Name = "miDebugBreakpoints";
			this.miDebugBreakpoints.Size = new Size(152, 22);
			this.miDebugBreakpoints.Text = "@_&Breakpoints";
			this.miDebugBreakpoints.Visible = false;
			// 
			// miDebugBreakpointsToogle
			// 
			this.miDebugBreakpointsToogle.Name = "miDebugBreakpointsToogle";
			this.miDebugBreakpointsToogle.Size = new Size(169, 22);
			this.miDebugBreakpointsToogle.Text = "@_&Aggiungi/Togli";
			this.miDebugBreakpointsToogle.Click += new System.EventHandler(this.miDebugBreakpointsToogle_Click);
			// 
			// miView
			// 
			this.miView.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miViewProject,
            this.miViewFunctions,
            this.miViewObjects,
            this.miViewOutput,
            this.miViewFind,
            this.miViewBookmarks,
			this.miViewErrors,
			this.miViewToolbox});
			this.miView.Name = "miView";
			this.miView.Size = new Size(85, 20);
			this.miView.Text = "@_&Visualizza";
			// 
			// miViewProject
			// 
			this.miViewProject.Name = "miViewProject";
			this.miViewProject.Size = new Size(210, 22);
			this.miViewProject.Text = "@_&Progetto";
			this.miViewProject.Click += new System.EventHandler(this.miViewProject_Click);

			this.miViewFunctions.Name = "miViewFunctions";
			this.miViewFunctions.Size = new Size(210, 22);
			this.miViewFunctions.Text = "@_Funzioni";
			this.miViewFunctions.Click += new System.EventHandler(this.miViewFunctions_Click);

			// 
			// miViewObjects
			// 
			this.miViewObjects.Name = "miViewObjects";
			this.miViewObjects.Size = new Size(210, 22);
			this.miViewObjects.Text = "@_&Oggetti";
			this.miViewObjects.Click += new System.EventHandler(this.miViewObjects_Click);
			// 
			// miViewOutput
			// 
			this.miViewOutput.Name = "miViewOutput";
			this.miViewOutput.Size = new Size(210, 22);
			this.miViewOutput.Text = "@_&Output";
			this.miViewOutput.Click += new System.EventHandler(this.miViewOutput_Click);
			// 
			// miViewFind
			// 
			this.miViewFind.Name = "miViewFind";
			this.miViewFind.Size = new Size(210, 22);
			this.miViewFind.Text = "@_&Cerca";
			this.miViewFind.Click += new System.EventHandler(this.miViewFind_Click);
			// 
			// miViewBookmarks
			// 
			this.miViewBookmarks.Name = "miViewBookmarks";
			this.miViewBookmarks.Size = new Size(210, 22);
			this.miViewBookmarks.Text = "@_&Segnalibri";
			this.miViewBookmarks.Click += new System.EventHandler(this.miViewBookmarks_Click);
			// 
			// miViewErrors
			// 
			this.miViewErrors.Name = "miViewErrors";
			this.miViewErrors.Size = new Size(210, 22);
			this.miViewErrors.Text = "@_Errori";
			this.miViewErrors.Click += new System.EventHandler(this.miViewErrors_Click);
			// 
			// miViewToolbox
			// 
			this.miViewToolbox.Name = "miViewToolbox";
			this.miViewToolbox.Size = new Size(210, 22);
			this.miViewToolbox.Text = "@_Casella degli strumenti";
			this.miViewToolbox.Click += new System.EventHandler(this.miViewToolbox_Click);
			// 
			// miStrumenti
			// 
			this.miStrumenti.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miStrumentiOpzioni,
            this.miStrumentiTargets,
            this.miStrumentiPlugins,
            this.toolStripSeparator4,
            this.miStrumentiEsterni,
            this.toolStripSeparator6,
            this.miStrumentiAggiornamenti,
            this.toolStripSeparator18});
			this.miStrumenti.Name = "miStrumenti";
			this.miStrumenti.Size = new Size(87, 20);
			this.miStrumenti.Text = "@_&Strumenti";
			// 
			// miStrumentiOpzioni
			// 
			this.miStrumentiOpzioni.Name = "miStrumentiOpzioni";
			this.miStrumentiOpzioni.Size = new Size(180, 22);
			this.miStrumentiOpzioni.Text = "@_&Opzioni";
			this.miStrumentiOpzioni.Click += new System.EventHandler(this.miStrumentiOpzioni_Click);
			// 
			// miStrumentiTargets
			// 
			this.miStrumentiTargets.Name = "miStrumentiTargets";
			this.miStrumentiTargets.Size = new Size(180, 22);
			this.miStrumentiTargets.Text = "@_&Gestione targets";
			this.miStrumentiTargets.Click += new System.EventHandler(this.miStrumentiTargets_Click);
			// 
			// miStrumentiPlugins
			// 
			this.miStrumentiPlugins.Name = "miStrumentiPlugins";
			this.miStrumentiPlugins.Size = new Size(180, 22);
			this.miStrumentiPlugins.Text = "@_Gestione &plugins";
			this.miStrumentiPlugins.Click += new System.EventHandler(this.miStrumentiPlugins_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new Size(177, 6);
			// 
			// miStrumentiEsterni
			// 
			this.miStrumentiEsterni.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miStrumentiEsterniGestisci});
			this.miStrumentiEsterni.Name = "miStrumentiEsterni";
			this.miStrumentiEsterni.Size = new Size(180, 22);
			this.miStrumentiEsterni.Text = "@_&Strumenti esterni";
			// 
			// miStrumentiEsterniGestisci
			// 
			this.miStrumentiEsterniGestisci.Name = "miStrumentiEsterniGestisci";
			this.miStrumentiEsterniGestisci.Size = new Size(130, 22);
			this.miStrumentiEsterniGestisci.Text = "@_&Gestisci";
			this.miStrumentiEsterniGestisci.Click += new System.EventHandler(this.miStrumentiEsterniGestisci_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new Size(177, 6);
			// 
			// miStrumentiAggiornamenti
			// 
			this.miStrumentiAggiornamenti.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miStrumentiAggiornamentiControllo,
            this.miStrumentiAggiornamentiRipristino});
			this.miStrumentiAggiornamenti.Name = "miStrumentiAggiornamenti";
			this.miStrumentiAggiornamenti.Size = new Size(180, 22);
			this.miStrumentiAggiornamenti.Text = "@Aggiornamenti";
			this.miStrumentiAggiornamenti.Visible = false;
			// 
			// miStrumentiAggiornamentiControllo
			// 
			this.miStrumentiAggiornamentiControllo.Name = "miStrumentiAggiornamentiControllo";
			this.miStrumentiAggiornamentiControllo.Size = new Size(254, 22);
			this.miStrumentiAggiornamentiControllo.Text = "@_&Controllo nuovi aggiornamenti";
			this.miStrumentiAggiornamentiControllo.Click += new System.EventHandler(this.miStrumentiAggiornamentiControllo_Click);
			// 
			// miStrumentiAggiornamentiRipristino
			// 
			this.miStrumentiAggiornamentiRipristino.Name = "miStrumentiAggiornamentiRipristino";
			this.miStrumentiAggiornamentiRipristino.Size = new Size(254, 22);
			this.miStrumentiAggiornamentiRipristino.Text = "@_&Ripristino versione";
			this.miStrumentiAggiornamentiRipristino.Click += new System.EventHandler(this.miStrumentiAggiornamentiRipristino_Click);
			// 
			// toolStripSeparator18
			// 
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new Size(177, 6);
			this.toolStripSeparator18.Visible = false;
			// 
			// miHelp
			// 
			this.miHelp.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miHelpManual,
            this.miHelpTipsAndRequests,
            this.miHelpAbout});
			this.miHelp.Name = "miHelp";
			this.miHelp.Size = new Size(64, 20);
			this.miHelp.Text = "@_&Aiuto";
			// 
			// miHelpManual
			// 
			this.miHelpManual.Name = "miHelpManual";
			this.miHelpManual.Size = new Size(188, 22);
			this.miHelpManual.Text = "@_&Guida";
			this.miHelpManual.Click += new System.EventHandler(this.miHelpManual_Click);
			// 
			// miHelpTipsAndRequests
			// 
			this.miHelpTipsAndRequests.DropDownItems.AddRange(new ToolStripItem[] { 
			this.miHelpSendTip,
            this.miHelpSendBug});
			this.miHelpTipsAndRequests.Name = "miHelpTipsAndRequests";
			this.miHelpTipsAndRequests.Size = new Size(188, 22);
			this.miHelpTipsAndRequests.Text = "@_Invia suggerimenti";
			// 
			// miHelpSendTip
			// 
			this.miHelpSendTip.Name = "miHelpSendTip";
			this.miHelpSendTip.Size = new Size(218, 22);
			this.miHelpSendTip.Text = "@_Invia un suggerimento...";
			this.miHelpSendTip.Click += new System.EventHandler(this.miHelpSendTip_Click);
			// 
			// miHelpSendBug
			// 
			this.miHelpSendBug.Name = "miHelpSendBug";
			this.miHelpSendBug.Size = new Size(218, 22);
			this.miHelpSendBug.Text = "@_Segnala un problema...";
			this.miHelpSendBug.Click += new System.EventHandler(this.miHelpSendBug_Click);
			// 
			// miHelpAbout
			// 
			this.miHelpAbout.Name = "miHelpAbout";
			this.miHelpAbout.Size = new Size(188, 22);
			this.miHelpAbout.Text = "@_Informazioni su";
			this.miHelpAbout.Click += new System.EventHandler(this.miHelpAbout_Click);
            // 
            // imgListState
            // 
            this.imgListState.ImageStream = ((ImageListStreamer)(resources.GetObject("imgListState.ImageStream")));
            this.imgListState.TransparentColor = Color.Transparent;
            this.imgListState.Images.SetKeyName(0, "Zip.png");
            this.imgListState.Images.SetKeyName(1, "Compiling.png");
			// 
			// localeMng
			// 
			this.localeMng.Form = this;
			// 
			// MainForm
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new Size(1121, 419);
			this.Controls.Add(this.toolStripContainer);
			this.Controls.Add(this.statusMain);
			this.Controls.Add(this.menuMain);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuMain;
			this.Name = "MainForm";
			this.Text = "LORDEZO";
			this.WindowState = FormWindowState.Maximized;
            this.statusMain.ResumeLayout(false);
            this.statusMain.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ContentPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.compileToolBar.ResumeLayout(false);
            this.compileToolBar.PerformLayout();
            this.mainToolBar.ResumeLayout(false);
            this.mainToolBar.PerformLayout();
            this.contextDocuments.ResumeLayout(false);
            this.bookmarksToolBar.ResumeLayout(false);
            this.bookmarksToolBar.PerformLayout();
            this.debugToolbar.ResumeLayout(false);
            this.debugToolbar.PerformLayout();
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion				
	}
}
