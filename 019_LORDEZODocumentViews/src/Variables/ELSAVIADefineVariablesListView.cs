using System;
using System.Windows.Forms;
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
            int pos = -1;
            if (SelectedItems.Count > 0)
                pos = Items.IndexOf(SelectedItems[0]);
            VarsManager.AddDefineVariable(null, pos);
        }

        public void AddMultipleValues(string prefixName, string multipleValues)
        {
            VarsManager.AddDefineMultipleValues(prefixName, multipleValues);
        }

        public void RemoveVariables()
        {
            if (SelectedItems.Count != 1)
                return;
            ELSAVIADefineVariable v = SelectedItems[0].Tag as ELSAVIADefineVariable;
            if (v == null)
                return;
            if (MessageBox.Show(Locale.Instance["@_Eliminare la variabile selezionata ?"], Locale.Instance["@_Attenzione"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            VarsManager.RemoveDefineVariable(v);
        }

        public override void UpdateColumns()
        {
            Columns.Clear();
            colName = new PxTreeListViewColumn();
            colName.Width = 180;
            colName.AllowItemsSort = true;
            colValue = new PxTreeListViewColumn();
            colValue.Width = 180;
            colDescr = new PxTreeListViewColumn();
            colDescr.Width = 250;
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
            SendEvents = false;
            VarsManager.DefineVariables.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
            Items.Clear();
            UpdateVariables();
            VarsManager.Project.Modified = true;
            SendEvents = true;
        }

        protected override void VarsManager_VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            ELSAVIADefineVariable v = e.Variable as ELSAVIADefineVariable;
            if (v == null)
                return;
            PxTreeListViewItem item = CreateItem(v);
            int idx = VarsManager.DefineVariables.IndexOf(v);
            if (idx < 0 || idx >= Items.Count)
                Items.Add(item);
            else
                Items.Insert(idx, item);
            ResetSelection();
            EnsureVisible(item);
            SelectItem(item);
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
            ELSAVIADefineVariable v = SelectedItems[0].Tag as ELSAVIADefineVariable;
            return v == null ? null : v.Clone();
        }

        public override void PasteVariable(ELSAVIAVariable v)
        {
            ELSAVIADefineVariable d = v as ELSAVIADefineVariable;
            if (d == null)
                return;
            int pos = -1;
            if (SelectedItems.Count > 0)
                pos = Items.IndexOf(SelectedItems[0]);
            VarsManager.AddDefineVariable(d, pos);
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            ELSAVIADefineVariable v = Items[e.IdItem].Tag as ELSAVIADefineVariable;
            if (v == null)
                return;
            ELSAVIAVariablesManagerEventArgs ea = new ELSAVIAVariablesManagerEventArgs(v);
            ea.OldVariableName = v.Name;
            ea.OldVariableValue = v.Val;
            switch (e.IdSubItem)
            {
                case 0: v.Name = e.NewText; break;
                case 1: v.Val = e.NewText; break;
                case 2: v.VarDescription = e.NewText; break;
                default: return;
            }
            VarsManager.RaiseVariableModified(ea);
            VarsManager.RaiseVariablesModified();
        }
    }
}
