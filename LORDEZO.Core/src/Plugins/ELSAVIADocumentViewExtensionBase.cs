using System;
using System.Windows.Forms;
using LORDEZO.Core.Finder;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Plugins
{
	/// <summary>
	/// ExtensionViewBase class.
	/// </summary>
	public class ELSAVIADocumentViewExtensionBase : IVTBDocumentViewExtension2
	{
		private LORDEZO.Core.Services.IVTBOutput _output;
		private string _title = string.Empty;
		private string _fileName = string.Empty;
		/// <summary>
		/// Tipo dell'oggetto plugin (vedi <see cref="ExtensionType"/>).
		/// </summary>
		public ExtensionType PluginType
		{
			// Fixed as View, so derived classes cannot report another type.
			get { return ExtensionType.View; }
		}
		/// <summary>
		/// Output del plugin view.
		/// </summary>
		public virtual IVTBOutput Output
		{
			get { return _output; }
			set { _output = value; }
		}
		/// <summary>
		/// Event 'Initializated'.
		/// </summary>
		public event Initialized Initialized;
		/// <summary>
		/// Event 'Started'.
		/// </summary>
		public event Started Started;
		/// <summary>
		/// Event 'Closed'.
		/// </summary>
		public event Closed Closed;
		/// <summary>
		/// Event 'Modified'.
		/// </summary>
		public event Modified Modified;
		/// <summary>
		/// Event 'Saved'.
		/// </summary>
		public event Saved Saved;
		/// <summary>
		/// Documento.
		/// </summary>
		protected object _document;
		/// <summary>
		/// Documento.
		/// </summary>
		public virtual object Document
		{
			get { return _document; }
			set
			{
				_document = value;
				// Setting the document always calls UpdateDocument, even when the same value is
				// set again.
				UpdateDocument();
			}
		}
		/// <summary>
		/// Indica se l'documento è in esecuzione.
		/// </summary>
		protected bool _running = false;
		/// <summary>
		/// Indica se l'documento è in esecuzione.
		/// </summary>
		public virtual bool Running
		{
			get { return _running; }
		}
		/// <summary>
		/// Rappresentazione visuale del documento.
		/// </summary>
		protected System.Windows.Forms.Control _control;
		/// <summary>
		/// Rappresentazione visuale del documento.
		/// </summary>
		public virtual System.Windows.Forms.Control Control
		{
			get { return _control; }
		}
		/// <summary>
		/// Menù specifico del documento.
		/// </summary>
		public virtual ToolStripMenuItem DocumentMenu
		{
			get { return null; }
		}
		/// <summary>
		/// Icona del documento.
		/// </summary>
		public virtual System.Drawing.Icon DocumentIcon
		{
			get { return null; }
		}
		/// <summary>
		/// Rappresentazione visuale del setup del documento.
		/// </summary>
		protected System.Windows.Forms.Control _setupControl;
		/// <summary>
		/// Rappresentazione visuale del setup del documento.
		/// </summary>
		public virtual System.Windows.Forms.Control SetupControl
		{
			get { return _setupControl; }
		}
		/// <summary>
		/// Titolo.
		/// </summary>
		public virtual string Title
		{
			get { return _title; }
			set { _title = value;}
		}
		/// <summary>
		/// Nome del file associato.
		/// </summary>
		public virtual string FileName
		{
			get { return _fileName; }
			set { _fileName = value;}
		}
		/// <summary>
		/// <see cref="ELSAVIAFindManager"/> richiamato a carico della classe derivata.
		/// </summary>
		protected ELSAVIAFindManager _findManager;
		/// <summary>
		/// Obietto <see cref="ELSAVIAFindManager"/> seguendo le direttive dell'host.
		/// </summary>
		public virtual ELSAVIAFindManager FindManager 
		{
			get { return _findManager; }
			set 
			{ 
				_findManager = value;
				UpdateFindManager();
			}
		}
		/// <summary>
		/// Restituisce la stringa selezionata se presente.
		/// </summary>
		public virtual string TextSelection
		{
			get { return string.Empty; }
		}
		/// <summary>
		/// Inizializza il documento.
		/// </summary>
		/// <param name="obj">Oggetto inizializzazione.</param>
		public virtual void Init(object obj)
		{
			RaiseInitialized();
		}
		/// <summary>
		/// Mostra il dialogo delle ricerche.
		/// </summary>
		public virtual void ShowFindDialog()
		{
		}
		/// <summary>
		/// Esegue un comando preceduto dal un dialogo di settaggio se lo ritiene opportuno.
		/// </summary>
		/// <param name="cmd">Comando da eseguire.</param>
		/// <param name="pars">Parametri del comando.</param>
		public virtual void ExecCommand(int cmd, object[] pars)
		{
		}
		/// <summary>
		/// Salva il contenuto del documento nel suo file assiciato.
		/// </summary>
		/// <returns>Se OK restituisce TRUE.</returns>
		public virtual bool SaveContent()
		{
			// The base runs UpdateDocument but reports failure; overrides must return true
			// themselves on success.
			UpdateDocument();
			return false;
		}

		/// <summary>
		/// Esegue il documento.
		/// </summary>
		public virtual void Run()
		{
			// Running is set before Started fires, so handlers already see the document as
			// running.
			_running = true;
			RaiseStarted();
		}
		/// <summary>
		/// Carica il documento dallo stream.
		/// </summary>
		/// <param name="path">the path.</param>
		/// <returns>TRUE if loaded successfully.</returns>
		public virtual bool Load(string path)
		{
			// The base only records the path and reports success without reading the file.
			_fileName = path;
			return true;
		}
		/// <summary>
		/// Salva il documento in uno stream.
		/// </summary>
		/// <param name="path">the path.</param>
		public virtual void Save(string path)
		{
			UpdateDocument();
		}
		/// <summary>
		/// Chiude il documento.
		/// </summary>
		public virtual void Close()
		{
			// Running is cleared before Closed fires.
			_running = false;
			RaiseClosed();
		}
		/// <summary>
		/// Crea un segnalibro all'interno del codice.
		/// </summary>
		/// <param name="typ">Segnalibro</param>
		public virtual void ToogleBookmarkAtCurrentPos(object typ)
		{
		}
		/// <summary>
		/// Seleziona un segnalibro all'interno del codice.
		/// </summary>
		/// <param name="reference">Oggetto riferimento.</param>
		public virtual void SelectCode(ELSAVIAReference reference)
		{
		}
		/// <summary>
		/// Aggiorna il documento.
		/// </summary>
		public virtual void UpdateDocument()
		{
		}

		#region protected members
		/// <summary>
		/// Viene chiamato quando l'utente setta un FindManager,
		/// la classe derivata deve implementare
		/// se necessario RunComand e association with the FindManager.
		/// </summary>
		protected virtual void UpdateFindManager()
		{
		}
		/// <summary>
		/// Raisa l'eventuale registrazione al evento 'Initialized'.
		/// </summary>
		protected void RaiseInitialized()
		{
			if (Initialized != null)
				Initialized(this, System.EventArgs.Empty);
		}
		/// <summary>
		/// Raisa l'eventuale registrazione al evento 'Started'.
		/// </summary>
		protected void RaiseStarted()
		{
			if (Started != null)
				Started(this, System.EventArgs.Empty);
		}
		/// <summary>
		/// Raisa l'eventuale registrazione al evento 'Closed'.
		/// </summary>
		protected void RaiseClosed()
		{
			if (Closed != null)
				Closed(this, System.EventArgs.Empty);
		}
		/// <summary>
		/// Raisa l'eventuale registrazione al evento 'Modified'.
		/// </summary>
		protected void RaiseModified(bool modify)
		{
			if (Modified != null)
				Modified(this, modify);
		}
		/// <summary>
		/// Raisa l'eventuale registrazione al evento 'Saved'.
		/// </summary>
		protected void RaiseSaved(object savedObj)
		{
			if (Saved != null)
				Saved(this, savedObj);
		}
		#endregion

		#region IVTBDocumentViewExtension members

		/// <summary>
		/// Carica il documento. Metodo per compatibilità all'indietro.
		/// </summary>
		/// <param name="obj">Oggetto.</param>
		/// <returns>TRUE se caricato con successo.</returns>
		public virtual bool Load(object obj)
		{
			// A non-string argument returns false without calling the string overload.
			return obj is string && Load(obj as string);
		}
		/// <summary>
		/// Salva il documento. Metodo per compatibilità all'indetro.
		/// </summary>
		/// <param name="obj">Oggetto</param>
		public virtual void Save(object obj)
		{
			// Non-string arguments are ignored without error.
			if (obj is string)
				Save(obj as string);
		}

		#endregion

		/// <summary>
		/// Aggiorna il titolo di visualizzazione.
		/// </summary>
		public virtual void UpdateTitle()
		{
		}
	}
}
