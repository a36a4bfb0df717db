/*
 * Declares the ItemRemoved handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void ItemRemoved(object sender, PxTreeListViewEventArgs e);
}
