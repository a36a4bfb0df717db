using System.Collections.Generic;
using System.IO.Ports;
using LORDEZO.Core.CodeGenerator;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.Core.Project
{
    /// <summary>Proprietà del progetto corrente.</summary>
    /// <remarks>
    /// Questa classe contiene valori dipendenti dal target su cui il progetto è stato creato.
    /// Tali informazioni sono ridondanti perchè tutte reperibili accedendo alle proprietà del target.
    /// Tuttavia occorrono per poter cambiare target al volo inibendo la modifica di tali proprietà e
    /// mantenendo le impostazioni validi per il vecchio target prima di compilare.
    /// Prevedono inoltre l'impostazione delle proprietà dei framework C#.
    /// </remarks>
    public class ELSAVIAProjectSettings
    {
        #region MAIN
        /// <summary>
        /// Defaults below hold for a new project until saved settings overwrite them through the
        /// public properties.
        /// </summary>
        string _codeLanguage = "ELSAVIA";
        double _tau = 2;
        double _taskTime = 2;
        int _paginaStart = 1;
        bool _screenSaverOn = false;
        int _screenSaverTime = 30;
        IVTBTarget _currentTarget = null;
        #endregion
        #region Frameworks
        /// <summary>
        /// FrameworkType.Null means no framework is used; GetCurrentFrameworkDefs then returns null
        /// without looking anything up.
        /// </summary>
        private FrameworkType _frameworkType = FrameworkType.Null;
        /// <summary>
        /// FrameworkTarget is matched by exact, case-sensitive equality against FrameworkDefs.Name
        /// in GetCurrentFrameworkDefs, so its spelling must agree with the framework definitions.
        /// </summary>
        private string _frameworkTarget = "v3.5";
        private string _frameworkName = string.Empty;
        bool _frameworkNameToUpper = false;
        int _numBlockMem = 1;
        int _numProgMem = 1;
        int _dynamicMemSize = 0;
		#endregion

		#region Documentazione e Upload
		/// <summary>Password per l'upload sul dispositivo</summary>
		string _updateCodePassword = "";
        /// <summary>Genera la documentazione all'atto della build.</summary>
        /// Aggiorna tutte le informazioni in funzione del codice
        /// +ELSAVIA
        /// *Codice
        /// *Codice Pagine
        /// *Codice task periodici
        /// *Codice task plc
        /// +Programmi
        /// +Pagine
        /// +Funzioni
        /// +task periodici e plc
        /// +variabili utente
        bool _generateDocumentationOnBuild = false;
        /// <summary>Invia il codice al terminale subito dopo la compilazione</summary>
        /// Effettua:
        /// +Compilazione
        /// +Invio codice interprete
        /// +invio adattamenti framework (c#)
        /// +invio password
        /// +invio codice compilato.
        /// +invio codice utente disabilitato
        bool _uploadCodeOnBuild = false;
        #endregion
        #region Interface
		public string CodeLanguage
		{
			get { return _codeLanguage;  }
			set { _codeLanguage = value; }
		}
		/// <summary>Periodo tau di task (ms)</summary>
		public double Tau
		{
			get { return _tau; }
			set { _tau = value; }
		}
        /// <summary>Periodo tau di task (us)</summary>
        public double TauMicro
        {
            // TauMicro is Tau times a thousand, so the default Tau of 2 gives 2000; it has no setter and
            // always follows Tau.
            get { return _tau * 1000; }
        }
		/// <summary>Periodo task tskTime3 (ms)</summary>
		public double TaskTime
		{
			get { return _taskTime; }
			set { _taskTime = value; }
		}
		/// <summary>Pagina iniziale</summary>
		public int PaginaStart
		{
			get { return _paginaStart; }
			set { _paginaStart = value; }
		}
		/// <summary>Screen Saver abilitato come da progetto</summary>
		public bool ScreenSaverOn
		{
			get { return _screenSaverOn; }
			set { _screenSaverOn = value; }
		}
		/// <summary>Tempo di avvio di screensaver se non c'è azione da parte dell'utente</summary>
		public int ScreenSaverTime
		{
			get { return _screenSaverTime; }
			set { _screenSaverTime = value; }
		}
		/// <summary>Riferimento al target corrente</summary>
		public IVTBTarget CurrentTarget
		{
			get { return _currentTarget; }
			set { _currentTarget = value; }
		}
		#endregion
		#region Interface Frameworks
		/// <summary>Tipo framework</summary>
		/// La terminazione slave del Bus può essere cablata oppure realizzata con framework C#.
		/// Questa proprietà specifica la tipologia di framework utilizzato.
		public FrameworkType FrameworkType
		{
			get { return _frameworkType; }
			set { _frameworkType = value; }
		}
		/// <summary>Nome del target framweork</summary>
		/// Mentre il framework type specifica CE o PC il target framework specifica
		/// la versione .net utilizzata (3.0, 3.5, 4.0 etc...)
		public string FrameworkTarget
		{
			get { return _frameworkTarget; }
			set { _frameworkTarget = value; }
		}
		/// <summary>Nome del framework</summary>
		/// Specifica una sottolibreria associata al framework definito da target platform
		public string FrameworkName
		{
			get { return _frameworkName; }
			set { _frameworkName = value; }
		}
		/// <summary>Conversione maiuscolo del nome del framework</summary>
		/// Specifica un flag di conversione unicode maiuscolo su target "C#"
		public bool FrameworkNameToUpper
		{
			get { return _frameworkNameToUpper; }
			set { _frameworkNameToUpper = value; }
		}
		/// <summary>Definisce il numero di blocchi da 4K disponibili in FLASH PIC per il codice</summary>
		public int NumBlockMem
		{
			get { return _numBlockMem; }
			set { _numBlockMem = value; }
		}
		/// <summary>Definisce il numero di progmem da 4k disponibili in DYNAMIC MEMORY</summary>
		public int NumProgMem
		{
			get { return _numProgMem; }
			set { _numProgMem = value; }
		}
		/// <summary>Quanti bytes riservare per la memoria dinamica delle pagine (disegni e bitmap).</summary>
		public int DynamicMemSize
		{
			get { return _dynamicMemSize; }
			set { _dynamicMemSize = value; }
		}

		/// <summary>Documentaione aggiornata all'atto della build</summary>
		/// Aggiorna tutte le informazioni in funzione del codice
		/// +ELSAVIA
		/// *Codice
		/// *Codice Pagine
		/// *Codice task periodici
		/// *Codice task plc
		/// +Programmi
		/// +Pagine
		/// +Funzioni
		/// +task periodici e plc
		/// +variabili utente
		public bool GenerateDocumentationOnBuild
		{
			get { return _generateDocumentationOnBuild; }
			set { _generateDocumentationOnBuild = value; }
		}
		/// <summary>Invia il codice al terminale subito dopo la compilazione</summary>
		/// Effettua:
		/// +Compilazione
		/// +Invio codice interprete
		/// +invio adattamenti framework (c#)
		/// +invio password
		/// +invio codice compilato.
		/// +invio codice utente disabilitato
		public bool UploadCodeOnBuild
		{
			get { return _uploadCodeOnBuild; }
			set { _uploadCodeOnBuild = value; }
		}
		/// <summary>Password per caricare il codice sul PLC, la stessa definita nel progetto.</summary>
		public string UploadCodePassword
		{
			get { return _updateCodePassword; }
			set { _updateCodePassword = value; }
		}
		#endregion
		#region Default comunication+

		/// <summary>Tipo comunicazione pc-device</summary>
		/// <remarks>
		/// Questa riferisce al TERMINALE COM (su cui sarà effettuata la compilazione.
		/// Può essere:
		/// COM: la porta COM1 ... n
		/// Socket: La porta di default è la 5555
		/// </remarks>
		CommunicationType _commType = CommunicationType.COM;
		/// <summary>Porta COM di compilazione</summary>
		/// <value>Stringa di COM1 a COM10.</value>
		/// <remarks>Il controllo se la porta è valida viene effettuato durante il
		/// caricamento del progetto.</remarks>
		string _commPort = "COM1";
		/// <summary>Indirizzo IP del terminale</summary>
		/// <value>Indirizzo IP nella forma XXX.XXX.XXX.XXX.</value>
		string _ipAddress = string.Empty;

		/// <summary>Tipo Comunicazione pc-device per Debugaggio</summary>
		/// <remarks>
		/// Questa riferisce al TERMINALE COM (su cui sarà effettuata la compilazione.
		/// Può essere:
		/// COM: la porta COM1 ... n
		/// Socket: La porta di default è la 5555
		/// </remarks>
		CommunicationType _debugCommType = CommunicationType.COM;
		/// <summary>Porta COM di compilazione</summary>
		/// <value>Stringa di COM1 a COM10.</value>
		/// <remarks>Il controllo se la porta è valida viene effettuato durante il
		/// caricamento del progetto.</remarks>
		string _debugCommPort = "COM1";
		/// <summary>Indirizzo IP del terminale</summary>
		/// <value>Indirizzo IP nella forma XXX.XXX.XXX.XXX.</value>
		string _debugIpAddress = string.Empty;

		/// <summary>Tipo di comunicazione</summary>
		public CommunicationType CommType
		{
			get { return _commType; }
			set	{ _commType = value; }
		}
		/// <summary>Stringa di configurazione della porta com per il terminale</summary>
		public string CommPort
		{
			get	{ return _commPort; }
			set	{ _commPort = value; }
		}
		/// <summary>Stringa di configurazione per la connessione TCPIP</summary>
		public string IpAddress
		{
			get { return _ipAddress; }
			set	{ _ipAddress = value; }
		}
		/// <summary>Tipo di comunicazione</summary>
		public CommunicationType DebugCommType
		{
			get { return _debugCommType; }
			set { _debugCommType = value; }
		}
		/// <summary>Stringa di configurazione della porta com per il terminale</summary>
		public string DebugCommPort
		{
			get { return _debugCommPort; }
			set { _debugCommPort = value; }
		}
		/// <summary>Stringa di configurazione per la connessione TCPIP</summary>
		public string DebugIpAddress
		{
			get { return _debugIpAddress; }
			set { _debugIpAddress = value; }
		}
		#endregion
		#region from ELSAVIAProjectSettings.cs
		/// <summary>Contiene i riferimenti ai framework ricavati dei file.pxfw</summary>
		Dictionary<FrameworkType, FrameworksCollection> _frameworks = new Dictionary<FrameworkType, FrameworksCollection>();
        #endregion

        #region Constructor e helper
        public ELSAVIAProjectSettings()
        {
            // The framework lists are built once per instance, so every new settings object scans
            // the framework definitions again.
            InitializeFrameworksList();
        }
        
        /// <summary>Inizializza la lista dei framework</summary>
		public void InitializeFrameworksList()
		{
			// Clearing first lets this method run again without Dictionary.Add throwing on the two
			// keys added below.
			_frameworks.Clear();
			// The finder must search before its definitions are read; the two reads below depend
			// on what this call found.
			ELSAVIAFrameworksFinder.FindFrameworks();
			// Only CSharpPC and CSharpCE are registered, so any other type, Null included, gets
			// null from the lookups below.
			FrameworksCollection fwdefs = ELSAVIAFrameworksFinder.GetFrameworksDefs(FrameworkType.CSharpPC);
			_frameworks.Add(FrameworkType.CSharpPC, fwdefs);
			fwdefs = ELSAVIAFrameworksFinder.GetFrameworksDefs(FrameworkType.CSharpCE);
			_frameworks.Add(FrameworkType.CSharpCE, fwdefs);
		}

		/// <summary>Restituisce la lista dei framework disponibiii</summary>
		public FrameworksCollection GetFrameworksDefs(FrameworkType typ)
		{
			// Returns null instead of throwing when the type has no entry, so callers must check
			// for null.
			if (!_frameworks.ContainsKey(typ))
				return null;
			return _frameworks[typ];
		}

		/// <summary>Restituisce le definizioni del framework corrente</summary>
		public FrameworkDefs GetCurrentFrameworkDefs()
		{
			// Both the Null type and an unregistered type give null, as does a target name with no
			// match in the list.
			if (_frameworkType == FrameworkType.Null)
				return null;
			if (!_frameworks.ContainsKey(FrameworkType))
				return null;
			// The first definition whose Name equals FrameworkTarget wins; any later entries with
			// the same name are never reached.
			foreach (FrameworkDefs fwd in _frameworks[FrameworkType])
				if (fwd.Name == FrameworkTarget)
					return fwd;
			return null;
		}
		/// <summary>Controlla se i parametri di comunicazione sono coerenti</summary>
		public bool CheckDownloadParameters()
		{
			// For COM the port name must be one of the serial ports present now, compared without
			// regard to case, so "com3" matches "COM3".
			if (CommType == CommunicationType.COM)
			{
				if (string.IsNullOrEmpty(CommPort))
					return false;
				// If no port matches, the COM branch falls through and the method returns false at
				// the end.
				foreach (string port in SerialPort.GetPortNames())
					if (string.Compare(CommPort, port, true) == 0)
						return true;
			}
			if (CommType == CommunicationType.ETH)
			{
				// For ETH only a non-empty address is required; its format is not checked here.
				if (string.IsNullOrEmpty(IpAddress))
					return false;
				return true;
			}
			// Reached for a COM port that is not present and for any communication type other than
			// COM and ETH.
			return false;
		}
		#endregion
	}
}
