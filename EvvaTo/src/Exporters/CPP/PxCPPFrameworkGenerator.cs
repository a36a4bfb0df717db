namespace EvvaTo.Exporters.CPP
{   
    /// <summary>
    /// Oggetto che definisce e crea la  libreria per C++
    /// </summary>
	public class PxCPPFrameworkGenerator : PxExporterBase
	{
        #region Costanti

        // Nome file export dll.
        protected const string NomeExportFunction = "_exportfunction.exp";
		protected const string NomeExportVar = "_exportvar.exp";

		#endregion
        
        #region Variabili protette

        // Template
        protected string _templateCPPFile = "";
		protected string _templateHFile = "";

		#endregion

		#region Proprieta'
		
		// Nome Classe
		public string NomeClasse
		{
			get; 
			set;
		}

        // Path build
        public string PathBuild
        {
            get; set;
        }

		#endregion

		#region Costruttori

        public PxCPPFrameworkGenerator()
		{
			_templateCPPFile = "NgSerieCPP.ngs";
			_templateHFile = "NgSerieH.ngs";
		}

		#endregion

		#region Metodi IPxExporter

        /// <summary>
        /// A null verb keeps the provider set by an earlier call instead of clearing it.
        /// </summary>
        public override bool Build(IPxVerbose verb)
		{
			// Aggiorna provider
            if (verb != null)
				_verb = verb;

			// Invia messaggio
			BuildEventArgs e = new BuildEventArgs();
			e.Message = "--- Build export library for CPP ---\n";
			RaiseBuildExporting(e);

			// Only raises the starting message and always returns true.
			return true;
		}

        public override bool Init(PxBuildFileManager cfg, IPxVerbose verb)
		{
			// Aggiorna provider
			if (verb != null)
				_verb = verb;

			// Controlla solo provider buildfile
			_cfg = cfg;
			// _cfg is assigned before this check, so a null cfg replaces any earlier
			// configuration. PathBuild then keeps its previous value.
			if (_cfg == null)
            {
                RaiseBuildExportFailed(new BuildEventArgs("Provider esportazione non valido"));
				return false;
            }

			// Imposta path
            PathBuild = _cfg.FrameworkData.CompileDir;

			// PathBuild follows the compile directory of the configuration given to the last
			// successful Init.
			return true;
		}

		#endregion
	}
}
