/*
 * Two item states, isNormal and isSelected, numbered 0 and 1.
 */
namespace Velrazo.TreeListView
{
    public enum ItemState
    {
        isNormal,
        isSelected,
    }
}
