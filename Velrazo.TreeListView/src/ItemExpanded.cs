/*
 * Declares the ItemExpanded handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void ItemExpanded(object sender, PxTreeListViewEventArgs e);
}
