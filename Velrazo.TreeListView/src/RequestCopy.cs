/*
 * Declares the RequestCopy handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void RequestCopy(object sender, PxTreeListViewEventArgs e);
}
