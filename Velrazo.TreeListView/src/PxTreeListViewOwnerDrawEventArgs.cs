using System;
using System.Drawing;

namespace Velrazo.TreeListView
{
    /// <summary>
    /// Arguments of the owner draw events. A handler that paints the cell content itself sets
    /// DrawResult to Skip, and the view then leaves out its default content.
    /// </summary>
    public class PxTreeListViewOwnerDrawEventArgs : EventArgs
    {
        public PxTreeListViewOwnerDrawEventArgs(Graphics graphics, Rectangle rect, PxTreeListViewItem item, int idSubItem)
        {
            Graphics = graphics;
            Rect = rect;
            Item = item;
            IdSubItem = idSubItem;
            DrawResult = PxOwnerDrawResults.odrDefault;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Rect { get; private set; }

        public PxTreeListViewItem Item { get; private set; }

        public int IdSubItem { get; private set; }

        public PxOwnerDrawResults DrawResult { get; set; }
    }
}
