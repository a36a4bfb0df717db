/*
 * Lists bit variables from VarsManager.BitVariables, a dictionary from each holding variable to
 * its collection of bits. A full build adds one row per bit, grouped by holding variable.
 * AddVariableToList adds only the bits of one already registered variable. Edits of a bit's name,
 * description or shared flag go straight into its ELSAVIABitVariable, and the manager's change
 * events are raised. Additions, removals and changes of main bit variables in the manager rebuild
 * all rows through ReloadItems.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velrazo.Core.Globalization;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;
using LORDEZO.Core.Project.Variables;

namespace LORDEZO.DocumentViews.Variables
{
    /// <summary>
    /// List view of the bit variables: one row per bit with its name, the variable that holds it,
    /// the bit index, the description and the shared flag; each row's Tag holds its
    /// ELSAVIABitVariable.
    /// </summary>
    public class ELSAVIABitVariablesListView : ELSAVIAVariablesTreeListViewBase
    {
        /// <summary>
        /// Created in UpdateColumns and captioned in UpdateColumnsText, which therefore needs
        /// UpdateColumns to have run first.
        /// </summary>
        PxTreeListViewColumn colName;
        PxTreeListViewColumn colBase;
        PxTreeListViewColumn colBit;
        PxTreeListViewColumn colDescr;
        PxTreeListViewColumn colShared;

        public ELSAVIABitVariablesListView()
        {
            SubItemEndEdit += new SubItemEndEdit(This_SubItemEndEdit);
        }

        /// <summary>
        /// Shows the bits of a variable added to the bit list, unless they are shown already, and
        /// selects the first one.
        /// </summary>
        public void AddVariableToList(ELSAVIAVectorVariable var)
        {
            if (var == null || VarsManager == null)
                return;
            // A variable shows bits only once the manager has an entry for it, so its bits must be
            // registered before this call.
            if (!VarsManager.BitVariables.ContainsKey(var))
                return;
            // An existing row for this variable means its bits are already listed: no rows are
            // added, and that first row is just selected.
            PxTreeListViewItem first = FindFirstItem(var);
            if (first == null)
            {
                foreach (ELSAVIABitVariable bit in VarsManager.BitVariables[var])
                {
                    PxTreeListViewItem item = CreateItem(bit);
                    Items.Add(item);
                    if (first == null)
                        first = item;
                }
            }
            // Still null only when the variable's bit collection is empty; then nothing is
            // selected.
            if (first == null)
                return;
            ResetSelection();
            EnsureVisible(first);
            SelectItem(first);
        }

        /// <summary>
        /// Removes the bits of the variable that holds the selected bit.
        /// </summary>
        public void RemoveVariable()
        {
            ELSAVIABitVariable bit = SelectedTag<ELSAVIABitVariable>();
            if (bit == null || bit.BaseVariable == null)
                return;
            ELSAVIAVectorVariable baseVar = bit.BaseVariable;
            // For a variable held in a vector, the element's Index picks the bits to remove, for
            // example 3 for element 3; otherwise -1 is passed.
            int idx = baseVar.Parent.IsVector ? baseVar.Index : -1;
            // When the manager refuses the removal, the rows stay as they are.
            if (!VarsManager.RemoveBitVariable(baseVar.Parent, idx, true))
                return;
            ReloadItems();
        }

        private PxTreeListViewItem FindFirstItem(ELSAVIAVectorVariable var)
        {
            foreach (PxTreeListViewItem item in Items)
            {
                ELSAVIABitVariable bit = item.Tag as ELSAVIABitVariable;
                // Matches the holding variable by reference and returns the first such row in list
                // order.
                if (bit != null && bit.BaseVariable == var)
                    return item;
            }
            return null;
        }

        private PxTreeListViewItem CreateItem(ELSAVIABitVariable bit)
        {
            PxTreeListViewItem item = new PxTreeListViewItem(bit.Name, 0);
            item.Tag = bit;
            // Subitem order here gives the column indexes used when editing ends: 0 name, 1
            // variable, 2 bit, 3 description, 4 shared.
            item.SubItems.Add(bit.BaseVariable == null ? "" : bit.BaseVariable.Name);
            item.SubItems.Add(bit.BitIndex.ToString());
            item.SubItems.Add(bit.VarDescription);
            // The shared cell is edited with the boolean editor, whose choices come from GetData.
            item.SubItems.Add(bit.Shared.ToString()).Editor = typeof(PxTreeListViewBooleanEditor);
            return item;
        }

        public override void UpdateColumns()
        {
            Columns.Clear();
            colName = new PxTreeListViewColumn("", 180);
            colBase = new PxTreeListViewColumn("", 150);
            colBit = new PxTreeListViewColumn("", 50);
            colDescr = new PxTreeListViewColumn("", 250);
            colShared = new PxTreeListViewColumn("", 90);
            Columns.AddRange(new PxTreeListViewColumn[] { colName, colBase, colBit, colDescr, colShared });
            UpdateColumnsText();
        }

        public override void UpdateColumnsText()
        {
            Locale loc = Locale.Instance;
            colName.Text = loc["@_Nome"];
            colBase.Text = loc["@_Variabile"];
            colBit.Text = loc["@_Bit"];
            colDescr.Text = loc["@_Descrizione"];
            colShared.Text = loc["@_Condivisa"];
            Refresh();
        }

        public override void UpdateVariables()
        {
            if (VarsManager == null)
                return;
            // Appends rows in the dictionary's enumeration order and never clears Items here.
            foreach (KeyValuePair<ELSAVIAVectorVariable, ELSAVIABitVariablesCollection> pair in VarsManager.BitVariables)
            {
                foreach (ELSAVIABitVariable bit in pair.Value)
                    Items.Add(CreateItem(bit));
            }
        }

        // Bits are added, resized and removed together with their variable, so every change of the
        // variables rebuilds the rows.
        protected override void VarsManager_VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            // Only main bit variable events rebuild here, while every removal rebuilds.
            if (e.IsMainBitVariable)
                ReloadItems();
        }

        protected override void VarsManager_VariableRemoved(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            ReloadItems();
        }

        protected override void VarsManager_VariableModified(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            if (e.IsMainBitVariable)
                ReloadItems();
        }

        public override object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            // Same two choices for any cell, written with bool.ToString so that bool.TryParse
            // reads them back in This_SubItemEndEdit.
            return new object[] { true.ToString(), false.ToString() };
        }

        public override string TextSelection
        {
            get
            {
                ELSAVIABitVariable bit = SelectedTag<ELSAVIABitVariable>();
                return bit == null ? "" : bit.Name;
            }
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            if (e.IdItem < 0 || e.IdItem >= Items.Count)
                return;
            ELSAVIABitVariable bit = Items[e.IdItem].Tag as ELSAVIABitVariable;
            if (bit == null)
                return;
            // The variable and bit index columns (1 and 2) are not written back; any other column
            // returns before events are raised.
            switch (e.IdSubItem)
            {
                case 0: bit.Name = e.NewText; break;
                case 3: bit.VarDescription = e.NewText; break;
                case 4:
                    bool shared;
                    // Text that does not parse leaves Shared unchanged, but the events below are
                    // still raised.
                    if (bool.TryParse(e.NewText, out shared))
                        bit.Shared = shared;
                    break;
                default: return;
            }
            // The bit travels in BitVariable; listeners get no old name.
            ELSAVIAVariablesManagerEventArgs ea = new ELSAVIAVariablesManagerEventArgs();
            ea.BitVariable = bit;
            VarsManager.RaiseVariableModified(ea);
            VarsManager.RaiseVariablesModified();
        }
    }
}
