/*
 * Main window of a project-editing application that builds the code, downloads it and debugs it.
 * The constructor points the shared settings service's output and help hooks at this form, then
 * runs a fixed sequence of initializers. OnLoad loads plugins, restores the docking layout and
 * opens either the command-line project or the start page. OnClosing saves the project, the
 * recent-files list and the layout. The output, logging, help and list-provider interfaces are
 * served by forwarding to the output panel, the logging service, a lazily created help manager and
 * SelectReference. Application_Idle re-derives the enabled state of every command from the current
 * project's flags.
 */
using Velrazo.Core.Globalization;
using Velrazo.SplashScreen;
using Velrazo.Framework.Forms;
using PxEtCatConfig;
using ValmeTix.Forms.Editors;
using ValmeTix.Forms.Editors.Graphic;
using ValmeTix.Forms.Editors.Graphic.LD;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Bookmarks;
using LORDEZO.Core.Finder;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.ExtTools;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services.Utils;
using LORDEZO.Forms.Bookmarks;
using LORDEZO.Forms.Panels;
using WeifenLuo.WinFormsUI.Docking;

namespace LORDEZO
{
    public partial class MainForm : Form, IPluginsManagerLogger, IVTBOutput, IVTBHelpProvider, IVTBBookmarksListProvider, IVTBFindListProvider, IVTBErrorListProvider, IValmeTixToolbarProvider, IPxEtCatProvider
    {
        private PluginsManager _piManager;
        /// <summary>
        /// Callback handed to mainDockPanel.LoadFromXml in OnLoad; it maps each persisted layout
        /// entry back to a dock content instance.
        /// </summary>
        private DeserializeDockContent m_deserializeDockContent;
        private IVTBHelpManager _helpManager;
        private ELSAVIAProjectManager _project;
        /// <summary>
        /// The dockable panels are created as field initializers, so they already exist when the
        /// constructor body and OnLoad refer to them.
        /// </summary>
        private ELSAVIAProjectPanel _projectPanel = new ELSAVIAProjectPanel();
        private ELSAVIAFunctionPanel _functionsPanel = new ELSAVIAFunctionPanel();
        private ELSAVIATargetObjectsPanel _objectsPanel = new ELSAVIATargetObjectsPanel();
        private ELSAVIAOutputPanel _outputPanel = new ELSAVIAOutputPanel();
        private ELSAVIAFindPanel _findPanel = new ELSAVIAFindPanel();
        private ELSAVIABookmarksPanel _bookmarksPanel = new ELSAVIABookmarksPanel();
        private ELSAVIAErrCompilerPanel _errPanel = new ELSAVIAErrCompilerPanel();
        private ELSAVIAToolboxPanel _toolboxPanel = new ELSAVIAToolboxPanel();
        private ELSAVIABookmarkManager _bookmarksManager = new ELSAVIABookmarkManager();
        protected PxMruStripMenuInline _mruMenu;
        private Velrazo.Core.Globalization.Locale _locale;
        private ELSAVIAExtToolsManager _extToolsManager;
        private ELSAVIACommandLineParser _cliParser;
        private ELSAVIA2HotKeys _hotKeysMap;
        /// <summary>
        /// Holds the full path of the opened-files log once the constructor has combined it with
        /// the log folder; OnLoad deletes that file at each start.
        /// </summary>
        private string _logOpenedFiles = string.Empty;
        private ELSAVIAFindManager _findManager;
        private Core.Replacer.ELSAVIAReplaceManager _replaceManager;
        private BackupWorker _buWorker;
        /// <summary>
        /// Theme and tool strip renderer instances are built once and kept for the form's lifetime
        /// instead of being created on demand.
        /// </summary>
        private VSToolStripExtender vS2012ToolStripExtender = new VSToolStripExtender();
        private VS2005Theme _standardTheme = new VS2005Theme();
        private WeifenLuo.WinFormsUI.Docking.ThemeVS2012Light.VS2012LightTheme _vs2012Theme = new WeifenLuo.WinFormsUI.Docking.ThemeVS2012Light.VS2012LightTheme();
        private WeifenLuo.WinFormsUI.Docking.ThemeVS2013Blue.VS2013BlueTheme _vs2013Theme = new WeifenLuo.WinFormsUI.Docking.ThemeVS2013Blue.VS2013BlueTheme();
        private readonly ToolStripRenderer _toolStripProfessionalRenderer = new ToolStripProfessionalRenderer();
        private readonly ToolStripRenderer _vs2012ToolStripRenderer = new VS2012ToolStripRenderer();
        private readonly ToolStripRenderer _vs2013ToolStripRenderer = new Vs2013ToolStripRenderer();
        private DockState _lastDebugDockState = DockState.Float;
        /// <summary>
        /// Operation state starts at osNull until something in the form changes it.
        /// </summary>
        protected OpState _currentState = OpState.osNull;
        private IContainer components;
        private StatusStrip statusMain;
        private DockPanel mainDockPanel;
        private MenuStrip menuMain;
        private ToolStripMenuItem miFile;
        private ToolStripMenuItem miStrumenti;
        private ToolStripMenuItem miFileNewProject;
        private ToolStripMenuItem miView;
        private ToolStripMenuItem miViewOutput;
        private ToolStripMenuItem miViewFind;
        private ToolStripMenuItem miViewObjects;
        private Velrazo.Globalization.LocaleMng localeMng;
        private ToolStripContainer toolStripContainer;
        private ToolStrip mainToolBar;
        private ToolStripMenuItem miViewProject;
        private ToolStripMenuItem miFileOpenProject;
        private ToolStripMenuItem miFileSaveProject;
        private ToolStripMenuItem miFileClose;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miFileExit;
        private ToolStripButton tbNewProject;
        private ToolStripButton tbOpenProject;
        private ToolStripButton tbSave;
        private ToolStripButton tbPrint;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miFilePrint;
        private ToolStripMenuItem progettoToolStripMenuItem;
        private ToolStripMenuItem miProjectCompile;
        private ToolStripMenuItem miProjectDownload;
        private ToolStripMenuItem miFileRecenti;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStrip bookmarksToolBar;
        private ToolStripButton tbToogleBookmark;
        private ToolStripMenuItem miViewBookmarks;
        private ToolStripMenuItem miEdit;
        private ToolStripMenuItem miEditBookmarks;
        private ToolStripMenuItem miEditBookmarksToogle;
        private ToolStripMenuItem miEditBookmarksClear;
        private ToolStripMenuItem miDebug;
        private ToolStripMenuItem miDebugBreakpoints;
        private ToolStripMenuItem miDebugBreakpointsToogle;
        private ToolStripButton tbClearBookmarks;
        private ToolStrip debugToolbar;
        private ToolStripButton tbStartDebug;
        private ToolStripButton tbStopDebug;
        private ToolStripButton tbToogleBreakpoint;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem miStrumentiOpzioni;
        private ToolStripMenuItem miEditFindAndReplace;
        private ToolStripMenuItem miEditFind;
        private ToolStripMenuItem miFindInProject;
        private ToolStripMenuItem miViewErrors;
        private ToolStripMenuItem miProjectSettings;
        private ToolStripMenuItem miHelp;
        private ToolStripMenuItem miHelpAbout;
        private ToolStripMenuItem miStrumentiTargets;
        private ToolStripMenuItem miStrumentiPlugins;
        private ToolStripMenuItem miStrumentiEsterni;
        private ToolStripMenuItem miStrumentiEsterniGestisci;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripStatusLabel tsslTargetType;
        private ToolStripStatusLabel tsslProtocolls;
        private ToolStripMenuItem miDebugStart;
        private ToolStripMenuItem miDebugStop;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem miEditRedo;
        private ToolStripMenuItem miEditUndo;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem miEditCut;
        private ToolStripMenuItem miEditCopy;
        private ToolStripMenuItem miEditPaste;
        private ToolStripMenuItem miEditDelete;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem miEditSelectAll;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton tpUndo;
        private ToolStripButton tpRedo;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton tpCut;
        private ToolStripButton tpCopy;
        private ToolStripButton tpPaste;
        private ToolStripButton tpDelete;
        private ToolStripMenuItem miProjectAddModule;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem miProjectObjsBrowser;
        private ToolStripSeparator toolStripSeparator13;
        private ValmeTixLDToolbar ldToolbar;
        private ToolStripMenuItem miFileSaveProjectAs;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripButton tpFindInProject;
        private ToolStripButton tbGotoPosition;
        private ToolStripMenuItem miEditBookmarkGotoLine;
        private ToolStripStatusLabel tsslTAU;
        private ToolStripMenuItem miFileImportProject;
        private ToolStripStatusLabel tsslState;
        private ImageList imgListState;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ValmeTixGraphToolbar graphToolbar;
        private ToolStrip compileToolBar;
        private ToolStripButton tbProjectSettings;
        private ToolStripButton tbObjsBrowser;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton tbCompile;
        private ToolStripButton tbSendData;
        private ValmeTixNetworksToolbar networksToolbar;
        private ToolStripMenuItem miEditAdvanced;
        private ToolStripMenuItem miEditAdvancedCommentSelection;
        private ToolStripMenuItem miEditAdvancedUncommentSelection;
        private ToolStripMenuItem miEditAdvancedUnusedVars;
        private ContextMenuStrip contextDocuments;
        private ToolStripMenuItem cmDocumentsClose;
        private ToolStripMenuItem cmDocumentsCloseAll;
        private ToolStripMenuItem cmDocumentsCloseAllNotThis;
        private ToolStripMenuItem miHelpManual;
        private ToolStripMenuItem miHelpTipsAndRequests;
        private ToolStripMenuItem miHelpSendTip;
        private ToolStripMenuItem miHelpSendBug;
        private ToolStripMenuItem miViewFunctions;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem miProjectHWConfiguration;
        private ToolStripMenuItem miProjectVariables;
        private ToolStripMenuItem miProjectStructures;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem miStrumentiAggiornamenti;
        private ToolStripMenuItem miStrumentiAggiornamentiControllo;
        private ToolStripMenuItem miStrumentiAggiornamentiRipristino;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripComboBox cbCurrentConfiguration;
        private ToolStripMenuItem miProjectConfigurations;
        private ToolStripButton tsbtnCANOpenConfig;
        private ToolStripButton tsbtnEtercatConfig;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem miProjectCANOpenConfiguration;
        private ToolStripMenuItem miProjectEthercatConfiguration;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem miViewToolbox;
        private ToolStripMenuItem miFileCreateTemplate;
        private ToolStripButton tbPrevBookmark;
        private ToolStripButton tbNextBookmark;
        private ToolStripMenuItem miEditBookmarksPrev;
        private ToolStripMenuItem miEditBookmarksNext;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem miEditReplace;
        private ToolStripMenuItem miEditReplaceInProject;
        private ToolStripButton tsbtnDrivesSettings;
        private ToolStripMenuItem miProjectDrivesSettings;
        private ToolStripMenuItem miProjectUpdateObjects;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripButton tbDownloadCode;
        private ToolStripMenuItem miProjectDownloadCode;
        private ToolStripSeparator toolStripSeparator24;

