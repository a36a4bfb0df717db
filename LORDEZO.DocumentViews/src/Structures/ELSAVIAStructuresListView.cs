/*
 * Shows structures as parent rows and their items as child rows, in name, type and description
 * columns. Every row keeps its model object in Tag, and the lookups compare Tag by reference to
 * find a structure's row or an item's row. The form calls the add and remove helpers after
 * changing the model, so the rows follow the collections. The Delete key goes back to the
 * enclosing form as command 6. As its own subitem editor provider, the list fills the type combo
 * from the target's type names.
 */
using System.Collections.Generic;
using LORDEZO.Core.Project.Structures;
using LORDEZO.Core.Services.Target;
using Velrazo.Core.Globalization;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;

namespace LORDEZO.DocumentViews.Structures
{
    public class ELSAVIAStructuresListView : PxTreeListView, IPxTreeListViewSubitemEditorProvider
    {
        /// <summary>
        /// Keeps each column's original caption as its localization key, so UpdateColumnText can
        /// translate again any number of times.
        /// </summary>
        private Dictionary<PxTreeListViewColumn, string> _columnsText = new Dictionary<PxTreeListViewColumn, string>();

        public ELSAVIAStructuresListView() : base()
        {
            PxTreeListViewColumn col = new PxTreeListViewColumn("@_Nome", 200);
            _columnsText.Add(col, col.Text);
            this.Columns.Add(col);

            col = new PxTreeListViewColumn("@_Tipo", 100);
            _columnsText.Add(col, col.Text);
            this.Columns.Add(col);

            col = new PxTreeListViewColumn("@_Descrizione", 200);
            _columnsText.Add(col, col.Text);
            this.Columns.Add(col);

            this.KeyUp += This_KeyUp;
        }

        public void UpdateColumnText()
        {
            Locale loc = Locale.Instance;
            foreach (var c in _columnsText.Keys) { 
                c.Text = loc[_columnsText[c]];
            }
            this.Refresh();
        }

        public IVTBTarget Target {
            get; set;
        }

        /// <summary>
        /// Adds the structure row with empty type and description cells, then one child row per
        /// item right after it in Items, in collection order. A null structure adds nothing. Only
        /// the type cell of an item row uses the combo editor.
        /// </summary>
        public void AddStructToList(ELSAVIAStructureItemsCollection str) { 
            if ( str == null ) return;
            PxTreeListViewItem main = this.Items.Add(str.Name);
            main.SubItems.Add("");
            main.SubItems.Add("");
            main.Tag = str;
            main.ImageIndex = 0;
            foreach ( ELSAVIAStructureItem r in str ) { 
                PxTreeListViewItem it = this.Items.Add(r.Name);
                it.Tag = r;
                it.ImageIndex = 1;

                it.SubItems.Add(r.VarType).Editor = typeof(PxTreeListViewComboEditor);

                it.SubItems.Add(r.Description);

                main.ChildItems.Add(it);
            }
        }

        /// <summary>
        /// Removes the first top-level row whose Tag is this exact collection; a null argument or a
        /// missing row does nothing.
        /// </summary>
        public void RemoveStructFromList(ELSAVIAStructureItemsCollection str)
        {
            if (str == null) return;
            PxTreeListViewItem i = null;
            foreach (PxTreeListViewItem s in this.Items) {
                if (s.Tag != null && s.Tag == str) {
                    i = s;
                    break;
                }
            }
            if (i != null) {
                this.Items.Remove(i);
            }
        }

