/*
 * Declares the DrawColumnHeader handler type, which takes a sender and owner-draw event args.
 */
namespace Velrazo.TreeListView
{
    public delegate void DrawColumnHeader(object sender, PxTreeListViewOwnerDrawEventArgs e);
}
