/*
 * Contract that BookmarksManager uses to fill its image list once and to build a bookmark for a
 * given type.
 */
using System.Windows.Forms;

namespace LORDEZO.Core.Bookmarks
{
    public interface IBookmarkFactory
    {
        #region Methods
        
        void InitializeImageList(ImageList list);
        BookmarkBase CreateBookmark(string filename, int iLine, BookmarkType type);

        #endregion
    }
}
