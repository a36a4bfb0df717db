using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORDEZO.Core.Services.Threading;
using LORDEZO.Core.CodeGenerator;

namespace LORDEZO.Core.Project.Functions
{
	/// <summary>Collettore di funzioni di libreria</summary>
	/// <remarks>La chiave del dizionario corrisponde alla pagina ELSAVIA alla quale si riferiscono
	/// le funzioni definite</remarks>
	public class ELSAVIAFunctionsDictionary : Dictionary<string, ELSAVIAFunctionsCollection>
	{
		/// <summary>
		/// Both flags are written by the worker thread and read by the UI timer without locking.
		/// </summary>
		protected bool _parseTerminated = false;
        protected bool _listModified = false;
		/// <summary>Guards the entries of this dictionary between the worker and the UI thread</summary>
		private readonly object _syncRoot = new object();

		#region Interface
		/// <summary>Indica che il parsing è terminato</summary>
		public bool ParseTerminated
		{
			get { return _parseTerminated;  }
		}
		/// <summary>Indica che la lista è cambiata</summary>
		public bool ListModified
		{
			get { return _listModified; }
		}

        /// <summary>Controlla se una libreria con lo stesso nome appartiene già al documento</summary>
		public bool ContainsFunction(string docName, string code)
        {
            // A generator exists only after UpdateFunctionsList has run; until then this always
            // returns false.
            if (_currentGenerator == null)
                return false;
            if (string.IsNullOrEmpty(docName))
                return false;
			ELSAVIAFunctionsCollection docFunctions;
			lock (_syncRoot)
			{
				if (!TryGetValue(docName, out docFunctions))
					return false;
			}
            // The candidate code is parsed on the caller's thread, apart from the background
            // parse.
            string[] strings = code.Split(new char[] { '\n' });
            List<string> lst = new List<string>();
            lst.AddRange(strings);
            ELSAVIAFunctionsCollection functions = _currentGenerator.ParseCodeForFunctions(lst);
            foreach (ELSAVIAFunction function in functions.Values)
                if (docFunctions.FindFunction(function.Name) != null)
                    return true;
            return false;
        }
		/// <summary>Determina se la linea passata rappresenta la definizione di una funzione di libreria</summary>
		public bool IsFunctionLineDefinition(string str)
		{
			if (_currentGenerator == null)
				return false;
			if (string.IsNullOrEmpty(str))
				return false;
			return _currentGenerator.IsFunctionLineDefinition(str);
		}
		/// <summary>Determina se la linea passata è una linea commento del codice</summary>
		public bool IsCommentLine(string str)
		{
			if (_currentGenerator == null)
				return false;
			if (string.IsNullOrEmpty(str))
				return false;
			return _currentGenerator.IsCommantLine(str);
		}
		/// <summary>Restituisce il commento associato alla funzione</summary>
		/// <remarks>ricerca nella collezione la prima funzione con nome corrispondente e
		/// restituisce la prima occorrenza</remarks>
		public string GetFunctionHelp(string fnName)
		{
			// The first matching name in dictionary enumeration order wins, so the result is not
			// defined when pages share a function name.
			lock (_syncRoot)
			{
				foreach (ELSAVIAFunctionsCollection coll in Values)
				{
					foreach (ELSAVIAFunction fn in coll.Values)
					{
						if (string.Compare(fnName, fn.Name, true) == 0)
							return fn.Help;
					}
				}
			}
			return string.Empty;
		}
		#endregion
		#region Helpers
		/// <summary>Thread di parsing corrente</summary>
		FunctionThread _worker = null;
		/// <summary>Riferimento all'editor corrente</summary>
		string _currentObject = null;
        List<string> _currentsLines = null;
        /// <summary>Generatore di codice corrente</summary>
        LORDEZO.Core.CodeGenerator.IVTBCodeGenerator _currentGenerator = null;
		/// <summary>Aggiorna la lista delle funzioni in caso di modifiche all'editor</summary>
		public virtual bool UpdateFunctionsList(string editor, List<string> lines, IVTBCodeGenerator generator)
		{
			// Only one parse runs at a time; a call made while one is running is dropped and
			// returns false.
			if (_worker != null)
				return false;
			_currentObject = editor;
            _currentsLines = lines;
            _currentGenerator = generator;
			// The flags are reset before the worker starts, so a very fast thread cannot finish
			// first and have its _parseTerminated overwritten with false.
			_parseTerminated = false;
			_listModified = false;
			_worker = new FunctionThread();
			_worker.ThreadTerminated += new ThreadTerminated(Worker_ThreadTerminated);
			_worker.ThreadAborted += new ThreadAborted(Worker_ThreadAborted);
			_worker.ThreadParameter = this;
			_worker.Start();
			// The WinForms timer ticks on the UI thread, so FunctionsListUpdated is raised there
			// and not on the worker.
			_tmrCheckEnd.Enabled = true;
			return true;
		}

