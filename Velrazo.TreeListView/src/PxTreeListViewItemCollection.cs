using System.Collections.ObjectModel;

namespace Velrazo.TreeListView
{
    /// <summary>
    /// The items of a view (its Items) or the children of an item (ChildItems). Adding to Items
    /// puts the item in the view; adding to ChildItems makes the owner its parent. Removing an
    /// item from the view also unlinks it from its parent and takes its children out of the view.
    /// </summary>
    public class PxTreeListViewItemCollection : Collection<PxTreeListViewItem>
    {
        private PxTreeListView _view;
        private PxTreeListViewItem _parent;

        internal PxTreeListViewItemCollection(PxTreeListView view)
        {
            _view = view;
        }

        internal PxTreeListViewItemCollection(PxTreeListViewItem parent)
        {
            _parent = parent;
        }

        public PxTreeListViewItem Add(string text)
        {
            PxTreeListViewItem item = new PxTreeListViewItem(text);
            Add(item);
            return item;
        }

        public int FindIndex(PxTreeListViewItem item)
        {
            return IndexOf(item);
        }

        protected override void InsertItem(int index, PxTreeListViewItem item)
        {
            base.InsertItem(index, item);
            if (_parent != null)
                item.ParentItem = _parent;
            else
                item.View = _view;
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            PxTreeListViewItem item = this[index];
            base.RemoveItem(index);
            if (_parent != null)
            {
                item.ParentItem = null;
            }
            else
            {
                item.View = null;
                // A parent still in the view drops the child; the children of a removed item stay
                // linked to it but leave the view with it.
                if (item.ParentItem != null && item.ParentItem.View == _view)
                    item.ParentItem.ChildItems.Remove(item);
                foreach (PxTreeListViewItem child in item.ChildItems)
                    Remove(child);
            }
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (PxTreeListViewItem item in this)
            {
                if (_parent != null)
                    item.ParentItem = null;
                else
                    item.View = null;
            }
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            PxTreeListView view = _parent != null ? _parent.View : _view;
            if (view != null)
                view.Invalidate();
        }
    }
}
