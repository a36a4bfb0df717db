/*
 * Declares the DrawSubItem handler type, which takes a sender and owner-draw event args.
 */
namespace Velrazo.TreeListView
{
    public delegate void DrawSubItem(object sender, PxTreeListViewOwnerDrawEventArgs e);
}
