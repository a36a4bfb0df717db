using Velrazo.Core;
using ValmeTix;
using ValmeTix.Data;
using ValmeTix.Forms;
using EldeTro;
using EldeTro.CANOpen;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using LORDEZO.Core.HWConfig;
using LORDEZO.Core.HWConfig.Ethercat;
using LORDEZO.Core.CodeGenerator;
using LORDEZO.Core.CodeCompletion;
using LORDEZO.Core.Finder;
using LORDEZO.Core.Project.Structures;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Services.Threading;
using LORDEZO.Debugger;
using LORDEZO.Core.Libraries;
using LORDEZO.Core.Project.Serialization;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Project.Functions;
using LORDEZO.Core.Replacer;
using Velrazo.Core.Globalization;
using LORDEZO.Core.Objects;
using LORDEZO.Core.Project.Wizard;
using ValmeTix.Events;
using LORDEZO.Core.Project.ExtFiles;

namespace LORDEZO.Core.Project
{
	public class ELSAVIAProjectManager : IVTBDebuggerHost, IVTBDebuggerHost2, IVTBDebuggerHost3
	{
		//PER USO INTERNO DEL DEBUGGER
		public const string ObjectsEventsRef	= "_ObjectsEvents";
		public const string BackupFolder		= "_backup";
		//***************************

		// TIPO E SORGENTE DEI PROGRAMMI CREATI AUTOMATICAMENTE
		private const ValmeTixPOUType DefaultPOUType = default(ValmeTixPOUType);
		/// <summary>
		/// Programs created automatically use the enum's default POU type and source type value 6.
		/// </summary>
		private const ValmeTixPOUSourceType DefaultPOUSourceType = (ValmeTixPOUSourceType)6;

		/// <summary>
		/// Costruttore
		/// </summary>
		public ELSAVIAProjectManager()
		{
			Version = "1.1";

			//INIZIALIZZAZIONE GESTORE IMPOSTAZIONI
			_settings = ELSAVIAServiceManager.SettingsService;

			// Inizializzazione variabili
			_projectSettings = new ELSAVIAProjectSettings();
			Configurations = new ELSAVIAProjectConfigurationsCollection();

			// COLLEGAMENTI
			_pagesManager.Project = this;

			// LIBRERIE
			_libManager = new ELSAVIALibrariesManager();
			// The library path is the configured libraries folder joined with test.pxl. For
			// example, C:\Lib gives C:\Lib\test.pxl.
			string libfile = string.Format("{0}{1}test.pxl", _settings.LibrariesPath, Path.DirectorySeparatorChar);
			_libManager.LoadLibrary(libfile);

			// OGGETTI PREDEFINITI
			_targetObjectsManager = new ELSAVIATargetObjectsManager();
			_targetObjectsManager.Project = this;

			// OGGETTI DI PROGETTO
			_projectObjects = new ELSAVIAObjectsCollection();
			_projectObjects.ObjectAdded += new LORDEZO.Core.Services.Objects.ObjectAdded(Objects_ObjectAdded);
			_projectObjects.ObjectModified += new LORDEZO.Core.Services.Objects.ObjectModified(Objects_ObjectModified);
			_projectObjects.ObjectRemoved += new LORDEZO.Core.Services.Objects.ObjectRemoved(Objects_ObjectRemoved);

			// CONFIGURAZIONE HW
			_hwManager = new VTBHWConfigManager();
			_hwManager.Project = this;

			//GENERATORI DI CODICE
			ELSAVIACodeGeneratorFactory.Initialize(_settings.PluginsPath);

			// CODE COMPLETION DATABASE
			_completionMng = new ELSAVIACodeCompletionDatabase(this);

			// LISTA PROGRAMMI PROGETTO
			_pouDocuments = new ValmeTixPOUCollection();
			_pouDocuments.POUAdded += new POUAdded(POUDocuments_POUAdded);
			_pouDocuments.POURemoved += new POURemoved(POUDocuments_POURemoved);

			// ELENCO FUNZIIONI
			_functions = new ELSAVIAFunctionsDictionary();
			_functions.FunctionsListUpdated += new FunctionsListUpdated(Functions_FunctionsListUpdated);
		}

		// GESTORE IMPOSTAZIONI
		private ELSAVIASettings _settings;

		// CONDIZIONI DI COMPILAZIONE VALIDE
		private bool _loading;

		/// <summary>
		/// Percorso principale di ELSAVIA
		/// </summary>
		public string AppPath
		{
			get { return ELSAVIAServiceManager.SettingsService.AppPath; }
		}

		/// <summary>
		/// Tipo di comunicazione impostata
		/// </summary>
		public string CommType
		{
			get
			{
				return ProjectSettings.DebugCommType.ToString();
			}
		}

        /// <summary>
        /// Tipo di comunicazione impostata
        /// </summary>
        public string SerCom
        {
            get
            {
                // Ethernet debug uses port 6001 in place of a COM number; for serial, "COM3"
                // becomes "3".
                if (ProjectSettings.DebugCommType == CommunicationType.ETH)
                    return "6001";

                return ProjectSettings.DebugCommPort.Replace("COM","");

            }
        }

        /// <summary>
        /// Tipo di comunicazione impostata
        /// </summary>
        public string SerBaudRate
        {
            get
            {
               return "115200";

            }
        }
        /// <summary>
        /// Tipo di comunicazione impostata
        /// </summary>
        public string IPAddress
        {
            get
            {
                return ProjectSettings.DebugIpAddress;

            }
        }

		/// <summary>
		/// Indirizzo variabili target
		/// </summary>
		public string AddrVars
		{
			get
			{
				if (CurrentTarget == null) return "0";
				return CurrentTarget.MemDataManager.GetAddrVars();
			}
		}

		/// <summary>
		/// Nome del target
		/// </summary>
		public string TargetType
		{
			get
			{
				if (CurrentTarget == null) return "?";
				return CurrentTarget.TargetType;

			}
		}

		/// <summary>
		/// Livello di warning del debugger
		/// </summary>
		public string WarningLevel
		{
			get
			{
				return "LEVEL1";

			}
		}

		/// <summary>
		/// Scrittura messaggio su console del programma
		/// </summary>
		/// <param name="msg"></param>
		public void OutputDebugMessage(string msg)
		{
			ELSAVIAServiceManager.SettingsService.Output.PrintText(msg);
		}

		/// <summary>
		/// Nome del target
		/// </summary>
		public string TargetName
		{
			get 
			{
				if(CurrentTarget == null) return "?";
				return CurrentTarget.Name;

			}
		}

		/// <summary>
		/// Restituisce il moltiplicatore per il tempo target
		/// </summary>
		public double TimeMutiplier
		{
			get
			{
				// -1 signals no target or no debug data, so callers can tell it apart from a real
				// multiplier.
				if(CurrentTarget == null) return -1;
				if(CurrentTarget.DebugData == null) return -1;
				return CurrentTarget.DebugData.TimeMultiplier;
			}
		}

		/// <summary>
		/// Restituisce il divisore per il tempo target
		/// </summary>
		public double TimeDivider
		{
			get
			{
				if(CurrentTarget == null) return -1;
				if(CurrentTarget.DebugData == null) return -1;
				return CurrentTarget.DebugData.TimeDivider;
			}
		}

		/// <summary>
		/// Restitusice true se the Target is Big Endian
		/// </summary>
		public bool IsBigEndian
		{
			get
			{
				if (CurrentTarget == null) return false;
				if (CurrentTarget.DebugData == null) return false;
				return CurrentTarget.IsBigEndian;
			}
		}

        /// <summary>
        /// Restitusice true se the Target usa indirizzi dispari
        /// </summary>
        public bool OddAddressCall
        {
            get
            {
                if (CurrentTarget == null) return false;
                if (CurrentTarget.DebugData == null) return false;
                return CurrentTarget.OddAddressCall;
            }
        }

		/// <summary>
		/// Percorso di salvataggio file monitor
		/// </summary>
		public string MonitorFile
		{
			get
			{
				// Leggo percorso di destinazione
				string dest = "";
				if(CurrentConfiguration != null) dest = CurrentConfiguration.TargetPath;
				string path = ProjectPath;
				if(!string.IsNullOrEmpty(dest)) path = Path.Combine(path,dest);
				path = Path.Combine(path,"Monitor");
				path = Path.Combine(path,Name+".mon");
				return path;
			}
		}

		// VERSIONE
		public string Version {get; set;}

		// LISTA DELLE CONFIGURAZIONI
		ELSAVIAProjectConfigurationsCollection _configurations = new ELSAVIAProjectConfigurationsCollection();
		public ELSAVIAProjectConfigurationsCollection Configurations
		{
			get {return _configurations;}
			set
			{
				_configurations = value;
				// Replacing the configuration list rebuilds completion variables and marks the
				// project modified, including on the reset during Load, which _loading keeps
				// silent.
				if(CodeCompletionDatabase != null) CodeCompletionDatabase.UpdateCompletionVarsData();
				this.Modified = true;
			}
		}

		/// <summary>
		/// Configurazione corrente
		/// </summary>
		public ELSAVIAProjectConfiguration CurrentConfiguration
		{
			get {return Configurations.GetCurrent();}
		}

		/// <summary>
		/// Imposta la configurazione
		/// </summary>
		/// <param name="str"></param>
		public void SetConfiguration(string str)
		{
			Configurations.Current = str; // Aggiorno corrente
			// Build conditions reach the HW manager only when the objects-condition extension flag
			// is set; otherwise an empty condition is passed.
			if((ELSAVIAServiceManager.SettingsService.ExtensionsFlags & (int)SettingsExtensionFlags.ObjectsCondition) != 0)
				this.HWManager.SetBuildCondition(str); // Aggiorno manager HW
			else
				this.HWManager.SetBuildCondition(string.Empty);
			if(this.CodeCompletionDatabase != null)	this.CodeCompletionDatabase.UpdateCompletionVarsData();
		}

		// GESTORE TARGET
		public ELSAVIATargetManager TargetManager
		{
			get
			{
				return ELSAVIAServiceManager.TargetService;
			}
		}

		// TARGET CORRENTE
		public IVTBTarget CurrentTarget
		{
			get {return _projectSettings.CurrentTarget;}
		}

		// GENERATORE DEL CODICE
		private IVTBCodeGenerator _codeGenerator;
		public IVTBCodeGenerator CodeGenerator
		{
			get {return _codeGenerator;}
		}

		// IMPOSTAZIONI DEL PROGETTO CORRENTE
		private ELSAVIAProjectSettings _projectSettings;
		public ELSAVIAProjectSettings ProjectSettings
		{
			get {return _projectSettings;}
		}

		// IMPOSTAZIONI DEL TARGET
		private ELSAVIATargetObjectsManager _targetObjectsManager;
		public ELSAVIATargetObjectsManager TargetObjectsManager
		{
			get
			{
				return _targetObjectsManager;
			}
			set
			{
				_targetObjectsManager = value;
			}
		}

		// OGGETTI DI PROGETTO
		ELSAVIAObjectsCollection _projectObjects;
		public ELSAVIAObjectsCollection ProjectObjects
		{
			get {return _projectObjects;}
		}

		/// <summary>
		/// Oggetti abilitati nella configurazione corrente
        /// </summary>
        public List<ELSAVIAObject> EnabledObjects
		{
			get
			{
				List<ELSAVIAObject> lst = new List<ELSAVIAObject>();

				ELSAVIAProjectConfiguration config = Configurations.GetCurrent();
				// When the objects-condition extension is off, every object counts as enabled.
				// When it is on, objects with no condition are always enabled, and the rest need a
				// match in one of the current configuration's condition sets. A configuration with
				// no conditions enables only the unconditioned objects.
				bool actives = ((_settings.ExtensionsFlags & (int)SettingsExtensionFlags.ObjectsCondition) != 0);
				foreach(ELSAVIAObject o in ProjectObjects)
				{
					if(!actives) lst.Add(o); // Senza condizioni di compilazione aggiungo a priori
					else
					{
                        if (string.IsNullOrEmpty(o.BuildCondition))
                        {
                            lst.Add(o);
                        }
                        else
                        {
                            if (config.Conditions.Count > 0)
                            {
                                foreach (ELSAVIAConfigurationCodition cc in config.Conditions.Values)
                                {
                                    if (o.HasCondition(cc.ConditionsList))
                                    {
                                        lst.Add(o);
                                        break;
                                    }
                                }
                            }
                        }

					}
				}
				return lst;
			}
		}

