namespace Velrazo.TreeListView
{
    /// <summary>
    /// A column of the tree list view: header text, width in pixels and whether a click on its
    /// header asks the owner to sort the items (ColumnClicked).
    /// </summary>
    public class PxTreeListViewColumn
    {
        public PxTreeListViewColumn()
            : this("", 100)
        {
        }

        public PxTreeListViewColumn(string text, int width)
        {
            Text = text;
            Width = width;
        }

        public string Text { get; set; }

        public int Width { get; set; }

        public bool AllowItemsSort { get; set; }
    }
}
