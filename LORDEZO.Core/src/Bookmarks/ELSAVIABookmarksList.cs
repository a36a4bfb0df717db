/*
 * ListView that mirrors bookmarks as rows, each holding its bookmark object in Tag so that removal
 * can find the row again by reference. SelectedItem returns a row only when exactly one is
 * selected.
 */
using System.Windows.Forms;

namespace LORDEZO.Core.Bookmarks
{
    /// <summary>
    /// Lista di bookmarks visibile nell'apposito panel dell'ambiente
    /// </summary>
    /// <remarks>Niente di speciale sta classe, serve solo a definire una lista separata dal progetto</remarks>
    public class ELSAVIABookmarksList : ListView
    {
        #region PROPERTIES
        /// <summary>
        /// Elemento selezionato nella lista
        /// </summary>
        public ListViewItem SelectedItem
        {
            get
            {
                ListView.SelectedListViewItemCollection oCollection = this.SelectedItems;
                if (oCollection == null)
                    return null;
                // Zero or several selected rows both give null, so callers act only on a single
                // selection.
                if (oCollection.Count != 1)
                    return null;
                else
                    return oCollection[0];
            }
        }
        #endregion

        #region METHODS
        public void AddBookmark(BookmarkBase mark)
        {
            if (mark == null)
                return;
            // The stored line number is shown plus one, so a bookmark with LineNumber 4 displays
            // as 5.
            int nLine = mark.LineNumber + 1;
            // The first argument is the row text; the bookmark type's string is the image key that
            // picks the row icon.
            ListViewItem oNewItem = this.Items.Add(nLine.ToString(), mark.BookmarkType.ToString());
            oNewItem.SubItems.Add(mark.FileName);
            oNewItem.Tag = mark;
        }
        public void RemoveBookmark(BookmarkBase mark)
        {
            if (mark == null)
                return;
            foreach (ListViewItem litem in Items)
            {
                if (litem.Tag != null)
                {
                    // Rows match by reference, not by equality.
                    if (litem.Tag == mark)
                    {
                        this.Items.Remove(litem);
                        // Returning right after the first removal also keeps Items from changing
                        // while the foreach is still enumerating it.
                        return;
                    }
                }
            }
        }
        #endregion
    }
}
