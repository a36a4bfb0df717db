/*
 * Base list for variable views: it registers combo, boolean and filtered-text editors, names
 * itself their EditorProvider so they ask GetData for choices, and binds to a variables manager
 * whose add, remove, modify and type-change events drive the rows. Setting VarsManager unhooks the
 * old manager, runs Initialize and UpdateVariables, and only then hooks the new one, so the first
 * fill happens before any manager event is handled. Most members are empty virtual hooks for
 * derived lists; the shared parts are selection helpers, the parent-form lookup, Delete key
 * routing and a removal handler that reselects a neighbouring row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.ELSAVIAApplication;
using Velrazo.Core.Globalization;

namespace LORDEZO.DocumentViews.Variables
{
    public class ELSAVIAVariablesTreeListViewBase : PxTreeListView, IPxTreeListViewSubitemEditorProvider
    {
        #region membri dati

        /// <summary>
        /// Assigned only through VarsManager, which keeps the event subscriptions in step with it.
        /// </summary>
        private ELSAVIAVariablesManager _varsManager;

        #endregion

        #region costruttori

        public ELSAVIAVariablesTreeListViewBase()
        {
            RegisterEditor(new PxTreeListViewComboEditor());
            RegisterEditor(new PxTreeListViewBooleanEditor());
            // Each list registers its own editor instances; with EditorProvider set to this,
            // GetData supplies their choices.
            RegisterEditor(new PxTreeListViewFilteredTextBox("._()"));

            EditorProvider = this;
            KeyUp += new System.Windows.Forms.KeyEventHandler(This_KeyUp);
            ColumnClicked += new ColumnClicked(This_ColumnClicked);
        }

        #endregion

        #region eventi ereditati

        protected void This_ColumnClicked(object sender, PxTreeListViewEventArgs e)
        {
            // Every header click is passed on with its column index; derived lists decide which
            // columns sort.
            SortColumnData(e.IdColumn);
        }

        protected virtual void This_KeyUp(object sender, KeyEventArgs e)
        {
            // Acts only with exactly one row selected. Delete is not handled in the list but sent
            // as the DeleteVariable command to the nearest ELSAVIAVariablesForm above it; outside
            // such a form the key does nothing.
            if (SelectedItems.Count != 1)
                return;

            PxTreeListViewItem item = SelectedItems[0];

            if (e.KeyValue == 46)   // delete
            {
                ELSAVIAVariablesForm parentForm = GetParentForm();
                if (parentForm != null)
                    parentForm.ExecCommand((int)ViewCommand.DeleteVariable /* 6 Delete var */, null);
                return;
            }
        }

        #endregion

        #region proprietà

        public ELSAVIAVariablesManager VarsManager
        {
            get { return _varsManager; }

            set 
            { 
                // Old handlers are removed first, so the previous manager no longer updates this
                // list; assigning null only detaches.
                if (_varsManager != null)
                {
                    _varsManager.VariableAdded -= new VariableAdded(VarsManager_VariableAdded);
                    _varsManager.VariableRemoved -= new VariableRemoved(VarsManager_VariableRemoved);
                    _varsManager.VariableModified -= new VariableModified(VarsManager_VariableModified);
                    _varsManager.VariableTypesModified -= new VariableTypesModified(VarsManager_VariableTypesModified);
                }

                _varsManager = value;

                if (_varsManager != null)
                {
                    Initialize();
                    UpdateVariables();

                    _varsManager.VariableAdded += new VariableAdded(VarsManager_VariableAdded);
                    _varsManager.VariableRemoved += new VariableRemoved(VarsManager_VariableRemoved);
                    _varsManager.VariableModified += new VariableModified(VarsManager_VariableModified);
                    _varsManager.VariableTypesModified += new VariableTypesModified(VarsManager_VariableTypesModified);
                }
            }
        }

        public IVTBTarget Target
        {
            get
            {
                // Null while no manager is bound, which makes Initialize skip UpdateItems.
                if (_varsManager == null)
                    return null;

                return _varsManager.Target;
            }
        }

        #endregion

        #region membri pubblici

        /// <summary>
        /// Walks up the parent chain and returns the nearest ELSAVIAVariablesForm, or null when the
        /// list is not inside one.
        /// </summary>
        public ELSAVIAVariablesForm GetParentForm()
        {
            ELSAVIAVariablesForm frm = null;
            Control p = this;
            while (p.Parent != null)
            {
                frm = p.Parent as ELSAVIAVariablesForm;
                if (frm != null)
                    return frm;                
                p = p.Parent;
            }
            return null;
        }

        /// <summary>
        /// Index of the first selected row, or -1.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int SelectedIndex
        {
            get { return SelectedItems.Count > 0 ? Items.IndexOf(SelectedItems[0]) : -1; }
        }

        #endregion

        #region membri protetti

        /// <summary>
        /// Tag of the only selected row as T, or null when not exactly one row is selected.
        /// </summary>
        protected T SelectedTag<T>() where T : class
        {
            return SelectedItems.Count == 1 ? SelectedItems[0].Tag as T : null;
        }

        /// <summary>
        /// Variable of the only selected row once the user has confirmed its removal, or null.
        /// </summary>
        protected T SelectedToRemove<T>() where T : class
        {
            T v = SelectedTag<T>();
            if (v == null)
                return null;
            if (MessageBox.Show(Locale.Instance["@_Eliminare la variabile selezionata ?"], Locale.Instance["@_Attenzione"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return null;
            return v;
        }

        /// <summary>
        /// Rebuilds every row from the manager, with the list's events off.
        /// </summary>
        protected void ReloadItems()
        {
            // SendEvents is false only while the rows are cleared and refilled; one Invalidate
            // then repaints.
            SendEvents = false;
            Items.Clear();
            UpdateVariables();
            SendEvents = true;
            Invalidate();
        }

        /// <summary>
        /// Puts the row of an added variable at its index in the manager's collection, or at the
        /// end, and selects it alone.
        /// </summary>
        protected void InsertItem(PxTreeListViewItem item, int idx)
        {
            // Example: with 3 rows, idx -1 or 3 appends, while idx 1 inserts before the current
            // second row.
            if (idx < 0 || idx >= Items.Count)
                Items.Add(item);
            else
                Items.Insert(idx, item);
            ResetSelection();
            EnsureVisible(item);
            SelectItem(item);
        }

        #endregion

        #region membri pubblici virtuali

        public virtual void ResetSelection()
        { 
            // SelectVariable, InsertItem and the removal handler call this before selecting, so
            // the chosen row ends up as the only selected one.
            SelectedItems.Clear();
        }

        public virtual void Initialize()
        {
            // Called by the VarsManager setter before UpdateVariables; without a target
            // UpdateItems is skipped.
            if (Target == null)
                return;

            UpdateItems();
        }

        public virtual void UpdateColumns()
        { 
        }

        public virtual void UpdateColumnsText()
        { 
        }

        public virtual void UpdateVariables()
        { 
        }

        protected virtual void UpdateItems()
        { 
        }

        protected virtual void SortColumnData(int idxCol)
        { 
        }

        public virtual string TextSelection
        {
            get { return ""; }
        }

        public virtual void AddItem(PxTreeListViewItem item)
        {
            Items.Add(item);
        }

        public virtual void RemoveItem(PxTreeListViewItem item)
        {
            Items.Remove(item);
        }

        /// <param name="varName">Nome della variabile da selezionare</param>
        public virtual void SelectVariable(string varName)
        {
            // The first row whose text equals the name exactly, case included, is selected alone,
            // scrolled into view, expanded when it has child rows and given focus; an empty or
            // unmatched name leaves the selection as it was.
            if (string.IsNullOrEmpty(varName))
                return;

            foreach (PxTreeListViewItem item in Items)
            {
                if (item.Text == varName)
                {
                    ResetSelection();
                    SelectItem(item);
                    EnsureVisible(item);
                    if (item.ChildItems.Count > 0)
                        item.Expanded = true;
                    Select();
                    return;
                }
            }
            return;
        }

        public virtual void SelectVariable(object var)
        {
            // Unlike the name overload, the selection is cleared and the list focused before
            // searching, so an unmatched object leaves no row selected; a row matches when its Tag
            // is the same object reference.
            ResetSelection();
            Select();
            Focus();
            foreach (PxTreeListViewItem item in Items)
            {
                if (item.Tag == var)
                {
                    SelectItem(item); 
                    return;
                }
            }
        }

        public virtual void ExecCommand(int cmd, object[] par)
        { 
        }

        protected virtual void VarsManager_VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
        }

        protected virtual void VarsManager_VariableRemoved(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            // The row whose Tag is the removed variable, compared by reference, is dropped through
            // the virtual RemoveItem; then the row now at its old index is selected, or the last
            // row if the removed one was last. Example: with 5 rows, removing row 4 leaves 4, and
            // pos 4 is clamped to 3.
            if (e.Variable == null)
                return;
            PxTreeListViewItem removedItem = null;
            foreach (PxTreeListViewItem item in Items)
            {
                if (e.Variable == item.Tag)
                {
                    removedItem = item;
                    break;
                }
            }

            if (removedItem == null)
                return;

            int pos = Items.IndexOf(removedItem);
            RemoveItem(removedItem);

            ResetSelection();
            if (Items.Count <= 0)
                return;

            if(pos >= Items.Count)
                pos = Items.Count - 1;

            if (pos < 0)
                pos = 0;

            SelectItem(pos);
            Select();
        }

        protected virtual void VarsManager_VariableModified(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
        }

        protected virtual void VarsManager_VariableTypesModified(object sender, EventArgs e)
        {
        }

        public virtual object[] GetData(object sender, PxTreeListViewSubitem si)
        { 
            // Null means no choices; ELSAVIAVariablesListView overrides this.
            return null;
        }

        public virtual ELSAVIAVariable CopyVariable()
        {
            return null;
        }

        public virtual void PasteVariable(ELSAVIAVariable v)
        { 
        }

        #endregion
	}
}
