/*
 * Declares the ItemModified handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void ItemModified(object sender, PxTreeListViewEventArgs e);
}
