using EldeTro.CANOpen;
using Velrazo.Core.Globalization;
using ValmeTix;
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Services.ExtTools;
using LORDEZO.Core.Services.Finder;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Resources;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Services.Snippet;
using LORDEZO.Core.Services.Utils;
using Velrazo.Core.Tools;
using System.Collections.Generic;


namespace LORDEZO.Core.Services.Settings
{
	/// <summary>
	/// Classe rappresentativa delle impostazioni per /ELSAVIA.
	/// Si tratta di una classe statica, quindi per ottenerne l’istanza occore utilizzare Instance
	///
	/// </summary>
	public class ELSAVIASettings
	{
		#region "Membri"

		// Language Flags
		public const int FLAG_CFG_CONDITION = 8;
		public const int FLAG_EXT_EDITOR = 16;
		public const int FLAG_TARGET_HAS_STATIC = 32;

		// START MEMBERS
		private bool _showInitPage;
		/// <summary>
		/// The instance is built by the static initializer, so the first touch of ELSAVIASettings runs
		/// Init: directories get created, the XML file is read and managers are loaded before any
		/// caller can configure anything.
		/// </summary>
		static private ELSAVIASettings _instance = new ELSAVIASettings();

		// UI Options
		private IVTBOutput _output;
		private IVTBHelpProvider _helpManager;
		private Locale _locale;
		private LanguageProvider _langProvider;

		// Page managers
		private ELSAVIAObjectsService _objectsService;
		private ELSAVIAObjectDriveDefinitionsManager _driveDefinitionsService;
		private ELSAVIASnippetManager _snippetManager;
		private ELSAVIAExtToolsManager _toolsManager;
		private ELSAVIAFindSettings _findSettings;
		private ELSAVIACodeGeneratorSettings _compilerSettings;
		private ELSAVIADebugSettings _debugSettings;
		private VTBCANOpenDevicesDefinitionsManager _canopenDefinitionDeviceManager;


		// Path
		private string _langPath = string.Empty;

		// Flags
		private string _startLang = "ita";
		private string _appRegKey = @"SOFTWARE\Velrazo\LORDEZO";

		// Paths
		private string _appPath = string.Empty;
		private string _lastPrjNewPath = string.Empty;
		//Path dove si trovano i tools esterni gestiti dall’IDE (configuratori)
		private string _elsaviaToolsPath = string.Empty;
		private string _baseObjectsPath = string.Empty;
		private string _librariesPath = string.Empty;
		private string _keywordsDefsFile = string.Empty;
		private string _initPageURL = "http://www.vendor.example";

		// Files
		private bool _showSplash = true;			// Mostra Splash screen all’avvio?
		private bool _savePrjBeforeComp = true;		// Salva automaticamente il progetto prima delle compilazioni?
		private bool _backupProjectOnSave = true;	// Esegui back up al salvataggio?
		private bool _execMultipleProjectBackup = true;	// Esegui back up e lo salva in una cartella definita dall’utente?
		private bool _sendProjectSourceToControlOnDownload = true;	//Invia listato su controllo in download?
		private bool _eraseLastLog = true;			//Cancella l’ultimo log prima delle compilazioni
		private bool _targetCategoryLog = true;		//Mostra il log della categoria dei target
		private ImageList _docImageList = new ImageList();
		private ImageList _codeCompletionImageList = new ImageList();

		//Help Options
		private ELSAVIAHelpManagerFactory.HelpType _helpType = ELSAVIAHelpManagerFactory.HelpType.PDF; 
		private string _helpURL = "";

		//Target info path
		private string _targetsPath = string.Empty;

		//File di definizione delle pagine custom e iso
		private string _templatesPath = string.Empty;

		//Snippets
		private string _snippetsPath = string.Empty;
		private string _customSnippetsPath = string.Empty;
		private string _langBindingsPath = string.Empty;

		private string _exceptionMailTo = "issues@vendor.example";

