/*
 * Checks that toggling a breakpoint through BookmarksManager puts a single ELSAVIATextBookmark on
 * the given line of a FastColoredTextBox. A second toggle takes it away, and a toggle with
 * BookmarkType.Next adds nothing. A factory given an image list then draws a new breakpoint onto a
 * 16 by 16 bitmap, and that part passes as long as Draw throws nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using LORDEZO.Core.Bookmarks;
using LORDEZO.Core.Controls;
using Xunit;

namespace LORDEZO.Tests.Bookmarks
{
    public class BreakpointMarkerTests
    {
        [Fact]
        public void ToggledBreakpointPutsItsMarkerOnTheEditorLineAndTakesItAway()
        {
            new ELSAVIABookmarkManager().Initialize();
            using (FastColoredTextBox tb = new FastColoredTextBox())
            {
                tb.Text = "speed = speed + 1\nspeed = 0\n";
                // Line index 1 counts from zero, so it names the second line, "speed = 0".
                BookmarksManager.ToogleBookmark(tb, "Project.Marker.$elsavia$", 1, BookmarkType.Breakpoint);
                ELSAVIATextBookmark mark = Assert.IsType<ELSAVIATextBookmark>(Assert.Single(tb.Bookmarks));
                Assert.Equal(1, mark.LineIndex);
                Assert.Equal(BookmarkType.Breakpoint, mark.BookmarkType);

                BookmarksManager.ToogleBookmark(tb, "Project.Marker.$elsavia$", 1, BookmarkType.Breakpoint);
                Assert.Empty(tb.Bookmarks);
                // Removal is checked in both the editor's Bookmarks and the manager's lookup by
                // the same key, so a toggle has to update both.
                Assert.Empty(BookmarksManager.FindBookmarks("Project.Marker.$elsavia$"));

                // The toolbar's other commands make no mark.
                BookmarksManager.ToogleBookmark(tb, "Project.Marker.$elsavia$", 1, BookmarkType.Next);
                Assert.Empty(tb.Bookmarks);
                Assert.Empty(BookmarksManager.FindBookmarks("Project.Marker.$elsavia$"));
            }

            // A bookmark draws itself with its factory's images.
            ELSAVIABookmarkManager factory = new ELSAVIABookmarkManager();
            factory.InitializeImageList(new ImageList());
            using (Bitmap bmp = new Bitmap(16, 16))
            using (Graphics gr = Graphics.FromImage(bmp))
                factory.CreateBookmark("Project.Marker.$elsavia$", 1, BookmarkType.Breakpoint).Draw(gr, new RectangleF(0, 0, 16, 16));
        }
    }
}
