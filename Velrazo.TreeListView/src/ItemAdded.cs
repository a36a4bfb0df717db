/*
 * Declares the ItemAdded handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void ItemAdded(object sender, PxTreeListViewEventArgs e);
}