        /// <summary>
        /// The constructor's order matters: the settings service's Output and HelpManager are
        /// pointed at this form first, so anything printed or any help requested during the
        /// following initializers reaches this instance.
        /// </summary>
        public MainForm(ELSAVIACommandLineParser parser)
        {
            ELSAVIAServiceManager.SettingsService.Output = this;
            ELSAVIAServiceManager.SettingsService.HelpManager = this;

            //Splash screen
            if (ELSAVIAServiceManager.SettingsService.ShowSplash)
            {
                PxSplashScreenClass.SetBackgroundImage(ELSAVIA2Splash.Splash);
                PxSplashScreenClass.SetSplashBackColor(Color.Black);
                PxSplashScreenClass.SetDescriptionColor(Color.Black);
                PxSplashScreenClass.SetSplashSize(new Size(403, 270));
                PxSplashScreenClass.Start();
            }

            InitializeComponent();

            if (ELSAVIAServiceManager.SettingsService.ShowSplash)
            {
                // After the controls exist the form stays hidden and only the splash shows the
                // version text taken from Application.ProductVersion.
                Hide();
                PxSplashScreenClass.UdpateVersionText("Ver. " + Application.ProductVersion);
            }
            // Bookmarks are initialized before the panels and managers that follow, which may
            // depend on them.
            _bookmarksManager.Initialize();

            InitializeMRUFiles();
            LoadPanelsState();
            InitializeProjectManager();
            InitializeFindManager();
            InitializeReplaceManager();
            InitializePanelDelegates();
            InitializeToolStrips();
            InitializeLanguages();
            InitializeExternTools();
            InitializeCommandExtensions();
            // Application_Idle runs whenever the message queue empties, so command states follow
            // the project without explicit notifications; it tolerates a null _project.
            Application.Idle += Application_Idle;
            // Because OnLoad is overridden and calls base.OnLoad first, MainForm_Load runs before
            // the plugin and layout loading in OnLoad.
            Load += new EventHandler(MainForm_Load);
            // The parser is only stored here; it is read later in OnLoad to decide between opening
            // a project and showing the start page.
            _cliParser = parser;
            _logOpenedFiles = Path.Combine(ELSAVIAServiceManager.SettingsService.LogFolder, "OpendFiles.log");
            ELSAVIAServiceManager.SettingsService.SettingsUpdated += SettingsService_SettingsUpdated;
            // Default hot key bindings are set up at the end of construction, after every menu and
            // toolbar has been initialized.
            _hotKeysMap = new ELSAVIA2HotKeys();
            _hotKeysMap.InitializeDefault();

            miViewToolbox.Visible = false;
            miEditReplace.Visible = false;
        }
        private void SettingsService_SettingsUpdated(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Part of the output interface; it empties the output panel.
        /// </summary>
        public void Clear()
        {
            _outputPanel.Clear();
        }
        /// <summary>
        /// The single-argument overloads fill in defaults: append is true and the type is Info, so
        /// PrintText("x") becomes PrintText("x", true, OutputType.Info).
        /// </summary>
        public void PrintText(string text)
        {
            PrintText(text, true);
        }
        public void PrintText(string text, OutputType typ)
        {
            PrintText(text, true, typ);
        }
        public void PrintText(string text, bool append)
        {
            PrintText(text, append, OutputType.Info);
        }
        /// <summary>
        /// With append false the panel is cleared first, so the text becomes the only content; with
        /// append true it is added after what is there.
        /// </summary>
        public void PrintText(string text, bool append, OutputType typ)
        {
            if (!append)
            {
                _outputPanel.Clear();
            }
            _outputPanel.PrintText(text, typ);
        }
        public void PrintLine(string text)
        {
            PrintLine(text, true);
        }
        public void PrintLine(string text, OutputType typ)
        {
            PrintLine(text, true, typ);
        }
        public void PrintLine(string text, bool append)
        {
            PrintLine(text, append, OutputType.Info);
        }
        /// <summary>
        /// Unlike PrintText, append here never clears. When true, a "\n" of the same type is
        /// written before the line; when false, the line goes straight to the panel, so
        /// PrintLine("a") writes "\n" then "a".
        /// </summary>
        public void PrintLine(string text, bool append, OutputType typ)
        {
            if (append)
            {
                _outputPanel.PrintText("\n", typ);
            }
            _outputPanel.PrintLine(text, typ);
        }
        public void ShowPanel()
        {
            ShowOutputPanel();
        }
        public void HidePanel()
        {
        }
        /// <summary>
        /// The help manager is created on first use with the help type from settings. If the
        /// factory returns null an error box is shown and nothing is cached, so the next call tries
        /// again.
        /// </summary>
        public void ShowApplicationHelp(ELSAVIAHelpReference helpRef)
        {
            if (_helpManager == null)
            {
                _helpManager = ELSAVIAHelpManagerFactory.CreateHelpProvider(ELSAVIAServiceManager.SettingsService.HelpType);
                if (_helpManager == null)
                {
                    MessageBox.Show(Locale.Instance["@_Impossibile creare il gestore dell'help"], Locale.Instance["@_Errore"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The handler is attached only inside the creation branch, so it is subscribed
                // once per manager instance.
                _helpManager.ShowHelpRequest += HelpManager_ShowHelpRequest;
            }
            _helpManager.ShowApplicationHelp(helpRef);
        }
        /// <summary>
        /// Shares the same _helpManager field as ShowApplicationHelp but creates it with the
        /// HTMLLocale type. Whichever of the two methods runs first fixes the help type used by
        /// both from then on.
        /// </summary>
        public void ShowObjectHelp(string objTypeName)
        {
            if (_helpManager == null)
            {
                _helpManager = ELSAVIAHelpManagerFactory.CreateHelpProvider(ELSAVIAHelpManagerFactory.HelpType.HTMLLocale);
                if (_helpManager == null)
                {
                    MessageBox.Show(Locale.Instance["@_Impossibile creare il gestore dell'help"], Locale.Instance["@_Errore"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _helpManager.ShowHelpRequest += HelpManager_ShowHelpRequest;
            }

            _helpManager.ShowObjectHelp(objTypeName);
        }
        /// <summary>
        /// Turns a help request into a document reference: a string payload becomes the document
        /// name, and the file name is always "Help" followed by the project help document name; the
        /// reference is then opened through SelectFileReference.
        /// </summary>
        private void HelpManager_ShowHelpRequest(object data)
        {
            ELSAVIAReference reference = new ELSAVIAReference();
            if (data is string)
            {
                reference.DocName = data.ToString();
            }
            reference.FileName = "Help" + ELSAVIADocumentNames.ProjectHelp;
            SelectFileReference(reference);
        }
        /// <summary>
        /// The bookmark, find and error list providers all share this behaviour: selecting an entry
        /// in any of those panels navigates through the same SelectReference call.
        /// </summary>
        public void SelectBookmark(ELSAVIAReference reference)
        {
            SelectReference(reference);
        }
        public void SelectFindData(ELSAVIAReference reference)
        {
            SelectReference(reference);
        }
        public void SelectErrorData(ELSAVIAReference reference)
        {
            SelectReference(reference);
        }
        /// <summary>
        /// These four methods serve the plugins manager's logger interface by forwarding each level
        /// unchanged to the application logging service.
        /// </summary>
        public void Fatal(string message)
        {
            ELSAVIAServiceManager.LoggingService.Fatal(message);
        }
        public void Error(string message)
        {
            ELSAVIAServiceManager.LoggingService.Error(message);
        }
        public void Warn(string message)
        {
            ELSAVIAServiceManager.LoggingService.Warn(message);
        }
        public void Info(string message)
        {
            ELSAVIAServiceManager.LoggingService.Info(message);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A leftover opened-files log is removed at each start. A delete failure, such as a
            // locked file, is ignored so startup continues.
            if (File.Exists(_logOpenedFiles))
            {
                try
                {
                    File.Delete(_logOpenedFiles);
                }
                catch
                { }
            }

            //We load the plugins
            LoadPlugins();

            //we load the panels
            string cfgFile = Path.Combine(ELSAVIAServiceManager.SettingsService.AppPath, "ELSAVIAPanel.Config");
            // Any exception while reading the layout, for example a missing or malformed
            // configuration file, falls back to showing six default panels; the error and toolbox
            // panels are not among them.
            try
            {
                mainDockPanel.LoadFromXml(cfgFile, m_deserializeDockContent);
            }
            catch (Exception ex)
            {
                _projectPanel.Show(mainDockPanel);
                _functionsPanel.Show(mainDockPanel);
                _objectsPanel.Show(mainDockPanel);
                _outputPanel.Show(mainDockPanel);
                _findPanel.Show(mainDockPanel);
                _bookmarksPanel.Show(mainDockPanel);
            }

            //We open a project if was passed from command line param
            if (_cliParser != null)
            {
                if (!string.IsNullOrEmpty(_cliParser.ProjectFile))
                {
                    if (File.Exists(_cliParser.ProjectFile))
                    {
                        LoadProject(_cliParser.ProjectFile);
                    }
                }
                else
                {
                    LoadStartPage(false);
                }
            }
            else
            {
                LoadStartPage(false);
            }

            // After the project or start page is in place, the language is reapplied and the
            // project panel is shown in every case, bringing it forward in the restored layout.
            Locale.Instance.UpdateLanguage();
            _projectPanel.Show(mainDockPanel);
        }
        /// <summary>
        /// Looks for an installed input language whose culture name equals inputName exactly, e.g.
        /// "it-IT"; the comparison is case-sensitive and null is returned when nothing matches.
        /// </summary>
        public static InputLanguage GetInputLanguageByName(string inputName)
        {
            foreach (InputLanguage iLang in InputLanguage.InstalledInputLanguages)
            {
                if (iLang.Culture.Name == inputName)
                {
                    return iLang;
                }
            }
            return null;
        }
        /// <summary>
        /// Closing is refused while the debugger runs. This relies on InitializeProjectManager
        /// having set _project during construction.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (_project.DebuggerActive)
            {
                MessageBox.Show(_locale["@_Terminare il debug prima di chiudere l'applicazione"], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            // When SaveProject returns false the close is cancelled and nothing below is saved.
            if (!SaveProject(string.Empty, true, false))
            {
                e.Cancel = true;
                return;
            }
            // The project is closed before the recent-files list is written to the registry under
            // the MRU subkey.
            _project.Close();
            _mruMenu.SaveToRegistry(appRegKey + "\\MRU");

            // salvataggio dello stato del video
            string cfgFile = Path.Combine(ELSAVIAServiceManager.SettingsService.AppPath, "ELSAVIAPanel.Config");
            // The layout, the tool strip positions and the settings are saved in that order inside
            // one try block, so an exception in an earlier step skips the later ones without any
            // message.
            try
            {
                mainDockPanel.SaveAsXml(cfgFile);
                ELSAVIAToolsBarSettings.SaveToolstripState(ELSAVIAServiceManager.SettingsService.IniFile, toolStripContainer);
                ELSAVIAServiceManager.SettingsService.Save();
            }
            catch (Exception ex)
            {
                // intercettazione dell'eventuale eccezione nel salvataggio dello stato
            }

            // The base class is called last, after e.Cancel has been decided by the checks above.
            base.OnClosing(e);
        }

        /// <summary>
        /// Languages are set up in the settings service before the locale is cached. The
        /// CultureChanged handler is attached before UpdateCurrentLanguage, so a culture change
        /// that call triggers already reaches Locale_CultureChanged.
        /// </summary>
        protected void InitializeLanguages()
        {
            ELSAVIAServiceManager.SettingsService.InitializeLanguages();
            _locale = Locale.Instance;
            _locale.CultureChanged += Locale_CultureChanged;
            ELSAVIAServiceManager.SettingsService.LangProvider.UpdateCurrentLanguage();
        }
        /// <summary>
        /// On a culture change the window title and project status data are refreshed, then the
        /// open document tabs are retitled.
        /// </summary>
        private void Locale_CultureChanged(object sender, LocaleEventArgs e)
        {
            UpdateTitle();
            UpdatePrjData(); // aggiornamento stato/tau/stack

            // aggiornamento dei tab aperti
            foreach (IDockContent document in mainDockPanel.Documents)
            {
                // il valore del tab è nell'extension del documento
                if (document is ELSAVIAExtensionForm extensionForm)
                {
                    // Only extension forms whose extension is a document view extension and that
                    // are DockContent get retitled. The view's Title is used as a locale key, and
                    // its translation is written to both TabText and Text; other documents keep
                    // their titles.
                    if (extensionForm.Extension is IVTBDocumentViewExtension)
                    {
                        IVTBDocumentViewExtension viewExtension = extensionForm.Extension as IVTBDocumentViewExtension;
                        if (document is DockContent content)
                        {
                            String title = Locale.Instance[viewExtension.Title];
                            content.TabText = title;
                            content.Text = title;
                        }
                    }
                }
            }
        }
        #region Initialization

        /// <summary>
        /// All flags default to false, so with no project only New, Open, Import and Download Code
        /// stay enabled.
        /// </summary>
        void Application_Idle(object sender, EventArgs e)
        {
            bool workOpened = false;
            bool debuggerActive = false;
            bool compileInProgress = false;
            bool canOpenEnable = false;
            bool ethercatEnable = false;
            bool drivesParametersEnabled = false;

            // Every project-dependent flag is read here once per idle pass, and the assignments
            // below are built only from these local values.
            if (_project != null)
            {
                workOpened = _project.Opened;
                debuggerActive = _project.DebuggerActive;
                compileInProgress = _project.Compiling;
                canOpenEnable = _project.HWManager.CanOpenManager.Enable;
                ethercatEnable = _project.HWManager.EthercatManager.Enable;
                drivesParametersEnabled = _project.ProjectObjects.DrivesParametersEnabled;
            }

            // Rules that follow: file, compile and editing commands need no debug session and no
            // compile in progress. Browsers, variables, structures, configurations and hardware
            // settings allow a running compile but not debugging. Print, find, bookmarks and the
            // configuration box only need open work. Example: with a project open and compiling,
            // Compile and Undo are disabled, while Objects Browser and Print stay enabled.
            tbNewProject.Enabled = !debuggerActive && !compileInProgress;
            miFileNewProject.Enabled = !debuggerActive && !compileInProgress;
            tbOpenProject.Enabled = !debuggerActive && !compileInProgress;
            miFileOpenProject.Enabled = !debuggerActive && !compileInProgress;
            tbSave.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miFileSaveProject.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miFileSaveProjectAs.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miFileCreateTemplate.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miFileImportProject.Enabled = !debuggerActive && !compileInProgress;

            tbPrint.Enabled = workOpened;
            miFilePrint.Enabled = workOpened;
            miFileClose.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miProjectAddModule.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miProjectUpdateObjects.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miProjectObjsBrowser.Enabled = workOpened && !debuggerActive;
            miProjectVariables.Enabled = workOpened && !debuggerActive;
            miProjectStructures.Enabled = workOpened && !debuggerActive;
            miProjectHWConfiguration.Enabled = workOpened && !debuggerActive;
            tbObjsBrowser.Enabled = workOpened && !debuggerActive;
            tbCompile.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miProjectCompile.Enabled = workOpened && !debuggerActive && !compileInProgress;
            tbSendData.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miProjectDownload.Enabled = workOpened && !debuggerActive && !compileInProgress;
            // Downloading code is the reverse case: it is enabled only while no project is open.
            tbDownloadCode.Enabled = !workOpened;
            miProjectDownloadCode.Enabled = !workOpened;

            miProjectSettings.Enabled = workOpened && !debuggerActive && !compileInProgress;
            tbProjectSettings.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miProjectConfigurations.Enabled = workOpened && !debuggerActive;

            miEditAdvancedCommentSelection.Enabled = workOpened && !debuggerActive;
            miEditAdvancedUncommentSelection.Enabled = workOpened && !debuggerActive;
            miEditAdvancedUnusedVars.Enabled = workOpened && !debuggerActive;

            miFindInProject.Enabled = workOpened && !debuggerActive;

            // The CANopen, EtherCAT and drive settings commands depend on the project's hardware
            // and object flags instead of workOpened, and are also blocked by debugging or
            // compiling.
            tsbtnCANOpenConfig.Enabled = canOpenEnable && !debuggerActive && !compileInProgress;
            miProjectCANOpenConfiguration.Enabled = canOpenEnable && !debuggerActive && !compileInProgress;

            tsbtnEtercatConfig.Enabled = ethercatEnable && !debuggerActive && !compileInProgress;
            miProjectEthercatConfiguration.Enabled = ethercatEnable && !debuggerActive && !compileInProgress;

            tsbtnDrivesSettings.Enabled = drivesParametersEnabled && !debuggerActive && !compileInProgress;
            miProjectDrivesSettings.Enabled = drivesParametersEnabled && !debuggerActive && !compileInProgress;

            miEditUndo.Enabled = workOpened && !debuggerActive && !compileInProgress;
            tpUndo.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miEditRedo.Enabled = workOpened && !debuggerActive && !compileInProgress;
            tpRedo.Enabled = workOpened && (!debuggerActive && !compileInProgress);
            miEditCut.Enabled = workOpened && !debuggerActive && !compileInProgress;
            tpCut.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miEditCopy.Enabled = workOpened && !debuggerActive && !compileInProgress;
            tpCopy.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miEditPaste.Enabled = workOpened && !debuggerActive && !compileInProgress;
            tpPaste.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miEditDelete.Enabled = workOpened && !debuggerActive && !compileInProgress;
            tpDelete.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miEditSelectAll.Enabled = workOpened && !debuggerActive && !compileInProgress;
            tpFindInProject.Enabled = workOpened;
            miEditFind.Enabled = workOpened;
            miEditReplaceInProject.Enabled = workOpened;

            cbCurrentConfiguration.Enabled = workOpened;

            tbToogleBookmark.Enabled = workOpened;
            miEditBookmarksToogle.Enabled = workOpened;
            tbPrevBookmark.Enabled = workOpened;
            miEditBookmarksPrev.Enabled = workOpened;
            tbNextBookmark.Enabled = workOpened;
            miEditBookmarksNext.Enabled = workOpened;
            tbClearBookmarks.Enabled = workOpened;
            miEditBookmarksClear.Enabled = workOpened;
            tbGotoPosition.Enabled = workOpened;
            miEditBookmarkGotoLine.Enabled = workOpened;

            // Start Debug and Stop Debug are exclusive: Start needs no debugger and no compile,
            // while Stop needs an active debugger, both with work opened.
            tbStartDebug.Enabled = workOpened && !debuggerActive && !compileInProgress;
            miDebugStart.Enabled = workOpened && !debuggerActive && !compileInProgress;
            tbStopDebug.Enabled = workOpened && debuggerActive;
            miDebugStop.Enabled = workOpened && debuggerActive;
        }
        #endregion
    }
}
