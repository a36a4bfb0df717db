/*
 * Bookmark and navigation kinds, numbered Text 0 to Breakpoint 5; the Draw methods also use these
 * numbers as image indexes.
 */
namespace LORDEZO.Core.Bookmarks
{
    public enum BookmarkType
    {
        Text,
        RemoveAllText,
        Prev,
        Next,
        GotoLine,
        Breakpoint
    }
}
