/*
 * Declares the RequestPaste handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void RequestPaste(object sender, PxTreeListViewEventArgs e);
}
