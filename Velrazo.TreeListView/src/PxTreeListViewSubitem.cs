using System;

namespace Velrazo.TreeListView
{
    /// <summary>
    /// One cell of an item. Editor and Renderer name the types of the editor registered in the
    /// view and of the renderer that draw it; null means the view's defaults.
    /// </summary>
    public class PxTreeListViewSubitem
    {
        private string _text;

        public PxTreeListViewSubitem(string text)
        {
            _text = text;
        }

        public PxTreeListViewItem Item { get; internal set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                if (Item != null && Item.View != null)
                    Item.View.Invalidate();
            }
        }

        public Type Editor { get; set; }

        public Type Renderer { get; set; }

        public object SubTag { get; set; }
    }
}
