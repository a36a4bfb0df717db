using System.Windows.Forms;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Panels;

namespace LORDEZO.Forms.Panels {
	//********************************************************************
	//* ELSAVIAToolboxPanel : pannello della toolbox
	//********************************************************************
	public class ELSAVIAToolboxPanel : ELSAVIAToolPanel {
		
		//********************************************************************
		//* ELSAVIAToolboxPanel : COSTRUTTORE
		//********************************************************************
		public ELSAVIAToolboxPanel() {
			
			// This InitializeComponent never assigns components, so it stays null and Dispose
			// skips it. The tab text is the raw "@_Toolbox" key until UpdateTitle localizes it.
			this.InitializeComponent();
			
			//Imposta le proprietà del documento
			this.TabText = "@_Toolbox";
		}
		
		//********************************************************************
		//* UpdateTitle : aggiorna il titolo
		//********************************************************************
		protected override void UpdateTitle() {
			
			//Imposta il titolo
			this.Text = _locale["@_Toolbox"];
			
			//Imposta il titolo del tabstrip
			this.TabText = _locale["@_Toolbox"];
		}
		
		//********************************************************************
		//* GetRequestedHelpText : restituisce il testo della guida relativo al documento
		//********************************************************************
		public override ELSAVIAHelpReference GetRequestedHelpText() {
			
			// "toolbox_panel" is the help topic key for this panel.
			return new ELSAVIAHelpReference("toolbox_panel");
			
		}
		
		//*****************************************************
		//* Clean up any resources being used.
		//******************************************************************
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		//*****************************************************
		//* Required method for Designer support - do not modify
		//* the contents of this method with the code editor.
		//******************************************************************
		private void InitializeComponent() {
			
			this.SuspendLayout();
			
			// 
			// ELSAVIAToolboxPanel
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

			this.ClientSize = new System.Drawing.Size(284, 367);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "ELSAVIAToolboxPanel";

			this.Text = "ELSAVIAToolboxPanel";
			
			this.ResumeLayout(false);
			
		}
		#endregion
		
		//*****************************************************
		//* PROPRIETA' PRIVATE
		//******************************************************************
		//componenti
		private System.ComponentModel.IContainer components;
		
		//progetto mostrato dal pannello
		public LORDEZO.Core.Project.ELSAVIAProjectManager Project { get; set; }
		
	}
}