		#endregion

		#region "Costruttore, Init"

		private ELSAVIASettings()
		{  
			// Init reports its own failures with a message box and a log line instead of throwing,
			// so a broken settings file still yields an instance, with every manager not yet
			// assigned left null.
			Init();
		}

		/// <summary>
		/// Ottiene l’istanza delle impostazioni di /ELSAVIA.
		/// </summary>
		public static ELSAVIASettings Instance
		{
			get { return _instance; }
		}

		private void Init()
		{	
			// Inizializzazioni parametri
			_appPath = Path.GetDirectoryName(Application.ExecutablePath);
			_langPath = AppPath + Path.DirectorySeparatorChar + "Languages";
			_targetsPath = AppPath + Path.DirectorySeparatorChar + "Targets";
			_librariesPath = AppPath + Path.DirectorySeparatorChar + "Libraries";
			_elsaviaToolsPath = AppPath + Path.DirectorySeparatorChar + @"Tools";
			_templatesPath = AppPath + Path.DirectorySeparatorChar + "Templates";
			_langBindingsPath = AppPath + Path.DirectorySeparatorChar + "LangBindings";
			_lastPrjNewPath  = AppPath + Path.DirectorySeparatorChar + "Projects";
			_snippetsPath = AppPath + Path.DirectorySeparatorChar + "Snippets";	
	
			// These four folders are created outside the try, so a failure here escapes the
			// constructor and makes the type initializer fail rather than showing the settings
			// message box.
			if (!Directory.Exists(_templatesPath))
				Directory.CreateDirectory(_templatesPath);
			if (!Directory.Exists(_lastPrjNewPath))
				Directory.CreateDirectory(_lastPrjNewPath);
			if (!Directory.Exists(_snippetsPath))
				Directory.CreateDirectory(_snippetsPath);	
			// DriveDefsPath is derived from AppPath, which was just set above; moving this before
			// the _appPath assignment would create "Devices\Drives" relative to the current
			// directory.
			if (!Directory.Exists(DriveDefsPath))
				Directory.CreateDirectory(DriveDefsPath);


			// Everything from here on shares one catch: an exception at any step skips all later
			// steps, including the icons, snippets, external tools, find, compiler, debug, CANopen
			// and drive-definition managers.
			try
			{	
				// Create locale
				_locale = Locale.Instance;
				_locale.AddDirectory(_langPath);

				string iniFile = IniFile;
				if (File.Exists(iniFile))
				{
					System.Xml.XmlDocument iniDoc = new System.Xml.XmlDocument();
					iniDoc.Load(iniFile);

					System.Xml.XmlNodeList lExt = iniDoc.GetElementsByTagName("Setting");
					foreach (System.Xml.XmlNode lItem in lExt)
					{
						System.Xml.XmlAttribute lName = lItem.Attributes["Nome"];
						System.Xml.XmlAttribute lValue = lItem.Attributes["Valore"];
						// Entries lacking either attribute, or with an empty name or value, are
						// skipped, so the default already in the field stays in force.
						if (lName != null && lValue != null && !string.IsNullOrEmpty(lName.Value) && !string.IsNullOrEmpty(lValue.Value))
						{
							// Language and ShowSplash are separate if statements, not links of the
							// else-if chain that starts at ShowStartPage; a name still matches at
							// most one branch because the names are distinct.
							if (lName.Value == "Language")
								_startLang = lValue.Value;

							if (lName.Value == "ShowSplash")
							{
								try
								{
									_showSplash = Convert.ToBoolean(lValue.Value);
								}
								catch
								{
									_showSplash = true;
								}
							}

							if (lName.Value == "ShowStartPage")
							{
								try
								{
									_showInitPage = Convert.ToBoolean(lValue.Value);
								}
								catch
								{
									_showInitPage = false;
								}
							}
							else if (lName.Value == "StartPageURL")
								_initPageURL = lValue.Value;
							else if (lName.Value == "TemplatesPath")
								_templatesPath = AppPath + Path.DirectorySeparatorChar + lValue.Value;
							else if (lName.Value == "TargetsPath")
								_targetsPath = lValue.Value;
							else if (lName.Value == "LastPrjNewPath")
								_lastPrjNewPath = lValue.Value;
							else if (lName.Value == "LibrariesPath")
								_librariesPath = lValue.Value;
							else if (lName.Value == "CustomSnippetsPath")
							{
								if (!string.IsNullOrEmpty(lValue.Value))
									CustomSnippetsPath = lValue.Value;
							}
							else if (lName.Value == "SavePrjBeforeComp")
							{
								try
								{
									_savePrjBeforeComp = Convert.ToBoolean(lValue.Value);
								}
								catch
								{
									_savePrjBeforeComp = true;
								}
							}
							else if (lName.Value == "EraseLastLog")
							{   
								try
								{
									_eraseLastLog = Convert.ToBoolean(lValue.Value);
								}
								catch
								{
									_eraseLastLog = true;
								}
							}
							
							else if (lName.Value == "BackupProjectOnSave")
							{
								try
								{
									_backupProjectOnSave = Convert.ToBoolean(lValue.Value);
								}
								catch
								{
									_backupProjectOnSave = true;
								}
							}
							else if (lName.Value == "ExecMultipleProjectBackup")
							{
								try
								{
									_execMultipleProjectBackup = Convert.ToBoolean(lValue.Value);
								}
								catch
								{
									_execMultipleProjectBackup = true;
								}
							}
							else if (lName.Value == "SendProjectSourceToControlOnDownload")
							{
								try
								{
									_sendProjectSourceToControlOnDownload = Convert.ToBoolean(lValue.Value);
								}
								catch
								{
									_sendProjectSourceToControlOnDownload = true;
								}
							}
							else if (lName.Value == "TargetCategoryLog")
							{
								try
								{
									_targetCategoryLog = Convert.ToBoolean(lValue.Value);
								}
								catch
								{
									// A TargetCategoryLog value that does not parse falls back to
									// false, although the field default is true; the other boolean
									// settings fall back to true.
									_targetCategoryLog = false;
								}
							}
							else if (lName.Value == "ExceptionMailTo")
							{
								try
								{
									_exceptionMailTo = lValue.Value;
								}
								catch
								{
									_exceptionMailTo = "support@vendor.example";
								}
							}
                            
							else if (lName.Value == "FunctionSortType")
							{
								try
								{
									// Enum.Parse is case-sensitive here and also accepts a numeric
									// string, so "1" maps to whatever member has value 1.
									this.FunctionSortType = (FunctionSortType)Enum.Parse(typeof(FunctionSortType), lValue.Value);
								}
								catch
								{
									this.FunctionSortType = FunctionSortType.Name;
								}
							}
							else if (lName.Value == "HelpType")
							{
								try
								{
									this.HelpType = (ELSAVIAHelpManagerFactory.HelpType)Enum.Parse(typeof(ELSAVIAHelpManagerFactory.HelpType), lValue.Value);

								}
								catch
								{
									this.HelpType = ELSAVIAHelpManagerFactory.HelpType.PDF;
								}
							}
							else if (lName.Value == "HelpURL")
							{
								try
								{
									this.HelpURL = lValue.Value;

								}
								catch
								{
									this.HelpURL = "";
								}
							}
                        }
					}

				}

				//Se non c’è un path custom, il custom e la cartella dei default sono la stessa
				if (string.IsNullOrEmpty(CustomSnippetsPath))
				{
					_customSnippetsPath = SnippetsPath;
				}
				
				//Verifica esistenza cartella degli snippet custom:
				//Se non esiste, prova a crearla
				if (!Directory.Exists(CustomSnippetsPath))
				{
					Directory.CreateDirectory(CustomSnippetsPath);
				}

				InitializeDocImageList();
				
				_codeCompletionImageList.ColorDepth = ColorDepth.Depth32Bit;
				_codeCompletionImageList.ImageSize = new System.Drawing.Size(16, 16);
				
				//Aggiorna lo snippetManager
				_snippetManager = ELSAVIASnippetManager.Instance;

				if (!System.IO.Directory.Exists(this.SnippetsPath))
				{
					System.IO.Directory.CreateDirectory(SnippetsPath);
				}
				
				// The default folder is loaded first with false and the custom one second with
				// true.
				SnippetManager.Update(SnippetsPath, false);
				SnippetManager.Update(CustomSnippetsPath, true);

				// External Tools
				_toolsManager = new ELSAVIAExtToolsManager();
				// Every manager reads the same file; when it is missing each Load receives a path
				// that does not exist.
				_toolsManager.Load(iniFile);

				// Find Dialog
				_findSettings = new ELSAVIAFindSettings();
				_findSettings.Load(iniFile);

				 //Compiler Settings
				_compilerSettings = new ELSAVIACodeGeneratorSettings();
				_compilerSettings.Load(iniFile);

				// Debug Settings
				_debugSettings = new ELSAVIADebugSettings();
				_debugSettings.Load(iniFile);

				// CanOpen Definition Device Manager
				_canopenDefinitionDeviceManager = VTBCANOpenDevicesDefinitionsManager.Instance;

				// Set manager LORDEZO drive definitions
				_driveDefinitionsService = new ELSAVIAObjectDriveDefinitionsManager(DriveDefsPath);

			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, "Settings",MessageBoxButtons.OK, MessageBoxIcon.Error );
				ELSAVIAServiceManager.LoggingService.Warn(er.Message, er);
			}
		}
		/// <summary>
		/// Inizializza l’object manager utilizzando la cartella base degli oggetti come cartella iniziale.
		/// </summary>
		public void InitializeObjectsManager()
		{
			// The base objects folder is reset to AppPath\Objects on every call, replacing any
			// value set through BaseObjectsPath.
			BaseObjectsPath = Path.Combine( _appPath, "Objects");

			// Get the ELSAVIA objects service and set the base objects folders
			_objectsService = ELSAVIAObjectsService.Instance;
			_objectsService.BaseObjectsFolders = BaseObjectsPath;

			// Get the directories and load the objects
			String[] dirs = System.IO.Directory.GetDirectories(BaseObjectsPath);
			List<string> lifDir = new List<string>();
			lifDir.AddRange(dirs);
			_objectsService.UpdateList(lifDir.ToArray());
		}

