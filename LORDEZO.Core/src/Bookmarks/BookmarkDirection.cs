namespace LORDEZO.Forms.Bookmarks
{
    /// <summary>
    /// Direction of ELSAVIABookmarksPanel.GotoBookmark.
    /// </summary>
    public static class BookmarkDirection
    {
        public const int Prev = -1;
        public const int Next = 1;
    }
}
