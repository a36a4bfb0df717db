/*
 * Declares the ItemCollepsed handler type, which takes a sender and PxTreeListViewEventArgs.
 */
namespace Velrazo.TreeListView
{
    public delegate void ItemCollepsed(object sender, PxTreeListViewEventArgs e);
}
