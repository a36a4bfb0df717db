using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Velrazo.TreeListView
{
    /// <summary>
    /// A snapshot of the selected items, in the view's order, so the view's Items can change while
    /// it is walked. Clear deselects them in the view.
    /// </summary>
    public class PxTreeListViewSelectedItems : Collection<PxTreeListViewItem>
    {
        internal PxTreeListViewSelectedItems(IList<PxTreeListViewItem> items)
            : base(items)
        {
        }

        protected override void ClearItems()
        {
            foreach (PxTreeListViewItem item in this)
                item.State = ItemState.isNormal;
            base.ClearItems();
        }
    }
}
