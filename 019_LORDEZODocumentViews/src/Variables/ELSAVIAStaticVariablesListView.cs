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
    /// List view of the static variables: name, type, shared and description; each row's Tag
    /// holds its ELSAVIAStaticVariable.
    /// </summary>
    public class ELSAVIAStaticVariablesListView : ELSAVIAVariablesTreeListViewBase
    {
        PxTreeListViewColumn colName;
        PxTreeListViewColumn colType;
        PxTreeListViewColumn colShared;
        PxTreeListViewColumn colDescr;

        public ELSAVIAStaticVariablesListView()
        {
            SubItemEndEdit += new SubItemEndEdit(This_SubItemEndEdit);
        }

        public void AddNewVariable()
        {
            int pos = -1;
            if (SelectedItems.Count > 0)
                pos = Items.IndexOf(SelectedItems[0]);
            VarsManager.AddStaticVariable(null, pos);
        }

        public void RemoveVariables()
        {
            if (SelectedItems.Count != 1)
                return;
            ELSAVIAStaticVariable v = SelectedItems[0].Tag as ELSAVIAStaticVariable;
            if (v == null)
                return;
            if (MessageBox.Show(Locale.Instance["@_Eliminare la variabile selezionata ?"], Locale.Instance["@_Attenzione"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            VarsManager.RemoveStaticVariable(v);
        }

        public override void UpdateColumns()
        {
            Columns.Clear();
            colName = new PxTreeListViewColumn();
            colName.Width = 180;
            colName.AllowItemsSort = true;
            colType = new PxTreeListViewColumn();
            colType.Width = 180;
            colShared = new PxTreeListViewColumn();
            colShared.Width = 90;
            colDescr = new PxTreeListViewColumn();
            colDescr.Width = 250;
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
            SendEvents = false;
            VarsManager.StaticVariables.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
            Items.Clear();
            UpdateVariables();
            VarsManager.Project.Modified = true;
            SendEvents = true;
        }

        protected override void VarsManager_VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            ELSAVIAStaticVariable v = e.Variable as ELSAVIAStaticVariable;
            if (v == null || e.IsMainBitVariable)
                return;
            PxTreeListViewItem item = CreateItem(v);
            int idx = VarsManager.StaticVariables.IndexOf(v);
            if (idx < 0 || idx >= Items.Count)
                Items.Add(item);
            else
                Items.Insert(idx, item);
            ResetSelection();
            EnsureVisible(item);
            SelectItem(item);
        }

        protected override void VarsManager_VariableRemoved(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            if (e.IsMainBitVariable)
                return;
            base.VarsManager_VariableRemoved(sender, e);
        }

        public override object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            List<string> itemList = new List<string>();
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
                if (SelectedItems.Count != 1)
                    return "";
                ELSAVIAVariable v = SelectedItems[0].Tag as ELSAVIAVariable;
                return v == null ? "" : v.Name;
            }
        }

        public override ELSAVIAVariable CopyVariable()
        {
            if (SelectedItems.Count != 1)
                return null;
            ELSAVIAStaticVariable v = SelectedItems[0].Tag as ELSAVIAStaticVariable;
            return v == null ? null : v.Clone();
        }

        public override void PasteVariable(ELSAVIAVariable v)
        {
            ELSAVIAStaticVariable s = v as ELSAVIAStaticVariable;
            if (s == null)
                return;
            int pos = -1;
            if (SelectedItems.Count > 0)
                pos = Items.IndexOf(SelectedItems[0]);
            VarsManager.AddStaticVariable(s, pos);
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            ELSAVIAStaticVariable v = Items[e.IdItem].Tag as ELSAVIAStaticVariable;
            if (v == null)
                return;
            ELSAVIAVariablesManagerEventArgs ea = new ELSAVIAVariablesManagerEventArgs(v);
            ea.OldVariableName = v.Name;
            ea.OldVariableType = v.VarType;
            switch (e.IdSubItem)
            {
                case 0: v.Name = e.NewText; break;
                case 1:
                    ELSAVIATargetType type = Target == null ? null : Target.TargetTypes.FindType(e.NewText);
                    v.VarType = type != null ? type.TypeName : e.NewText;
                    if (VarsManager.IsBitsVariable(v))
                    {
                        ea.IsMainBitVariable = true;
                        VarsManager.UpdateVarBits(v);
                    }
                    break;
                case 2:
                    bool shared;
                    if (bool.TryParse(e.NewText, out shared))
                        v.Shared = shared;
                    break;
                case 3: v.VarDescription = e.NewText; break;
                default: return;
            }
            VarsManager.RaiseVariableModified(ea);
            VarsManager.RaiseVariablesModified();
        }
    }
}
