using System;
using System.Windows.Forms;

namespace LORDEZO.Core.Bookmarks
{
    /// <summary>
    /// Pannello per la visualizzazione dei bookmarks
    /// </summary>
    public partial class ELSAVIABookmarksPanel : LORDEZO.Core.Panels.ELSAVIAToolPanel
    {
        #region MEMBERS
        IVTBBookmarksListProvider _provider;
        #endregion

        #region CONSTRUCTOR
        public ELSAVIABookmarksPanel()
        {
            this.InitializeComponent();
            /*di default il titolo è questo, ma sarà tradotto in base alla lingua impostata*/
            this.TabText = "@_Segnalibri";
            /*Eventi di rilevazione dalla Bookmark Manager*/
            BookmarksManager.BookmarkAdded += new BookmarkAdded(ELSAVIABookmarkManager_Added);
            // The list is kept in step only through these events. Bookmarks that already exist
            // when the panel is created are not added here.
            BookmarksManager.BookmarkRemoved += new BookmarkRemoved(ELSAVIABookmarkManager_Removed);
            BookmarksManager.AllBookmarksRemoved += new AllBookmarksRemoved(ELSAVIABookmarkManager_AllBookmarksRemoved);
        }
        #endregion

        #region PROPERTIES
        public IVTBBookmarksListProvider Provider
        {
            get { return _provider; }
            set { this._provider = value; }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Il panel riesamina le immagini per la corrispondenza dei segnalibri da mostrare
        /// </summary>
        public void UpdateBookmarksImageList()
        {
            // Assign the images again whenever the manager's image list changes, or the type icons
            // in the rows will not match.
            this.elsaviaBookmarksList.SmallImageList = BookmarksManager.ImageList;
            this.elsaviaBookmarksList.LargeImageList = BookmarksManager.ImageList;
        }
        /// <summary>
        /// Selects the bookmark after (BookmarkDirection.Next) or before (BookmarkDirection.Prev)
        /// the selected one, wrapping at the ends, and opens it as a double-click does.
        /// </summary>
        public void GotoBookmark(int dir)
        {
            int count = this.elsaviaBookmarksList.Items.Count;
            if (count == 0)
                return;
            ListViewItem oSelItem = this.elsaviaBookmarksList.SelectedItem;
            int idx = (dir < 0) ? count - 1 : 0;
            if (oSelItem != null)
                idx = ((oSelItem.Index + dir) % count + count) % count;
            this.elsaviaBookmarksList.SelectedItems.Clear();
            this.elsaviaBookmarksList.Items[idx].Selected = true;
            elsaviaBookmarksList_DoubleClick(this, EventArgs.Empty);
        }
        /// <summary>
        /// Il titolo viene aggiornato in base alla lingua impostata
        /// </summary>
        protected override void UpdateTitle()
        {
            // "@_Segnalibri" is a lookup key into the language table, not the text that is
            // displayed.
            this.Text = _locale["@_Segnalibri"];
            base.TabText = _locale["@_Segnalibri"];
        }

        /// <summary>
        /// Reperisce l'URL del documento di guida
        /// </summary>
        /// <returns>Stringa contenente l'URL del documento di guida</returns>
        public override LORDEZO.Core.Services.Help.ELSAVIAHelpReference GetRequestedHelpText()
        {
            return new LORDEZO.Core.Services.Help.ELSAVIAHelpReference("bookmarks_panel");
        }
        #endregion

        #region EVENTS
        #region EVENTS-BookmarkManager
        /// <summary>
        /// Evento da segnalazione dalla Bookmark Manager
        /// </summary>
        private void ELSAVIABookmarkManager_Added(object sender, BookmarkEventArgs e)
        {
            this.elsaviaBookmarksList.AddBookmark(e.Bookmark);
        }
        /// <summary>
        /// Evento da segnalazione dalla Bookmark Manager
        /// </summary>
        private void ELSAVIABookmarkManager_Removed(object sender, BookmarkEventArgs e)
        {
            this.elsaviaBookmarksList.RemoveBookmark(e.Bookmark);
        }
        /// <summary>
        /// Evento da segnalazione dalla Bookmark Manager
        /// </summary>
        private void ELSAVIABookmarkManager_AllBookmarksRemoved(object sender, BookmarkEventArgs e)
        {
            this.elsaviaBookmarksList.Items.Clear();
        }
        private void elsaviaBookmarksList_DoubleClick(object sender, EventArgs e)
        {
            // Without a provider a double-click does nothing, because nothing else can open the
            // document.
            if (_provider == null)
                return;
            ListViewItem oSelItem = this.elsaviaBookmarksList.SelectedItem;
            if (oSelItem == null)
                return;
            // Rows carry their bookmark in Tag. A row with a different Tag is ignored.
            BookmarkBase oBk = oSelItem.Tag as BookmarkBase;
            if (oBk == null)
                return;
            // A file name that cannot be turned into a reference is skipped without any message to
            // the user.
            ELSAVIAReference oRef = ELSAVIAPathObjectSplitter.SplitPath(oBk.FileName, null);
            if (oRef == null)
                return;
            // Row gets the zero-based LineNumber, not the one-based number shown in the list.
            oRef.DocReference.Row = oBk.LineNumber;
            /*L'oggetto da selezionare deve causare l'evento del provider*/
            _provider.SelectBookmark(oRef);
        }

        #endregion
        #endregion
    }
}
