/*
 * Declares the ColumnClicked handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void ColumnClicked(object sender, PxTreeListViewEventArgs e);
}
