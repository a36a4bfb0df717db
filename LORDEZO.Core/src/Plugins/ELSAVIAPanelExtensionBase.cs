using System;
using System.Windows.Forms;

using LORDEZO.Core.Finder;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Plugins
{
	/// <summary>
	/// ExtensionPanelBase class.
	/// </summary>
	public class ELSAVIAPanelExtensionBase : IVTBPanelExtension
	{
		private LORDEZO.Core.Services.IVTBOutput _output;

		/// <summary>
		/// Tipo dell'oggetto plugin (vedi <see cref="ExtensionType"/>).
		/// </summary>
		public ExtensionType PluginType
		{
			// Fixed as Panel, so derived classes cannot report another type.
			get { return ExtensionType.Panel; }
		}
		/// <summary>
		/// Output del plugin panel.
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
		/// Rappresentazione visuale del documento.
		/// </summary>
		protected System.Windows.Forms.Control _control;
		/// <summary>
		/// Rappresentazione visuale dell setup del documento.
		/// </summary>
		protected System.Windows.Forms.Control _setupControl;
		/// <summary>
		/// Rappresentazione visuale del documento.
		/// </summary>
		public virtual System.Windows.Forms.Control Control
		{
			get { return _control; }
		}
		/// <summary>
		/// Rappresentazione visuale del setup del documento.
		/// </summary>
		public virtual System.Windows.Forms.Control SetupControl
		{
			get { return _setupControl; }
		}
		/// <summary>
		/// Documento.
		/// </summary>
		public virtual object Document
		{
			// Panels expose no document; derived classes override when they have one.
			get { return null; }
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
				// Setting the find manager always notifies the derived class, even when the value
				// is null or unchanged.
				UpdateFindManager();
			}
		}
		/// <summary>
		/// Inizializza il documento.
		/// </summary>
		/// <param name="obj">Oggetto inizializzazione.</param>
		public virtual void Init(object obj)
		{
			// Overrides should call the base, or Initialized is never raised.
			RaiseInitialized();
		}
		/// <summary>
		/// Mostra il dialogo delle ricerche.
		/// </summary>
		public virtual void ShowFindDialog()
		{
		}
		/// <summary>
		/// Esegue un comando.
		/// </summary>
		/// <param name="cmd">Comando da eseguire.</param>
		/// <param name="pars">Parametri del comando.</param>
		public virtual void ExecCommand(int cmd, object[] pars)
		{
		}
		/// <summary>
		/// Aggiorna il titolo di visualizzazione.
		/// </summary>
		public virtual void UpdateTitle()
		{
		}
		/// <summary>
		/// Raisa l'eventuale registrazione al evento 'Initialized'.
		/// </summary>
		protected void RaiseInitialized()
		{
			// The handler is read twice, so a handler removed on another thread between the check
			// and the call can throw.
			if (Initialized != null)
				Initialized(this, System.EventArgs.Empty);
		}
		/// <summary>
		/// Viene chiamato quando l'utente setta un FindManager, la classe derivata deve implementare se necessario RunComand e association with the FindManager.
		/// </summary>
		protected virtual void UpdateFindManager()
		{
		}
	}
}
