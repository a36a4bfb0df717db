/*
 * Three owner-draw states, odsAll, odsBackground and odsContent, numbered 0 to 2.
 */
namespace Velrazo.TreeListView
{
    public enum PxOwnerDrawState
    {
        odsAll,
        odsBackground,
        odsContent,
    }
}
