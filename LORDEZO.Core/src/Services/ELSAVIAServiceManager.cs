/*
 * A static registry of the application's shared services. Init fills it, and the get-only
 * properties stay null until then. Init reads from the settings singleton first: it makes sure the
 * log folder exists and builds the logger on the log file path. It initializes the objects manager
 * before reading the snippet and drive-definition services from the settings, starts the target
 * manager on the application path and takes the locale. The three message helpers take their box
 * titles from the locale, so Init must have run before they are used.
 */
namespace LORDEZO.Core.Services {
	using System.IO;
	using System.Windows.Forms;
	using LORDEZO.Core.Services.Settings;
	using LORDEZO.Core.Services.Snippet;
	using LORDEZO.Core.Services.Objects;
	using LORDEZO.Core.Services.Logging;
	using Velrazo.Core.Globalization;
	using LORDEZO.Core.Services.Target;
	using LORDEZO.Core.Services.Debugger;
	using LORDEZO.Core.Services.Configuration;
	using LORDEZO.Core.Services.Printing;

	/// <summary>
	/// Summary description for ELSAVIAServiceManager.
	/// </summary>
	public static class ELSAVIAServiceManager {

		private static ELSAVIASettings _settingsService;
		private static ELSAVIASnippetManager _snippetService;
		private static ELSAVIAObjectDriveDefinitionsManager _driveDefinitionsService;
		private static ELSAVIALogging _loggingService;
		private static Locale _localeService;

		private static ELSAVIATargetManager _targetService;
		private static ELSAVIAObjectsService _objectsService;
		private static ELSAVIADebugerSettings _debuggerService;
		private static ELSAVIAConfigurationManager _configurationService;
		private static ELSAVIAWaitForm _waitForm;

		public static ELSAVIASettings SettingsService {
			get {
				return _settingsService;
			}
		}

		public static ELSAVIASnippetManager SnippetService {
			get {
				return _snippetService;
			}
		}

		public static ELSAVIAObjectDriveDefinitionsManager DriveDefinitionsService {
			get {
				return _driveDefinitionsService;
			}
		}


		public static ELSAVIALogging LoggingService {
			get {
				return _loggingService;
			}
		}

		public static Locale LocaleService {
			get {
				return _localeService;
			}
		}

		public static ELSAVIATargetManager TargetService {
			get {
				return _targetService;
			}
		}

		public static ELSAVIAObjectsService ObjectsService {
			get {
				return _objectsService;
			}
		}

		public static ELSAVIADebugerSettings DebuggerService {
			get {
				return _debuggerService;
			}
		}

		public static ELSAVIAConfigurationManager ConfigurationService {
			get {
				return _configurationService;
			}
		}

		public static ELSAVIAWaitForm WaitForm {
			get {
				return _waitForm;
			}
		}

		/// <summary>
		/// Unlike the other services, this one is set from outside; Init resets it to null, so it
		/// must be assigned after Init.
		/// </summary>
		public static IVTBDocumentPrinting PrintingProvider {
			get;
			set;
		}
		#region Methods
		/// <summary>
		/// Global initializer. The service will be initializades and their configurations will be setted to
		/// the specified path.
		/// </summary>
		/// <param name="path"></param>
		public static void Init(string path) {
			_settingsService = ELSAVIASettings.Instance;
			string dir = _settingsService.LogFolder;

			// The folder is created only when it is missing; the logger is then built on the log
			// file with the erase-last-log setting.
			if (!Directory.Exists(dir)) {
				Directory.CreateDirectory(dir);
			}

			dir = _settingsService.LogFile;
			_loggingService = new ELSAVIALogging(dir, _settingsService.EraseLastLog);

			// Runs before SnippetManager and DriveDefinitionsService are read from the settings.
			_settingsService.InitializeObjectsManager();
			_snippetService = _settingsService.SnippetManager;
			_driveDefinitionsService = _settingsService.DriveDefinitionsService;

			_targetService = ELSAVIATargetManager.Instance;
			_targetService.Initialize(_settingsService.AppPath);

			_localeService = _settingsService.Locale;

			_objectsService = ELSAVIAObjectsService.Instance;
			_debuggerService = ELSAVIADebugerSettings.Instance;
			_configurationService = ELSAVIAConfigurationManager.Instance;

			// Each call to Init creates a new wait form, replacing any earlier one held here.
			_waitForm = new ELSAVIAWaitForm();
			_settingsService.InitializeTemplateFolder();

			PrintingProvider = null;
		}

        public static DialogResult ShowErrorMessage(string msg, MessageBoxButtons btn) {
            // The caption is looked up by key in the locale; before Init, _localeService is null
            // and this call throws.
            return MessageBox.Show(msg, _localeService["@_Errore"], btn, MessageBoxIcon.Error);
        }

        public static DialogResult ShowWarningMessage(string msg, MessageBoxButtons btn) {
            return MessageBox.Show(msg, _localeService["@_Attenzione"], btn, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowInfoMessage(string msg, MessageBoxButtons btn) {
            return MessageBox.Show(msg, _localeService["@_Informazione"], btn, MessageBoxIcon.Information);
        }
        #endregion
    }
}