		public void InitializeLanguages()
		{
			_langProvider = new LanguageProvider();
			// Uses the language read from the settings file, or "ita" when none was stored, so
			// this must run after Init.
			_langProvider.Update(AppPath, _startLang);
		}

		/// <summary>
		/// Needs the target service loaded, since it makes one folder per target definition key,
		/// each with Custom and Iso subfolders.
		/// </summary>
		public void InitializeTemplateFolder()
		{
			if (!Directory.Exists(_templatesPath))
				Directory.CreateDirectory(_templatesPath);

			//Per ogni target definito nell’IDE crea le cartelle dei template
			foreach (string key in ELSAVIAServiceManager.TargetService.TargetsDefinitions.Keys)
			{
				string targetTemplatesFolder = Path.Combine(TemplatesPath, key);
				if (!Directory.Exists(targetTemplatesFolder))
					Directory.CreateDirectory(targetTemplatesFolder);

				//Directory Custom
				string targetCustomTemplatesFolder = Path.Combine(targetTemplatesFolder, "Custom");
				if (!Directory.Exists(targetCustomTemplatesFolder))
					Directory.CreateDirectory(targetCustomTemplatesFolder);

				//Directory Iso
				string targetIsoTemplatesFolder = Path.Combine(targetTemplatesFolder, "Iso");
				if (!Directory.Exists(targetIsoTemplatesFolder))
					Directory.CreateDirectory(targetIsoTemplatesFolder);
			}
		}
		#endregion

