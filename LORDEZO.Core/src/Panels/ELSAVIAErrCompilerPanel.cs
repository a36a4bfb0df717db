using System;
using System.Windows.Forms;
using Velrazo.Core.Globalization;
using LORDEZO.Core.CodeGenerator;
using LORDEZO.Core.Controls;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.Core.Panels {
	//********************************************************************
	//* ELSAVIAErrCompilerPanel : lista degli errori e dei warnings
	//********************************************************************
	public class ELSAVIAErrCompilerPanel : ELSAVIAToolPanel {
		
		//Delegate per l'aggiornamento della lista provenendo da un altro thread
		public delegate void UpdateListDelegate(IVTBCodeGenerator c);
		
		//Delegate per lo svuotamento della lista provenendo da un altro thread
		public delegate void ClearListDelegate();
		
		//********************************************************************
		//* ELSAVIAErrCompilerPanel : COSTRUTTORE
		//* 
		//* PARAMETRI
		//* nessuno
		//********************************************************************
		public ELSAVIAErrCompilerPanel() {
			
			// The check boxes are created in InitializeComponent, so it must run before they are
			// used below.
			this.InitializeComponent();
			
			//Imposta le proprietà del documento
			this.TabText = "@_Lista errori";
			
			//Restituisce l'oggetto impostazioni
			this._settings = ELSAVIAServiceManager.SettingsService;
			
			//Imposta alcuni valori
			this.cbErrors.Checked = true;
			// Checking the boxes raises CheckedChanged, which calls UpdateList. Project is still
			// null at this point, so those calls and the one below return without doing anything.
			this.cbWarning.Checked = true;
			
			//Aggiorna la lista degli errori
			this.UpdateList();
			
		}
		
		//********************************************************************
		//* Project : progetto del bottom panel
		//********************************************************************
		public ELSAVIAProjectManager Project {
			
			get { 
				
				return this._project;
				
			}
			
			// The handlers are removed from the old project before the field is replaced, so its
			// generation events no longer reach this panel. Removing with a new delegate works
			// because delegates compare by target and method. Assigning the same project again
			// therefore does not subscribe twice. The setter does not refresh the list.
			set { 
				
				//Scollega gli eventi del progetto
				if (this._project != null) {
					
					// These removals must stay paired with the subscriptions below.
					this._project.ProjectGenerating -= new ProjectGenerating(ProjectManager_ProjectGenerating);
					this._project.ProjectGenerationFailed -= new ProjectGenerationFailed(ProjectManager_ProjectGenerationFailed);
					
				}

				//Imposta il nuovo progetto
				this._project = value;
				
				//Collega gli eventi del progetto
				if (this._project != null) {
					
					// Generating clears the list, and only a failed generation refills it from the
					// code generator. A successful generation leaves the list empty.
					this._project.ProjectGenerating += new ProjectGenerating(ProjectManager_ProjectGenerating);
					this._project.ProjectGenerationFailed += new ProjectGenerationFailed(ProjectManager_ProjectGenerationFailed);
					
				}

				
			}
			
		}
		
		//********************************************************************
		//* Provider : provider dei dati per il selezionamento
		//********************************************************************
		public IVTBErrorListProvider Provider {
			
			get { 
				
				return this._provider;
				
			}
			
			// While Provider is null, double-clicking an entry does nothing.
			set { 
				
				this._provider = value;
				
			}
		}
		
		//********************************************************************
		//* elsaviaErrorList_DoubleClick
		//********************************************************************
		private void elsaviaErrorList_DoubleClick(object sender, EventArgs e) {

			//Esci se non c'è il provider
			if (this.Provider == null)
				return;
			
			//Restituisce l'item selezionato
			ListViewItem lvi = this.elsaviaErrorList.SelectedItem;
			if (lvi == null)
				return;
			
			//Restituisce il tag
			ELSAVIAReference re = lvi.Tag as ELSAVIAReference;
			if (re == null)
				return;
			
			//Splitta il riferimento
			ELSAVIAReference re2 = ELSAVIAPathObjectSplitter.SplitPath(re, this.Project);
			// The reference is resolved against the current project. If it cannot be resolved,
			// nothing is selected.
			if (re2 == null)
				return;
			
			//Seleziona
			this.Provider.SelectErrorData(re2);
			
		}
		
		//********************************************************************
		//* ProjectManager_ProjectGenerating
		//********************************************************************
		private void ProjectManager_ProjectGenerating(object sender, ELSAVIAProjectManagerEventArgs e) {
			
			//Svuota la lista
			this.ClearList();
			
		}
		
		//********************************************************************
		//* ProjectManager_ProjectGenerationFailed
		//********************************************************************
		private void ProjectManager_ProjectGenerationFailed(object sender, ELSAVIAProjectManagerEventArgs e) {
			
			//Aggiorna gli errori
			this.UpdateList();
			
		}
		
		//********************************************************************
		//* UpdateTitle : aggiorna il titolo
		//********************************************************************
		protected override void UpdateTitle() {
			
			//Imposta il titolo
			this.Text = _locale["@_Lista errori"];
			
			//Imposta il titolo del tabstrip
			this.TabText = _locale["@_Lista errori"];
		}
		
		//********************************************************************
		//* GetRequestedHelpText : restituisce il testo della guida relativo al documento
		//********************************************************************
		public override ELSAVIAHelpReference GetRequestedHelpText() {
			
			ELSAVIAHelpReference re = new ELSAVIAHelpReference("error_panel");
			return re;
			
		}

		//********************************************************************
		//* cbErrors_CheckedChanged
		//********************************************************************
		private void cbErrors_CheckedChanged(object sender, EventArgs e) {
			
			//Aggiorna la lista
			this.UpdateList();
			
		}
		
		//********************************************************************
		//* cbWarning_CheckedChanged
		//********************************************************************
		private void cbWarning_CheckedChanged(object sender, EventArgs e) {
			
			this.UpdateList();
			
		}
		
		//*********************************************************************
		//* UpdateList: Aggiorna l'elenco degli errori di compilazione
		//*********************************************************************
		private void UpdateList() {
			
			//Esci se non c'è il progetto
			if (this.Project == null)
				return;
			
			//Esci se non c'è il code generator
			IVTBCodeGenerator comp = this.Project.CodeGenerator;
			// Without a project or a code generator, the list keeps its current contents.
			if (comp == null)
				return;
			
			//Aggiorna la lista
			if (!InvokeRequired) {
				
				//Aggiornamento diretto, senza async
				AsyncUpdateList(comp);
				
				//Esci
				return;
				
			}
			
			//Aggiorna la lista chiamandosi in modo asincrono
			base.BeginInvoke(new UpdateListDelegate(AsyncUpdateList), new object[]{comp});
			
		}

		//*********************************************************************
		//* AsyncUpdateList: aggiorna la lista degli errori dal code generator
		//*********************************************************************
		private void AsyncUpdateList(IVTBCodeGenerator comp) {
			
			//Svuota la listview
			this.elsaviaErrorList.Items.Clear();
			
			//Azzera il numero di errori e di wranings
			int errCount = 0;
			// The counts include filtered-out items, so the buttons show totals. For example, 3
			// errors with the Errors button unchecked still show "3 Errori". References that are
			// neither errors nor warnings are always listed and are never counted.
			int warnCount = 0;
			
			//Crea un riferimento per ogni errore
			foreach (ELSAVIAReference re in comp.References) {
				
				//Elenca solo gli errori se il filtro è valido
				if (re.ReferenceType == ReferenceType.rtERROR) {
					
					//Riferimento errore
					if (this.cbErrors.Checked)
						this.elsaviaErrorList.AddReference(re);
					
					//Aggiorna il conteggio
					errCount++;
					
				}
				
				//Riferimento warning
				else if (re.ReferenceType == ReferenceType.rtWARNING) {
					
					//Riferimento warning
					if (this.cbWarning.Checked)
						this.elsaviaErrorList.AddReference(re);

					//Aggiorna il conteggio
					warnCount++;
					
				}
				
				//messaggi generici
				else {
					
					//aggiungi il riferimento errore
					this.elsaviaErrorList.AddReference(re);
				}
			}

			//aggiorna il numero di errori e warnings
			string s = errCount.ToString() + " " + ELSAVIAServiceManager.LocaleService["@_Errori"];
			// The button text becomes the count, a space, and the localized word, for example "2
			// Errori". This replaces the raw "@_Errori" key set by the designer.
			this.cbErrors.Text = s;
			
			s = warnCount.ToString() + " " + ELSAVIAServiceManager.LocaleService["@_Warning"];
			this.cbWarning.Text = s;
			
		}

		//*********************************************************************
		//* ClearList
		//*********************************************************************
		private void ClearList() {
			
			// Generation events may arrive on a worker thread. BeginInvoke queues the call on the
			// UI thread, where InvokeRequired is false, and returns without waiting. The window
			// handle must already exist for BeginInvoke to work.
			if (!InvokeRequired) {
				
				this.elsaviaErrorList.Items.Clear();
				
			}
			else {
				
				//Svuota la lista chiamandosi in modo asincrono
				base.BeginInvoke(new ClearListDelegate(ClearList));
				
			}
			
		}
		
		//*********************************************************************
		//* Clean up any resources being used.
		//*********************************************************************
		protected override void Dispose( bool disposing ) {
			// The same thread rule applies in UpdateList. The code generator is captured when the
			// call is made, but the check box filters are read later, when AsyncUpdateList runs on
			// the UI thread.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		//*********************************************************************
		//* Required method for Designer support - do not modify
		//* the contents of this method with the code editor.
		//*********************************************************************
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIAErrCompilerPanel));
			this.elsaviaErrorList = new LORDEZO.Core.Controls.ELSAVIAReferencesListView();
			this.cbErrors = new System.Windows.Forms.CheckBox();
			this.cbWarning = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// elsaviaErrorList
			// 
			this.elsaviaErrorList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.elsaviaErrorList.FullRowSelect = true;
			this.elsaviaErrorList.GridLines = true;
			this.elsaviaErrorList.HideSelection = false;
			this.elsaviaErrorList.Location = new System.Drawing.Point(2, 38);
			this.elsaviaErrorList.MultiSelect = false;
			this.elsaviaErrorList.Name = "elsaviaErrorList";
			this.elsaviaErrorList.Size = new System.Drawing.Size(280, 327);
			this.elsaviaErrorList.TabIndex = 0;
			this.elsaviaErrorList.UseCompatibleStateImageBehavior = false;
			this.elsaviaErrorList.View = System.Windows.Forms.View.Details;
			this.elsaviaErrorList.DoubleClick += new System.EventHandler(this.elsaviaErrorList_DoubleClick);
			// 
			// cbErrors
			// 
			this.cbErrors.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbErrors.Location = new System.Drawing.Point(2, 2);
			this.cbErrors.Name = "cbErrors";
			this.cbErrors.Size = new System.Drawing.Size(90, 30);
			this.cbErrors.TabIndex = 1;
			this.cbErrors.Text = "@_Errori";
			this.cbErrors.UseVisualStyleBackColor = true;
			this.cbErrors.CheckedChanged += new System.EventHandler(this.cbErrors_CheckedChanged);
			// 
			// cbWarning
			// 
			this.cbWarning.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbWarning.Location = new System.Drawing.Point(98, 2);
			this.cbWarning.Name = "cbWarning";
			this.cbWarning.Size = new System.Drawing.Size(90, 30);
			this.cbWarning.TabIndex = 2;
			this.cbWarning.Text = "@_Warning";
			this.cbWarning.UseVisualStyleBackColor = true;
			this.cbWarning.CheckedChanged += new System.EventHandler(this.cbWarning_CheckedChanged);
			// 
			// ELSAVIAErrCompilerPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(284, 367);
			this.Controls.Add(this.cbWarning);
			this.Controls.Add(this.cbErrors);
			this.Controls.Add(this.elsaviaErrorList);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ELSAVIAErrCompilerPanel";
			this.ResumeLayout(false);
		}
		#endregion
		
		//*********************************************************************
		//* PROPRIETA' PRIVATE
		//*********************************************************************
		//Impostazioni
		private LORDEZO.Core.Services.Settings.ELSAVIASettings _settings;
		
		//Progetto
		private ELSAVIAProjectManager _project;
		
		//Provider
		private IVTBErrorListProvider _provider;
		
		//Componenti
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// elsaviaErrorList shows only the references passed through AddReference in AsyncUpdateList.
		/// Each item's Tag holds the ELSAVIAReference that the double-click handler reads.
		/// </summary>
		private LORDEZO.Core.Controls.ELSAVIAReferencesListView elsaviaErrorList;
		private System.Windows.Forms.CheckBox cbErrors;
		private System.Windows.Forms.CheckBox cbWarning;
		
	}
}
