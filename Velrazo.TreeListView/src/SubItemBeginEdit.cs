/*
 * Declares the SubItemBeginEdit handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void SubItemBeginEdit(object sender, PxTreeListViewEventArgs e);
}