		#region "Icone Documenti Diagnostica,e Codecompletitioning"

		/// <summary>
		/// The order of the three icons sets their indexes 0, 1 and 2 in the list, which callers
		/// may use by position.
		/// </summary>
		private void InitializeDocImageList()
		{
			_docImageList.ColorDepth = ColorDepth.Depth32Bit;
			_docImageList.ImageSize = new System.Drawing.Size(16, 16);
			_docImageList.Images.Add(ELSAVIA2GlobalResources.taskplc);
			_docImageList.Images.Add(ELSAVIA2GlobalResources.tasktime);
			_docImageList.Images.Add(ELSAVIA2GlobalResources.page);
		}

		#endregion

		#region "Properties"

		/// <summary>
		/// Ottiene il path dell’applicazione.
		/// </summary>
		public string AppPath 
		{
			get { return _appPath; }
		}

		/// <summary>
		/// Ottiene o imposta il path dove si trovano i progetti salvati.
		/// </summary>
		public string LastPrjNewPath
		{
			get { return _lastPrjNewPath; }
			set { _lastPrjNewPath = value; }
		}

		/// <summary>
		/// Ottiene o imposta il path dove si trovano i tools esterni gestiti dall’IDE (configuratori).
		/// </summary>
		public string ElsaviaToolsPath
		{
			get { return _elsaviaToolsPath; }
			set { _elsaviaToolsPath = value; }
		}

