/*
 * Declares the ItemsDeleteAll handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void ItemsDeleteAll(object sender, PxTreeListViewEventArgs e);
}
