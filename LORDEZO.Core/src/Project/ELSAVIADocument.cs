using LORDEZO.Core.Services.Target;

namespace LORDEZO.Core.Project
{
	/// <summary>Definizione base dei documenti del progetto</summary>
	public class ELSAVIADocument
	{
		#region Interface
		/// <summary>Riferimento al targetdi compilazione</summary>
		protected IVTBTarget _target = null;
		/// <summary>Nome pagina per selezione compilazione parziale</summary>
		protected string _compilePageName = null;
		/// <summary>Indica se la pagina può essere riferita ad altre automaticamente</summary>
		/// <remarks>
		/// Utilizzata per il controllo di variabili utilizzate prima della definizione
		/// Può essere resettata anche dall' IDE per effettuare il check delle variabili utilizzate
		/// e non definite
		/// </remarks>
		protected bool _enableCodeRef = true;
		/// <summary>Riferimento al progetto</summary>
		protected ELSAVIAProjectManager _project = null;
		/// <summary>Indica se il documento è stato modificato dall'ultimo salvataggio</summary>
		protected bool _modified = false;
		/// <summary>Nome del documento</summary>
		protected string _name = null;
		/// <summary>Riferimento al targetdi compilazione</summary>
		public IVTBTarget Target
		{
			// Each document keeps its own target reference, separate from the project settings.
			get { return _target; }
			set { _target = value; }
		}
		/// <summary>Nome pagina per selezione compilazione parziale</summary>
		public string CompilePageName
		{
			get { return _compilePageName;  }
			set { _compilePageName = value; }
		}
		/// <summary>Indica se la pagina può essere riferita ad altre automaticamente</summary>
		/// <remarks>
		/// Utilizzata per il controllo di variabili utilizzate prima della definizione
		/// Può essere resettata anche dall' IDE per effettuare il check delle variabili utilizzate
		/// e non definite
		/// </remarks>
		public bool EnableCodeRef
		{
			get { return _enableCodeRef; }
			set { _enableCodeRef = value; }
		}
		/// <summary>Riferimento al progetto</summary>
		public ELSAVIAProjectManager Project
		{
			get { return _project;  }
			set { _project = value; }
		}
		/// <summary>Indica se il documento è stato modificato dall'ultimo salvataggio</summary>
		public bool Modified
		{
			get { return _modified; }
			set { 
				// The field is stored before the event is raised, so handlers already read the new
				// value.
				_modified = value;
				// Only setting true raises DocumentModified; setting false, as after a save, stays
				// silent. Setting true again raises the event again.
				if (Modified)
				{
					ELSAVIAProjectManagerEventArgs args = new ELSAVIAProjectManagerEventArgs();
                    args.Document = this;
					RaiseDocumentModified(args);
                }
            }
		}
		/// <summary>Nome del documento</summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>Restituscee il codice da compilare</summary>
		public virtual string GetCompileCode(bool decrypt)
		{
			// The base class returns empty code and empty extract strings; document types that
			// produce code override these methods.
			return string.Empty;
		}
        /// <summary>Remove variable definition at the begin of the code</summary>
        public virtual void RemoveVarsDefs(ref string code)
        {
        }
        /// <summary>Codice delle variabili comune definito come codice macro</summary>
        public virtual string GetCodeVarsString()
		{
			return string.Empty;
		}
		/// <summary>Codice delle variabili statiche definito come codice macro</summary>
		public virtual string GetCodeStaticVarsString()
		{
			return string.Empty;
		}
		/// <summary>Codice delle variabili flag is definito come costanti in un codice macro</summary>
		public virtual string GetCodeBitVarsString()
		{
			return string.Empty;
		}
		/// <summary>Codice delle defines in un codice macro</summary>
		public virtual string GetCodeDefineVarsString()
		{
			return string.Empty;
		}
		/// <summary>Estrae la strutture definite nel documento</summary>
		public virtual string ExtractObjectsStructures()
		{
			return string.Empty;
        }
        /// <summary>Extract defines</summary>
        public virtual string ExtractObjectsDefs()
        {
            return string.Empty;
        }
        /// <summary>Estrae i flag di sistema utilizzati</summary>
        public virtual string ExtractObjectsBits()
		{
			return string.Empty;
		}
		/// <summary>Estrae le variabili definite nel documento</summary>
		public virtual string ExtractObjectsVars()
		{
			return string.Empty;
		}
		/// <summary>Extract all properties</summary>
		public virtual string ExtractObjectsProperties()
		{
			return string.Empty;
		}
		/// <summary>Extract all sdo properties</summary>
		public virtual string ExtractObjectsSDOProperties()
		{
			return string.Empty;
		}
		/// <summary>Estrae il codice di inizializzazione</summary>
		public virtual string ExtractObjectsInitCode()
		{
			return string.Empty;
		}
		/// <summary>Estrae il codice di task</summary>
		public virtual string ExtractObjectsTaskCode()
		{
			return string.Empty;
		}
		/// <summary>Estrae il codice di task plc</summary>
		public virtual string ExtractObjectsPlcTaskCode()
		{
			return string.Empty;
		}
		/// <summary>Print this document</summary>
		public virtual void Print()
		{
		}
		/// <summary>Print preview of this document</summary>
		public virtual void PrintPreview()
		{
		}
		#region events
		/// <summary>Event rised when the code of the document is modified. Usage for ctask</summary>
		public event DocumentModified DocumentModified = null;
		/// <summary>Raise the <see cref="DocumentModified"/> event</summary>
		/// <param name="e"></param>
		private void RaiseDocumentModified(ELSAVIAProjectManagerEventArgs e)
		{
			// The event is raised on whichever thread sets Modified.
			if (DocumentModified != null)
				DocumentModified(this, e);
		}
		#endregion
		#endregion

		#region Constructors
		/// <summary>Costruttore generico</summary>
		public ELSAVIADocument()
		{
		} 
		#endregion
	}
}