		/// <summary>
		/// Ottiene il file .xml delle impostazioni esterno.
		/// </summary>
		public string IniFile 
		{
			get { return AppPath + Path.DirectorySeparatorChar + "ELSAVIASettings.xml"; }
		}

		/// <summary>
		/// Ottiene il path dove si trova il tool per CanOpen.
		/// </summary>
		public string CanopenConfiguratorPath
		{
			get 
			{ 
				return _elsaviaToolsPath + Path.DirectorySeparatorChar + "ConfiguratoreCanOpen" + 
					Path.DirectorySeparatorChar + "ConfiguratoreCanOpen.exe"; 
			}
		}
		/// <summary>
		/// Ottiene il path dove si trova il tool per EtherCAT.
		/// </summary>
		public string EthercatConfiguratorPath
		{
			get
			{
				return _elsaviaToolsPath + Path.DirectorySeparatorChar + "PxEtCatConfig.exe";
			}
		}
		/// <summary>
		/// Ottiene o imposta il path delle references di default.
		/// </summary>
		public string BaseObjectsPath
		{
			get { return _baseObjectsPath; }
			set { _baseObjectsPath = value; }
		}
		/// <summary>
		/// Cartella degli oggetti custom, dentro la cartella degli oggetti di base.
		/// </summary>
		public string CustomObjectsPath
		{
			get { return Path.Combine(BaseObjectsPath, "Custom"); }
		}
		/// <summary>
		/// Ottiene il path delle librerie di default.
		/// </summary>
		public string LibrariesPath
		{
			get { return _librariesPath; }
		}
		
		/// <summary>
		/// Ottiene il file di log.
		/// </summary>
		public string LogFile 
		{
			get { return LogFolder + Path.DirectorySeparatorChar + "LORDEZO.log"; }
		}

		public string LogFolder
		{
			get { return AppPath + Path.DirectorySeparatorChar + "Logs"; }
		}

		/// <summary>
		/// Ottiene o imposta il file delle definizioni delle keyword.
		/// </summary>
		public string KeywordsDefsFile
		{
			get { return _keywordsDefsFile; }
			set { _keywordsDefsFile = value; }
		}

