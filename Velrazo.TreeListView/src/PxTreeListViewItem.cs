using System.Drawing;

namespace Velrazo.TreeListView
{
    /// <summary>
    /// A row of the tree list view. The view's Items hold every row, children included, in the
    /// order they are shown; ChildItems links the children to their parent, and a child is shown
    /// only while all its parents are expanded.
    /// </summary>
    public class PxTreeListViewItem
    {
        private bool _expanded;
        private ItemState _state = ItemState.isNormal;

        public PxTreeListViewItem(string text)
            : this(text, -1)
        {
        }

        public PxTreeListViewItem(string text, int imageIndex)
        {
            SubItems = new PxTreeListViewSubitemCollection(this);
            ChildItems = new PxTreeListViewItemCollection(this);
            SubItems.Add(text);
            ImageIndex = imageIndex;
        }

        public PxTreeListView View { get; internal set; }

        public PxTreeListViewItem ParentItem { get; internal set; }

        public PxTreeListViewSubitemCollection SubItems { get; private set; }

        public PxTreeListViewItemCollection ChildItems { get; private set; }

        public object Tag { get; set; }

        public int ImageIndex { get; set; }

        public Color BackColor { get; set; }

        public string Text
        {
            get { return SubItems[0].Text; }
            set { SubItems[0].Text = value; }
        }

        public bool HasChild
        {
            get { return ChildItems.Count > 0; }
        }

        public PxTreeListViewItem TopMostParent
        {
            get
            {
                PxTreeListViewItem item = this;
                while (item.ParentItem != null)
                    item = item.ParentItem;
                return item;
            }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value)
                    return;
                _expanded = value;
                if (View != null)
                    View.RaiseExpandedChanged(this);
            }
        }

        public ItemState State
        {
            get { return _state; }
            set
            {
                _state = value;
                if (View != null)
                    View.Invalidate();
            }
        }

        /// <summary>
        /// Number of parents above the item, which sets its indent.
        /// </summary>
        internal int Level
        {
            get
            {
                int level = 0;
                for (PxTreeListViewItem p = ParentItem; p != null; p = p.ParentItem)
                    level++;
                return level;
            }
        }

        /// <summary>
        /// True while every parent is expanded.
        /// </summary>
        internal bool IsShown
        {
            get
            {
                for (PxTreeListViewItem p = ParentItem; p != null; p = p.ParentItem)
                {
                    if (!p.Expanded)
                        return false;
                }
                return true;
            }
        }
    }
}
