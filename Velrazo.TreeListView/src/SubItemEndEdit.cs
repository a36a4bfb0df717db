/*
 * Declares the SubItemEndEdit handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void SubItemEndEdit(object sender, PxTreeListViewEventArgs e);
}
