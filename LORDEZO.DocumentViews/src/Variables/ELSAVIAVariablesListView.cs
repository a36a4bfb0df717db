/*
 * Shows a project's internal variables as rows and keeps them in step with the variables manager
 * bound through the base view's VarsManager. Adding, pasting and removing only call the manager;
 * rows appear or go when the manager raises VariableAdded or VariableRemoved and the overridden
 * handlers below react. In-place cell edits pass through the two sub-item edit handlers hooked in
 * the constructor: the begin handler can cancel a type change on a bits variable, and the end
 * handler writes the text back to the variable and raises the manager's modified events. GetData
 * supplies the choices of the combo and boolean editors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velrazo.Core.Globalization;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.DocumentViews.Variables
{
    /// <summary>
    /// List view of the internal variables of a project; each row's Tag holds its
    /// ELSAVIAInternalVariable and the five columns are name, type, shared, export class and
    /// description, in that order.
    /// </summary>
    public class ELSAVIAVariablesListView : ELSAVIAVariablesTreeListViewBase
    {
        #region membri dati

        /// <summary>
        /// Recreated by each UpdateColumns call; UpdateColumnsText reads them, so it needs
        /// UpdateColumns to have run once.
        /// </summary>
        PxTreeListViewColumn colName;
        PxTreeListViewColumn colType;
        PxTreeListViewColumn colShared;
        PxTreeListViewColumn colExported;
        PxTreeListViewColumn colDescr;

        #endregion

        #region costruttori

        /// <summary>
        /// The edit handlers find their row by using e.IdItem as an index into Items.
        /// </summary>
        public ELSAVIAVariablesListView()
		{
            SubItemBeginEdit += new Velrazo.TreeListView.SubItemBeginEdit(This_SubItemBeginEdit);
            SubItemEndEdit += new Velrazo.TreeListView.SubItemEndEdit(This_SubItemEndEdit);
        }

        #endregion

        #region membri pubblici        

		public void AddNewVariable()
		{
            // -1 is passed when nothing is selected, otherwise the index just after the first selected
            // row is used as the insertion position.
            int pos = -1;
            PxTreeListViewSelectedItems selectedItems = SelectedItems;
            if (selectedItems.Count > 0)
            {
                pos = Items.IndexOf(selectedItems[0]) + 1;
            }
            // A null variable is passed, so creating it is left to the manager; no row is added
            // here, that happens in VarsManager_VariableAdded.
            VarsManager.AddVariable((ELSAVIAInternalVariable)null, pos);
		}

		public void RemoveVariables()
		{
            // Removal needs exactly one selected row with a Tag and the user's Yes; the row itself
            // goes when the manager raises VariableRemoved, handled in the base class.
            if (SelectedItems.Count != 1)
                return;

            PxTreeListViewItem item = SelectedItems[0];
            if (item.Tag == null)
                return;

            ELSAVIAInternalVariable v = item.Tag as ELSAVIAInternalVariable;
            if (MessageBox.Show(Locale.Instance["@_Eliminare la variabile selezionata ?"], Locale.Instance["@_Attenzione"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            VarsManager.RemoveVariable(v);
        }

        #endregion

        #region membri protetti

        protected override void VarsManager_VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            // Set whenever a row was selected, even if the new row ends up appended; below it
            // picks between scrolling to the row and only repainting.
            bool itemAdded = false;
            // Only plain ELSAVIAInternalVariable instances get a row here; derived types and the main
            // bit variable raised while bits are resized are skipped.
            if (e.Variable == null)
                return;
            if (e.Variable.GetType() != typeof(ELSAVIAInternalVariable))
                return;
            if (e.IsMainBitVariable)
                return;

            ELSAVIAInternalVariable v = e.Variable as ELSAVIAInternalVariable;
            PxTreeListViewItem item = new PxTreeListViewItem(v.Name, 0);
            item.Tag = v;
            PxTreeListViewSelectedItems currentSelection = SelectedItems;
            if (currentSelection == null)
                Items.Add(item);
            else if (currentSelection.Count == 0)
                Items.Add(item);
            else
            {
                int itemIdx = Items.IndexOf(currentSelection[0]);
                itemIdx++;
                // Example: with 5 rows and row 4 selected, itemIdx becomes 5, equal to Count, so
                // the row is appended; with row 1 selected it is inserted at 2.
                if (itemIdx >= Items.Count)
                    Items.Add(item);
                else
                    Items.Insert(itemIdx, item);
                itemAdded = true;
            }
            // Sub-items are added after the row is in Items, in column order; the type cell uses
            // the combo editor, whose choices come from GetData.
            PxTreeListViewSubitem si = item.SubItems.Add(v.VarType);
            si.Editor = typeof(PxTreeListViewComboEditor);
            si = item.SubItems.Add(v.Shared.ToString());
            si = item.SubItems.Add(v.ExportClass);
            si = item.SubItems.Add(v.VarDescription);
   
            // The new row becomes the only selected one, and Select moves focus to the list so
            // keys such as Delete act on it.
            ResetSelection();
            if (!itemAdded)
                EnsureVisible(item);
            else
                Invalidate();
            
            SelectItem(item);            
            Select();
        }

        /// <summary>
        /// Removals flagged IsMainBitVariable are ignored so that variable's row stays while its
        /// bits are updated; all others go to the base handler, which finds the row by Tag.
        /// </summary>
        protected override void VarsManager_VariableRemoved(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            if (e.Variable == null)
                return;

            //se stiamo aggiornando la variabile di aggiornamento var bits non fare nulla
            if (e.IsMainBitVariable)
                return;

            base.VarsManager_VariableRemoved(sender, e);
        }

        /// <summary>
        /// Left empty, so changes to the type set do not refresh the type cells of this list.
        /// </summary>
        protected override void VarsManager_VariableTypesModified(object sender, EventArgs e)
        {
        }

        #endregion

        #region proprietà

        public override string TextSelection
        {
            get
            {
                PxTreeListViewSelectedItems selItems = SelectedItems;
                if (selItems == null)
                    return "";
                if (selItems.Count != 1)
                    return "";

                // The text is the variable's name only when exactly one row holding a ELSAVIAVariable
                // is selected; in every other case it is empty.
                ELSAVIAVariable v = selItems[0].Tag as ELSAVIAVariable;
                if (v == null)
                    return "";

                string text = v.Name;
                return text;
            }

        }

        #endregion

        #region membri pubblici virtuali

        /// <summary>
        /// Name and type are the only sortable columns, which matches SortColumnData ignoring
        /// indexes above 1; captions are filled last by UpdateColumnsText.
        /// </summary>
        public override void UpdateColumns()
        {
            Columns.Clear();

            colName = new PxTreeListViewColumn();
            colName.Width = 180;
            colName.AllowItemsSort = true;

            colType = new PxTreeListViewColumn();
            colType.Width = 180;
            colType.AllowItemsSort = true;

            colShared = new PxTreeListViewColumn();
            colShared.Width = 90;
            colShared.AllowItemsSort = false;

            colExported = new PxTreeListViewColumn();
            colExported.Width = 200;
            colExported.AllowItemsSort = false;

            colDescr = new PxTreeListViewColumn();
            colDescr.Width = 200;
            colDescr.AllowItemsSort = false;

            Columns.AddRange(new PxTreeListViewColumn[] { colName, colType, colShared, colExported, colDescr });
            UpdateColumnsText();
        }

        public override void UpdateColumnsText()
        {
            // Only captions change, so it can be called alone to relabel existing columns,
            // followed by a full repaint.
            Locale loc = Locale.Instance;
            colName.Text = loc["@_Nome"];
            colType.Text = loc["@_Tipo"];
            colShared.Text = loc["@_Condivisa"];
            colExported.Text = loc["@_Esporta in..."];
            colDescr.Text = loc["@_Descrizione"];
            Refresh();
        }

        public override void UpdateVariables()
        {
            // Rows are appended in the manager's order without clearing Items; SortColumnData
            // clears first, and the base VarsManager setter calls this right after Initialize. The
            // type cell gets the combo editor and the shared cell the boolean editor, both fed by
            // GetData.
            if (VarsManager == null)
                return;

            for (int i = 0; i < VarsManager.Variables.Count; i++)
            {
                ELSAVIAInternalVariable v = VarsManager.Variables[i];

                PxTreeListViewItem item = new PxTreeListViewItem(v.Name, 0); // colonna 0
                item.Tag = v;
                Items.Add(item);

                PxTreeListViewSubitem si = item.SubItems.Add(v.VarType); // colonna 1
                si.Editor = typeof(PxTreeListViewComboEditor);
                si = item.SubItems.Add(v.Shared.ToString()); // colonna 2
                si.Editor = typeof(PxTreeListViewBooleanEditor);
                si = item.SubItems.Add(v.ExportClass); // colonna 3
                si = item.SubItems.Add(v.VarDescription); // colonna 4
            }
        }

        protected override void SortColumnData(int idxCol)
        {
            // Header clicks on shared, export class or description do nothing. For 0 (name) or 1
            // (type) the manager's collection itself is sorted and every row rebuilt from it, so
            // the project's stored order changes and the project is marked modified.
            if (idxCol > 1)
                return;

            SendEvents = false;
            VarsManager.Variables.Sort(idxCol);
            Items.Clear();
            UpdateVariables();
            VarsManager.Project.Modified = true;
            SendEvents = true;
        }

        /// <summary>
        /// The boolean editor gets the texts of true and false, which bool.TryParse in the end-edit
        /// handler reads back. Any other editor gets the target's type names, if a target exists,
        /// then for each project structure its name and the name with a leading '*'; a structure
        /// named Motor gives "Motor" and "*Motor".
        /// </summary>
        public override object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            List<string> itemList = new List<string>();     //item1,item2,*structure e def acceptable value
            if (sender.GetType() == typeof(PxTreeListViewBooleanEditor))
            {
                itemList.Add(true.ToString());
                itemList.Add(false.ToString());
            }
            else
            {
                if (Target != null)
                {
                    foreach (LORDEZO.Core.Services.Target.ELSAVIATargetType type in Target.TargetTypes)
                    {
                        itemList.Add(type.TypeName);
                    }
                }
                foreach (LORDEZO.Core.Project.Structures.ELSAVIAStructureItemsCollection structure in VarsManager.Project.StructuresManager)
                {
                    itemList.Add(structure.Name);
                    itemList.Add("*" + structure.Name);
                }
            }

            object[] ret = itemList.ToArray();
            return ret;
        }

        /// <summary>
        /// Returns var.Clone() of the only selected row's variable, or null when no row, several
        /// rows or a row without a ELSAVIAVariable Tag is selected.
        /// </summary>
        public override ELSAVIAVariable CopyVariable()
        {
            PxTreeListViewSelectedItems selItems = SelectedItems;
            if (selItems == null)
                return null;
            if (selItems.Count != 1)
                return null;
            PxTreeListViewItem item = selItems[0];
            if (item.Tag == null)
                return null;
            ELSAVIAVariable var = item.Tag as ELSAVIAVariable;
            if (var == null)
                return null;
            return var.Clone();
        }

        public override void PasteVariable(ELSAVIAVariable v)
        {
            // Anything that is not a ELSAVIAInternalVariable is ignored; the position rule matches
            // AddNewVariable and the row appears through VarsManager_VariableAdded.
            ELSAVIAInternalVariable varToInsert = v as ELSAVIAInternalVariable;
            if (varToInsert == null)
                return;
            int pos = -1;
            PxTreeListViewSelectedItems selectedItems = SelectedItems;
            if (selectedItems.Count > 0)
            {
                pos = Items.IndexOf(selectedItems[0]) + 1;
            }
            VarsManager.AddVariable(varToInsert, pos);
        }
        #endregion

        #region eventi ereditati

        private void This_SubItemBeginEdit(object sender, PxTreeListViewEventArgs e)
        {
            PxTreeListViewItem item = Items[e.IdItem];
            if (item.Tag == null)
                return;
            ELSAVIAInternalVariable v = item.Tag as ELSAVIAInternalVariable;

            // Only the type cell (sub-item 1) of a variable the manager reports as a bits variable
            // prompts; answering No cancels the edit, so the type and its bits stay as they were.
            if (VarsManager.IsBitsVariable(v))
            {
                if (e.IdSubItem == 1)
                {
                    if (MessageBox.Show(Locale.Instance["@_Variabile associata a bits.\nRidimensionare lista bits ?"],
                        Locale.Instance["@_Cambio dimensione"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            PxTreeListViewItem item = Items[e.IdItem];
            if (item.Tag == null)
                return;

            ELSAVIAInternalVariable v = item.Tag as ELSAVIAInternalVariable;
            // OldVariableName is captured before the switch, so after a rename in case 0 it still
            // holds the previous name; every case that changes the variable raises
            // VariableModified and then VariablesModified.
            ELSAVIAVariablesManagerEventArgs ea = new ELSAVIAVariablesManagerEventArgs();
            ea.Variable = v;
            ea.OldVariableName = v.Name;
            ELSAVIATargetType type;
            switch (e.IdSubItem)
            {
                case 0:
                    v.Name = e.NewText;
                    VarsManager.RaiseVariableModified(ea);
                    VarsManager.RaiseVariablesModified();
                    break;

                case 1:
                    // The target's own TypeName replaces the typed text when FindType finds it;
                    // otherwise the text is kept as entered, for example a structure name or a '*'
                    // name taken from GetData.
                    type = Target.TargetTypes.FindType(e.NewText);
                    if (type != null)
                    {
                        v.VarType = type.TypeName;
                    }
                    else
                    {
                        v.VarType = e.NewText;
                    }

                    if (VarsManager.IsBitsVariable(v))
                    {
                        // ea is flagged IsMainBitVariable before UpdateVarBits resizes the bits,
                        // and the flagged args are then raised with VariableModified.
                        ea.IsMainBitVariable = true;
                        VarsManager.UpdateVarBits(v);
                    }

                    VarsManager.RaiseVariableModified(ea);
                    VarsManager.RaiseVariablesModified();
                    break;

                case 2:
                    bool shared;
                    // Text that bool.TryParse rejects leaves Shared unchanged and raises no event.
                    if (bool.TryParse(e.NewText, out shared))
                    {
                        v.Shared = shared;
                        VarsManager.RaiseVariableModified(ea);
                        VarsManager.RaiseVariablesModified();
                    }
                    break;

                case 3:
                    v.ExportClass = e.NewText;
                    VarsManager.RaiseVariableModified(ea);
                    VarsManager.RaiseVariablesModified();
                    break;

                case 4:
                    v.VarDescription = e.NewText;
                    VarsManager.RaiseVariableModified(ea);
                    VarsManager.RaiseVariablesModified();
                    break;
            }   
         
        }
        #endregion
    }
}
