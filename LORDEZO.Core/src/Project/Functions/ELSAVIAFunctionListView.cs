using System;
using System.Collections;
using System.Windows.Forms;
using Velrazo.Core.Globalization;
using ValmeTix.Data;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.Core.Project.Functions {
	
	//********************************************************************
	//* ELSAVIAFunctionListView : ListView che elenca tutte le funzioni
	//* presenti all'interno del progetto
	//********************************************************************
	public class ELSAVIAFunctionListView : ListView, IComparer {
		
		
		//********************************************************************
		//* ELSAVIAFunctionListView : COSTRUTTORE
		//* 
		//* PARAMETRI
		//* nessuno
		//********************************************************************
		public ELSAVIAFunctionListView() {
			
			// Compare reads _settings.FunctionSortType, so the settings object must be assigned
			// before this control becomes its own sorter and any sort can run.
			this._settings = ELSAVIAServiceManager.SettingsService;
			
			//Aggiorna le colonne della listview
			this.UpdateColumns();
			
			//Configura la proprietà che realizza l'ordinamento automatico
			this.ListViewItemSorter = this;
			// The chosen order is written to the shared settings object, not kept in this control.
			// Compare reads it back from there, so a change made elsewhere to FunctionSortType
			// also changes the order on the next Sort.
			this.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(This_ColumnClick);
			
		}
		
		//*********************************************************************
		//* This_ColumnClick
		//********************************************************************
		private void This_ColumnClick(object sender, ColumnClickEventArgs e) {
			
			// Column 0 is the name column and column 1 the document column, in the order
			// UpdateColumns adds them. Clicks on other columns do nothing. The order is always
			// ascending, so clicking the same column again does not reverse it.
			if (e.Column == 0) {
				
				//Ordina per nome
				this._settings.FunctionSortType = FunctionSortType.Name;
				this.Sort();
				return;
				
			}
			
			if (e.Column == 1) {
				
				//Ordina per documento
				this._settings.FunctionSortType = FunctionSortType.Module;
				this.Sort();
				return;
				
			}
			
		}
		
		//********************************************************************
		//* Project: progetto da visualizzare
		//********************************************************************
		public ELSAVIAProjectManager Project {
			
			get {
				
				return this._project;
				
			}
			
			set {
				
				this._project = value;
				
			}
			
		}
		
		//********************************************************************
		//* SelectedItem : restituisce l'oggetto ListViewItem selezionato
		//********************************************************************
		public ListViewItem SelectedItem {
			
			// Returns null unless exactly one item is selected. MultiSelect is turned off in
			// UpdateColumns, so at most one item can be selected.
			get { 
				
				//Esci se non ci sono elementi selezionati
				if (this.SelectedItems.Count != 1)
					return null;
				
				return this.SelectedItems[0];
				
			}
			
		}
		
		//********************************************************************
		//* SelectedReference : restituisce il riferimento relativo
		//* all'elemento selezionato
		//********************************************************************
		public ELSAVIAReference SelectedReference {
			
			get {
				
				ListViewItem lvi = this.SelectedItem;
				if (lvi == null)
					return null;
				
				// Null when the item's Tag is not a ELSAVIAReference.
				return lvi.Tag as ELSAVIAReference;
				
			}
			
		}

		//********************************************************************
		//* UpdateColumns
		//* 
		//* PARAMETRI
		//* nessuno
		//********************************************************************
		public void UpdateColumns() {
			
			//Configura alcune caratteristiche della ListView
			this.FullRowSelect = true;
			// UpdateColumns clears and recreates both headers, so _colName and _colRef always
			// point at the current columns when UpdateColumnsText runs.
			this.GridLines = true;
			this.View = View.Details;
			this.Sorting = SortOrder.Ascending;
			this.MultiSelect = false;
			
			//Svuota la lista delle colonne
			this.Columns.Clear();
			
			//Crea la prima colonna
			this._colName = new ColumnHeader();
			// Widths in pixels: the name column is 150 and the document column 200.
			this._colName.Width = 150;
			this.Columns.Add(this._colName);
			
			//Crea la seconda colonna
			this._colRef = new ColumnHeader();
			this._colRef.Width = 200;
			this.Columns.Add(this._colRef);

			//Aggiorna i dati della listview
			this.UpdateColumnsText();
			
		}
		
		//********************************************************************
		//* UpdateColumnsText
		//* 
		//* PARAMETRI
		//* nessuno
		//********************************************************************
		public void UpdateColumnsText() {
			
			Locale loc = Locale.Instance;
			
			// Any failure while looking up the localized text is swallowed, and the headers keep
			// the text they already had.
			try {
				
				//Imposta i nomi
				this._colName.Text = loc["@_Funzione"];
				this._colRef.Text = loc["@_Documento"];
				this.Refresh();
				
			}
			catch {
				
			}
			
		}
		
		//********************************************************************
		//* UpdateFunctions : aggiorna la lista delle funzioni presenti
		//* all'interno del progetto
		//********************************************************************
		public void UpdateFunctions() {
			
			//Svuota la listview
			this.Items.Clear();
			
			//Esci in caso di errori
			if (this.Project == null)
				return;
			
			//Comunica alla listview di rimanere 'ferma' per aggiungere in modo più veloce
			//gli elementi
			this.BeginUpdate();

			//Scorri tutti i documenti presenti all'interno del progetto che contegono
			//riferimenti a funzioni
			foreach (string docName in this.Project.Functions.Keys) {
				
				//Crea un link diretto con il documento
				ValmeTixPOU pou = this.Project.POUDocuments.Find(docName);
				// A document that appears in Functions but cannot be found among the POU documents
				// is skipped, along with all of its functions.
				if (pou == null)
					continue;
				
				//Scorri tutte le funzioni presenti all'interno del documento
				foreach (ELSAVIAFunction func in this.Project.Functions[docName].Values) {
					
					//Crea un nuovo nodo di tipo list
					ListViewItem node = new ListViewItem(func.Name);
					
					//Crea un nuovo riferimento
					ELSAVIAReference re = new ELSAVIAReference();
					
					//Imposta la variabile come riferimento per la stessa
					re = ELSAVIAPathObjectSplitter.CreateFromPOU(pou, func.Line, 0);
					
					//Aggiunge la colonna di riferimento
					node.SubItems.Add(re.DocName);
					
					//Imposta il riferimento come tag
					node.Tag = re;
					
					//Aggiunge l'elemento alla lista delle funzioni complessive
					this.Items.Add(node);
					
				}
				
			}
			
			//Fine delle modifiche alla listview
			this.EndUpdate();

		}
		
		//********************************************************************
		//* Compare : procedura chiamata per effettuare il confronto fra due
		//* oggetti di tipo ListItem
		//********************************************************************
		public int Compare(object x, object y) {
			
			// Items that are not ListViewItems, or whose Tag is not a ELSAVIAReference, compare as
			// equal. This leaves their relative order to the sort.
			int ret = 0;
			
			//Restituisce gli elementi
			ListViewItem lvi1 = x as ListViewItem;
			if (lvi1 == null)
				return 0;
			
			//Restituisce il riferimento
			ELSAVIAReference ref1 = lvi1.Tag as ELSAVIAReference;
			if (ref1 == null)
				return 0;
			
			//Restituisce gli elementi
			ListViewItem lvi2 = y as ListViewItem;
			if (lvi2 == null)
				return 0;

			//Restituisce il riferimento
			ELSAVIAReference ref2 = lvi2.Tag as ELSAVIAReference;
			if (ref2 == null)
				return 0;
			
			//Ordinamento a seconda delle impostazioni
			switch (this._settings.FunctionSortType) {
				
				// The comparison ignores case, so "abc" and "ABC" are equal.
				case FunctionSortType.Name:
					
					//Ordina per nome
					return string.Compare(lvi1.Text, lvi2.Text, true);

				// Sorts by document and then by name, both ignoring case. For example, ("Main",
				// "b") and ("main", "A") have equal documents, so "A" sorts before "b".
				case FunctionSortType.Module:
					
					//Ordina prima per documento e poi per nome
					ret = string.Compare(ref1.DocName, ref2.DocName, true);
					
					//In caso di documento uguale ordina per nome
					if (ret == 0) 
						return string.Compare(lvi1.Text, lvi2.Text, true);
						
					return ret;
						
				// An unknown sort type makes all items compare as equal.
				default:
					return 0;
					
			}
			
		}

		//***********************************************
		//* PROPRIETA' PRIVATE
		//***********************************************
		//Progetto generico
		private ELSAVIAProjectManager _project;
		
		//Intestazioni
		private ColumnHeader _colName;
		private ColumnHeader _colRef;
		
		//Impostazioni dell'utente
		private ELSAVIASettings _settings;

	}
	
}
