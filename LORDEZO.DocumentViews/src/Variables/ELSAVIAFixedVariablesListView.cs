/*
 * Shows the target's fixed memory area as one row per byte address, from 0 to
 * Target.FixedVariablesByteCount minus one, so a row's index equals its address. Each fixed
 * variable fills the row of its StartAddr, and the other rows carry a null Tag. Adding or removing
 * a fixed variable rebuilds every row and selects the same index, which is the same address.
 * Begin-edit blocks address, type and empty rows. End-edit writes the name, export class or
 * description into the variable and raises the manager's change events.
 */
using System;
using System.ComponentModel;
using Velrazo.Core.Globalization;
using Velrazo.TreeListView;
using LORDEZO.Core.Project.Variables;

namespace LORDEZO.DocumentViews.Variables
{
    /// <summary>
    /// List view of the target's fixed memory area: one row per byte address, with the name,
    /// type, export class and description of the fixed variable that starts there; the row's Tag
    /// holds that ELSAVIAFixedVariable, or null for a byte where none starts.
    /// </summary>
    public class ELSAVIAFixedVariablesListView : ELSAVIAVariablesTreeListViewBase
    {
        PxTreeListViewColumn colAddr;
        PxTreeListViewColumn colName;
        PxTreeListViewColumn colType;
        PxTreeListViewColumn colExported;
        PxTreeListViewColumn colDescr;

        public ELSAVIAFixedVariablesListView()
        {
            SubItemBeginEdit += new SubItemBeginEdit(This_SubItemBeginEdit);
            SubItemEndEdit += new SubItemEndEdit(This_SubItemEndEdit);
        }

        /// <summary>
        /// Fixed variable of the selected row; setting it selects the row where it starts.
        /// </summary>
        [Browsable(false)]
        public ELSAVIAFixedVariable SelectedVariable
        {
            // Null both when nothing is selected and when the selected row is a byte where no
            // variable starts.
            get { return SelectedItems.Count > 0 ? SelectedItems[0].Tag as ELSAVIAFixedVariable : null; }
            set
            {
                if (value == null)
                {
                    ResetSelection();
                    return;
                }
                SelectVariable(value);
            }
        }

        public override void UpdateColumns()
        {
            Columns.Clear();
            colAddr = new PxTreeListViewColumn("", 80);
            colName = new PxTreeListViewColumn("", 180);
            colType = new PxTreeListViewColumn("", 120);
            colExported = new PxTreeListViewColumn("", 150);
            colDescr = new PxTreeListViewColumn("", 250);
            Columns.AddRange(new PxTreeListViewColumn[] { colAddr, colName, colType, colExported, colDescr });
            UpdateColumnsText();
        }

        public override void UpdateColumnsText()
        {
            Locale loc = Locale.Instance;
            colAddr.Text = loc["@_Indirizzo"];
            colName.Text = loc["@_Nome"];
            colType.Text = loc["@_Tipo"];
            colExported.Text = loc["@_Esporta in..."];
            colDescr.Text = loc["@_Descrizione"];
            Refresh();
        }

        public override void UpdateVariables()
        {
            if (VarsManager == null || Target == null)
                return;
            // One slot per byte: with a byte count of 16, rows for addresses 0 to 15.
            ELSAVIAFixedVariable[] atAddr = new ELSAVIAFixedVariable[Target.FixedVariablesByteCount];
            foreach (ELSAVIAFixedVariable v in VarsManager.FixedVariables)
            {
                // A variable starting outside the area gets no row; when two start at the same
                // address, the later one in FixedVariables takes the row.
                if (v.StartAddr >= 0 && v.StartAddr < atAddr.Length)
                    atAddr[v.StartAddr] = v;
            }
            for (int addr = 0; addr < atAddr.Length; addr++)
            {
                ELSAVIAFixedVariable v = atAddr[addr];
                // Rows are appended in address order, which keeps row index equal to address.
                PxTreeListViewItem item = new PxTreeListViewItem(addr.ToString(), 0);
                item.Tag = v;
                item.SubItems.Add(v == null ? "" : v.Name);
                item.SubItems.Add(v == null ? "" : v.VarType);
                item.SubItems.Add(v == null ? "" : v.ExportClass);
                item.SubItems.Add(v == null ? "" : v.VarDescription);
                Items.Add(item);
            }
        }

        private void RebuildItems()
        {
            // The saved index is also the selected address, since every rebuild yields the same
            // row per byte.
            int sel = SelectedIndex;
            ReloadItems();
            SelectItem(sel);
        }

        protected override void VarsManager_VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            // Only fixed variables trigger a rebuild; other kinds of variables leave the rows as
            // they are.
            if (e.Variable is ELSAVIAFixedVariable)
                RebuildItems();
        }

        protected override void VarsManager_VariableRemoved(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            if (e.Variable is ELSAVIAFixedVariable)
                RebuildItems();
        }

        public override string TextSelection
        {
            get
            {
                ELSAVIAFixedVariable v = SelectedVariable;
                return v == null ? "" : v.Name;
            }
        }

        private void This_SubItemBeginEdit(object sender, PxTreeListViewEventArgs e)
        {
            // Only the rows where a variable starts can be edited, and not their address or type.
            if (e.IdItem < 0 || e.IdItem >= Items.Count || Items[e.IdItem].Tag == null || e.IdSubItem == 0 || e.IdSubItem == 2)
                e.Cancel = true;
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            if (e.IdItem < 0 || e.IdItem >= Items.Count)
                return;
            ELSAVIAFixedVariable v = Items[e.IdItem].Tag as ELSAVIAFixedVariable;
            if (v == null)
                return;
            ELSAVIAVariablesManagerEventArgs ea = new ELSAVIAVariablesManagerEventArgs(v);
            // Taken before the change, so a rename reaches listeners with its previous name.
            ea.OldVariableName = v.Name;
            switch (e.IdSubItem)
            {
                // Column 1 is the name, 3 the export class and 4 the description; 0 and 2 are
                // already blocked in This_SubItemBeginEdit.
                case 1: v.Name = e.NewText; break;
                case 3: v.ExportClass = e.NewText; break;
                case 4: v.VarDescription = e.NewText; break;
                default: return;
            }
            VarsManager.RaiseVariableModified(ea);
            VarsManager.RaiseVariablesModified();
        }
    }
}