		public string InitPageURL
		{
			get { return _initPageURL; }
			set { _initPageURL = value; }
		}

		public bool ShowInitPage 
		{
			get { return _showInitPage; }
			set  { _showInitPage = value; }
		}

		public bool ShowSplash
		{
			get { return _showSplash; }
			set { _showSplash = value; }
		}

		public bool SavePrjBeforeComp
		{
			get { return _savePrjBeforeComp; }
			set { _savePrjBeforeComp = value; }
		}

		public bool BackupProjectOnSave 
		{ 
			get { return _backupProjectOnSave; }
			set { _backupProjectOnSave = value; }
		}
		/// <summary>
		/// Indica se abilitare il backup multiplo del progetto in una cartella utente.
		/// </summary>
		public bool ExecMultipleProjectBackup
		{
			get { return _execMultipleProjectBackup; }
			set { _execMultipleProjectBackup = value; }
		}
		/// <summary>
		/// Indica se abilitare il listato al controllo in fase diprogetto
		/// </summary>
		public bool SendProjectsourceToControlOnDownload
		{
			get { return _sendProjectSourceToControlOnDownload; }
			set { _sendProjectSourceToControlOnDownload = value; }
		}
		/// <summary>
		/// Indica se cancellare l’ultimolog prima della compilazione
		/// </summary>
		public bool EraseLastLog
		{
			get { return _eraseLastLog; }
			set { _eraseLastLog = value; }
		}
		/// <summary>
		/// Indica se mostrare il log del singolo target
		/// </summary>
		public bool TargetCategoryLog
		{
			get { return _targetCategoryLog; }
			set { _targetCategoryLog = value; }
		}
		/// <summary>
		/// Ottiene la lista di documenti associati ai vari tipi di oggetti presenti nella diagnostica del progetto.
		/// </summary>
		public ImageList DocImageList
		{
			get { return _docImageList; }
		}
		/// <summary>
		/// Ottiene la lista delle immagini per i completamenti
		/// </summary>
		public ImageList CodeCompletionImageList
		{
			get { return _codeCompletionImageList; }
		}

		public IVTBOutput Output
		{
			get { return _output; }
			set { _output = value; }
		}
		public IVTBHelpProvider HelpManager
		{
			get { return _helpManager; }
			set { _helpManager = value; }
		}

		/// <summary>
		/// Indica il tipo di Help che deve essere utilizzato
		/// </summary>
		public ELSAVIAHelpManagerFactory.HelpType HelpType
		{
			get { return _helpType; }
			set { _helpType = value; }
		}
		/// <summary>
		/// URL help da apire in caso sia selezionato andare on line per l’Help
		/// </summary>
		public string HelpURL
		{
			get { return _helpURL; }
			set { _helpURL = value; }
		}


		public string HelpFolder
		{
			get
			{
				string helpVersion = "";
				// Only HTMLLocale maps to the "HTML" folder; every other help type uses "PDF", and
				// the language folder is always "ita", e.g. AppPath\Manuals\PDF\ita.
				if (HelpType == ELSAVIAHelpManagerFactory.HelpType.HTMLLocale)
					helpVersion = "HTML";
				else
					helpVersion = ELSAVIAHelpManagerFactory.HelpType.PDF.ToString();

				return AppPath + Path.DirectorySeparatorChar +
					"Manuals" + Path.DirectorySeparatorChar
					+ helpVersion + Path.DirectorySeparatorChar + "ita";
			}
		}

		/// <summary>
		/// Ottiene l’istanza di Locale.
		/// </summary>
		public Locale Locale 
		{
			get { return _locale; }
		}
		/// <summary>
		/// Ottiene l’istanza di LanguageProvider.
		/// </summary>
		public LanguageProvider LangProvider
		{
			get { return _langProvider; }
		}

		/// <summary>
		/// Ottiene l’istanza del Services Manager dei componenti
		/// </summary>
		public ELSAVIAObjectsService ObjectsService
		{
			get { return _objectsService; }
		}

