/*
 * Declares the ItemSelected handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void ItemSelected(object sender, PxTreeListViewEventArgs e);
}