        /// <summary>
        /// Inserts the new row at the parent's index plus the collection's count. This assumes the
        /// item is already in the collection and the children sit right after the parent. For
        /// example, a structure at index 4 with two old items and the new one gives 4 + 3 = 7, just
        /// after rows 5 and 6. Returns false when the structure has no row; otherwise it expands
        /// the parent.
        /// </summary>
        public bool AddItemToStruct(ELSAVIAStructureItemsCollection str, ELSAVIAStructureItem it)
        {
            PxTreeListViewItem s = FindStructItem(str);
            if (s == null) return false;
            PxTreeListViewItem li = new PxTreeListViewItem(it.Name);
            li.ImageIndex = 1;
            li.Tag = it;
            
            int index = 0;
            index = this.Items.IndexOf(s) + str.Count;
            this.Items.Insert(index, li);

            li.SubItems.Add(it.VarType).Editor = typeof(PxTreeListViewComboEditor);
            li.SubItems.Add(it.Description);
            s.ChildItems.Add(li);
            if (!s.Expanded) s.Expanded = true;
            return true;
        }

        /// <summary>
        /// Returns false only when the structure has no row or no children. An item that is not
        /// found still gives true with nothing removed; a found row leaves both the parent's
        /// children and Items.
        /// </summary>
        public bool RemoveItemFromStruct(ELSAVIAStructureItemsCollection str, ELSAVIAStructureItem it)
        {
            PxTreeListViewItem s = FindStructItem(str);
            if (s == null) return false;
            if (!s.HasChild) return false;
            PxTreeListViewItem i = null;
            foreach ( PxTreeListViewItem li in s.ChildItems ) { 
                if ( li.Tag != null && li.Tag == it ) { 
                    i = li;
                    break;
                }
            }
            if (i != null) {
                s.ChildItems.Remove(i);
                this.Items.Remove(i);
            }
            return true;
        }

        /// <summary>
        /// Resolves the single selected row to its top-most parent, so selecting a structure or one
        /// of its items gives the structure. Returns null when zero rows or several rows are
        /// selected.
        /// </summary>
        public ELSAVIAStructureItemsCollection SelectedStruct {
            get { 
                var items = this.SelectedItems;
                if ( items.Count != 1 ) return null;
                PxTreeListViewItem tmain = items[0].TopMostParent;
                if ( tmain == null ) return null;
                return tmain.Tag as ELSAVIAStructureItemsCollection;
            }
        }

        /// <summary>
        /// Non-null only when exactly one item row is selected; a structure row's Tag fails the
        /// cast and gives null.
        /// </summary>
        public ELSAVIAStructureItem SelectedStructItem
        {
            get
            {
                var items = this.SelectedItems;
                if (items.Count != 1) return null;
                if (items[0].Tag == null) return null;
                return items[0].Tag as ELSAVIAStructureItem;
            }
        }

        public PxTreeListViewItem FindStructItem(ELSAVIAStructureItemsCollection str)
        {
            foreach (PxTreeListViewItem li in this.Items) {
                if (li.Tag != null && li.Tag == str) {
                    return li;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks up the parent chain; null when no ELSAVIAStructuresForm encloses the list.
        /// </summary>
        public ELSAVIAStructuresForm GetParentForm() {
            ELSAVIAStructuresForm frm = null;
            System.Windows.Forms.Control n = this;
            do
            {
                if (n.Parent == null) break;
                frm = n.Parent as ELSAVIAStructuresForm;
                if (frm != null) break;
                n = n.Parent;
            } while (true);
            return frm;                
        }

        /// <summary>
        /// Acts only when exactly one row is selected. Delete forwards command 6, so the form
        /// chooses between structure removal and item removal.
        /// </summary>
        private void This_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            var sl = this.SelectedItems;
            if (sl.Count != 1) return;
            PxTreeListViewItem li = sl[0];
            switch(e.KeyValue) {
                case (int)System.Windows.Forms.Keys.Delete:
                    ELSAVIAStructuresForm frm = this.GetParentForm();
                    if (frm != null) frm.ExecCommand(6, null);
                    break;
            }
        }

        /// <summary>
        /// Supplies the combo choices: the type name of each target type in enumeration order, or
        /// null when no target is set.
        /// </summary>
        public object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            if (Target == null) return null;
            List<string> l = new List<string>();
            foreach (ELSAVIATargetType t in Target.TargetTypes) {
                l.Add(t.TypeName);
            }
            return l.ToArray();
        }

    }
}
