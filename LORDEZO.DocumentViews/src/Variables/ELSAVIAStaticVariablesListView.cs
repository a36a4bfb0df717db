/*
 * Shows the project's static variables in an editable tree list, one row per variable with name,
 * type, shared flag and description columns, and keeps the rows in step with the variables
 * manager. Adding, pasting and removing go through VarsManager and do not touch Items directly.
 * Rows are built by CreateItem and inserted at the manager's index when the manager raises
 * VariableAdded. Cell edits come back through SubItemEndEdit and are written into the variable
 * held in the row's Tag. They are then announced with RaiseVariableModified followed by
 * RaiseVariablesModified, while GetData supplies the choices for the combo and boolean editors.
 */
using System.Collections.Generic;
using Velrazo.Core.Globalization;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.DocumentViews.Variables
{
    /// <summary>
    /// List view of the static variables: name, type, shared and description; each row's Tag
    /// holds its ELSAVIAStaticVariable.
    /// </summary>
    public class ELSAVIAStaticVariablesListView : ELSAVIAVariablesTreeListViewBase
    {
        /// <summary>
        /// The column fields are created by UpdateColumns; UpdateColumnsText sets their texts, so
        /// it needs UpdateColumns to have run first.
        /// </summary>
        PxTreeListViewColumn colName;
        PxTreeListViewColumn colType;
        PxTreeListViewColumn colShared;
        PxTreeListViewColumn colDescr;

        public ELSAVIAStaticVariablesListView()
        {
            // Edits of any cell are routed to This_SubItemEndEdit, which writes them back into the
            // variable.
            SubItemEndEdit += new SubItemEndEdit(This_SubItemEndEdit);
        }

        public void AddNewVariable()
        {
            // No row is added here: the manager's VariableAdded event inserts it. Null is passed
            // where PasteVariable passes the variable to add.
            VarsManager.AddStaticVariable(null, SelectedIndex);
        }

        public void RemoveVariables()
        {
            ELSAVIAStaticVariable v = SelectedToRemove<ELSAVIAStaticVariable>();
            if (v != null)
                VarsManager.RemoveStaticVariable(v);
        }

        public override void UpdateColumns()
        {
            // Rebuilds the four columns from scratch. Only the name column allows sorting, which
            // matches SortColumnData ignoring every other index.
            Columns.Clear();
            colName = new PxTreeListViewColumn("", 180);
            colName.AllowItemsSort = true;
            colType = new PxTreeListViewColumn("", 180);
            colShared = new PxTreeListViewColumn("", 90);
            colDescr = new PxTreeListViewColumn("", 250);
            Columns.AddRange(new PxTreeListViewColumn[] { colName, colType, colShared, colDescr });
            UpdateColumnsText();
        }

        public override void UpdateColumnsText()
        {
            Locale loc = Locale.Instance;
            colName.Text = loc["@_Nome"];
            colType.Text = loc["@_Tipo"];
            colShared.Text = loc["@_Condivisa"];
            colDescr.Text = loc["@_Descrizione"];
            Refresh();
        }

        public override void UpdateVariables()
        {
            if (VarsManager == null)
                return;
            foreach (ELSAVIAStaticVariable v in VarsManager.StaticVariables)
                Items.Add(CreateItem(v));
        }

        private PxTreeListViewItem CreateItem(ELSAVIAStaticVariable v)
        {
            // Subitem 0 is the name and the three added subitems become indexes 1 to 3, which the
            // switch in This_SubItemEndEdit relies on. The shared column shows bool.ToString, e.g.
            // "True".
            PxTreeListViewItem item = new PxTreeListViewItem(v.Name, 0);
            item.Tag = v;
            item.SubItems.Add(v.VarType).Editor = typeof(PxTreeListViewComboEditor);
            item.SubItems.Add(v.Shared.ToString()).Editor = typeof(PxTreeListViewBooleanEditor);
            item.SubItems.Add(v.VarDescription);
            return item;
        }

        protected override void SortColumnData(int idxCol)
        {
            if (idxCol != 0)
                return;
            // Sorts the manager's list rather than the rows, then rebuilds the rows from the new
            // order and marks the project as changed.
            VarsManager.StaticVariables.Sort(idxCol);
            ReloadItems();
            VarsManager.Project.Modified = true;
        }

        protected override void VarsManager_VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            ELSAVIAStaticVariable v = e.Variable as ELSAVIAStaticVariable;
            // Events for other variable kinds or for a main bit variable add no row. The insertion
            // index is the variable's position in the manager's list, so rows keep the same order.
            if (v == null || e.IsMainBitVariable)
                return;
            InsertItem(CreateItem(v), VarsManager.StaticVariables.IndexOf(v));
        }

        protected override void VarsManager_VariableRemoved(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            // Removals of a main bit variable leave the list as it is; all others go to the base
            // view.
            if (e.IsMainBitVariable)
                return;
            base.VarsManager_VariableRemoved(sender, e);
        }

        public override object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            List<string> itemList = new List<string>();
            // The boolean editor gets bool.ToString texts, which bool.TryParse in
            // This_SubItemEndEdit reads back. Any other editor gets the target's type names, or an
            // empty array when there is no target.
            if (sender is PxTreeListViewBooleanEditor)
            {
                itemList.Add(true.ToString());
                itemList.Add(false.ToString());
            }
            else if (Target != null)
            {
                foreach (ELSAVIATargetType type in Target.TargetTypes)
                    itemList.Add(type.TypeName);
            }
            return itemList.ToArray();
        }

        public override string TextSelection
        {
            get
            {
                ELSAVIAVariable v = SelectedTag<ELSAVIAVariable>();
                // With nothing selected the text is empty rather than null.
                return v == null ? "" : v.Name;
            }
        }

        public override ELSAVIAVariable CopyVariable()
        {
            ELSAVIAStaticVariable v = SelectedTag<ELSAVIAStaticVariable>();
            return v == null ? null : v.Clone();
        }

        public override void PasteVariable(ELSAVIAVariable v)
        {
            ELSAVIAStaticVariable s = v as ELSAVIAStaticVariable;
            // Variables of other kinds are ignored. A static one is added at the selection, and
            // its row arrives through VariableAdded.
            if (s != null)
                VarsManager.AddStaticVariable(s, SelectedIndex);
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            ELSAVIAStaticVariable v = Items[e.IdItem].Tag as ELSAVIAStaticVariable;
            if (v == null)
                return;
            ELSAVIAVariablesManagerEventArgs ea = new ELSAVIAVariablesManagerEventArgs(v);
            // The old name and type are captured before the switch changes them, so handlers of
            // VariableModified receive both the old and the new values.
            ea.OldVariableName = v.Name;
            ea.OldVariableType = v.VarType;
            switch (e.IdSubItem)
            {
                case 0: v.Name = e.NewText; break;
                case 1:
                    // A typed name that FindType matches is replaced by that type's own TypeName.
                    // Text with no match, or no target, is kept as typed.
                    ELSAVIATargetType type = Target == null ? null : Target.TargetTypes.FindType(e.NewText);
                    v.VarType = type != null ? type.TypeName : e.NewText;
                    // When the new type makes it a bits variable, its bits are updated and the
                    // event is flagged as a main bit variable.
                    if (VarsManager.IsBitsVariable(v))
                    {
                        ea.IsMainBitVariable = true;
                        VarsManager.UpdateVarBits(v);
                    }
                    break;
                case 2:
                    bool shared;
                    // Text that does not parse as a boolean leaves Shared unchanged, but the
                    // modified events are still raised.
                    if (bool.TryParse(e.NewText, out shared))
                        v.Shared = shared;
                    break;
                case 3: v.VarDescription = e.NewText; break;
                // An unknown subitem index returns before any event is raised.
                default: return;
            }
            // Both events fire for every handled column, the one naming the variable first.
            VarsManager.RaiseVariableModified(ea);
            VarsManager.RaiseVariablesModified();
        }
    }
}
