/*
 * Keeps one static list of bookmarks and breakpoints for any number of files, and mirrors each
 * toggle into the FastColoredTextBox that is passed in. Initialize must run first: it stores the
 * factory and, through the factory's InitializeImageList, fills the shared ImageList whose slots
 * the Draw methods index by BookmarkType value. ToogleBookmark looks in the list for a match on
 * file, line and type. It then either has the factory create and add a bookmark or removes the
 * match, and raises BookmarkAdded or BookmarkRemoved. The factory stamps each bookmark it creates
 * with itself, and a bookmark reaches its image list through that reference when it is drawn.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using FastColoredTextBoxNS;
using LORDEZO.Core.Bookmarks.Resources;

namespace LORDEZO.Core.Bookmarks
{
    public static class BookmarksManager
    {
        #region Static precpoerties

        /// <summary>
        /// Set by the first Initialize call; every later call returns at once, so the factory and
        /// image list stay as first set.
        /// </summary>
        private static bool Initialized { get; set; }

        public static ImageList ImageList { get; set; }
        
        #endregion
        
        #region Static methods

        /// <summary>
        /// Null until Initialize runs; ToogleBookmark calls CreateBookmark on it with no check, so
        /// Initialize must have been given a factory first.
        /// </summary>
        private static IBookmarkFactory BookmarkFactory { get; set; }

        public static void Initialize(IBookmarkFactory fact)
        {
            if (Initialized)
                return;

            BookmarkFactory = fact;
            // A fresh list is created even when the factory is null, and in that case it stays
            // empty.
            ImageList = new ImageList();
            if (BookmarkFactory != null)
                BookmarkFactory.InitializeImageList(ImageList);
            Initialized = true;
        }

        public static void ToogleBookmark(FastColoredTextBox tb, string filename, int line, BookmarkType typ)
        {
            BookmarkBase bk = _allBookmarks.FindBookmark(filename, line, typ);
            if (bk == null)
            {
                // CreateBookmark returns null for types other than Text and Breakpoint, and those
                // add nothing.
                BookmarkBase b = BookmarkFactory.CreateBookmark(filename, line, typ);
                if (b == null)
                    return;
                // The bookmark enters the static list before the text box entry and before the
                // event, so BookmarkAdded handlers already find it through FindBookmarks.
                _allBookmarks.Add(b);
                // The text box gets its own bookmark object for the line, tagged with the same
                // type; it is separate from the BookmarkBase kept in the static list.
                tb.Bookmarks.Add(new LORDEZO.Core.Controls.ELSAVIATextBookmark(tb, filename, line) { BookmarkType = typ });
                RaiseBookmarkAdded(new BookmarkEventArgs(b));
            }
            else
            {
                // The event is raised before anything is removed, so handlers can still find the
                // bookmark in the list.
                RaiseBookmarkRemoved(new BookmarkEventArgs(bk));
                // Only the line is passed to the text box collection, while the static list drops
                // exactly the matched object.
                tb.Bookmarks.Remove(line);
                _allBookmarks.Remove(bk);
            }
        }

        public static void GotoBookmark(int dir)
        {
            
        }

        /// <summary>
        /// Scans linearly and returns a new collection of the bookmarks whose FileName equals
        /// filename under ordinal, case-sensitive comparison; an unknown file gives an empty
        /// collection, never null.
        /// </summary>
        public static BookmarksCollection FindBookmarks(string filename)
        {
            BookmarksCollection bcol = new BookmarksCollection();
            foreach (BookmarkBase b in _allBookmarks)
                if (b.FileName == filename)
                    bcol.Add(b);

            return bcol;
        }

        /// <summary>
        /// Empties the static list only and touches no text box; the event carries a
        /// BookmarkEventArgs whose Bookmark is null.
        /// </summary>
        public static void Clear()
        {
            _allBookmarks.Clear();
            RaiseAllBookmarksRemoved(new BookmarkEventArgs());
        }

        #endregion

        #region Fields

        /// <summary>
        /// Shared store behind ToogleBookmark, FindBookmarks and Clear; entries added through
        /// ToogleBookmark are unique per file, line and type, because it checks for a match first.
        /// </summary>
        private static BookmarksCollection _allBookmarks = new BookmarksCollection();

        #endregion

        #region Events

        public static event BookmarkAdded BookmarkAdded;
        
        /// <summary>
        /// The raise helpers pass null as the sender because the manager is static, so a handler
        /// must read the bookmark from e.
        /// </summary>
        private static void RaiseBookmarkAdded(BookmarkEventArgs e)
        {
            if (BookmarkAdded != null)
                BookmarkAdded(null, e);
        }

        public static event BookmarkRemoved BookmarkRemoved;

        private static void RaiseBookmarkRemoved(BookmarkEventArgs e)
        {
            if (BookmarkRemoved != null)
                BookmarkRemoved(null, e);
        }

        public static event AllBookmarksRemoved AllBookmarksRemoved;

        private static void RaiseAllBookmarksRemoved(BookmarkEventArgs e)
        {
            if (AllBookmarksRemoved != null)
                AllBookmarksRemoved(null, e);
        }

        #endregion
    }

    /// <summary>
    /// Carries the affected bookmark; the parameterless constructor, used by Clear, leaves Bookmark
    /// null.
    /// </summary>
    public class BookmarkEventArgs : EventArgs
    {
        #region Constructors

        public BookmarkEventArgs()
            : this(null)
        { }

        public BookmarkEventArgs(BookmarkBase bookmark)
        {
            this.Bookmark = bookmark;
        }

        #endregion
       
        #region Properties
      
        public BookmarkBase Bookmark { get; set; }

        #endregion
    }

    public class ELSAVIABookmarkManager : IBookmarkFactory
    {
        #region Protected fields

        /// <summary>
        /// Once InitializeImageList has run, this holds the same ImageList instance as
        /// BookmarksManager.ImageList; before that it is null.
        /// </summary>
        protected ImageList _imageList;
        
        #endregion
        
        #region Methods

        /// <summary>
        /// Registers this object as the static manager's factory; BookmarksManager.Initialize then
        /// calls back into InitializeImageList, unless a factory was registered earlier.
        /// </summary>
        public void Initialize()
        {
            BookmarksManager.Initialize(this);
        }
        
        #endregion
                
        #region IBookmarkFactory Members

        public void InitializeImageList(ImageList list)
        {
            // A null list is ignored and _imageList keeps its previous value.
            if (list == null)
                return;

            _imageList = list;
            list.ColorDepth = ColorDepth.Depth32Bit;
            list.ImageSize = new Size(16, 16);
            // The images get indexes 0 to 5 in the order they are added here. Draw indexes by enum
            // value, so Text (0) takes the first image and Breakpoint (5) the sixth.
            list.Images.Add(BookmarkType.Text.ToString(), ELSAVIABookmarks.bookmark);
            list.Images.Add(BookmarkType.Prev.ToString(), ELSAVIABookmarks.bookmark_prev);
            list.Images.Add(BookmarkType.Next.ToString(), ELSAVIABookmarks.bookmark_next);
            list.Images.Add(BookmarkType.RemoveAllText.ToString(), ELSAVIABookmarks.bookmark_delete);
            list.Images.Add(BookmarkType.GotoLine.ToString(), ELSAVIABookmarks.gotoLine);
            list.Images.Add(BookmarkType.Breakpoint.ToString(), ELSAVIABookmarks.breakpoint);
        }
        
        #endregion

        public ImageList ImageList
        {
            get { return _imageList; }
        }

        /// <summary>
        /// Each bookmark it creates gets this factory as its BookmarksManager, which Draw needs to
        /// reach the image list.
        /// </summary>
        public BookmarkBase CreateBookmark(string filename, int iLine, BookmarkType type)
        {
            if (type == BookmarkType.Breakpoint)
                return new Breakpoint(iLine, filename) { BookmarksManager = this }; 

            // The two-argument Bookmark constructor leaves the type at its default, Text, so this
            // bookmark matches later Text lookups.
            if (type == BookmarkType.Text)
                return new Bookmark(iLine, filename) { BookmarksManager = this }; 

            return null;
        }

        /// <summary>
        /// Forwards to the static Clear, which removes the bookmarks of all files and not only
        /// those this factory created.
        /// </summary>
        public void Clear()
        {
            BookmarksManager.Clear();
        }
    }

    /// <summary>
    /// Data shared by both bookmark kinds: file, line, type and the factory that created the
    /// bookmark.
    /// </summary>
    public class BookmarkBase
    {
        public BookmarkBase(int iLine, string filename)
        {
            this.LineNumber = iLine;
            this.FileName = filename;
        }

        #region Properties

        public BookmarkType BookmarkType
        {
            get { return _bookmarkType; }
            set { _bookmarkType = value; }
        }
        /// <summary>
        /// Holds Text (value 0) when no constructor sets it.
        /// </summary>
        protected BookmarkType _bookmarkType;

        public string FileName { get; set; }

        public int LineNumber { get; set; }

        /// <summary>
        /// Set by CreateBookmark; Draw dereferences it, so a bookmark built directly with new must
        /// have it assigned before drawing.
        /// </summary>
        protected internal ELSAVIABookmarkManager BookmarksManager { get; set; }
        #endregion

        /// <summary>
        /// Compares file, line and type by value and gives false for null; for example, (a.txt, 12,
        /// Text) against (a.txt, 12, Breakpoint) is false.
        /// </summary>
        public bool IsEqual(BookmarkBase bk)
        {
            if (bk == null)
                return false;

            if (this.FileName != bk.FileName)
                return false;

            if (this.LineNumber != bk.LineNumber)
                return false;

            if (this.BookmarkType != bk.BookmarkType)
                return false;

            return true;
        }

        /// <summary>
        /// Draws the image at position (int)BookmarkType in the factory's list, scaled into rc;
        /// this depends on the add order in InitializeImageList.
        /// </summary>
        public virtual void Draw(Graphics gr, RectangleF rc)
        {
            gr.DrawImage(this.BookmarksManager.ImageList.Images[(int)BookmarkType], rc);
        }
    }

    public class BookmarksCollection : List<BookmarkBase>
    {
        /// <summary>
        /// Returns the first element equal to a probe built from the arguments, or null when
        /// nothing matches or the collection is empty.
        /// </summary>
        public BookmarkBase FindBookmark(string filename, int line, BookmarkType typ)
        { 
            foreach (BookmarkBase b in this)
            {
                BookmarkBase bk = new BookmarkBase(line, filename);
                bk.BookmarkType = typ;
                if (b.IsEqual(bk))
                    return b;
            }
            return null;
        }
    }

    public class Bookmark : BookmarkBase
    {
        public Bookmark(int iLine, string filename)
            : base(iLine, filename)
        { }

        /// <summary>
        /// Chains to the two-argument constructor, then sets Text explicitly.
        /// </summary>
        public Bookmark(int iLine)
            : this(iLine, string.Empty)
        {
            this._bookmarkType = BookmarkType.Text;
        }

        public override void Draw(Graphics gr, RectangleF rc)
        {
            gr.DrawImage(this.BookmarksManager.ImageList.Images[(int)BookmarkType], rc);
        }
    }

    public class Breakpoint : BookmarkBase
    {
        /// <summary>
        /// Fixes the type to Breakpoint, so lookups match it only as a Breakpoint and Draw picks
        /// image slot 5.
        /// </summary>
        public Breakpoint(int iLine, string filename)
            : base(iLine, filename)
        {
            this._bookmarkType = BookmarkType.Breakpoint;
        }

        public Breakpoint(int iLine)
            : this(iLine, string.Empty)
        { }

        public override void Draw(Graphics gr, RectangleF rc)
        {
            gr.DrawImage(this.BookmarksManager.ImageList.Images[(int)BookmarkType], rc);
        }
    }
}
