using System.Drawing;
using System.Windows.Forms;
using LORDEZO.Core.Forms;

namespace LORDEZO.Core.Plugins {
	//********************************************************************
	//* ELSAVIAExtensionForm : form che ospita un'estensione
	//********************************************************************
	public class ELSAVIAExtensionForm : ELSAVIADocumentCtrl {
		
		//********************************************************************
		//* ELSAVIAExtensionForm : COSTRUTTORE
		//* 
		//* PARAMETRI
		//* nessuno
		//********************************************************************
		public ELSAVIAExtensionForm() {
			
			// InitializeComponent only creates the components container. The hosted control is
			// added in Initialize.
			InitializeComponent();
			
		}

		//********************************************************************
		//* Extension : estensione della vista
		//********************************************************************
		public IVTBViewExtension Extension {
			
			get { 
				
				return this._extension;
				
			}
			
			set { 
				
				// Only IVTBDocumentViewExtension supplies an icon. Any other extension, or null,
				// leaves the current icon unchanged.
				this._extension = value;
				
				//Imposta l'icona
				if (this.Extension is IVTBDocumentViewExtension) {
					
					Icon ico = (this.Extension as IVTBDocumentViewExtension).DocumentIcon;
					base.Icon = ico;
					
				}
				
			}
			
		}
		
		//********************************************************************
		//* Initialize : inizializza la vista
		//********************************************************************
		public override bool Initialize() {
			
			//Inizializza la form
			base.Initialize();
			
			//Esci se non c'è l'estensione
			if (this.Extension == null)
				return false;
			
			//Se non è una vista esci
			if (this.Extension.PluginType != ExtensionType.View)
				return false;
			
			//Restituisce l'interfaccia
			Control c = this.Extension.Control;
			// Initialize returns false when there is no extension, when it is not a View, or when
			// it has no control. Nothing is added to the form in those cases.
			if (c == null)
				return false;
			
			//Configura il controllo
			c.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// With DockStyle.Fill the control fills the whole form, and Dock takes precedence over
			// the Anchor set above.
			c.Dock = DockStyle.Fill;
			
			//Imposta il titolo del tab
			if (this.Extension is IVTBDocumentViewExtension)
				base.TabText = (this.Extension as IVTBDocumentViewExtension).Title;
			
			//Aggiunge il controllo
			base.Controls.Add(c);
			
			// The control is added only after every check has passed, so true means the
			// extension's control is hosted in the form.
			return true;
			
		}
		
		//*******************************************************************
		//* SaveContent : salva il contenuto della form
		//*******************************************************************
		public override bool SaveContent() {
			
			//Esci se l'estensione non esiste
			if (this.Extension == null)
				return false;
			
			//Esci se l'estensione non è una vista documento
			if (!(this.Extension is IVTBDocumentViewExtension))
				return false;
			
			//Richiama la funzione
			return (this.Extension as IVTBDocumentViewExtension).SaveContent();
			
		}

		//***************************************************
		//* Clean up any resources being used.
		//***************************************************
		protected override void Dispose(bool disposing) {
			
			if (disposing && components != null) {
				components.Dispose();
			}
			
			base.Dispose(disposing);
			
		}
		
		#region Windows Form Designer generated code
		
		//***************************************************
		//* Required method for Designer support - do not modify
		//* the contents of this method with the code editor.
		//***************************************************
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

		//***************************************************
		//* PROPRIETA' PRIVATE
		//***************************************************
		//estensione
		private IVTBViewExtension _extension;
		
		//componenti
		private System.ComponentModel.IContainer components;
		
	}
	
	
}