		/// <summary>
		/// Ottiene l’istanza del  Drive DefinitionsService Manager
		/// </summary>
		public ELSAVIAObjectDriveDefinitionsManager DriveDefinitionsService
		{
			get { return _driveDefinitionsService; }
		}
		/// <summary>
		/// Ottiene il path delle cartelle dove ci sono le informazioni e la documentazione prodotta sui target
		/// </summary>
		public string TargetsPath
		{
			get { return _targetsPath; }
		}
		public string PluginsPath
		{
			get { return AppPath + Path.DirectorySeparatorChar + "Plugins"; }
		}

		public string DevicesDefsPath
		{
			get { return AppPath + Path.DirectorySeparatorChar + "Devices"; }
		}

		public string DriveDefsPath
		{
			get { return DevicesDefsPath + Path.DirectorySeparatorChar + "Drives"; }
		}

		public string TemplatesPath
		{
			get { return _templatesPath; }
			set { _templatesPath = value; }
		}

		public string SnippetsPath
		{
			get { return _snippetsPath; }
			set { _snippetsPath = value; }
		}

		public string CustomSnippetsPath
		{
			get { return _customSnippetsPath; }
			// Setting a non-empty path creates the folder at once if missing; an empty or null
			// value is stored without any check.
			set
			{
				_customSnippetsPath = value;
				if (!string.IsNullOrEmpty(_customSnippetsPath) && !Directory.Exists(_customSnippetsPath))
					Directory.CreateDirectory(_customSnippetsPath);
			}
		}

		public ELSAVIASnippetManager SnippetManager
		{
			get { return _snippetManager; }
		}

		public string LangBindingsPath
		{
			get { return _langBindingsPath; }
		}

		public ELSAVIAExtToolsManager ToolsManager
		{
			get { return _toolsManager; }
		}
		/// <summary>
		/// Ottiene le informazioni sulla ricerca globale o specifica di un oggetto.
		/// </summary>
		public ELSAVIAFindSettings FindSettings
		{
			get { return _findSettings; }
		}
		/// <summary>
		/// Ottiene le impostazioni di compilazione.
		/// </summary>
		public ELSAVIACodeGeneratorSettings CompilerSettings
		{
			get { return _compilerSettings; }
		}
		/// <summary>
		/// Ottiene Debug Settings.
		/// </summary>
		public ELSAVIADebugSettings DebugSettings
		{
			get { return _debugSettings; }
		}

		public string ExceptionMailTo 
		{
			get { return _exceptionMailTo; }
		}

		/// <summary>
		/// Ottiene il manager per le definizioni delle configurazioni hardware e dei protocolli di comunicazione.
		/// </summary>
		public VTBCANOpenDevicesDefinitionsManager CanopenDefinitionDeviceManager
		{
			get { return _canopenDefinitionDeviceManager; }
		}
        /// <summary>
        /// Indica il tipo di ordinamento per il menu che contiene le funzioni utente
        /// </summary>
        public FunctionSortType FunctionSortType { get; set; }

		/// <summary>
		/// Ottiene o imposta il PluginsManager
		/// </summary>
		public PluginsManager PIManager { get; set; }

		public int ExtensionsFlags
		{
			get
			{
				
				// CreateSubKey opens the key or creates it under HKCU, so merely reading the flags
				// can leave an empty key in the registry; it returns 0 when the key or a "Flags"
				// value of type int is absent.
				RegistryKey lRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(_appRegKey);
				if (lRegKey != null)
				{
					object value = lRegKey.GetValue("Flags");
					if (value != null && value is int)
						return ((int)value) | FLAG_CFG_CONDITION;
					lRegKey.Close();
				}
				return 0;
			}
		}

		#endregion

