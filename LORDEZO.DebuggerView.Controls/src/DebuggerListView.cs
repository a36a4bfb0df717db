using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Velrazo.TreeListView;
using Velrazo.Core.Globalization;
using LORDEZO.Debugger;
using LORDEZO.Core.Project;
using LORDEZO.Debugger.Common;

namespace LORDEZO.DebuggerView.Controls
{
    /// <summary>
    /// Implementa una lista dendo viene visualizzato lo stato della tabella debug di un programma ELSAVIA in esecuzione (OnLine)
    /// Implements a listview wih shows the state of the debug table of a ELSAVIA program running (OnLine).
    /// </summary>
    public class DebuggerListView : PxTreeListView
    {        
        // Colonne
        private PxTreeListViewColumn colName;
        private PxTreeListViewColumn colValue;


        /// <summary>
        /// Inizializza la classe
        /// Initializes the class
        /// </summary>
        public DebuggerListView() : base()
        {
            // Value edits go through these handlers, which either write to the controller or
            // cancel the in-place editor.
            SubItemBeginEdit += This_SubItemBeginEdit;
            SubItemEndEdit += This_SubItemEndEdit;

            this.DragEnter += DebuggerListView_DragEnter;
            this.DragDrop += DebuggerListView_DragDrop;

            // Without AllowDrop the DragEnter and DragDrop handlers are never raised.
            AllowDrop = true;
        }

        /// <summary>
        /// Restituisce e imposta il progetto da visualizzare
        /// Gets and sets the project to view
        /// </summary>
        public ELSAVIAProjectManager Project { get; set; } = null;



        /// <summary>
        /// Viene chiamato quando si effettua il rilascio dell'icona trascinata
        /// It is called when the dragged icon is released
        /// </summary>
        /// <param name="sender">Mittente / Sender</param>
        /// <param name="e">Evento / Event</param>
        private void DebuggerListView_DragDrop(object sender, DragEventArgs e)
        {
            var formats = e.Data.GetFormats();
            // Only the text format is read; drops carrying any other format are ignored.
            object o = e.Data.GetData(DataFormats.Text);
            if (o == null) return;

            var sl = o as string;
            // An empty string names no variable, so nothing is added.
            if (string.IsNullOrEmpty(sl)) return;

            AddDebugItem(sl);           
        }

        private void DebuggerListView_DragEnter(object sender, DragEventArgs e)
        {
            var arg = e.AllowedEffect;

            // The Copy effect is always granted. If the effect stayed None, DragDrop would not
            // fire.
            e.Effect = DragDropEffects.Copy;


        }

        /// <summary>
        /// Aggiorna le colonne / Updates the columns
        /// </summary>
        public void UpdateColumns()
        {
            // This rebuilds the columns from scratch, so calling it again does not duplicate them.
            Columns.Clear();

            colName = new PxTreeListViewColumn();           
            colName.Width = 200;
            colName.AllowItemsSort = true;

            colValue = new PxTreeListViewColumn();
            colValue.Width = 100;
            colValue.AllowItemsSort = false;

            Columns.AddRange(new PxTreeListViewColumn[] { colName, colValue});

            // The column texts are set only after the column fields exist. UpdateColumnsText needs
            // colName and colValue already built, so UpdateColumns must run first.
            UpdateColumnsText();
        }

        /// <summary>
        /// Aggiorna i testi delle colonne
        /// Updates the columns text
        /// </summary>
        public void UpdateColumnsText()
        {
            var lc = Locale.Instance;
            colName.Text = lc["@_Nome"];
            colValue.Text = lc["@_Valore"];

            this.Refresh();
        }

