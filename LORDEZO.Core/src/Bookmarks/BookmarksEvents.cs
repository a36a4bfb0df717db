/*
 * Bookmark delegates that each take a sender and BookmarkEventArgs; BookmarksManager raises them
 * with a null sender.
 */
namespace LORDEZO.Core.Bookmarks
{
    public delegate void AllBookmarksRemoved(object sender, BookmarkEventArgs e);
    public delegate void BookmarkAdded(object sender, BookmarkEventArgs e);
    public delegate void BookmarkRemoved(object sender, BookmarkEventArgs e);
}
