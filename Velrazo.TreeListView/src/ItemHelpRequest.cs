/*
 * Declares the ItemHelpRequest handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void ItemHelpRequest(object sender, PxTreeListViewEventArgs e);
}
