using System.Collections.Generic;
using System.Windows.Forms;
using Velrazo.Core;
using Velrazo.TreeListView;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Help;

namespace LORDEZO.Core.Panels {
	//********************************************************************
	//* ELSAVIADebuggerPanel : lista dati debugger
	//********************************************************************
	public class ELSAVIADebuggerPanel : ELSAVIAToolPanel {
		
		//********************************************************************
		//* ELSAVIADebuggerPanel : COSTRUTTORE
		//* 
		//* PARAMETRI
		//* nessuno
		//********************************************************************
		public ELSAVIADebuggerPanel() {
			
			// InitializeComponent must run before InitializeColumns, which uses lvDebugDati. The
			// tab text set next is the raw "@_Dati debugger" key until UpdateTitle replaces it
			// with the localized text.
			InitializeComponent();
			
			//Imposta le proprietà del documento
			base.TabText = "@_Dati debugger";
			
			//Inizializza la lista
			this.InitializeColumns();
			
		}
		
		//********************************************************************
		//* UpdateTitle : aggiorna il titolo
		//********************************************************************
		protected override void UpdateTitle() {
			
			//Imposta il titolo
			this.Text = _locale["@_Dati debugger"];
			
			//Imposta il titolo del tabstrip
			base.TabText = _locale["@_Dati debugger"];
			
			//Aggiorna i titoli delle colonne
			this.UpdateColumnsText();
			
		}
		
		//********************************************************************
		//* GetRequestedHelpText : restituisce il testo della guida relativo al documento
		//********************************************************************
		public override ELSAVIAHelpReference GetRequestedHelpText() {
			
			// "debugger_panel" is the help topic key for this panel.
			ELSAVIAHelpReference re = new ELSAVIAHelpReference("debugger_panel");
			return re;
			
		}
		
		//********************************************************************
		//* imposta l'elenco delle colonne
		//********************************************************************
		protected void InitializeColumns() {
			
			//svuota l'elenco delle colonne
			this.lvDebugDati.Columns.Clear();
			
			//crea le colonne
			this.colName = new PxTreeListViewColumn();
			// The column widths of 180 and 250 take 430 of the 643 px design width. The rest of
			// the width is left empty.
			this.colName.Width = 180;
			
			this.colValue = new PxTreeListViewColumn();
			this.colValue.Width = 250;
			
			//aggiunge l'elenco delle colonne alla lista
			this.lvDebugDati.Columns.AddRange(new PxTreeListViewColumn[]{
			                                  this.colName,
			                                  this.colValue});
			
			//Aggiorna l'elenco delle colonne
			UpdateColumnsText();
			
		}
		
		//********************************************************************
		//* UpdateColumnsText : aggiorna il testo delle colonne
		//********************************************************************
		public void UpdateColumnsText() {
			
			//restituisce l'oggetto locale
			Velrazo.Core.Globalization.Locale loc = Velrazo.Core.Globalization.Locale.Instance;
			
			// colName and colValue are created in InitializeColumns. Calling this method earlier,
			// for example through UpdateTitle, would dereference null columns.
			this.colName.Text = loc["@_Nome"];
			this.colValue.Text = loc["@_Valore"];
			// Repaints the tree list so the new header text is shown.
			this.lvDebugDati.Refresh();
			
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
			this.lvDebugDati = new Velrazo.TreeListView.PxTreeListView();
			this.SuspendLayout();
			// 
			// lvDebugDati
			// 
			this.lvDebugDati.AllowColumnRisize = true;
			this.lvDebugDati.AllowSubitemEdit = true;
			this.lvDebugDati.AutoScroll = true;
			this.lvDebugDati.AutoScrollMinSize = new System.Drawing.Size(0, 22);
			this.lvDebugDati.BackColor = System.Drawing.Color.White;
			this.lvDebugDati.CurrEditor = null;
			this.lvDebugDati.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvDebugDati.EditorProvider = null;
			this.lvDebugDati.HeaderHeight = 20;
			this.lvDebugDati.ImageList = null;
			this.lvDebugDati.ItemHeight = 20;
			this.lvDebugDati.LinesColor = System.Drawing.Color.LightGray;
			this.lvDebugDati.Location = new System.Drawing.Point(0, 0);
			this.lvDebugDati.Name = "lvDebugDati";
			this.lvDebugDati.OwnerDraw = false;
			this.lvDebugDati.SendEvents = true;
			this.lvDebugDati.ShowLines = true;
			this.lvDebugDati.Size = new System.Drawing.Size(643, 216);
			this.lvDebugDati.TabIndex = 0;
			// 
			// ELSAVIADebuggerPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(643, 216);
			this.Controls.Add(this.lvDebugDati);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "ELSAVIADebuggerPanel";
			this.Text = "ELSAVIADebuggerPanel";
			this.ResumeLayout(false);
		}
		#endregion
		
		
		//***************************************************
		//* PROPRIETA' PRIVATE
		//***************************************************
		//componenti
		private System.ComponentModel.IContainer components;
		
		//oggetto lista debugger
		private Velrazo.TreeListView.PxTreeListView lvDebugDati;
		
		//colonne
		private PxTreeListViewColumn colValue;
		private PxTreeListViewColumn colName;
	}
}
