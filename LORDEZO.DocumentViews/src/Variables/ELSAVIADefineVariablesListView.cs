/*
 * Lists the project's defines in the order of VarsManager.DefineVariables. Adds, pastes and
 * removals go through the manager, and rows for new defines are inserted by
 * VarsManager_VariableAdded at the define's index in that list, so rows and list stay aligned.
 * Sorting by name reorders the manager's list itself. Cell edits write into the define and raise
 * the manager's change events with the old name and value.
 */
using Velrazo.Core.Globalization;
using Velrazo.TreeListView;
using LORDEZO.Core.Project.Variables;

namespace LORDEZO.DocumentViews.Variables
{
    /// <summary>
    /// List view of the project's defines: name, value and description; each row's Tag holds its
    /// ELSAVIADefineVariable.
    /// </summary>
    public class ELSAVIADefineVariablesListView : ELSAVIAVariablesTreeListViewBase
    {
        PxTreeListViewColumn colName;
        PxTreeListViewColumn colValue;
        PxTreeListViewColumn colDescr;

        public ELSAVIADefineVariablesListView()
        {
            SubItemEndEdit += new SubItemEndEdit(This_SubItemEndEdit);
        }

        public void AddNewVariable()
        {
            // Passes null instead of an existing define, with the selected row's index as
            // position; no row is added here.
            VarsManager.AddDefineVariable(null, SelectedIndex);
        }

        public void AddMultipleValues(string prefixName, string multipleValues)
        {
            VarsManager.AddDefineMultipleValues(prefixName, multipleValues);
        }

        public void RemoveVariables()
        {
            ELSAVIADefineVariable v = SelectedToRemove<ELSAVIADefineVariable>();
            // Nothing is removed when no define is picked.
            if (v != null)
                VarsManager.RemoveDefineVariable(v);
        }

        public override void UpdateColumns()
        {
            Columns.Clear();
            colName = new PxTreeListViewColumn("", 180);
            // Only the name column can be sorted; SortColumnData ignores every other index.
            colName.AllowItemsSort = true;
            colValue = new PxTreeListViewColumn("", 180);
            colDescr = new PxTreeListViewColumn("", 250);
            Columns.AddRange(new PxTreeListViewColumn[] { colName, colValue, colDescr });
            UpdateColumnsText();
        }

        public override void UpdateColumnsText()
        {
            Locale loc = Locale.Instance;
            colName.Text = loc["@_Nome"];
            colValue.Text = loc["@_Valore"];
            colDescr.Text = loc["@_Descrizione"];
            Refresh();
        }

        public override void UpdateVariables()
        {
            if (VarsManager == null)
                return;
            foreach (ELSAVIADefineVariable v in VarsManager.DefineVariables)
                Items.Add(CreateItem(v));
        }

        private PxTreeListViewItem CreateItem(ELSAVIADefineVariable v)
        {
            PxTreeListViewItem item = new PxTreeListViewItem(v.Name, 0);
            item.Tag = v;
            item.SubItems.Add(v.Val);
            item.SubItems.Add(v.VarDescription);
            return item;
        }

        protected override void SortColumnData(int idxCol)
        {
            if (idxCol != 0)
                return;
            // Reorders the project's own list, not only the rows, so the project is marked
            // modified after the rows are rebuilt.
            VarsManager.DefineVariables.Sort(idxCol);
            ReloadItems();
            VarsManager.Project.Modified = true;
        }

        protected override void VarsManager_VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            ELSAVIADefineVariable v = e.Variable as ELSAVIADefineVariable;
            if (v == null)
                return;
            // Inserted at the define's index in the manager's list, so row N keeps showing
            // DefineVariables[N].
            InsertItem(CreateItem(v), VarsManager.DefineVariables.IndexOf(v));
        }

        public override string TextSelection
        {
            get
            {
                ELSAVIAVariable v = SelectedTag<ELSAVIAVariable>();
                return v == null ? "" : v.Name;
            }
        }

        public override ELSAVIAVariable CopyVariable()
        {
            ELSAVIADefineVariable v = SelectedTag<ELSAVIADefineVariable>();
            // A clone, so pasting adds a separate define rather than the same object again.
            return v == null ? null : v.Clone();
        }

        public override void PasteVariable(ELSAVIAVariable v)
        {
            ELSAVIADefineVariable d = v as ELSAVIADefineVariable;
            // A copied variable that is not a define is ignored.
            if (d != null)
                VarsManager.AddDefineVariable(d, SelectedIndex);
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            ELSAVIADefineVariable v = Items[e.IdItem].Tag as ELSAVIADefineVariable;
            if (v == null)
                return;
            ELSAVIAVariablesManagerEventArgs ea = new ELSAVIAVariablesManagerEventArgs(v);
            // Taken before the switch, so listeners see the values before the edit: renaming MAX
            // to LIMIT sends OldVariableName "MAX".
            ea.OldVariableName = v.Name;
            ea.OldVariableValue = v.Val;
            switch (e.IdSubItem)
            {
                case 0: v.Name = e.NewText; break;
                case 1: v.Val = e.NewText; break;
                case 2: v.VarDescription = e.NewText; break;
                // Edits of other columns raise no events.
                default: return;
            }
            VarsManager.RaiseVariableModified(ea);
            VarsManager.RaiseVariablesModified();
        }
    }
}
