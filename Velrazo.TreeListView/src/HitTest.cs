/*
 * Two hit-test values, htHeader and htExpandGlyph, numbered 0 and 1.
 */
namespace Velrazo.TreeListView
{
    public enum HitTest
    {
        htHeader,
        htExpandGlyph,
    }
}
