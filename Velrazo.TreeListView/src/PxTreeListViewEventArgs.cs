using System;

namespace Velrazo.TreeListView
{
    /// <summary>
    /// Arguments of the tree list view events: the item index in the view's Items, the subitem
    /// (column) index, the texts before and after an edit, the editor's tag and a cancel flag.
    /// </summary>
    public class PxTreeListViewEventArgs : EventArgs
    {
        public PxTreeListViewEventArgs(int idItem, int idSubItem)
        {
            IdItem = idItem;
            IdSubItem = idSubItem;
            IdColumn = idSubItem;
        }

        public int IdItem { get; set; }

        public int IdSubItem { get; set; }

        public int IdColumn { get; set; }

        public string OldText { get; set; }

        public string NewText { get; set; }

        public object Tag { get; set; }

        public bool Cancel { get; set; }
    }
}