        /// <summary>
        /// Aggiunge una variabile all'elenco delle variabili da esaminare in modo continuo (debug)
        /// per soddisfare questo requisito la classe richiama un metodo della classe ELSAVIADebugger
        /// Add a variable to the list of variables to be examined continuously (debug),
        /// to meet this requirement the class calls a method of the ELSAVIADebugger class
        /// </summary>
        /// <param name="str">ELSAVIA variable/struct net name to add</param>        
        public bool AddDebugItem(string str)
        {
            // Verifica se sia presente un progetto
            // Verifies if present a project
            if (Project == null) return false;

            // Verifica se sia presente un debugger
            // Verifies if present a debugger.
            if (Project.Debugger == null) return false;

            // The lookup uses the name before the first '(', so "Speed(3)" is looked up as
            // "Speed". A '(' at index 0 is not cut, because b must be above 0. The uncut string is
            // still what gets passed to AddVariable later for plain variables.
            var varName = str;
            var b = varName.IndexOf('(');
            if (b > 0) varName = varName.Substring(0, b);

            var v = Project.Debugger.FindVariable(varName);
            if (v == null) return false;

            // Se si tratta di una struttura richiede la lista delle variabili membro
            //In case it is a structure, it requires the list of member variables.
            if (v.IsStruct)
            {
                // For a structure the dialog picks which members to watch. A cancelled dialog or
                // an empty selection returns false and leaves the debugger untouched.
                var f = new StructDataForm();
                f.Variable = v;
                if (f.ShowDialog() != DialogResult.OK) return false;
                if (f.DebugVariables.Count <= 0) return false;
                foreach (var s in f.DebugVariables) Project.Debugger.AddVariable(s);
                UpdateItems();
                return true;
            }

            // Se si tratta di un vettore di strutture richiede la lista delle variabili membro
            // In case it is a structure vector it requires the list of member variables
            if (v.IsVector)
            {
                var f = new VectorDataForm();
                f.Variable = v;
                if (f.ShowDialog() != DialogResult.OK) return false;
                if (f.DebugVariables.Count <= 0) return false;
                foreach (var s in f.DebugVariables) Project.Debugger.AddVariable(s);
                UpdateItems();
                return true;
            }

            // Plain variables are registered under the full dropped string, including any part in
            // parentheses. The view is refreshed only if the debugger accepts it.
            if (!Project.Debugger.AddVariable(str)) return false;

            // Aggiorna la view
            // Updates the view
            UpdateItems();
            return true;
        }

        /// <summary>
        /// Rimuove gli item attualmente selezionati
        /// Removes the currently selected items
        /// </summary>
        public void RemoveSelectedItems()
        {
            // Verifica se sia presente un progetto
            // Verifies if present a project
            if (Project == null) return;

            // Verifica se sia presente un debugger
            // Verifies if present a debugger.
            if (Project.Debugger == null) return;

            // An item leaves the list only when the debugger also drops the variable, so the list
            // never shows a variable that is no longer watched and never hides one that still is.
            var seList = SelectedItems;
            if (seList == null) return;

            if (seList.Count <= 0) return;

            foreach (var p in seList)
            {
                if (Project.Debugger.RemoveVariable(p.Text)) Items.Remove(p);         
            }
        }

        /// <summary>
        /// Pulisce la lista
        /// Clears the list.
        /// </summary>
        public void ClearItems()
        {
            // Verifica se sia presente un progetto
            // Verifies if present a project
            if (Project == null) return;

            // Verifica se sia presente un debugger
            // Verifies if present a debugger.
            if (Project.Debugger == null) return;

            // Every item is unregistered from the debugger, and then the list is cleared whatever
            // RemoveVariable returned.
            if (Items.Count <= 0) return;

            foreach (var p in Items)
            {
                Project.Debugger.RemoveVariable(p.Text);
            }

            Items.Clear();
        }

