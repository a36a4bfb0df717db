using System;
using System.Windows.Forms;
using Velrazo.Core.Globalization;
using LORDEZO.Core.Finder;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Help;

namespace LORDEZO.Core.Panels {
	//********************************************************************
	//* ELSAVIAFindPanel : lista dei risultati della ricerca
	//********************************************************************
	public class ELSAVIAFindPanel : ELSAVIAToolPanel, IVTBFindProvider {
		
		//Delegate per l'aggiunta di link di riferimento
		protected delegate void AddReferenceDelegate(ELSAVIAReference re2);
		
		//********************************************************************
		//* ELSAVIAFindPanel : COSTRUTTORE
		//********************************************************************
		public ELSAVIAFindPanel() {
			
			// The tab text is the raw "@_Cerca" key until UpdateTitle replaces it with the
			// localized text.
			InitializeComponent();
			
			//Imposta le proprietà del documento
			this.TabText = "@_Cerca";
			
		}
		
		//********************************************************************
		//* Provider : provider dei dati per il selezionamento
		//********************************************************************
		public IVTBFindListProvider Provider {
			
			get { 
				
				return this._provider;
				
			}
			
			// While Provider is null, double-clicking a result does nothing.
			set { 
				
				this._provider = value;
				
			}
		}
		
		//*********************************************************************
		//* AddReference : aggiunge una reference alla lista
		//* ASYNC
		//*********************************************************************
		public void AddReference(ELSAVIAReference re) {
			
			// A call from a worker thread is posted to the UI thread and returns at once. Posted
			// calls run in the order they were queued, so a Clear followed by several AddReference
			// calls from the same worker keeps its order. BeginInvoke needs the panel's window
			// handle to exist.
			if (!InvokeRequired) {
				
				//Aggiungi direttamente il riferimento
				this.elsaviaFindList.AddReference(re);
				
			}
			else {
				
				//Aggiungi la reference chiamandosi in modo asincrono
				base.BeginInvoke(new AddReferenceDelegate(AddReference), new object[]{re});
				
			}
			
		}
		
		//*********************************************************************
		//* Clear : pulisce la lista
	    //* ASYNC
		//*********************************************************************
		public void Clear() {
			
			// This uses the same rule as AddReference. The posted call re-enters Clear on the UI
			// thread, where it runs directly.
			if (!InvokeRequired) {
				
				//Svuota direttamente la lista
				elsaviaFindList.Items.Clear();
				
			}
			else {
				
				//Svuota la lista chiamandosi in modo asincrono
				base.BeginInvoke(new MethodInvoker(Clear));
				
			}
			
		}
		
		//********************************************************************
		//* UpdateTitle : aggiorna il titoli
		//********************************************************************
		protected override void UpdateTitle() {
			
			//Imposta il titolo
			this.Text = _locale["@_Cerca"];
			
			//Imposta il titolo del tabstrip
			this.TabText = _locale["@_Cerca"];
			
		}
		
		//********************************************************************
		//* GetRequestedHelpText : restituisce il testo della guida relativo al documento
		//********************************************************************
		public override ELSAVIAHelpReference GetRequestedHelpText() {
			
			ELSAVIAHelpReference re = new ELSAVIAHelpReference("find_panel");
			return re;
			
		}
		
		//********************************************************************
		//* elsaviaFindList_DoubleClick
		//********************************************************************
		private void elsaviaFindList_DoubleClick(object sender, EventArgs e) {

			//Esci se non c'è il provider
			if (this.Provider == null)
				return;
			
			//Restituisce l'item selezionato
			ListViewItem lvi = this.elsaviaFindList.SelectedItem;
			// Nothing happens unless exactly one result is selected.
			if (lvi == null)
				return;
			
			//Restituisce il tag
			ELSAVIAReference re = lvi.Tag as ELSAVIAReference;
			if (re == null)
				return;
			
			//Splitta il riferimento
			ELSAVIAReference re2 = ELSAVIAPathObjectSplitter.SplitPath(re, null);
			// Unlike the error panel, the path is resolved without a project. If it cannot be
			// resolved, nothing is selected.
			if (re2 == null)
				return;
			
			//Seleziona
			this.Provider.SelectFindData(re2);
			
		}
		
		//***************************************************
		//* Clean up any resources being used.
		//***************************************************
		protected override void Dispose(bool disposing) {
			
			// components is never assigned in this class, so only the base dispose does any work.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code

		//***************************************
		//* Required method for Designer support - do not modify
		//* the contents of this method with the code editor.
		//***************************************
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIAFindPanel));
			this.elsaviaFindList = new LORDEZO.Core.Finder.ELSAVIAFindList();
			this.SuspendLayout();
			// 
			// elsaviaFindList
			// 
			this.elsaviaFindList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.elsaviaFindList.FullRowSelect = true;
			this.elsaviaFindList.GridLines = true;
			this.elsaviaFindList.HideSelection = false;
			this.elsaviaFindList.Location = new System.Drawing.Point(0, 0);
			this.elsaviaFindList.MultiSelect = false;
			this.elsaviaFindList.Name = "elsaviaFindList";
			this.elsaviaFindList.Size = new System.Drawing.Size(284, 264);
			this.elsaviaFindList.TabIndex = 0;
			this.elsaviaFindList.UseCompatibleStateImageBehavior = false;
			this.elsaviaFindList.View = System.Windows.Forms.View.Details;
			this.elsaviaFindList.DoubleClick += new System.EventHandler(this.elsaviaFindList_DoubleClick);
			// 
			// ELSAVIAFindPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(284, 264);
			this.Controls.Add(this.elsaviaFindList);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ELSAVIAFindPanel";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottomAutoHide;
			this.TabText = "@_Cerca";
			this.Text = "@_Cerca";
			this.ResumeLayout(false);
		}
		#endregion

		//***************************************************
		//* PROPRIETA' PRIVATE
		//***************************************************
		//Provider
		private IVTBFindListProvider _provider;
		
		//Componenti
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Each item's Tag holds the ELSAVIAReference that the double-click handler reads.
		/// </summary>
		private LORDEZO.Core.Finder.ELSAVIAFindList elsaviaFindList;
		
	}
}
