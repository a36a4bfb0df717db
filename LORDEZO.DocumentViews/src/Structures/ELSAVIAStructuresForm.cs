/*
 * Lets the user edit a project's structures and their member items through a toolbar and a tree
 * list. The Manager property connects the form to a structures manager. Setting it rebinds the
 * removal-veto handler, passes the manager's target to the list for the type combo, and rebuilds
 * the rows. Each toolbar handler first changes the manager or a structure collection, then mirrors
 * that change in the list. Edit events write cell text back onto the model objects kept in each
 * row's Tag. Tooltips are translated again from stored keys whenever the shared culture changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LORDEZO.Core.Services.Target;
using Velrazo.Core.Globalization;
using Velrazo.TreeListView;
using LORDEZO.Core.Project.Structures;

namespace LORDEZO.DocumentViews.Structures
{
    public partial class ELSAVIAStructuresForm : UserControl
    {
        /// <summary>
        /// Null until Manager is set. Every add or remove handler throws ApplicationException while
        /// it is null, once its selection check passes and, for removals, after the user confirms.
        /// </summary>
        private ELSAVIAStructuresManager _manager;
        /// <summary>
        /// Maps each toolbar button to its ToolTipText as read at construction. That text is kept
        /// as the localization key, so each culture change translates from the key and never from
        /// text that is already translated.
        /// </summary>
        private Dictionary<ToolStripButton, string> _buttons = new Dictionary<ToolStripButton, string>();

        public ELSAVIAStructuresForm() { 
            InitializeComponent();

            // Only buttons are collected; the separator fails the cast and is skipped.
            foreach(Control c in this.Controls) {
                if (c is ToolStrip) {
                    foreach(var o in (c as ToolStrip).Items) {
                        var b = o as ToolStripButton;
                        if (b == null) continue;
                        _buttons.Add(b, b.ToolTipText);
                    }
                }
            }

            // The list supplies its own combo choices through GetData. The combo editor registered
            // next serves the type cells that were created with that editor type.
            this.slStructures.EditorProvider = slStructures;
            this.slStructures.RegisterEditor(new Velrazo.TreeListView.Editors.PxTreeListViewComboEditor());
            this.slStructures.SubItemBeginEdit += ELSAVIAStructuresListView_SubItemBeginEdit;
            this.slStructures.SubItemEndEdit   += ELSAVIAStructuresListView_SubItemEndEdit;

            Locale.Instance.CultureChanged += Locale_CultureChanged;

            // The column captions are translated once here; after that they follow CultureChanged.
            slStructures.UpdateColumnText();
        }

        private void Locale_CultureChanged(object sender, LocaleEventArgs e)
        {
            Locale loc = Locale.Instance;

            foreach (var b in _buttons.Keys) {
                b.ToolTipText = loc[_buttons[b]];
            }

            this.slStructures.UpdateColumnText();
        }

        /// <summary>
        /// Setting a manager first detaches the handler from the previous one. This stops a
        /// replaced manager from vetoing removals through this form and keeps the handler from
        /// being attached twice. Assigning null clears the list's target and leaves an empty list.
        /// </summary>
        public ELSAVIAStructuresManager Manager { 
            get { return _manager; } 
            set { 
                if ( _manager != null ) { 
                    _manager.StructureRemoving -= Manager_StructureRemoving;
                }
                _manager = value;
                if ( _manager != null ) { 
                    slStructures.Target = _manager.Target;
                    _manager.StructureRemoving += Manager_StructureRemoving;
                } else { 
                    slStructures.Target = null;
                }
                UpdateStructures();
            } 
        }

        /// <summary>
        /// Rebuilds every row from scratch. Existing rows are cleared even when no manager is set,
        /// then each structure is added with its items as child rows.
        /// </summary>
        protected void UpdateStructures()
        {
            slStructures.Items.Clear();
            if (Manager == null) return;
            foreach ( ELSAVIAStructureItemsCollection c in Manager) {
                slStructures.AddStructToList(c);
            }
        }

        /// <summary>
        /// Only command 6 is handled, and it removes the single selected row. With a structure row
        /// selected (no item) it runs the structure removal; with an item row selected it runs the
        /// item removal; with no selection it does nothing. Both paths still ask for confirmation.
        /// </summary>
        public void ExecCommand(int cmd, object[] pars)
        {
            switch (cmd) {
                case 6:
                    if (slStructures.SelectedStruct == null) {
                        return;
                    } else {
                        if (slStructures.SelectedStructItem == null) { 
                            tsbRemoveStruct_Click(this, EventArgs.Empty); 
                        } else { 
                            tsbRemoveItem_Click(this, EventArgs.Empty); 
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds a default item to the selected structure even when one of its item rows is
        /// selected, because SelectedStruct resolves to the top-most parent.
        /// </summary>
        private void tsbAddItem_Click(object sender, EventArgs e)
        {
            ELSAVIAStructureItemsCollection str = slStructures.SelectedStruct;
            if (str == null) return;
            if (this._manager == null) throw new ApplicationException("Gestore variabili non valido");
            ELSAVIAStructureItem i = new ELSAVIAStructureItem();
            i.Name = "Item1";
            i.VarType = "CHAR";
            // The item must be in the collection before AddItemToStruct runs, since that method
            // places the new row using the collection's count including the new item.
            str.Add(i);
            slStructures.AddItemToStruct(str, i);
        }

        private void tsbRemoveItem_Click(object sender, EventArgs e)
        {
            ELSAVIAStructureItemsCollection str = slStructures.SelectedStruct;
            if (str == null) return;
            ELSAVIAStructureItem it = slStructures.SelectedStructItem;
            if (it == null) return;
            if (MessageBox.Show(Locale.Instance["@_Eliminare l'elemento selezionato ?"], Locale.Instance["@_Attenzione"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                if (this._manager == null) throw new ApplicationException("Gestore variabili non valido");
                // The row is removed only when the collection reports that it removed the item.
                if (str.Remove(it)) {
                    slStructures.RemoveItemFromStruct(str, it);
                }
            }
        }

        private void tsbAddStruct_Click(object sender, EventArgs e)
        {
            if ( this._manager == null ) throw new ApplicationException("Gestore variabili non valido");
            ELSAVIAStructureItemsCollection nStr = new ELSAVIAStructureItemsCollection();
            // The structure joins the manager before it gets its default name and its row. It
            // starts with no items, so its row has no children.
            this._manager.Add(nStr);
            nStr.Name = "Struttura1";
            slStructures.AddStructToList(nStr);
        }

        private void tsbRemoveStruct_Click(object sender, EventArgs e)
        {
            ELSAVIAStructureItemsCollection str = this.slStructures.SelectedStruct;
            if (str == null) return;
            if (MessageBox.Show(Locale.Instance["@_Eliminare la struttura selezionata ?"], Locale.Instance["@_Attenzione"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                if (this._manager == null) throw new ApplicationException("Gestore variabili non valido");
                // The row is dropped only when the manager's Remove returns true.
                if (this._manager.Remove(str)) {
                    this.slStructures.RemoveStructFromList(str);
                }
            }
        }

        /// <summary>
        /// Structure rows carry empty type and description cells. Cancelling every column above 0
        /// means only their name can be edited.
        /// </summary>
        private void ELSAVIAStructuresListView_SubItemBeginEdit(object sender, PxTreeListViewEventArgs e)
        {
            PxTreeListViewItem item = this.slStructures.Items[e.IdItem];
            if (item == null) return;
            if ((item.Tag is ELSAVIAStructureItemsCollection) && e.IdSubItem > 0 ) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Writes the edited text back to the model object in the row's Tag. Column 0 is the name,
        /// 1 the type and 2 the description; structures take only the name, and other column
        /// indices are ignored.
        /// </summary>
        private void ELSAVIAStructuresListView_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            PxTreeListViewItem item = this.slStructures.Items[e.IdItem];
            if (item == null) return;
            if (item.Tag != null) {
                if (item.Tag is ELSAVIAStructureItemsCollection && e.IdSubItem == 0 ) {
                    (item.Tag as ELSAVIAStructureItemsCollection).Name = e.NewText;
                }
                if (item.Tag is ELSAVIAStructureItem ) {
                    ELSAVIAStructureItem i = item.Tag as ELSAVIAStructureItem;
                    switch (e.IdSubItem ) {
                        case 0:
                            i.Name = e.NewText;
                            break;
                        case 1:
                            i.VarType = e.NewText;
                            break;
                        case 2:
                            i.Description = e.NewText;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows an error box and vetoes removal of a structure whose name is used as a variable
        /// type. If any link from the manager down to the variables manager is null, the removal
        /// goes ahead.
        /// </summary>
        protected void Manager_StructureRemoving(object sender, ELSAVIAStructuresManagerEventArgs e)
        {
            if (e.Struct == null) return;
            if (_manager == null) return;
            if (_manager.Project == null) return;
            if (_manager.Project.VariablesManager == null) return;
            if (_manager.Project.VariablesManager.ExistVariableWithType(e.Struct.Name)) { 
                MessageBox.Show(Locale.Instance["@_Struttura associata ad una variabile!\nEliminare prima la variabile"],
                    Locale.Instance["@_Errore!"], MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
            }
        }

    }
}
