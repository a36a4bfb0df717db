/*
 * Two owner-draw results; Skip is an alias with the same value as odrCustom.
 */
namespace Velrazo.TreeListView
{
    public enum PxOwnerDrawResults
    {
        odrDefault,
        odrCustom,
        Skip = odrCustom,
    }
}
