/*
 * Keeps an item's cells in order, and on each insertion links the cell to the owning item and
 * repaints that item's view when it has one.
 */
using System.Collections.ObjectModel;

namespace Velrazo.TreeListView
{
    /// <summary>
    /// The cells of an item; the first one holds the item's own text.
    /// </summary>
    public class PxTreeListViewSubitemCollection : Collection<PxTreeListViewSubitem>
    {
        private PxTreeListViewItem _item;

        internal PxTreeListViewSubitemCollection(PxTreeListViewItem item)
        {
            _item = item;
        }

        public PxTreeListViewSubitem Add(string text)
        {
            PxTreeListViewSubitem si = new PxTreeListViewSubitem(text);
            Add(si);
            return si;
        }

        public int FindIndex(PxTreeListViewSubitem si)
        {
            return IndexOf(si);
        }

        protected override void InsertItem(int index, PxTreeListViewSubitem si)
        {
            base.InsertItem(index, si);
            // Linking the cell lets its Text setter find the view to repaint. Add(string) also
            // reaches this step, through Collection.Add.
            si.Item = _item;
            if (_item.View != null)
                _item.View.Invalidate();
        }
    }
}
