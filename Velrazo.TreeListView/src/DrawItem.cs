/*
 * Declares the DrawItem handler type, which takes a sender and owner-draw event args.
 */
namespace Velrazo.TreeListView
{
    public delegate void DrawItem(object sender, PxTreeListViewOwnerDrawEventArgs e);
}