        /// <summary>
        /// Aggiorna gli item del controllo.
        /// Updates the control items.
        /// </summary>
        public void UpdateItems()
        {
            // Verifica se sia presente un progetto
            // Verifies if present a project
            if (Project == null) return;

            // Verifica se sia presente un debugger
            // Verifies if present a debugger.
            if (Project.Debugger == null) return;

            // The list is rebuilt from the debugger's own names, so it mirrors the debugger after
            // any add or remove.
            Items.Clear();

            foreach (var s in Project.Debugger.GetVariableNames())
            {
                var i = new PxTreeListViewItem(s, 0);                
                // Tag holds whether the item is a bit. It defaults to false when the name cannot
                // be resolved to a variable.
                i.Tag = false;

                var v = Project.Debugger.FindVariable(s);
                if (v != null) i.Tag = v.IsBit;

                // The value is added as the first extra subitem, so it sits at index 1.
                // UpdateItemValues and the begin-edit check both rely on that index.
                Items.Add(i);
                i.SubItems.Add(Project.Debugger.GetVariableValue(s));
            }
        }

        /// <summary>
        /// Aggiorna i valori delle variabili
        /// Updates the variables values
        /// </summary>
        public void UpdateItemValues()
        {
            // Verifica se sia presente un progetto
            // Verifies if present a project
            if (Project == null) return;

            // Verifica se sia presente un debugger
            // Verifies if present a debugger.
            if (Project.Debugger == null) return;

            // Only the value texts are replaced. The item set itself is not rebuilt here.
            foreach (var i in Items)
            {
                var value = Project.Debugger.GetVariableValue(i.Text);
                i.SubItems[1].Text = value;
            }

            // Invalidate schedules a repaint instead of drawing now, which suits frequent polling.
            this.Invalidate();
        }

        /// <summary>
        /// Viene chiamato quando l'utente inizia l'editing di un subitem.
        /// Called when the user begins the editing of a subitem.
        /// </summary>
        /// <param name="sender">Mittente / Sender</param>
        /// <param name="e">Evento / Event</param>
        private void This_SubItemBeginEdit(object sender, PxTreeListViewEventArgs e)
        {
            var item = Items[e.IdItem];
            // Scrittura possibile solo su subitem 1 (colonna valore)
            // Write possible only on subitem 1 (value column)
            if (e.IdSubItem != 1) { e.Cancel = true; return; }

            // Verifica se sia presente un debugger
            // Verifies if present a debugger.
            if (Project.Debugger == null) { e.Cancel = true; return; }

            // Verifica se la variabile e presente tra quelle presenti nel debugger            
            var dv = Project.Debugger.FindVariable(item.Text);
            if (dv == null) { e.Cancel = true; return; }

            // Se non si tratta di un bit l'editing procede normalmente, altrimenti la scrittura alterna il valore del bit
            // If it is not a bit the editing goes on normally, otherwise the writing alternates the value of the bit
            if (!dv.IsBit) return;

            // For bits the text editor never opens. Instead the click toggles the value on the
            // controller.
            e.Cancel = true;

            var value = Project.Debugger.GetVariableValue(item.Text);
            // With no readable value the current state is unknown, so no toggle is written.
            if (string.IsNullOrEmpty(value)) return;

            // The comparison ignores case, so "True" and "TRUE" both become "false". Any other
            // text, such as "0", leads to writing "true".
            if (string.Compare(value, "true", true) == 0) dv.Write(Project.Debugger, "false");
            else dv.Write(Project.Debugger, "true");
        }

        /// <summary>
        /// Viene chiamato quando l'utente termina l'editing di un subitem
        /// Called when the user finishes editing a subitem
        /// </summary>
        /// <param name="sender">Mittente / Sender</param>
        /// <param name="e">Evento / Event</param>
        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            var item = Items[e.IdItem];            

            // Verifica se sia presente un debugger
            // Verifies if present a debugger.
            if (Project == null) return;
            if (Project.Debugger == null) return;

            var dv = Project.Debugger.FindVariable(item.Text);
            if (dv == null) return;            
            

            // The text is written as the user typed it. Turning it into the variable's type is
            // left to Write.
            dv.Write(Project.Debugger, e.NewText);
        }
    }
}
