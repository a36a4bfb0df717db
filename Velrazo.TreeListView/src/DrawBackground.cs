/*
 * Declares the DrawBackground handler type, which takes a sender and owner-draw event args.
 */
namespace Velrazo.TreeListView
{
    public delegate void DrawBackground(object sender, PxTreeListViewOwnerDrawEventArgs e);
}