		// OGGETTI CUSTOM
		ELSAVIAObjectsCollection _custopmObjects;
		public ELSAVIAObjectsCollection CustomObjects
		{
			get {return _custopmObjects;}
		}

		// CONFIGURAZIONE HW
		private VTBHWConfigManager _hwManager;
		public VTBHWConfigManager HWManager
		{
			get {return _hwManager;}
		}

		// NOME FILE DI CONFIGURAZIONE HW
		string _hwFileName = string.Empty;
		public string HWFileName
		{
			get {return _hwFileName;}
		}

		// GESTORE LIBRERIE
		private ELSAVIALibrariesManager _libManager;
		public ELSAVIALibrariesManager LibManager
		{
			get {return _libManager;}
		}

		// VARIABILI DEL PROGETTO
		ELSAVIAVariablesManager _variablesManager = new ELSAVIAVariablesManager();
		public ELSAVIAVariablesManager VariablesManager
		{
			get {return _variablesManager;}
		}

		// STRUTTURE DEL PROGETTO
		private ELSAVIAStructuresManager _structuresManager = new ELSAVIAStructuresManager();
		public ELSAVIAStructuresManager StructuresManager
		{
			get
			{
				return _structuresManager;
			}
		}

        // GESTORE DELLE PAGINE DI VISUALIZZAZIONE
        ELSAVIAPagesManager _pagesManager = new ELSAVIAPagesManager();
		public ELSAVIAPagesManager PagesManager
		{
			get {return _pagesManager;}
		}

		// DATABASE PER LA CODE COMPLETION
		ELSAVIACodeCompletionDatabase _completionMng;
		public ELSAVIACodeCompletionDatabase CodeCompletionDatabase
		{
			get {return _completionMng;}
		}

		// PROGRAMMI DEL PROGETTO
		ValmeTixPOUCollection _pouDocuments;
		public ValmeTixPOUCollection POUDocuments
		{
			get {return _pouDocuments;}
		}

		// LISTA DELLE FUNZIONI DEL PROGETTO
		private ELSAVIAFunctionsDictionary _functions;
		public ELSAVIAFunctionsDictionary Functions
		{
			get {return _functions;}
		}

        // PROGETTO APERTO
        bool _opened;
		public bool Opened
		{
			get {return _opened;}
		}

        // PROGETTO MODIFICATO
        bool _modified;
		public bool Modified
		{
			get {return _modified;}
			set
			{
				if(_modified != value)
				{
					// Evento generico
					_modified = value;
					if(!_loading)
					{
						ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
						this.RaiseProjectModified(e);
					}
				}
				else
				{
					ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
					this.RaiseProjectModified(e);
				}
			}
		}

		// FILENAME DEL PROGETTO
		string _projectFile = string.Empty;
		public string ProjectFile
		{
			get {return _projectFile;}
			set {_projectFile = value;}
		}

		/// <summary>
		/// Path del progetto
		/// </summary>
		public string ProjectPath
		{
			get 
			{
				if(string.IsNullOrEmpty(ProjectFile)) return string.Empty;
				return Path.GetDirectoryName(_projectFile);
			}
		}

		/// <summary>
		/// Percorso del binario generato
		/// </summary>
		public string BinFile
		{
			get
			{
				return Path.GetDirectoryName(this.ProjectFile)+Path.DirectorySeparatorChar+this.Name+".bin";
			}
		}

		/// <summary>
		/// Percorso del binario generato
		/// </summary>
		public string SrecFile
		{
			get
			{
				return Path.GetDirectoryName(this.ProjectFile)+Path.DirectorySeparatorChar+this.Name+".srec";
			}
		}

		/// <summary>
		/// Percorso per il file dati sul target
		/// </summary>
		public string TargetDataFile
		{
			get
			{
				if(!this.Opened) return string.Empty;
				// The target file goes to the project folder or its TargetPath subfolder. It is
				// named after the project file, ending in .bin for Ethernet and .srec otherwise.
				// For example, C:\P\App.pxp2 with TargetPath Out over Ethernet gives
				// C:\P\Out\App.bin.
				string path = Path.GetDirectoryName(this.ProjectFile)+Path.DirectorySeparatorChar;
				if(this.CurrentConfiguration != null)
				{
					string rele = this.CurrentConfiguration.TargetPath;
					if(!string.IsNullOrEmpty(rele))
						path += rele+Path.DirectorySeparatorChar;
				}
				string file = Path.GetFileNameWithoutExtension(this.ProjectFile);
				if(this.ProjectSettings.CommType == CommunicationType.ETH)
					file += ".bin";
				else
					file += ".srec";
				path = Path.Combine(path,file);
				return path;
			}
		}

		/// <summary>
		/// Cartella di destinazione
		/// </summary>
		public string DestinationDirectory
		{
			get
			{
				if(!this.Opened) return string.Empty;
				ELSAVIAProjectConfiguration config = this.CurrentConfiguration;
				string path = Path.GetDirectoryName(this.ProjectFile);
				if(config != null && !string.IsNullOrEmpty(config.TargetPath))
				{
					path = Path.Combine(path,config.TargetPath);
					// Reading this property may create the target folder. If that fails, it falls
					// back silently to the project folder.
					if(!Directory.Exists(path))
					{
						//Creo cartella
						try
						{
							Directory.CreateDirectory(path);
						}
						catch
						{
							path = Path.GetDirectoryName(this.ProjectFile);
						}
					}
				}
				return path;
			}
		}

		/// <summary>
		/// Percorso per il file dati sul target
		/// </summary>
		public string CodeDataFile
		{
			get
			{
				if(!this.Opened) return string.Empty;
				string path = this.DestinationDirectory;
				string name = Path.GetFileNameWithoutExtension(this.ProjectFile);
				return Path.Combine(path, name + ".zip");
			}
		}

		public string DownloadString
		{
			get
			{
				string com = "CMD:upload";
				com += " APPFILE:\""+TargetDataFile+"\" ";
				com += " TARGET:"+CurrentTarget.Name;
				
				if(ProjectSettings.CommType == CommunicationType.ETH)
				{
					com += " COMMTYPE:ETH";
					com += " IPADDRESS:"+ProjectSettings.IpAddress;
				}
				else
				{
					com += " COMMTYPE:COM";
					// Port names shorter than four characters fall back to port 1; otherwise the
					// text after "COM" is used. For example, COM12 gives COM:12.
					if(ProjectSettings.CommPort.Length < 4)
						com += " COM:1";
					else
						com += " COM:"+ProjectSettings.CommPort.Substring(3);
				}
				// The code file and password are sent only when the target supports code upload
				// and upload on build is enabled.
				if(ProjectSettings.CurrentTarget.EnableCodeUpload && ProjectSettings.UploadCodeOnBuild)
				{
					com += " CODEFILE:\""+CodeDataFile+"\"";
					if(!string.IsNullOrEmpty(ProjectSettings.UploadCodePassword))
						com += " PSWCODE:"+ProjectSettings.UploadCodePassword;
				}
				return com;
			}
		}

		/// <summary>
		/// Percorso della directory di compilazione
		/// </summary>
		public string CompileDirectory
		{
			get
			{
				return Path.GetDirectoryName(this.ProjectFile)+Path.DirectorySeparatorChar+"Compile";
			}
		}

		private string _prjFilter = "Progetti LORDEZO (*.pxp2, *.pxp)|*.pxp2;*.pxp";
		private string _prjExtension = ".pxp2";
        private string _oldPrjFilter = "Progetti ELSAVIA (*.pxp)|*.pxp";

		/// <summary>
		/// Nome del progetto
		/// </summary>
		string _name = string.Empty;
		public string Name
		{
			get {return _name;}
		}

		/// <summary>
		/// Filtro estensioni file di progetto
		/// </summary>
		public string ProjectfileFilter
		{
			get {return _prjFilter;}
		}

		/// <summary>
		/// Estensione del progetto
		/// </summary>
		public string ProjectExtension
		{
			get {return _prjExtension;}
		}

		/// <summary>
		/// Filtro estensioni del vecchio file
		/// </summary>
		public string OldProjectfileFilter
		{
			get {return _oldPrjFilter;}
		}

		/// <summary>
		/// Gestore di ricerca
		/// </summary>
		public ELSAVIAFindManager FindManager { get; set; }

		/// <summary>
		/// Gestore di ricerca e sostituisci
		/// </summary>
		protected ELSAVIAReplaceManager _replaceManager;
		public ELSAVIAReplaceManager ReplaceManager
		{
			get {return _replaceManager;}
			set
			{
				_replaceManager = value;
			}
		}

		// DESCRIZIONE DEL PROGETTO
		string _description = string.Empty;
		public string Description
		{
			get{return _description;}
			set
			{
				_description = value;
				this.Modified = true;
			}
		}

		/// <summary>
		/// Teniamo traccia del numero di volte che è stato compilato
		/// </summary>
		private int _buildCount;  
		public int BuildCount
		{
			get{return _buildCount;}
			set
			{
				_buildCount = value;
				// Counting builds during compilation does not mark the project modified, so a
				// build alone does not dirty the project.
				if(!this.Compiling) this.Modified = true;
			}
		}

		/// <summary>
		/// Restituisce il serializzatore predefinito
		/// </summary>
		/// <returns></returns>
		protected ELSAVIAProjectSerializerBase CreateSerializer()
		{
			return new ELSAVIAProjectXMLSerializer(this);
		}

		/// <summary>
		/// Crea nuovo progetto
		/// </summary>
		/// <param name="Filename"></param>
		public virtual bool Create(ELSAVIAWizardData data)
		{
			if(Opened)
			{
				// Chiudo progetto
				if(!Close()) return true;
                _settings.Output.Clear();
			}

			if(!data.FromTemplate)
				return CreateNew(data);
			else
				return CreateFromTemplate(data);
		}

		/// <summary>
		/// Crea un progetto da un template
		/// </summary>
		/// <param name="targetFolder"></param>
		/// <param name="projectName"></param>
		/// <param name="projectDescription"></param>
		/// <returns></returns>
		protected bool CreateFromTemplate(ELSAVIAWizardData data)
		{
			FileInfo file = new FileInfo(data.SourcePath);
			if(!System.IO.Directory.Exists(file.Directory.FullName)) return false;

			DirectoryInfo newdir = null;
			string projpath = Path.Combine(data.ProjectPath,data.ProjectName);
			if(!Directory.Exists(projpath))
			{
				newdir = Directory.CreateDirectory(projpath);
				if(newdir == null) return false;
			}
			else
				newdir = new DirectoryInfo(projpath);
			// Copio tutti i file del progetto nella cartella di destinazione
			string projectfile = string.Empty;
			string sourcename = Path.GetFileNameWithoutExtension(data.SourcePath);
			// Every file in the template folder whose base name matches the template (comparison
			// ignores case) is copied and renamed to the new project name, keeping its extension.
			// For example, Tpl.pxp2 and Tpl.hwcfg become Name.pxp2 and Name.hwcfg.
			foreach(FileInfo f in file.Directory.GetFiles())
			{
				string name = Path.GetFileNameWithoutExtension(f.FullName);

				if(string.Compare(sourcename, name, true) != 0) continue;

				projpath = Path.Combine(newdir.FullName,data.ProjectName);
				string exten = f.Extension;
				projpath += exten;
				// Only the file with the exact .pxp2 extension becomes the project to open; if
				// none matches, Load is called with an empty string.
				if(exten == this.ProjectExtension) projectfile = projpath;
				// File.Copy without overwrite throws if the destination file already exists, for
				// example when the project folder already held these files.
				File.Copy(f.FullName, projpath);
			}

			// Apertura del progetto
			_projectSettings.CurrentTarget = null;
			Load(projectfile);

			return true;
		}