		/// <summary>
		/// Salva le impostazioni.
		/// </summary>
		public void Save() 
		{
			string iniFile = IniFile;

			SettingsXmlOutput xmlOutputSettings = new SettingsXmlOutput();
			// TargetsPath and LibrariesPath are read by Init but not written here,
			// so values stored for them are dropped at the next save.
			xmlOutputSettings.XmlDeclaration()
				.Node("Settings").Within()
				.Node("Setting").Attribute("Nome", "Language").Attribute("Valore", Locale.CurrentCultureName)
				.Node("Setting").Attribute("Nome", "ShowSplash").Attribute("Valore", ShowSplash.ToString())
				.Node("Setting").Attribute("Nome", "ShowStartPage").Attribute("Valore", ShowInitPage.ToString())
				.Node("Setting").Attribute("Nome", "StartPageURL").Attribute("Valore", InitPageURL)
				.Node("Setting").Attribute("Nome", "TemplatesPath").Attribute("Valore", Path.GetFileName(TemplatesPath))
				
				.Node("Setting").Attribute("Nome", "CustomSnippetsPath").Attribute("Valore", CustomSnippetsPath)

				.Node("Setting").Attribute("Nome", "SavePrjBeforeComp").Attribute("Valore", SavePrjBeforeComp.ToString())
				.Node("Setting").Attribute("Nome", "EraseLastLog").Attribute("Valore", EraseLastLog.ToString())
				.Node("Setting").Attribute("Nome", "BackupProjectOnSave").Attribute("Valore", BackupProjectOnSave.ToString())
				.Node("Setting").Attribute("Nome", "ExecMultipleProjectBackup").Attribute("Valore", ExecMultipleProjectBackup.ToString())
				.Node("Setting").Attribute("Nome", "SendProjectSourceToControlOnDownload").Attribute("Valore", SendProjectsourceToControlOnDownload.ToString())
				.Node("Setting").Attribute("Nome", "LastPrjNewPath").Attribute("Valore", LastPrjNewPath)
				.Node("Setting").Attribute("Nome", "TargetCategoryLog").Attribute("Valore", TargetCategoryLog.ToString())
				.Node("Setting").Attribute("Nome", "ExceptionMailTo").Attribute("Valore", ExceptionMailTo)
				.Node("Setting").Attribute("Nome", "FunctionSortType").Attribute("Valore", FunctionSortType.ToString())
				.Node("Setting").Attribute("Nome", "HelpType").Attribute("Valore", HelpType.ToString())
				.Node("Setting").Attribute("Nome", "HelpURL").Attribute("Valore", HelpURL.ToString())
				.Node("CodeGeneration")
				.Node("DebugSettings")
				.Node("ExtTools")
				.Node("FindData")
				.Node("Toolbars")
				.EndWithin();
				
			// This overwrites the whole file, so any section not rewritten here or by the managers
			// below is lost.
			xmlOutputSettings.GetXmlDocument().Save(iniFile);

			// External Tools
			if (_toolsManager != null)
				_toolsManager.Save(iniFile);

			// Find Settings
			if (_findSettings != null)
				_findSettings.Save(iniFile);
			
			// Compiler Settings
			if (_compilerSettings != null)
				_compilerSettings.Save(iniFile);

			// Debug Settings
			if (_debugSettings != null)
				_debugSettings.Save(iniFile);

			//Aggiorna lo snippetManager
			if (SnippetManager != null)
			{
				SnippetManager.Update(SnippetsPath, false);
				// Snippets are reloaded so a changed custom folder takes effect before listeners are
				// told.
				SnippetManager.Update(CustomSnippetsPath, true);
			}


			// Raised only after a save that did not throw.
			RaiseSettingsUpdated();
		}


		public event SettingsUpdated SettingsUpdated;
		private void RaiseSettingsUpdated()
		{
			// Handlers run synchronously on the saving thread.
			if (SettingsUpdated != null)
				SettingsUpdated(this, EventArgs.Empty  );
		}

	}
}