		void Worker_ThreadAborted(object sender)
		{
			// Clearing _worker lets the next UpdateFunctionsList start a new parse, whether the
			// previous one finished or was aborted.
			_worker = null;
			_parseTerminated = true;
		}

		void Worker_ThreadTerminated(object sender)
		{
			_worker = null;
			_parseTerminated = true;
		}
		/// <summary>Esegue il parsing effettivo del testo dell'editor per trovare le funzioni</summary>
		internal void ParseFunctions()
        {
            // The parse runs into a new collection and is swapped in at the end, so readers never
            // see a half-built list.
            ELSAVIAFunctionsCollection functions = new ELSAVIAFunctionsCollection();
            functions.ParseCode(_currentsLines, _currentGenerator);
            lock (_syncRoot)
            {
                if (!ContainsKey(_currentObject))
                {
                    // The first parse for an editor adds its entry; later parses replace the entry as
                    // a whole.
                    Add(_currentObject, functions);
                    _listModified = true;
                    return;
                }
                this[_currentObject] = functions;
            }
			_listModified = true;
		}
		#endregion
		#region Events
		/// <summary>Evento scatenato quando viene aggiornata la lista delle funzioni</summary>
		public event FunctionsListUpdated FunctionsListUpdated;
		/// <summary>Esegue l'evento <see cref="FunctionsListUpdated"/></summary>
		protected void RaiseFunctionsListUpdated()
		{
			if (FunctionsListUpdated != null)
				FunctionsListUpdated(this, EventArgs.Empty);
		}
		/// <summary>Timer di controllo termine parsing</summary>
		System.Windows.Forms.Timer _tmrCheckEnd = null;

		private void TmrCheckEnd_Tick(object sender, EventArgs e)
		{
			// The timer stops itself and starts again every 100 ms until the parse ends, then
			// raises the event once.
			_tmrCheckEnd.Enabled = false;
			if (_parseTerminated)
			{
				RaiseFunctionsListUpdated();
				return;
			}
			_tmrCheckEnd.Enabled = true;

		}
		#endregion
		#region Constructor
		/// <summary>Default constructor</summary>
		public ELSAVIAFunctionsDictionary()
		{
			_tmrCheckEnd = new System.Windows.Forms.Timer();
			// The termination check runs every 100 ms.
			_tmrCheckEnd.Interval = 100;
			_tmrCheckEnd.Tick += new EventHandler(TmrCheckEnd_Tick);
		}
		#endregion

	}

	/// <summary>Thread per il parsing delle funzioni</summary>
	public class FunctionThread : PxWorkerThread
	{
		public FunctionThread()
		{
		}

		/// <summary>
		/// ThreadParameter must be a ELSAVIAFunctionsDictionary; anything else gives a null reference
		/// here.
		/// </summary>
		protected override void OnRun(object obj)
		{
			(obj as ELSAVIAFunctionsDictionary).ParseFunctions();
		}
	}
}