		/// <summary>
		/// Crea un nuovo progetto
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected virtual bool CreateNew(ELSAVIAWizardData data)
		{
			// Setto i percorsi per la creazione del progetto
			string projectpath = data.ProjectPath+Path.DirectorySeparatorChar+data.ProjectName;
			// CreateDirectory does nothing if the folder exists, so an existing project folder is
			// reused. The overwrite question below covers only the .pxp2 file.
			Directory.CreateDirectory(projectpath);

			string filename = projectpath + Path.DirectorySeparatorChar + data.ProjectName + ProjectExtension;
			if (File.Exists(filename))
			{
				Locale locale = ELSAVIAServiceManager.LocaleService;
				if (MessageBox.Show(locale["File già esistente. Sovrascrivere"], locale["Creazione progetto"],
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
					return false;
			}

			//**** Salvo il percorso nella configurazione
			_settings.LastPrjNewPath = data.ProjectPath;
			_settings.Save();
			//***********************************************

			//TARGET
			ELSAVIATargetData target = data.Target;
			if (target == null) return false;
			// The target is loaded first because its CPU and limit records seed the project HW
			// configuration when the defaults left them empty.
			IVTBTarget newTarget = this.TargetManager.LoadTarget(target);
			_projectSettings.CurrentTarget = newTarget;

			//CPU
			this.HWManager.SetDefaultValues(data.ProjectName);
			if (this.HWManager.CPURecord == null)
				this.HWManager.AddCPURecord((ELSAVIATargetHWCpu)newTarget.HWManager.CPURecord.Clone());
			if (this.HWManager.Limits == null)
				this.HWManager.AddLimitRecord(newTarget.HWManager.Limits.Clone());
			HWManager.UpdateDefaultValues();
			_hwFileName = projectpath + Path.DirectorySeparatorChar + data.ProjectName + ".hwcfg";
			HWManager.Save(_hwFileName, true);

			#region INIZIALIZZO IL CODICE PER LE TASK
			//CREAZIONE CODICI DI PROGRAMMA PER TASK
			foreach (ELSAVIATargetTask task in this.CurrentTarget.Tasks.Values)
			{
				// Program names are built as task name, underscore, section name. For example,
				// task MAIN with section LOOP gives MAIN_LOOP. Object sections also get
				// MAIN_OBJECTS plus ObjectsEventsRef.
				string prefix = task.Name + "_";
				//INIZIALIZZO GLI OGGETTI
				foreach (ELSAVIATargetTaskSection s in task.Sections.Values)
				{
					if (s == null) continue;

					//Creo programma o codice inizializzazione
					string name = prefix + s.Name;
					// The POU is added to the collection before it is named, so POUAdded handlers
					// see the default name.
					ValmeTixPOU pou = ValmeTixPOUFactory.CreatePOU(DefaultPOUType, DefaultPOUSourceType);
					POUDocuments.Add(pou);
					pou.Name = name;
					s.ProgramObjects.Add(name);

					//Creo codice eventi degli oggetti
					if (s.TypeId == ELSAVIATargetTaskSectionType.OBJECTS)
					{
						name = prefix + s.Name + ObjectsEventsRef;
						pou = ValmeTixPOUFactory.CreatePOU(DefaultPOUType, DefaultPOUSourceType);
						POUDocuments.Add(pou);
						pou.Name = name;
						s.ProgramObjects.Add(name);
					}
				}
			}
			#endregion

			//PULISCO LE FUNZIONI
			this.Functions.Clear();

			//SALVO E RICARICO
			_projectFile = filename;
			// Save then Load: the new project is reopened from disk, so the in-memory state
			// matches the saved file, including target and code generator.
			this.Save(filename, false);
			// Clearing the target makes Load take it from the saved settings rather than keep this
			// instance.
			_projectSettings.CurrentTarget = null;
			newTarget = null;
			this.Load(filename);

			return true;
		}
		

		/// <summary>
		/// Carica il progetto
		/// </summary>
		public virtual void Load(string filename)
		{
			// Apertura del progetto
			if (Opened)
			{
				// Chiudo progetto
				if (!Close()) return;
				this._settings.Output.Clear();
			}

			//*** RESTORE DEL PROGETTO ***
			if(!this.Restore(System.IO.Path.GetDirectoryName(filename))) return;
			//****************************

			// INIZIALIZZO EVENTI
			_loading = true;
			ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
			this.RaiseProjectLoading(e);

			// Settaggi iniziali
			_settings.Output.PrintText(ELSAVIAServiceManager.LocaleService["@_Apertura del progetto"]+" '"+filename+"'...");
			_projectSettings.CurrentTarget = null;
			this.Configurations = new ELSAVIAProjectConfigurationsCollection();
			this.PagesManager.Clear();
			this.POUDocuments.Clear();
			this.ProjectObjects.Clear();
			this.Functions.Clear();
			_projectFile = filename;
			_name = System.IO.Path.GetFileNameWithoutExtension(ProjectFile);
			this.VariablesManager.Clear();
			this.VariablesManager.Project = this;
			this.VariablesManager.Target = this.CurrentTarget;
			// These handlers are added on every Load. Close removes only three of them (not
			// VariableModified nor the structure handlers), so repeated loads can register the
			// same handler more than once.
			this.VariablesManager.VariableAdded += new VariableAdded(VarsManager_VariableAdded);
			this.VariablesManager.VariableRemoved += new VariableRemoved(VarsManager_VariableRemoved);
			this.VariablesManager.VariableModified += new VariableModified(VarsManager_VariableModified);
			this.VariablesManager.VariablesModified += new VariablesModified(VarsManager_VariablesModified);
			this.StructuresManager.Clear();
			this.StructuresManager.Project = this;
			this.StructuresManager.Target = this.CurrentTarget;
			this.StructuresManager.StructureAdded += new StructureAdded(StructuresManager_StructureAdded);
			this.StructuresManager.StructureRemoved += new StructureRemoved(StructuresManager_StructureRemoved);
			this.StructuresManager.StructureModified += new StructureModified(StructuresManager_StructureModified);

			// Caricamento progetto
			try
			{
				_hwFileName = Path.GetDirectoryName(filename)+Path.DirectorySeparatorChar+Name+".hwcfg";

				// Caricamento progetto
				if(!CreateSerializer().Load(filename))
				{
					_opened = false;
					this.RaiseProjectLoadingFail(e);
					_loading = false;
					_projectFile = string.Empty;
					return;
				}

				// Creazione generatore di codice
				_codeGenerator = ELSAVIACodeGeneratorFactory.CreateCodeGenerator(this.ProjectSettings.CodeLanguage);
				if(this.CodeGenerator == null)
				{
					string tx = ELSAVIAServiceManager.LocaleService["@_ERRORE: Generatore di codice non valido per questo progetto"];
					ELSAVIAServiceManager.SettingsService.Output.PrintLine(tx);
				}
				else
				{
					_codeGenerator.Project = this;
				}

				// Aggiorno CodeCompletion
				this.CodeCompletionDatabase.UpdateCompletionTargetData();

				// fileconf is computed but not used below; the line still dereferences
				// CurrentTarget, so a serializer that leaves no target throws here and is handled
				// by the catch.
				string fileconf = ELSAVIASettings.Instance.TargetsPath+Path.DirectorySeparatorChar+this.CurrentTarget.ConfigurationFile;
				this.UpdateFunctionsDictionary(null); // Costruisco l'elenco delle funzioni

                //CARICO OGGETTI E AGGIORNO LA LORO DEFINIZIONE
				List<string> checkedList = new List<string>();
				foreach(ELSAVIAObject o in this.ProjectObjects)
				{
					// Verifico versione
					if(o.BaseObject != null) continue;

					// Oggetti custom
					ELSAVIAObject obj = this.TargetObjectsManager.FindCustomObject(o.FileName, o.ID);

					// Oggetto trovato
					if(obj != null)
					{
						// Aggiorno base object
						o.UpdateBaseObject(obj);

						// Aggiorno immagine
						if(o.Image == null) continue;
						// Images are keyed by object type, so objects of the same type share one
						// entry in both image lists.
						string key = o.ObjectType;
						this.TargetObjectsManager.LargeImageList.Images.Add(key, o.Image);
						this.TargetObjectsManager.SmallImageList.Images.Add(key, o.Image);
						continue;
					}

					// Cerco prima del file l'oggetto nell'elenco degli oggeti predefiniti
					ELSAVIAObject o1 = ELSAVIAObjectsService.Instance.FindObject(o.ObjectType,o.FileName);
					if(o1 == null)
					{
						// Non lo trovo quindi esco
						continue;
					}

					// Verifico se l'oggetto esiste già nella cartella del progetto
					ELSAVIAObject o2 = null;
					string file = Path.Combine(this.ProjectPath, o1.FileName);
					string fileo = Path.Combine(o1.FolderName, o1.FileName);
					// A predefined object is copied into the project folder only the first time.
					// After that, the existing copy is kept and only reported.
					if(!File.Exists(file))
					{
						// Oggetto da copiare
						File.Copy(fileo, file);

						// Aggiungo copia dell'oggetto a quelli caricati nel TargetObjectManager
						ELSAVIAObject oo = new ELSAVIAObject();
						oo.Load(file);
						this.TargetObjectsManager.GetProjectCategory().Objects.Add(oo);
						o2 = this.TargetObjectsManager.FindCustomObject(oo.FileName, oo.ID);
					}
					else
					{
						if(!checkedList.Contains(file))
						{
							// Solo informativo
							string tx = "\n"+ELSAVIAServiceManager.LocaleService["@_Il file"];
							tx += " '"+file+"' ";
							tx += ELSAVIAServiceManager.LocaleService["@_gia presente nella cartella"]+"\n";
							_settings.Output.PrintText(tx, OutputType.Warning);
							// checkedList keeps the "already present" warning to one line per file
							// even when many objects share the file.
							checkedList.Add(file); // Aggiungo alla lista dei file già verificati per non riskaricare l'output

						}

						// Cerco oggetto già caricato
						o2 = this.TargetObjectsManager.FindCustomObject(o1.FileName,o1.ID);
					}
					if(o2 != null) o.UpdateBaseObject(o2);
				}

                this.CodeCompletionDatabase.UpdateAll();

                //Verifico se ci sono oggetti interfaccia CANOpen
                VTBCANOpenInfo l = ProjectObjects.CANOpenInfos;

                //Aggiorno database CANOpen
                HWManager.CanOpenManager.CANOpenDataManager.UpdateFromObjects(l);

                // When the objects-condition extension is off, an empty build condition is passed
                // so the HW manager applies no condition. This is the same rule used by
                // SetConfiguration.
                if ((ELSAVIAServiceManager.SettingsService.ExtensionsFlags&(int)SettingsExtensionFlags.ObjectsCondition) != 0)
					HWManager.SetBuildCondition(this.CurrentConfiguration.Name);
				else
					HWManager.SetBuildCondition(string.Empty);

				// Aggiorno il target nei manager
				this.UpdateTargetsToManagers();
			}

			// Errore di caricamento
			catch(Exception ex)
			{
				_settings.Output.PrintLine("");
				_settings.Output.PrintLine(ELSAVIAServiceManager.LocaleService["@_Errone nell'apertura del file di progetto"]);
				_settings.Output.PrintLine(ex.Message);
				ELSAVIAServiceManager.LoggingService.Warn(ex.Message, ex);
				_opened = false;
				RaiseProjectLoadingFail(e);
				// Modified is set before _loading is cleared, so no modified event is raised for a
				// failed load.
				this.Modified = false;
				_loading = false;
				_projectFile = string.Empty;
				return;
			}

			// Settaggi finali
			_settings.Output.PrintLine(ELSAVIAServiceManager.LocaleService["@_Ok"], false);
			_opened = true;
			this.Modified = false;
			// The name is taken again from ProjectFile in case the serializer changed it during
			// loading.
			_name = System.IO.Path.GetFileNameWithoutExtension(ProjectFile);

			// Aggiorno immagini per la code completion
			PxCodeCompletionImageListFactory.FillCompletionImageList(_settings.CodeCompletionImageList);

			// Aggiorno funzioni di sistema
			if(CodeGenerator != null) CodeGenerator.UpdateSystemFunctionsForSyntax();

			// Evento di progetto caricato
			this.RaiseProjectLoaded(e);
			_loading = false;

			// Setting Modified again after _loading is cleared raises ProjectModified even though
			// the value is unchanged (see the setter), so listeners refresh to the clean state.
			this.Modified = false;
		}

		/// <summary>
		/// Crea il template dal progetto corrente
		/// </summary>
		/// <param name="TargetFolder"></param>
		/// <param name="ProjectName"></param>
		/// <param name="ProjectDescription"></param>
		/// <returns></returns>
		public bool CreateTemplate(string TargetFolder, string ProjectName, string ProjectDescription)
		{
			if(!this.Opened) return false;
			string filename = ProjectFile;
			string path = Path.GetDirectoryName(filename);
			string source = path + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
			string dest = TargetFolder + Path.DirectorySeparatorChar + ProjectName;

			// Verifico se esiste già un template
			string pfile = dest + ProjectExtension;
			if(File.Exists(pfile))
			{
				// Chiedo conferma sovrascrittura
				ELSAVIAProjectManagerEventArgs ea = new ELSAVIAProjectManagerEventArgs();
				ea.Cancel = false;
				this.RaiseProjectTemplateOverrideResquest(ea);
				if(ea.Cancel) return false;
			}

			// INIZIALIZZO FINESTRA ERRORI
			ELSAVIAServiceManager.SettingsService.Output.Clear();
			ELSAVIAServiceManager.SettingsService.Output.ShowPanel();

			// Scrivo parte iniziale
			_settings.Output.PrintText("**************************************************\n", OutputType.Header);
			_settings.Output.PrintText(this.GetTranslation("@_Generazione template\n"), OutputType.Header);
			_settings.Output.PrintText("**************************************************\n", OutputType.Header);
			_settings.Output.PrintText(this.GetTranslation("@_Inizio generazione template '")+ProjectName+"'...",OutputType.Normal);

			//Verifico cartella esistente
			if(!Directory.Exists(TargetFolder))
			{
				Directory.CreateDirectory(TargetFolder);
			}

			// Salvo progetto se modificato
			if(this.Modified)
			{
				_settings.Output.PrintText(this.GetTranslation("@_Fallito\n"), OutputType.Warning);
				_settings.Output.PrintText(GetTranslation("@_Salvare progetto prima di generare il template\n"), OutputType.Warning);
				return false;
			}

			// Copio nuovi valori in descrizione e salvo progetto
			string desc = this.Description;
			// The template gets the given description: the project is saved with it, copied, then
			// saved again with the old description restored. Setting Description marks the project
			// modified.
			this.Description = ProjectDescription;
			if(!Save(string.Empty, false))
			{
				_settings.Output.PrintText(this.GetTranslation("@_Fallito\n"), OutputType.Error);
				_settings.Output.PrintText(this.GetTranslation("@_Errore nell'aggiornamento dei files del progetto\n"), OutputType.Error);
				return false;
			}

			// Copio progetto
			try
			{
				// File progetto
				string fromfile = source + ProjectExtension;
				string tofile = dest + ProjectExtension;
				// Only the project file and the .hwcfg file go into the template. Other files that
				// share the project name are not copied, although CreateFromTemplate would copy
				// them.
				File.Copy(fromfile, tofile, true);

				// File configurazione hw
				fromfile = source + ".hwcfg";
				tofile = dest + ".hwcfg";
				File.Copy(fromfile, tofile, true);
			}
			catch
			{
				_settings.Output.PrintText(this.GetTranslation("@_Fallito\n"), OutputType.Error);
				_settings.Output.PrintText(this.GetTranslation("@_Errore nella copia dei files del progetto\n"), OutputType.Error);
				return false;
			}

			// Ripristino la descrizione precedente
			this.Description = desc;

			// Aggironamento files progetto
			if(!Save(string.Empty, false))
			{
				_settings.Output.PrintText(this.GetTranslation("@_Fallito\n"), OutputType.Error);
				_settings.Output.PrintText(this.GetTranslation("@_Errore nell'aggiornamento dei files del progetto\n"), OutputType.Error);
				return false;
			}

			// Comunico esito operazione
			_settings.Output.PrintText(this.GetTranslation("@_Ok\n"), OutputType.Normal);
			return true;
		}

		/// <summary>
		/// Salva il progetto corrente
		/// </summary>
		/// <param name="Filename"></param>
		public virtual bool Save(string filename, bool isSaveAs)
		{
			// Evento di progetto in salvataggio
			ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
			this.RaiseProjectSaving(e);
			// A ProjectSaving listener can cancel; in that case nothing is written and the method
			// returns false without raising ProjectSavingFail.
			if(e.Cancel) return false;

			string commonName = this.ProjectFile;

			string realname = this.ProjectFile;
			// An empty file name means "save in place". Any extension given by the caller is
			// replaced with .pxp2.
			if(!string.IsNullOrEmpty(filename)) realname = filename;
			string path = Path.GetDirectoryName(realname)+Path.DirectorySeparatorChar;
			string file = path + Path.GetFileNameWithoutExtension(realname);
			realname = file+ProjectExtension;

			// SALVATAGGIO PROGETTO
			ELSAVIAProjectSerializerBase serializer = CreateSerializer();
			if(!serializer.Save(realname))
			{
				e.Text = serializer.ErrorText;
				this.RaiseProjectSavingFail(e);
				return false;
			}
			// ProjectFile and Name switch to the new file only after the serializer succeeds, so a
			// failed Save As leaves the old paths.
			_projectFile = realname;
			_name = System.IO.Path.GetFileNameWithoutExtension(realname);

			// SALVATAGGIO CONFIGURAZIONE HW
			_hwFileName = HWManager.GetProjectHWFile(ProjectFile);

			// Salvo configurazione Hw
			HWManager.Save(this.HWFileName, isSaveAs);

			// Trasferisco i files PXE
			if(isSaveAs)
			{
                _settings.Output.Clear();

                // commonName is the path from before this save, so for Save As the .pxe and .vco
                // files are copied from the old folder to the new one.
                string p1 = Path.GetDirectoryName(commonName);
				string prjbkup = Path.Combine(p1,Path.GetFileNameWithoutExtension(commonName))+".pxe";
				string prjnew = file+".pxe";
				// A .pxe already under the new name is replaced; saved onto its own name, the
				// project's .pxe is already there.
				if(File.Exists(prjbkup) && string.Compare(prjbkup, prjnew, true) != 0) File.Copy(prjbkup, prjnew, true);

				string[] files = Directory.GetFiles(p1, "*.vco");
				foreach(string f in files)
				{
					string name = Path.GetFileName(f);
					string dest = Path.Combine(path,name);
					try
					{
						File.Copy(f, dest);
					}
					catch(Exception ex)
					{
						this._settings.Output.ShowPanel();
						string tx = ex.Message + "\n(" + f + ")";
						this._settings.Output.PrintLine(tx);
					}
				}
				this._settings.Output.ShowPanel();
				this._settings.Output.PrintLine(ELSAVIAServiceManager.LocaleService["@_ATTENZIONE : Ricompilare il progetto per creare i files generati"]);
			}

			// The field is set directly to skip the setter's ProjectModified event; ProjectSaved
			// is raised instead.
			_modified = false;
			this.RaiseProjectSaved(e);
			return true;
        }



        /// <summary>
        /// Salva il progetto corrente nella cartella di backup
        /// </summary>
        public virtual void Backup()
		{
			if(string.IsNullOrEmpty(ProjectFile))
			{
				return;
			}

			// Evento di progetto da salvare in backup
			ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
			this.RaiseProjectStartBackup(e);
			if(e.Cancel) return;
			
			// Creo cartella di backup
			string filename = ProjectFile;
			string path = Path.Combine(Path.GetDirectoryName(filename), BackupFolder);
			if(!Directory.Exists(path)) Directory.CreateDirectory(path);

			string commonName = this.ProjectFile;

			// realname is always replaced two lines below by the backup-folder path; the initial
			// value is never used.
			string realname = this.ProjectFile;
			string file = Path.Combine(path, Path.GetFileNameWithoutExtension(filename));
			realname = file+ProjectExtension;

			// SALVATAGGIO PROGETTO
			ELSAVIAProjectSerializerBase serializer = CreateSerializer();
			if(!serializer.Save(realname))
			{
				e.Text = serializer.ErrorText;
				return;
			}
			// While the backup is written, ProjectFile, Name and HWFileName point into the backup
			// folder; they go back to the project folder at the end.
			_projectFile = realname;
			_name = System.IO.Path.GetFileNameWithoutExtension(realname);

			// SALVATAGGIO CONFIGURAZIONE HW
			_hwFileName = HWManager.GetProjectHWFile(ProjectFile);
			// file is rebuilt from the backup folder and the new name, so the .pxe copy is placed
			// next to the backed-up project.
			file = Path.Combine(Path.GetDirectoryName(realname), _name);

			// Salvo configurazione Hw
			HWManager.Save(this.HWFileName, true);

			// Trasferisco il file PXE
			string prjbkup = Path.Combine(Path.GetDirectoryName(commonName),Path.GetFileNameWithoutExtension(commonName))+".pxe";
			string prjnew = file+".pxe";
			if(File.Exists(prjbkup)) File.Copy(prjbkup, prjnew);

			_projectFile = commonName;
			_name = System.IO.Path.GetFileNameWithoutExtension(commonName);
			_hwFileName = HWManager.GetProjectHWFile(commonName);

			this.RaiseProjectEndBackup(e);
		}

		/// <summary>
		/// Ripristino progetto
		/// </summary>
		/// <param name="prjPath"></param>
		/// <returns></returns>
		public virtual bool Restore(string prjPath)
		{
			// Verifico presenza cartella backup
			string bkup = Path.Combine(prjPath, ELSAVIAProjectManager.BackupFolder);
			// With no backup folder there is nothing to restore and loading proceeds; this method
			// always returns true.
			if(!Directory.Exists(bkup)) return true;

			// Evento di progetto da ripristinare
			ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
			this.RaiseProjectStartRestore(e);
			if(!e.Cancel)
			{
				// Copio file cartella nella cartella del progetto
				this._settings.Output.PrintText(ELSAVIAServiceManager.LocaleService["@_Ripristino progetto"]+"'...");
				string[] files = Directory.GetFiles(bkup);
				foreach(string f in files)
				{
					// Backup files overwrite the project files with the same name. This runs
					// before the project is loaded, so the restored copies are what Load reads.
					File.Copy(f, Path.Combine(prjPath, Path.GetFileName(f)), true);
				}
			}

			// Cancello la cartella di backup
			Directory.Delete(bkup, true);
			if(!e.Cancel)
			{
				this.RaiseProjectEndRestore(e);
				this._settings.Output.PrintLine(ELSAVIAServiceManager.LocaleService["@_Ok"], true);
			}
			return true;
		}

        /// <summary>
        /// Aggiorna elenco funzioni
        /// </summary>
        protected virtual void UpdateFunctionsDictionary(ValmeTixPOU doc)
		{
			if(doc == null)
			{
				//Pulisco elenco funzioni
				_functions.Clear();

				// Aggiungo elenco funzioni di ogni programma
				foreach(ValmeTixPOU d in this.POUDocuments)
				{
					List<string> slist = new List<string>();
					// Source is split on '\n' only, so with CRLF text each line keeps its trailing
					// '\r'.
					slist.AddRange(d.SourceCode.Split('\n'));
					this._functions.UpdateFunctionsList(d.Name, slist, CodeGenerator);
					while(!_functions.ParseTerminated) Thread.Sleep(10); // Attendo fine aggiornamento prima di continuare
				}
			}
			else
			{
				// Aggiorno solo il programma indicato
				List<string> slist = new List<string>();
				slist.AddRange(doc.SourceCode.Split('\n'));
				this._functions.UpdateFunctionsList(doc.Name, slist, CodeGenerator);
				while(!_functions.ParseTerminated) Thread.Sleep(10); // Attendo fine aggiornamento prima di continuare
			}
		}

		/// <summary>
		/// Chiude progetto corrente
		/// </summary>
		public bool Close()
		{
			// Verifico se il progetto è aperto
			if(!this.Opened) return true;

			// In chiusura
			ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
			RaiseProjectClosing(e);
			// A ProjectClosing listener can veto closing. Create, Load and ImportOldProject all
			// stop when this returns false.
			if(e.Cancel) return false;

			// Inizializzazione
			this.TargetObjectsManager.Clear();
			this.ProjectObjects.Clear();
			this.StructuresManager.Clear();
			this.PagesManager.Clear();
			this.VariablesManager.Clear();
			this.HWManager.Clear();
			this.POUDocuments.Clear();
			this.Configurations.Clear();
			this._hwFileName = string.Empty;
			this.VariablesManager.VariableAdded	-= new VariableAdded(VarsManager_VariableAdded);
			this.VariablesManager.VariableRemoved -= new VariableRemoved(VarsManager_VariableRemoved);
			this.VariablesManager.VariablesModified -= new VariablesModified(VarsManager_VariablesModified);
			this.ExternFiles.Clear();
			_opened = false;

			// Evento di progetto chiuso
			RaiseProjectClosed(e);

			// Elimino nome file
			_projectFile = string.Empty;

			// Inizializzazzione finale
			_projectSettings = new ELSAVIAProjectSettings();
			return true;
		}

		/// <summary>
		/// Cambia il target del progetto
		/// </summary>
		/// <param name="newTargetType"></param>
		public bool ChangeTarget(IVTBTarget newTarget)
		{
			if(!Opened) return false;

			// Cambiamento di target
			ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
			this.RaiseProjectTargetChanging(e);
			if(e.Cancel) return false;
			
			// Aggiornamento target
			if(!this.ConvertHWManager(newTarget)) return false;
			this.CopyTaskCodes(newTarget);
			_projectSettings.CurrentTarget = newTarget;
			this.Modified = true;

			// Cambiamento di target finito
			this.RaiseProjectTargetChanged(e);
			return true;
		}

		/// <summary>
		/// Converte l'Hw manager
		/// </summary>
		/// <param name="pVer"></param>
		/// <param name="newTarget"></param>
		protected bool ConvertHWManager(IVTBTarget newTarget)
		{
			// Verifico versione compatibile
			if(CurrentTarget == null) return true;
			// With no current target or no new target, no conversion takes place and the change
			// proceeds.
			if(newTarget == null) return true;

			// Aggiornamento gestore hardware
			ELSAVIATargetHWManager man = (ELSAVIATargetHWManager)newTarget.HWManager;
			this.HWManager.UpdateFromTemplate(man);

			// aggiornamento configurazione hardware
			this.HWManager.Load(this.HWFileName);

			//Disabilito ethercat se non previsto
			if(!newTarget.HasEthercat)
			{
				HWManager.EthercatManager.Enable = false;
				HWManager.EthercatSourceFile = string.Empty;
				HWManager.EthercatFile = string.Empty;
				HWManager.EthercatVariables.Clear();
			}
			return true;
		}

		/// <summary>
		/// Copia task
		/// </summary>
		/// <param name="newTargetType"></param>
		protected void CopyTaskCodes(IVTBTarget newTarget)
		{
			// Ciclo su task correnti
			foreach (ELSAVIATargetTask task in this.CurrentTarget.Tasks.Values)
			{
				foreach (ELSAVIATargetTaskSection targetSec in task.Sections.Values)
				{
					// Prendo la sezione corrispondente del nuovo target
					ELSAVIATargetTaskSection section = (ELSAVIATargetTaskSection)newTarget.Tasks.FindSection(task.TypeId, targetSec.TypeId);
					if(section == null) continue;

					section.ProgramObjects.Clear();
					section.ProgramObjects.AddRange(targetSec.ProgramObjects);
				}
			}
		}

		// LISTA DEI FILE ESTERNI DA USARE NELLA COMPILAZIONE
		ELSAVIAExternFilesList _externFiles = new ELSAVIAExternFilesList();
		public ELSAVIAExternFilesList ExternFiles
		{
			get {return _externFiles;}
		}

		#region COMPILATION METHODS
		/// <summary>
		/// Compilazione progetto in un thread parallelo
		/// </summary>
		public void StartCompiling()
		{
			// Only one compilation at a time: while _compThread is set, a second call does
			// nothing. The reference is cleared by the terminate/abort handlers or by reading
			// Compiling.
			if(_compThread != null) return;

			// Arresto debugger se attivo
			this.StopDebugger();

			// Avio il thread di compilazione
			_compThread = new ELSAVIACompilerThread();
			_compThread.Project = this;
			_compThread.ThreadTerminated +=new ThreadTerminated(CompThread_ThreadTerminated);
			_compThread.ThreadAborted +=new ThreadAborted(CompThread_ThreadAborted);
			_compThread.Start();
		}

		/// <summary>
		/// Compilazione progetto interrotta
		/// </summary>
		/// <param name="sender"></param>
		private void CompThread_ThreadAborted(object sender)
		{
			if(_compThread != null)
			{
				// Only ThreadTerminated is unsubscribed here. ThreadAborted stays attached to the
				// old thread object.
				_compThread.ThreadTerminated -=new ThreadTerminated(CompThread_ThreadTerminated);
				_compThread = null;
			}
		}

		/// <summary>
		/// Compilazione progetto terminata
		/// </summary>
		/// <param name="sender"></param>
		private void CompThread_ThreadTerminated(object sender)
		{
			if(_compThread != null)
			{
				_compThread.ThreadTerminated -=new ThreadTerminated(CompThread_ThreadTerminated);
				_compThread = null;
			}
		}

		/// <summary>
		/// Thread di compilazione
		/// </summary>
		ELSAVIACompilerThread _compThread;

		/// <summary>
		/// Indica se è in corso una compilazione
		/// </summary>
		public bool Compiling
		{
			get
			{
				if(_compThread == null) return false;
				if(_compThread.Running) return true;
				// Reading Compiling has a side effect: once the thread reports it is no longer
				// running, the reference is dropped so StartCompiling can launch a new one.
				_compThread = null;
				return false;
			}
		}
	
		#endregion

		/// <summary>
		/// Genera il codice target corrente scegliendolo nel gruppo delle condizioni di compilazione
		/// </summary>
		public bool GenerateTargetCode()
		{
			if(CurrentTarget == null) { RaiseProjectGenerationFailed(new ELSAVIAProjectManagerEventArgs()); return false; }

			// Verifico generatore di codice attivo
			if(this.CodeGenerator == null)
			{
				string tx = ELSAVIAServiceManager.LocaleService["@_ERRORE: Generatore di codice non valido per questo progetto"];
				ELSAVIAServiceManager.SettingsService.Output.PrintLine(tx);
				RaiseProjectGenerationFailed(new ELSAVIAProjectManagerEventArgs());
				return false;
			}
			
			// Creo debugger corrente
			IVTBDebugger dbg = ELSAVIAServiceManager.DebuggerService.CreateDebugger(ELSAVIADebugSourceType.Compiler);
			if(dbg == null)
			{
				string tx = ELSAVIAServiceManager.LocaleService["@_Errore nella creazione del gestore debugger"];
				ELSAVIAServiceManager.SettingsService.Output.PrintLine(tx);
				// A missing or failed debugger stops the generation and reports the failure.
				RaiseProjectGenerationFailed(new ELSAVIAProjectManagerEventArgs());
				return false;
			}

			// Init debugger
			if(!dbg.Initialize(this))
			{
				string tx = ELSAVIAServiceManager.LocaleService["@_Errore di inizializzazione del debugger"];
				ELSAVIAServiceManager.SettingsService.Output.PrintLine(tx);
				RaiseProjectGenerationFailed(new ELSAVIAProjectManagerEventArgs());
				return false;
			}

            // Carico framework corrente
			FrameworkDefs currentFWDefs = ProjectSettings.GetCurrentFrameworkDefs();

			// Generazione codice
			if(!this.CodeGenerator.Generate(currentFWDefs, _settings.CompilerSettings)) return false;
			
			return true;
		}

		/// <summary>
		/// Indica se il progetto è nel vecchio formato o nuovo
		/// </summary>
		public bool IsOldProject(string filename)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			bool res = false;
			try
			{
				// The project counts as old format whenever it cannot be parsed as XML; an
				// unreadable or missing file also returns true. XmlResolver is null, so no
				// external entities are fetched.
				doc.Load(filename);
			}
			catch
			{
				res = true;
			}

			return res;
		}

		/// <summary>
		/// Importa progetto vecchio formato
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public virtual bool ImportOldProject(string filename)
		{
			// Gestore conversione vecchio progetto
			ProjectImporter importer = new ProjectImporter();
			importer.TargetManager = this.TargetManager;
			Locale xlocale = ELSAVIAServiceManager.LocaleService;

			// Evento di importazione del progetto
			ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
			RaiseProjectImporting(e);

			// File non trovato
			if(!File.Exists(filename))
			{
				_settings.Output.PrintText(xlocale["@_ERRORE : File non valido"]);
				RaiseProjectImportFail(e);
				return false;
			}

			// File non è vecchio formato
			if(!IsOldProject(filename))
			{
				_settings.Output.PrintText(xlocale["@_ERRORE : Il progetto ha già il nuovo formato"]);
				RaiseProjectImportFail(e);
				return false;
			}

			// Backup vecchio progetto
			_settings.Output.PrintText(xlocale["@_Avvio backup del progetto '"]+filename+"'...");
			DateTime now = DateTime.Now;
			string path = Path.GetDirectoryName(filename);
			// The folder name joins date and time fields with no padding. For example, 5 March
			// 2024 at 9:07:03 gives Backup_532024_973, so different moments can produce the same
			// name.
			string newpath = path + Path.DirectorySeparatorChar + "Backup_"+now.Day+now.Month+now.Year+"_"+now.Hour+now.Minute+now.Second;
			Directory.CreateDirectory(newpath);		// Creo nuova cartella
			// Only the files directly in the project folder are copied to the backup, not
			// subfolders.
			string[] files = Directory.GetFiles(path);
			foreach(string f in files)
			{
				string nf = newpath + Path.DirectorySeparatorChar + Path.GetFileName(f);
				File.Copy(f, nf, true);
			}
			_settings.Output.PrintText(xlocale["@_Ok\n"]);
			_settings.Output.PrintText(xlocale["@_Progetto salvato nella cartella '"]+newpath+"'\n");

			// Importo vecchio progetto
			_settings.Output.PrintText(xlocale["@_Avvio Importazione del progetto '"]+filename+"'...");
			if(!importer.Load(filename))
			{
				_settings.Output.PrintText(xlocale["@_Fallito"]);
				RaiseProjectImportFail(e);
				return false;
			}

			// Verifico target presente
			if(! TargetManager.TargetPresent(importer.TargetId))
			{
				_settings.Output.PrintText(xlocale["@_Fallito\n"]);
				_settings.Output.PrintText(xlocale["@_ERRORE : Tipo di target ("]+importer.TargetId+xlocale["@_) non valido"]);
				RaiseProjectImportFail(e);
				return false;
			}
			_settings.Output.PrintText(xlocale["@_Ok\n"]);

			// Chiudo progetto se aperto
			if(Opened) if(!Close()) return false;

			// Cambio formato e carico vecchio progetto
			_settings.Output.PrintText(xlocale["@_Salvataggio nel nuovo formato..."]);
			ELSAVIATargetData data = TargetManager.TargetsDefinitions.FindTargetFromTypeId(importer.TargetId);
			if(data == null)
			{
				_settings.Output.PrintText(xlocale["@_Fallito\n"]);
				_settings.Output.PrintText(xlocale["@_ERRORE : Tipo di target ("]+importer.TargetId+xlocale["@_) non valido"]);
				RaiseProjectImportFail(e);
				return false;
			}
			// The target is loaded by name from the definition matched to the imported type id.
			_projectSettings.CurrentTarget = this.TargetManager.LoadTarget(data.Name);
			if(CurrentTarget == null)
			{
				_settings.Output.PrintText(xlocale["@_Fallito\n"]);
				_settings.Output.PrintText(xlocale["@_ERRORE : Tipo di target  ("]+data.Name+xlocale["@_) non creato"]);
				RaiseProjectImportFail(e);
				return false;
			}
			this.StructuresManager.Clear();
			this.StructuresManager.AddRange(importer.Structures);
			this.VariablesManager.Target = this.CurrentTarget;
            this.VariablesManager.Variables.AddRange(importer.Variables);
			this.VariablesManager.StaticVariables.AddRange(importer.Statics);
			this.VariablesManager.FixedVariables.AddRange(importer.Fixeds);
			this.VariablesManager.BitVariables.AddData(importer.BitVariables);
			this.VariablesManager.DefineVariables.AddRange(importer.Defines);
			importer.UpdateSettings(this.ProjectSettings);
			ProjectObjects.AddRange(importer.MainObjects);

			#region INIZIALIZZO IL CODICE PER LE TASK
			// Importazione codici di programma
			foreach(ELSAVIATargetTask task in this.CurrentTarget.Tasks.Values)
			{
				string prefix = task.Name + "_";
				foreach(ELSAVIATargetTaskSection s1 in task.Sections.Values)
				{
					//Creo programma o codice inizializzazione
					ELSAVIATargetTaskSection s = s1 as ELSAVIATargetTaskSection;
					if(s == null) continue;

					//Creo codice inizializzazione
					string name = prefix + s.Name;
					ValmeTixPOU pou = ValmeTixPOUFactory.CreatePOU(DefaultPOUType, DefaultPOUSourceType);
					POUDocuments.Add(pou);
					pou.Name = name;
					switch (s.Parent.TypeId)
					{
						case ELSAVIATargetTaskType.TASK_PLC	:
							switch (s.TypeId)
							{
								case ELSAVIATargetTaskSectionType.INIT:
									pou.SourceCode = importer.TaskPlcInitCode;
									break;

								case ELSAVIATargetTaskSectionType.LOOP:
									pou.SourceCode = importer.TaskPlcCode;
									break;
							}
							break;

						case ELSAVIATargetTaskType.TIME:
							switch (s.TypeId)
							{
								case ELSAVIATargetTaskSectionType.LOOP:
									pou.SourceCode = importer.TaskTimeCode;
									break;
							}
							break;
						case ELSAVIATargetTaskType.MAIN:
							switch(s.TypeId)
							{
								case ELSAVIATargetTaskSectionType.INIT:
									pou.SourceCode = importer.MainInitCode;
									break;

								case ELSAVIATargetTaskSectionType.EVENTS:
									pou.SourceCode = importer.MainEventCode;
									break;

								case ELSAVIATargetTaskSectionType.LOOP:
									pou.SourceCode = importer.MainCode;
									break;

								case ELSAVIATargetTaskSectionType.OBJECTS:
									pou.SourceCode = importer.MainFunctionsCode;
									s.ProgramObjects.Add(name);
									// The object events program of the MAIN task is named task
									// name plus ObjectsEventsRef, with no section part. For
									// example, MAIN_ObjectsEvents, while CreateNew produces
									// MAIN_OBJECTS_ObjectsEvents. The name added to the section
									// after the switch is this second one.
									name = task.Name+ELSAVIAProjectManager.ObjectsEventsRef;
									pou = ValmeTixPOUFactory.CreatePOU(DefaultPOUType, DefaultPOUSourceType);
									POUDocuments.Add(pou);
									pou.Name = name;
									break;
							}
							break;
					}
					s.ProgramObjects.Add(name);
				}
			}
			#endregion

			// Aggiornamento del nuovo file: the old file name with the project extension
			if(!this.Save(filename, false))
			{
				this.TargetObjectsManager.Clear();
				this.PagesManager.Clear();
				this.VariablesManager.Clear();
				this.HWManager.Clear();
				this.POUDocuments.Clear();
				this.ExternFiles.Clear();
				_projectFile = string.Empty;
				_projectSettings.CurrentTarget = null;
				_settings.Output.PrintText(xlocale["@_Operazione annullata o fallita\n"]);
				RaiseProjectImportFail(e);
				return false;
			}

			// Carico definizione hardware del target
			string hwfile = Path.Combine(this.TargetManager.TargetsPath, this.CurrentTarget.ConfigurationFile);
			this.HWManager.LoadHWDefinitions(hwfile);

			// ALTRI FILE
			importer.UpdateHWManager(HWManager);
			HWManager.CANOpenFile = Path.GetFileNameWithoutExtension(filename)+".cop";
			hwfile = Path.GetDirectoryName(this.ProjectFile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(this.ProjectFile)+".hwcfg";
			HWManager.Save(hwfile, false);
			string oldfile = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
			string newfile = Path.GetDirectoryName(this.ProjectFile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(this.ProjectFile);
			string oldpath = oldfile+".cop";
			string newpath1 = newfile+".cop";
			// Companion files are copied only when the old and new names differ (comparison
			// ignores case), which avoids copying a file onto itself.
			if(File.Exists(oldpath) && string.Compare(oldpath, newpath1, true) != 0) File.Copy(oldpath, newpath1, true);
			oldpath = oldfile+".pxe";
			newpath1 = newfile+".pxe";
			if(File.Exists(oldpath) && string.Compare(oldpath, newpath1, true) != 0) File.Copy(oldpath, newpath1, true);
			oldpath = oldfile+".xml";
			newpath1 = newfile+".xml";
			if(File.Exists(oldpath) && string.Compare(oldpath, newpath1, true) != 0) File.Copy(oldpath, newpath1, true);

			_settings.Output.PrintLine(xlocale["@_Ok"], false);
			RaiseProjectImported(e);
			// Load runs last to rebuild the target, objects, code generator and functions from the
			// saved file.
			this.Load(this.ProjectFile); // Aggiorno Target e tutti gli oggetti utilizzati
			if(importer.ObjectNotFound.Count > 0)
			{
				_settings.Output.PrintLine(xlocale["@_Oggetti non trovati:"],true);
				foreach(string s in importer.ObjectNotFound)
				{
					_settings.Output.PrintLine(s);
				}
			}
			return true;
		}


		/// <summary>
		/// Corregge l'estensione dei file di progetto
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public virtual bool CorrectExtension(ref string filename)
		{
			// Cambio estensione al file originale
			string newfile = Path.GetDirectoryName(filename)+Path.DirectorySeparatorChar+Path.GetFileNameWithoutExtension(filename)+this.ProjectExtension;
			bool res = true;
			try
			{
				if(File.Exists(newfile))
				{
					Velrazo.Core.Globalization.Locale xlocale = ELSAVIAServiceManager.LocaleService;
					if(MessageBox.Show(xlocale["@_Nome del file esistente. Sovrascrivere?"],xlocale["@_Rinomina"], 
						MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == (DialogResult.No)) return false;
				}
				// Copy then delete instead of rename, with overwrite allowed once the user
				// confirms. On failure, filename is left unchanged.
				File.Copy(filename, newfile, true);
				File.Delete(filename);
				filename = newfile;
			}
			catch(Exception ex)
			{
				ELSAVIAServiceManager.LoggingService.Error(ex.Message, ex);
				res = false;
			}
			return res;
		}

		#region GESTIONE DEI PROGRAMMI

		/// <summary>
		/// Aggiunge nuovo programma
		/// </summary>
		public bool AddNewPOU(bool useGraph)
		{
			ValmeTixNewPOUForm f = new ValmeTixNewPOUForm();
			// Graphical and structured text source types are offered only when useGraph is set;
			// otherwise only plain text.
			if (useGraph) f.Flags = SourceTypeFlags.Plaintext | SourceTypeFlags.ST4 | SourceTypeFlags.GraphReteST;
			else f.Flags = SourceTypeFlags.Plaintext;
			if(f.ShowDialog() != DialogResult.OK) return false;
			// Names are checked before creation. The collection's Find decides whether the match
			// ignores case.
			if(_pouDocuments.Find(f.POUName) != null)
			{
				ELSAVIAServiceManager.ShowErrorMessage(ELSAVIAServiceManager.LocaleService["@_Nome del programma già presente"], MessageBoxButtons.OK);
				return false;
			}
			ValmeTixPOU pou = ValmeTixPOUFactory.CreatePOU(f.POUType, f.SourceType);
			if(pou == null) return false;

			pou.Name = f.POUName;
			_pouDocuments.Add(pou);

			return true;
		}

		/// <summary>
		/// Rinomina un programma
		/// </summary>
		/// <param name="proc"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool RenamePOU(ELSAVIATargetTaskSection sec, ValmeTixPOU pou, string name)
		{
			if(sec == null) return false;
			if(pou == null) return false;
			if(string.IsNullOrEmpty(name)) return false;

			int ind = sec.ProgramObjects.IndexOf(pou.Name);
			if(ind<0) return false;

			string ob = pou.Name;
			string on = name;
			// The program keeps its position in the section. When it was last in the list,
			// RemoveAt leaves ind equal to Count and Insert would throw, so Add is used.
			sec.ProgramObjects.RemoveAt(ind);
			// The POU is renamed only after its old name is found in the section. A POU that is
			// not listed in that section is not renamed.
			pou.Name = name;
			if(ind >= sec.ProgramObjects.Count)
				sec.ProgramObjects.Add(name);
			else
				sec.ProgramObjects.Insert(ind, name);

			ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
			e.OldPOUName = ob;
			e.NewPOUName = on;
			e.POUObject = pou;
			RaiseProjectPOURenamed(e);

			this.Modified = true;
			return true;
		}

		/// <summary>
		/// Aggiunta di un nuovo POU
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void POUDocuments_POUAdded(object sender, ValmeTixDataEventArgs e)
		{
			this.Modified = true;
			ELSAVIAProjectManagerEventArgs ea = new ELSAVIAProjectManagerEventArgs();
			ea.POUObject = e.POU;
			RaiseProjectPOUAdded(ea);
		}

		/// <summary>
		/// Rimozione di un POU
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void POUDocuments_POURemoved(object sender, ValmeTixDataEventArgs e)
		{
			// Cancello nome dalle sezioni del task
			string name = string.Empty;
			foreach(ELSAVIATargetTask t in this.CurrentTarget.Tasks.Values)
			{
				// The search stops after the first section that lists the name (ignoring case), so
				// only one reference is removed even if the name appears in several sections.
				if(t.Sections.Count < 1) continue;
				foreach(ELSAVIATargetTaskSection s1 in t.Sections.Values)
				{
					ELSAVIATargetTaskSection s = s1 as ELSAVIATargetTaskSection;
					if(s == null) continue;

					foreach(object o in s.ProgramObjects)
					{
						if(string.Compare(o.ToString(),e.POU.Name,true) == 0)
						{
							name = o.ToString();
							break;
						}
					}
					if(!string.IsNullOrEmpty(name)) 
					{
						// The name is removed using the spelling stored in the section, which may
						// differ in case from the POU name.
						s.ProgramObjects.Remove(name);
						break;
					}
				}
				if(!string.IsNullOrEmpty(name)) break;
			}
			this.Modified = true;

			// Evento per aggiornare Find&Change
			ELSAVIAProjectManagerEventArgs ea = new ELSAVIAProjectManagerEventArgs();
			ea.POUObject = e.POU;
			RaiseProjectPOURemoved(ea);
		}
		#endregion

		#region GESTIONE DELLE PAGINE
		/// <summary>
		/// Aggiunge una nuova pagina di visualizzazione al progetto
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public ELSAVIADocument AddNewPage(string name)
		{
			return this.PagesManager.AddNewPage();
		}

		/// <summary>
		/// Rimuove una pagina di visualizzazione dal progetto
		/// </summary>
		/// <param name="doc"></param>
		public void RemovePage(ELSAVIADocument doc)
		{
			this.PagesManager.RemovePage(doc);
		}
		#endregion

		#region GESTIONE DEGLI OGGETTI
		/// <summary>
		/// Aggiorna la lista degli oggetti nel progetto
		/// </summary>
		/// <returns></returns>
		protected virtual void UpdateObjectsList()
		{
			// Pulisco ogetti corrente
			this.TargetObjectsManager.Clear();

			// Verifico target definito
			if(this.CurrentTarget == null) return;

            // Aggiungo oggetti base da target
            this.TargetObjectsManager.UpdateList(this.CurrentTarget.ObjectsList);

        }

		/// <summary>
		/// Aggiunge un nuovo oggetto all'elenco
		/// </summary>
		/// <param name="obj"></param>
		public void AddObject(ELSAVIAObject obj)
		{
			if(obj == null) return;
			// Objects with Ethercat data are refused on a target without Ethercat, unless they
			// also carry CANOpen data.
			if(!CurrentTarget.HasEthercat && obj.EthercatData != null && obj.CANOpenData == null)
			{
				Locale locale = Locale.Instance;
				if(locale == null) return;
				MessageBox.Show(locale["@_Impossibile aggiungere oggetto! Ethercat non disponibile"], locale["@_Errore"], MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			ELSAVIAObject newObject = obj;

			//Verifico se l'oggetto esiste già nella cartella di progetto
			string file = Path.Combine(ELSAVIAGlobalProject.GlobalProject.ProjectPath, obj.FileName);
			if(!File.Exists(file))
			{
				// Oggetto da copiare
				File.Copy(Path.Combine(obj.FolderName,obj.FileName), file);

				//Aggiungo copia dell'oggetto a quelli caricati nel TargetObjectManager
				ELSAVIAObject o = new ELSAVIAObject();
				o.Load(file);
				this.TargetObjectsManager.GetProjectCategory().Objects.Add(o);
				// A clone is added, so the list entry in the project category and the project
				// object are separate instances.
				newObject = o.Clone();
			}

			//Setto nome oggetto
			ProjectObjects.SetNomeOggetto(newObject);
			
			//Setto oggetto base
			ELSAVIAObject obj2 = TargetObjectsManager.FindCustomObject(newObject.FileName, newObject.ID);
			if(obj2 != null)
				newObject.UpdateBaseObject(obj2);

			//Aggiungo nuovo oggetto in lista
			this.ProjectObjects.Add(newObject);

			// Attiva evento di modifica
			this.Modified = true;
		}

		/// <summary>
		/// Aggiorna l'elenco degli oggetti partendo dal loro nome
		/// </summary>
		public void UpdateObjects()
		{
			ELSAVIATargetObjectsManager man = this.TargetObjectsManager;
			foreach(ELSAVIAObject o in this.ProjectObjects)
			{
				man.FindCustomObjectFromFilename(o.FileName);
			}
		}
		#endregion

		#region GESTIONE DOCUMENTI E FUNZIONI

		/// <summary>
		/// Notifica la modifica del documento
		/// </summary>
		public virtual void MenageDocumentFunctionsUpdated(ELSAVIADocument doc)
		{	
			ELSAVIAProjectManagerEventArgs ea = new ELSAVIAProjectManagerEventArgs();
			ea.Document = doc;
			this.RaiseDocumentModified(ea);
		}

		/// <summary>
		/// Mostra la definizione della funzione selezionata
		/// </summary>
		/// <param name="text"></param>
		public virtual void ShowFunctionDefinition(string text)
		{
			// Verifico testo delle funzione
			if(string.IsNullOrEmpty(text)) return;
		}

		protected IVTBDebugger _dbg;
		private bool _debuggerActive;
		public IVTBDebugger Debugger
		{
			get {return _dbg;}
		}

		/// <summary>
		/// Avvia il debugger di progetto
		/// </summary>
		public bool StartDebugger()
		{
			// Develop-debug mode has no Started handler and returns true even if Start fails,
			// keeping _dbg set. Download mode clears _dbg on failure and reports the error.
			if(_settings.DebugSettings.EnableDevelopDebug)
			{
				// Only one debugger at a time: an active or existing instance makes this a no-op
				// that reports success.
				if(_debuggerActive) return true;
				if(_dbg != null) return true;

				_dbg = ELSAVIAServiceManager.DebuggerService.CreateDebugger(ELSAVIADebugSourceType.Build);
				if(_dbg == null) return false;
				_dbg.Initialize(this);

				_dbg.Stopped += new DebuggerStarted(this.Debugger_Stopped);
				// Start's result is kept as the active flag; DebuggerActive is still true while
				// _dbg is set.
				this._debuggerActive = _dbg.Start();
				return true;
			}
			else
			{
				if(_debuggerActive) return true;
				if(_dbg != null) return true;

				_dbg = ELSAVIAServiceManager.DebuggerService.CreateDebugger(ELSAVIADebugSourceType.Download);
				if(_dbg == null) return false;
				_dbg.Initialize(this);

				_dbg.Started += new DebuggerStarted(this.Debugger_Started);
				_dbg.Stopped += new DebuggerStarted(this.Debugger_Stopped);
				this._debuggerActive = _dbg.Start();
				if(!this._debuggerActive)
				{
					ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
					e.Text = _dbg.ErrorMessage;
					RaiseProjectDebugError(e);
					_dbg = null;
				}
				return this._debuggerActive;
			}
		}

		/// <summary>
		/// Arresta il debugger di progetto
		/// </summary>
		public bool StopDebugger()
		{
			if(_dbg == null) return true;
			// The reference is dropped right after Stop; the Stopped handlers set the same fields
			// again if they run.
			_dbg.Stop();
			_dbg = null;
			_debuggerActive = false;
			return true;
		}

		/// <summary>
		/// Debugger terminato
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Debugger_Stopped(object sender, ELSAVIADebuggerEventArgs e)
		{
			_dbg = null;
			_debuggerActive = false;
			RaiseProjectDebugStopped(new ELSAVIAProjectManagerEventArgs());
		}

		/// <summary>
		/// indica se il debugger è attivo
		/// </summary>
		public bool DebuggerActive
		{
			get
			{
				if(_debuggerActive) return true;
				return  (_dbg != null);
			}
		}
		
		/// <summary>
		/// Partenza del debugger
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Debugger_Started(object sender, System.EventArgs e)
		{
			// Verifico se il debugger sta funzionando
			if(!this.DebuggerActive) return;

			// Partenza debugger
			ELSAVIAProjectManagerEventArgs ea = new ELSAVIAProjectManagerEventArgs();
			ea.Cancel = false;
			this.RaiseProjectDebugStarted(ea);
			if(ea.Cancel)
			{
				// A listener that cancels ProjectDebugStarted makes the debugger count as stopped,
				// but the debugger object itself is not stopped here.
				this.Debugger_Stopped(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Debugger terminato
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Debugger_Stopped(object sender, System.EventArgs e)
		{
			// DebuggerActive is true while _dbg is set, so this also runs after _dbg is cleared
			// only if _debuggerActive was still true.
			if(!this.DebuggerActive) return;
			_debuggerActive = false;
			this.RaiseProjectDebugStopped(new ELSAVIAProjectManagerEventArgs());
		}

        /// <summary>
        /// Traduzione in linua corrente
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string GetTranslation(string str)
		{
			return ELSAVIAServiceManager.LocaleService[str];
		}
		#endregion

		#region External UPDATES
		/// <summary>
		/// Aggiorna il target nei manager
		/// </summary>
		public void UpdateTargetsToManagers()
		{
			this.VariablesManager.Target = this.CurrentTarget;
			this._structuresManager.Target = this.CurrentTarget;
			this.UpdateObjectsList();
		}
		#endregion

		#region EVENTI
		/// <summary>
		/// Notifiche del debugger e del cambio di target
		/// </summary>
		public ProjectDebugStarted ProjectDebugStarted;
		public ProjectDebugStopped ProjectDebugStopped;
		public ProjectDebugError ProjectDebugError;
		public ProjectTargetChanging ProjectTargetChanging;
		public ProjectTargetChanged ProjectTargetChanged;

		/// <summary>
		/// Evento di apertura progetto
		/// </summary>
		public event ProjectLoading ProjectLoading;
		/// <summary>
		/// Evento di apertura progetto
		/// </summary>
		private void RaiseProjectLoading(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectLoading != null)
			{
				this.ProjectLoading(this, e);
			}
		}

		/// <summary>
		/// Evento di errore in apertura pritetto
		/// </summary>
		public event ProjectLoadingFail ProjectLoadingFail;
		/// <summary>
		/// Evento di errore in apertura pritetto
		/// </summary>
		private void RaiseProjectLoadingFail(ELSAVIAProjectManagerEventArgs e)
		{
			if(ProjectLoadingFail != null)
			{
				ProjectLoadingFail(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto aperto
		/// </summary>
		public event ProjectLoading ProjectLoaded;
		/// <summary>
		/// Evento di progetto aperto
		/// </summary>
		private void RaiseProjectLoaded(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectLoaded != null)
			{
				this.ProjectLoaded(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto in importazione
		/// </summary>
		public event ProjectImporting ProjectImporting;
		/// <summary>
		/// Evento di progetto in importazione
		/// </summary>
		private void RaiseProjectImporting(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectImporting != null)
			{
				this.ProjectImporting(this, e);
			}
		}

		/// <summary>
		/// Evento di errore in importazione del progetto
		/// </summary>
		public event ProjectImportFail ProjectImportFail;
		/// <summary>
		/// Evento di errore in importazione del progetto
		/// </summary>
		private void RaiseProjectImportFail(ELSAVIAProjectManagerEventArgs e)
		{
			if(ProjectImportFail != null)
			{
				ProjectImportFail(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto importato
		/// </summary>
		public event ProjectImported ProjectImported;
		/// <summary>
		/// Evento di progetto importato
		/// </summary>
		private void RaiseProjectImported(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectImported != null)
			{
				this.ProjectImported(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto in salvataggio
		/// </summary>
		public event ProjectSaving ProjectSaving;
		/// <summary>
		/// Evento di progetto in salvataggio
		/// </summary>
		private void RaiseProjectSaving(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectSaving != null)
			{
				this.ProjectSaving(this, e);
			}
		}

		/// <summary>
		/// Evento di errore nel salvataggio del progetto
		/// </summary>
		public event ProjectSavingFail ProjectSavingFail;
		/// <summary>
		/// Evento di errore nel salvataggio del progetto
		/// </summary>
		private void RaiseProjectSavingFail(ELSAVIAProjectManagerEventArgs e)
		{
			if(ProjectSavingFail != null)
			{
				ProjectSavingFail(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto salvato
		/// </summary>
		public event ProjectSaved ProjectSaved;
		/// <summary>
		/// Evento di progetto salvato
		/// </summary>
		private void RaiseProjectSaved(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectSaved != null)
			{
				this.ProjectSaved(this, e);
			}
		}

		/// <summary>
		/// Evento di richiesta conferma sovrascrittura template
		/// </summary>
		public event ProjectTemplateOverrideResquest ProjectTemplateOverrideRequest;
		/// <summary>
		/// Evento di richiesta conferma sovrascrittura template
		/// </summary>
		private void RaiseProjectTemplateOverrideResquest(ELSAVIAProjectManagerEventArgs e)
		{
			if(ProjectTemplateOverrideRequest != null)
			{
				ProjectTemplateOverrideRequest(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto in imizio backup
		/// </summary>
		public event ProjectStartBackup ProjectStartBackup;
		/// <summary>
		/// Evento di progetto in imizio backup
		/// </summary>
		private void RaiseProjectStartBackup(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectStartBackup != null)
			{
				this.ProjectStartBackup(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto in backup finito
		/// </summary>
		public event ProjectEndBackup ProjectEndBackup;
		/// <summary>
		/// Evento di progetto in backup finito
		/// </summary>
		private void RaiseProjectEndBackup(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectEndBackup != null)
			{
				this.ProjectEndBackup(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto in imizio restore
		/// </summary>
		public event ProjectStartRestore ProjectStartRestore;
		/// <summary>
		/// Evento di progetto in imizio restore
		/// </summary>
		private void RaiseProjectStartRestore(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectStartRestore != null)
			{
				this.ProjectStartRestore(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto in restore finito
		/// </summary>
		public event ProjectEndRestore ProjectEndRestore;
		/// <summary>
		/// Evento di progetto in restore finito
		/// </summary>
		private void RaiseProjectEndRestore(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectEndRestore != null)
			{
				this.ProjectEndRestore(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto in chiusura
		/// </summary>
		public event ProjectClosing ProjectClosing;
		/// <summary>
		/// Evento di progetto in chiusura
		/// </summary>
		private void RaiseProjectClosing(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectClosing != null)
			{
				this.ProjectClosing(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto chiuso
		/// </summary>
		public event ProjectClosed ProjectClosed;
		/// <summary>
		/// Evento di progetto chiuso
		/// </summary>
		private void RaiseProjectClosed(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectClosed != null)
			{
				this.ProjectClosed(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto modificato
		/// </summary>
		public event ProjectModified ProjectModified;
		/// <summary>
		/// Evento di progetto modificato
		/// </summary>
		private void RaiseProjectModified(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectModified != null)
			{
				this.ProjectModified(this, e);
			}
		}

		/// <summary>
		/// Evento di documento modificato
		/// </summary>
		public event DocumentModified DocumentModified;
		/// <summary>
		/// Evento di documento modificato
		/// </summary>
		private void RaiseDocumentModified(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.DocumentModified != null)
			{
				this.DocumentModified(this, e);
			}
		}

        public event PagesManagerChanged PagesManagerChanged;
        public void RaisePagesManagerChanged(PagesManagerEventArgs e)
        {
            if (this.PagesManagerChanged != null)
            {
                this.PagesManagerChanged(this, e);
            }
        }


        /// <summary>
        /// Evento di oggetto di progetto selezionato
        /// </summary>
        public event ProjectObjectSelected ProjectObjectSelected;
        public void RaiseProjectObjectSelected(ELSAVIAProjectManagerEventArgs e)
        {
            if (this.ProjectObjectSelected != null)
            {
                this.ProjectObjectSelected(this, e);
            }
        }

        /// <summary>
        /// Evento di modifica delle impostazioni di progetto
        /// </summary>
        public event ProjectSettingsModified ProjectSettingsModified;
        public void RaiseProjectSettingsModified(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectSettingsModified != null)
			{
				this.ProjectSettingsModified(this, e);
			}
		}

		/// <summary>
		/// Evento di modifica di una variabile di progetto
		/// </summary>
		public event ProjectVariableModified ProjectVariableModified;
		public void RaiseProjectVariableModified(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectVariableModified != null)
			{
				this.ProjectVariableModified(this, e);
			}
		}

		/// <summary>
		/// Evento di progetto in generazione
		/// </summary>
		public event ProjectGenerating ProjectGenerating;
		public void RaiseProjectGenerating(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectGenerating != null) this.ProjectGenerating(this, e);
		}

		/// <summary>
		/// Evento di progetto generato
		/// </summary>
		public event ProjectGenerated ProjectGenerated;
		public void RaiseProjectGenerated(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectGenerated != null) this.ProjectGenerated(this, e);
		}

		/// <summary>
		/// Evento di generazione progetto fallita
		/// </summary>
		public event ProjectGenerationFailed ProjectGenerationFailed;
		public void RaiseProjectGenerationFailed(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectGenerationFailed != null) this.ProjectGenerationFailed(this, e);
		}

		/// <summary>
		/// Evento di richiesta di goto definition
		/// </summary>
		public event ProjectGotoDefinitionRequest ProjectGotoDefinitionRequest;
		public void RaiseProjectGotoDefinitionRequest(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectGotoDefinitionRequest != null) this.ProjectGotoDefinitionRequest(this, e);
		}

		/// <summary>
		/// Programma aggiunto alle lista
		/// </summary>
		public event ProjectPOUAdded ProjectPOUAdded;
		public void RaiseProjectPOUAdded(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectPOUAdded != null) this.ProjectPOUAdded(this,e);
		}

		/// <summary>
		/// Programma rimosso dalla lista
		/// </summary>
		public event ProjectPOURemoved ProjectPOURemoved;
		public void RaiseProjectPOURemoved(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectPOURemoved != null) this.ProjectPOURemoved(this,e);
		}

		/// <summary>
		/// Programma rinominato
		/// </summary>
		public event ProjectPOURenamed ProjectPOURenamed;
		public void RaiseProjectPOURenamed(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectPOURenamed != null) this.ProjectPOURenamed(this,e);
		}

		/// <summary>
		/// Programma modificato
		/// </summary>
		public event ProjectPOUModified ProjectPOUModified;
		public void RaiseProjectPOUModified(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectPOUModified != null) this.ProjectPOUModified(this,e);
		}

		/// <summary>
		/// Elenco delle funzioni aggiornato
		/// </summary>
		public event ProjectFunctionsUpdated ProjectFunctionsUpdated;
		public void RaiseProjectFunctionsUpdated(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectFunctionsUpdated != null) this.ProjectFunctionsUpdated(this,e);
		}

		/// <summary>
		/// Programma codice eventi degli oggetti aggiornato
		/// </summary>
		public event ProjectObjectEventsUpdated ProjectObjectEventsUpdated;
		public void RaiseProjectObjectEventsUpdated(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectObjectEventsUpdated!=null) this.ProjectObjectEventsUpdated(this, e);
		}

		protected void RaiseProjectDebugStarted(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectDebugStarted != null) this.ProjectDebugStarted(this, e);
		}

		protected void RaiseProjectDebugStopped(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectDebugStopped != null) this.ProjectDebugStopped(this, e);
		}

		
		protected void RaiseProjectDebugError(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectDebugError != null) this.ProjectDebugError(this, e);
		}

		protected void RaiseProjectTargetChanging(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectTargetChanging != null) this.ProjectTargetChanging(this, e);
		}
		
		protected void RaiseProjectTargetChanged(ELSAVIAProjectManagerEventArgs e)
		{
			if(this.ProjectTargetChanged != null) this.ProjectTargetChanged(this, e);
		}
		#endregion

		/// <summary>
		/// Aggiunge una funzione di eventi di un oggetto al programma dei codici degli eventi
		/// </summary>
		/// <param name="code"></param>
		public void AddObjectEventFunctionCode(string code)
		{
			this.Modified = true;
			foreach (ValmeTixPOU pou in this.POUDocuments)
			{
				// The code goes only to the first program whose name contains ObjectsEventsRef; if
				// it already defines that function, nothing changes. Modified is set even then.
				if(!pou.Name.Contains(ObjectsEventsRef)) continue;
				if(this.Functions.ContainsFunction(pou.Name, code)) return;
				pou.SourceCode = pou.SourceCode + code;

				// Aggiorno funzioni lista
				this.UpdateFunctionsDictionary(pou);

				// Richiedo aggiornamento codici
				ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
				e.POUObject = pou;

				this.RaiseProjectFunctionsUpdated(e);
				this.RaiseProjectObjectEventsUpdated(e);
				return;
			}
		}

		/// <summary>
		/// Gestione degli eventi dell'elenco degli oggetti
		/// </summary>
		#region OBJECTS CHECK
		private void Objects_ObjectAdded(object sender, ELSAVIAObjectsCollectionEventArgs e)
		{
			this.CodeCompletionDatabase.UpdateCompletionObjectsData();
			HWManager.CanOpenManager.CANOpenDataManager.UpdateFromObjects(ProjectObjects.CANOpenInfos);
			this.Modified = true;
		}

		private void Objects_ObjectModified(object sender, ELSAVIAObjectsCollectionEventArgs e)
		{
			this.CodeCompletionDatabase.UpdateCompletionObjectsData();
			this.Modified = true;
		}

		private void Objects_ObjectRemoved(object sender, ELSAVIAObjectsCollectionEventArgs e)
		{
			this.CodeCompletionDatabase.UpdateCompletionObjectsData();
			HWManager.CanOpenManager.CANOpenDataManager.UpdateFromObjects(ProjectObjects.CANOpenInfos);
			this.Modified = true;
		}
		#endregion

		/// <summary>
		/// Gestione degli eventi dell'elenco delle variaili di progetto
		/// </summary>
		#region VARIABLE CHECK
		private void VarsManager_VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e)
		{
			this.CodeCompletionDatabase.UpdateCompletionVarsData();
		}

		private void VarsManager_VariableRemoved(object sender, ELSAVIAVariablesManagerEventArgs e)
		{
			this.CodeCompletionDatabase.UpdateCompletionVarsData();
		}

		private void VarsManager_VariableModified(object sender, ELSAVIAVariablesManagerEventArgs e)
		{
			if(e.Variable == null) return;	//Verifico presenza variabile
			ELSAVIAProjectManagerEventArgs ee = new ELSAVIAProjectManagerEventArgs();
			ee.VariableManagerEventArgs = e;
			this.RaiseProjectVariableModified(ee);
			this.Modified = true;
		}

		private void VarsManager_VariablesModified(object sender, EventArgs e)
		{
			// Modified is only ever raised from here, never cleared, so an earlier unsaved change
			// is kept.
			if(!this.Modified) 
				this.Modified = this.VariablesManager.Modified;
			this.CodeCompletionDatabase.UpdateCompletionVarsData();
		}

		private void StructuresManager_StructureAdded(object sender, ELSAVIAStructuresManagerEventArgs e)
		{
			this.CodeCompletionDatabase.UpdateCompletionStructsData();
			// Structure changes refresh variable types, since variables can use structures as
			// their data type.
			this.UpdateVarsStructDataTypes();
			this.Modified = true;
		}

		private void StructuresManager_StructureRemoved(object sender, ELSAVIAStructuresManagerEventArgs e)
		{
			this.CodeCompletionDatabase.UpdateCompletionStructsData();
			this.UpdateVarsStructDataTypes();
			this.Modified = true;
		}

		private void StructuresManager_StructureModified(object sender, ELSAVIAStructuresManagerEventArgs e)
		{
			this.CodeCompletionDatabase.UpdateCompletionStructsData();
			this.UpdateVarsStructDataTypes();
			this.Modified = true;
		}

		private void UpdateVarsStructDataTypes()
		{
			this.VariablesManager.UpdateTypes();
		}

		private void Functions_FunctionsListUpdated(object sender, EventArgs e)
		{
			this.CodeCompletionDatabase.UpdateCompletionFunctionsData();
			this.RaiseProjectFunctionsUpdated(new ELSAVIAProjectManagerEventArgs());
		}
		#endregion
	}
}
