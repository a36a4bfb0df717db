/*
 * Draws a scrolled grid by hand and maps mouse and keyboard input back onto it through shared
 * geometry helpers. Rows are the items reporting IsShown, numbered in Items order; RowTop and
 * RowAt convert between such a row number and a client y, while ColumnLeft, ColumnAt and
 * CellContentRect do the same across columns. All of them are offset by AutoScrollPosition, so
 * painting, hit tests and editor placement stay aligned. A column resize runs from OnMouseDown
 * through OnMouseMove to OnMouseUp in _resizeColumn, and event arguments carry indexes into Items,
 * not shown row numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velrazo.TreeListView.Editors;
using Velrazo.TreeListView.Renderers;

namespace Velrazo.TreeListView
{
    /// <summary>
    /// A list with columns whose rows can hold child rows. Items holds every row in the order it
    /// is shown; a row with ChildItems gets an expand glyph and its children show while it is
    /// expanded. A click on a cell of the selected row edits the cell with the editor registered
    /// for the subitem's Editor type (a text box when there is none), raising SubItemBeginEdit,
    /// which can cancel, and SubItemEndEdit with the new text.
    /// </summary>
    public class PxTreeListView : UserControl
    {
        /// <summary>
        /// Width of one tree level and of the expand-glyph slot; glyph drawing, glyph hit testing
        /// and the offset in CellContentRect all use it and must change together.
        /// </summary>
        private const int Indent = 16;
        /// <summary>
        /// Pixels on either side of a column's right edge that count as its border for resizing;
        /// twice this is also the narrowest width a drag can leave.
        /// </summary>
        private const int ResizeMargin = 3;

        /// <summary>
        /// Given this view on creation; SelectItem, EnsureVisible and GetSubitemRect ignore items
        /// whose View is another view.
        /// </summary>
        private PxTreeListViewItemCollection _items;
        private List<PxTreeListViewColumn> _columns = new List<PxTreeListViewColumn>();
        /// <summary>
        /// Keyed by each editor's exact runtime type and looked up by a subitem's Editor type, so
        /// an editor registered under a derived type does not serve its base type.
        /// </summary>
        private Dictionary<Type, IPxTreeListViewSubitemEditor> _editors = new Dictionary<Type, IPxTreeListViewSubitemEditor>();
        /// <summary>
        /// Filled on first use by DrawSubitem: one renderer instance per type, shared by every cell
        /// of that type.
        /// </summary>
        private Dictionary<Type, IPxTreeListViewSubitemRenderer> _renderers = new Dictionary<Type, IPxTreeListViewSubitemRenderer>();
        /// <summary>
        /// Created when an edit first needs it, then reused for every subitem with no registered
        /// editor.
        /// </summary>
        private IPxTreeListViewSubitemEditor _defaultEditor;
        private IPxTreeListViewSubitemRenderer _defaultRenderer = new PxTreeListViewSubitemRendererBase();
        /// <summary>
        /// Column being resized by a header drag, or -1 when no drag is active.
        /// </summary>
        private int _resizeColumn = -1;

        public PxTreeListView()
        {
            _items = new PxTreeListViewItemCollection(this);
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer lets OnPaint draw
            // everything into a buffer without a separate background erase; ResizeRedraw repaints
            // on every resize, and Selectable lets the control take focus for its key handling.
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            // AutoScroll supplies the scroll bars; UpdateScrollSize keeps their range matched to
            // the columns and shown rows.
            AutoScroll = true;
            BackColor = SystemColors.Window;
            ItemHeight = 20;
            HeaderHeight = 20;
            ShowLines = true;
            LinesColor = SystemColors.Control;
            AllowSubitemEdit = true;
            AllowColumnRisize = true;
            OwnerDraw = true;
            SendEvents = true;
        }

        #region eventi

        public event SubItemBeginEdit SubItemBeginEdit;
        public event SubItemEndEdit SubItemEndEdit;
        public event DrawSubItem DrawSubItem;
        public event ColumnClicked ColumnClicked;
        public event ItemSelected ItemSelected;
        public event ItemExpanded ItemExpanded;
        public event ItemCollepsed ItemCollepsed;
        public event ItemHelpRequest ItemHelpRequest;
        public event RequestCopy RequestCopy;
        public event RequestPaste RequestPaste;

        #endregion

        #region proprietà

        public PxTreeListViewItemCollection Items
        {
            get { return _items; }
        }

        public List<PxTreeListViewColumn> Columns
        {
            get { return _columns; }
        }

        /// <summary>
        /// The selected items, as a new collection at every call.
        /// </summary>
        public PxTreeListViewSelectedItems SelectedItems
        {
            // Scans every item in Items on each access, so a collection already returned does not
            // follow later selection changes.
            get
            {
                List<PxTreeListViewItem> sel = new List<PxTreeListViewItem>();
                foreach (PxTreeListViewItem item in _items)
                {
                    if (item.State == ItemState.isSelected)
                        sel.Add(item);
                }
                return new PxTreeListViewSelectedItems(sel);
            }
        }

        public int ItemHeight { get; set; }

        public int HeaderHeight { get; set; }

        public bool ShowLines { get; set; }

        public Color LinesColor { get; set; }

        public ImageList ImageList { get; set; }

        public bool AllowSubitemEdit { get; set; }

        public bool AllowColumnRisize { get; set; }

        public bool IsReadOnly { get; set; }

        public bool MultipleSelection { get; set; }

        /// <summary>
        /// When set, DrawSubItem is raised for every cell before its default content is drawn.
        /// </summary>
        public bool OwnerDraw { get; set; }

        /// <summary>
        /// When false the view raises no events, for example while the owner rebuilds the rows.
        /// </summary>
        public bool SendEvents { get; set; }

        public IPxTreeListViewSubitemEditorProvider EditorProvider { get; set; }

        public IPxTreeListViewSubitemEditor CurrEditor { get; set; }

        #endregion

        #region membri pubblici

        /// <summary>
        /// Registers an editor for the subitems whose Editor is the editor's own type.
        /// </summary>
        public void RegisterEditor(IPxTreeListViewSubitemEditor editor)
        {
            // A later registration of the same type replaces the earlier one.
            _editors[editor.GetType()] = editor;
        }

        /// <summary>
        /// Selects the item; without MultipleSelection the other items are deselected first.
        /// </summary>
        public void SelectItem(PxTreeListViewItem item)
        {
            // Null, or an item of another view, is ignored with no event.
            if (item == null || item.View != this)
                return;
            if (!MultipleSelection)
                SelectedItems.Clear();
            item.State = ItemState.isSelected;
            // The event carries the item's index in Items and column 0.
            if (SendEvents && ItemSelected != null)
                ItemSelected(this, new PxTreeListViewEventArgs(_items.IndexOf(item), 0));
        }

        public void SelectItem(int index)
        {
            // The index counts every item in Items, shown or not; an index out of range does
            // nothing.
            if (index >= 0 && index < _items.Count)
                SelectItem(_items[index]);
        }

        /// <summary>
        /// Expands the item's parents and scrolls the item into view.
        /// </summary>
        public void EnsureVisible(PxTreeListViewItem item)
        {
            if (item == null || item.View != this)
                return;
            // Expanding every ancestor makes the item a shown row before its row number is taken.
            for (PxTreeListViewItem p = item.ParentItem; p != null; p = p.ParentItem)
                p.Expanded = true;

            // Expanding parents may have added rows, so the scroll range is refreshed before a new
            // position is set inside it.
            UpdateScrollSize();
            int row = ShownItems().IndexOf(item);
            // AutoScrollPosition reads back as negative offsets but is set with positive ones,
            // hence the sign changes here and when writing it back.
            int y = -AutoScrollPosition.Y;
            int height = ClientSize.Height - HeaderHeight;
            // Scrolls just enough: a row above the view becomes the top row, a row below it the
            // bottom one. With ItemHeight 20, 100 pixels below the header and no scroll, row 7
            // ends at 160, so the offset becomes 60; a row already in view leaves it unchanged.
            if (row * ItemHeight < y)
                y = row * ItemHeight;
            else if ((row + 1) * ItemHeight > y + height)
                y = (row + 1) * ItemHeight - height;
            AutoScrollPosition = new Point(-AutoScrollPosition.X, y);
            Invalidate();
        }

        public void CollapseAll()
        {
            foreach (PxTreeListViewItem item in _items)
                item.Expanded = false;
        }

        /// <summary>
        /// Client rectangle of a subitem's content (for the first column, right of the indent,
        /// the expand glyph and the image); empty when the item is not shown.
        /// </summary>
        public Rectangle GetSubitemRect(PxTreeListViewSubitem si)
        {
            if (si == null || si.Item == null || si.Item.View != this)
                return Rectangle.Empty;
            int row = ShownItems().IndexOf(si.Item);
            int col = si.Item.SubItems.IndexOf(si);
            // Row -1 means the item is not shown; a subitem beyond the column count has no cell;
            // both give an empty rectangle.
            if (row < 0 || col < 0 || col >= _columns.Count)
                return Rectangle.Empty;
            // Uses the same geometry as painting, so an editor placed on this rectangle covers the
            // drawn content.
            return CellContentRect(si.Item, col, RowTop(row));
        }

        /// <summary>
        /// True when the point lies in the header, or on the expand glyph of an item with children.
        /// </summary>
        public bool IsHit(Point pt, HitTest area)
        {
            // Only y is checked for the header, which is drawn at the top of the client area
            // whatever the vertical scroll.
            if (area == HitTest.htHeader)
                return pt.Y >= 0 && pt.Y < HeaderHeight;

            if (pt.Y < HeaderHeight)
                return false;
            List<PxTreeListViewItem> shown = ShownItems();
            // y is at or below the header here, so RowAt cannot give a negative row.
            int row = RowAt(pt.Y);
            if (row < 0 || row >= shown.Count || !shown[row].HasChild)
                return false;
            // The hit area is the whole Indent-wide slot at the item's level, wider than the
            // 8-pixel box DrawGlyphAndImage draws from the same x.
            int left = AutoScrollPosition.X + shown[row].Level * Indent;
            return pt.X >= left && pt.X < left + Indent;
        }

        /// <summary>
        /// Called by the editors when an edit ends with a changed text.
        /// </summary>
        public void RaiseSubItemEndEdit(PxTreeListViewEventArgs ea)
        {
            if (SendEvents && SubItemEndEdit != null)
                SubItemEndEdit(this, ea);
            // Repaints whether or not the event was raised.
            Invalidate();
        }

        #endregion

        #region membri interni

        /// <summary>
        /// Repaints even while events are suppressed; which event follows depends on the item's
        /// Expanded value at the time of the call.
        /// </summary>
        internal void RaiseExpandedChanged(PxTreeListViewItem item)
        {
            Invalidate();
            if (!SendEvents)
                return;
            PxTreeListViewEventArgs ea = new PxTreeListViewEventArgs(_items.IndexOf(item), 0);
            if (item.Expanded && ItemExpanded != null)
                ItemExpanded(this, ea);
            else if (!item.Expanded && ItemCollepsed != null)
                ItemCollepsed(this, ea);
        }

        /// <summary>
        /// Starts editing a subitem: the begin-edit handlers may cancel, then the editor
        /// registered for the subitem's Editor type, or the text box, takes over.
        /// </summary>
        private void EditSubitem(PxTreeListViewSubitem si)
        {
            // Refused before any event while editing is off or the view is read-only.
            if (!AllowSubitemEdit || IsReadOnly)
                return;
            // An edit still open in CurrEditor is stopped before the begin-edit event for the new
            // cell.
            if (CurrEditor != null && CurrEditor.IsEditing)
                CurrEditor.StopEdit(true);

            PxTreeListViewEventArgs ea = new PxTreeListViewEventArgs(_items.FindIndex(si.Item), si.Item.SubItems.FindIndex(si));
            // Filled before the event so handlers can judge the current text when deciding whether
            // to cancel.
            ea.OldText = si.Text;
            if (SendEvents && SubItemBeginEdit != null)
                SubItemBeginEdit(this, ea);
            if (ea.Cancel)
                return;

            // The row is made shown and scrolled into view before the editor starts, since
            // GetSubitemRect gives an empty rectangle for rows that are not shown.
            EnsureVisible(si.Item);
            IPxTreeListViewSubitemEditor editor;
            // A subitem with no Editor type, or with a type never registered, falls back to the
            // shared text-box editor.
            if (si.Editor == null || !_editors.TryGetValue(si.Editor, out editor))
            {
                if (_defaultEditor == null)
                    _defaultEditor = new PxTreeListViewCtrlEditorBase();
                editor = _defaultEditor;
            }
            // Assigned on every edit, so a change to EditorProvider reaches registered and default
            // editors alike.
            editor.Provider = EditorProvider;
            editor.StartEdit(si);
        }

        /// <summary>
        /// Rebuilt on every call; the row numbers used by painting, hit tests and key navigation
        /// are indexes into this list.
        /// </summary>
        private List<PxTreeListViewItem> ShownItems()
        {
            List<PxTreeListViewItem> shown = new List<PxTreeListViewItem>();
            foreach (PxTreeListViewItem item in _items)
            {
                if (item.IsShown)
                    shown.Add(item);
            }
            return shown;
        }

        /// <summary>
        /// When any item has children, column 0 reserves a glyph slot on every row, childless ones
        /// included, so their content lines up.
        /// </summary>
        private bool HasTree()
        {
            foreach (PxTreeListViewItem item in _items)
            {
                if (item.HasChild)
                    return true;
            }
            return false;
        }

        private int ColumnsWidth()
        {
            int w = 0;
            foreach (PxTreeListViewColumn c in _columns)
                w += c.Width;
            return w;
        }

        /// <summary>
        /// Client x of a column's left edge, scroll included: column 0 starts at
        /// AutoScrollPosition.X.
        /// </summary>
        private int ColumnLeft(int col)
        {
            int x = AutoScrollPosition.X;
            for (int i = 0; i < col; i++)
                x += _columns[i].Width;
            return x;
        }

        /// <summary>
        /// Column under x, or -1; borderColumn is the column whose right edge is at x, or -1.
        /// </summary>
        private int ColumnAt(int x, out int borderColumn)
        {
            // With widths 100 and 80 and no scroll, x 102 lies in column 1 and within 3 pixels of
            // column 0's right edge at 100, giving 1 with borderColumn 0. Right of the last column
            // the result is -1, while borderColumn can still be the last column.
            int col = -1;
            borderColumn = -1;
            int left = AutoScrollPosition.X;
            for (int i = 0; i < _columns.Count; i++)
            {
                int right = left + _columns[i].Width;
                if (x >= left && x < right)
                    col = i;
                if (Math.Abs(x - right) <= ResizeMargin)
                    borderColumn = i;
                left = right;
            }
            return col;
        }

        private int RowTop(int row)
        {
            return HeaderHeight + row * ItemHeight + AutoScrollPosition.Y;
        }

        /// <summary>
        /// Integer division truncates. With HeaderHeight and ItemHeight 20 and a vertical scroll of
        /// 45 (AutoScrollPosition.Y -45), y 20 maps to row 2, whose RowTop is 20 + 40 - 45 = 15,
        /// partly under the header.
        /// </summary>
        private int RowAt(int y)
        {
            return (y - HeaderHeight - AutoScrollPosition.Y) / ItemHeight;
        }

        private Rectangle CellContentRect(PxTreeListViewItem item, int col, int top)
        {
            Rectangle rc = new Rectangle(ColumnLeft(col), top, _columns[col].Width, ItemHeight);
            // Only column 0 is narrowed; other columns use the whole cell.
            if (col != 0)
                return rc;

            // An item at Level 2 in a view with children and a 16-pixel ImageList gets 32 + 16 +
            // 18 = 66 pixels of offset; the width is clamped at zero for narrow columns.
            int offset = item.Level * Indent + (HasTree() ? Indent : 0);
            if (ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
                offset += ImageList.ImageSize.Width + 2;
            rc.X += offset;
            rc.Width = Math.Max(0, rc.Width - offset);
            return rc;
        }

        private void UpdateScrollSize()
        {
            // The height includes the header so the last row can scroll fully into view below it.
            Size size = new Size(ColumnsWidth(), HeaderHeight + ShownItems().Count * ItemHeight);
            // OnPaint calls this on every paint, so the size is reassigned only when it differs.
            if (AutoScrollMinSize != size)
                AutoScrollMinSize = size;
        }

        #endregion

        #region disegno

        protected override void OnPaint(PaintEventArgs e)
        {
            // Brought up to date first so AutoScrollPosition, used by every coordinate below, fits
            // the current rows and columns.
            UpdateScrollSize();
            Graphics g = e.Graphics;
            List<PxTreeListViewItem> shown = ShownItems();
            bool tree = HasTree();

            // Rows are clipped below the header so a partly scrolled top row cannot draw over it;
            // the header is drawn after the clip is reset.
            g.SetClip(new Rectangle(0, HeaderHeight, ClientSize.Width, Math.Max(0, ClientSize.Height - HeaderHeight)));
            // Starts at the first row reaching below the header's edge and stops at the first row
            // whose top is past the client area.
            for (int row = Math.Max(0, RowAt(HeaderHeight)); row < shown.Count; row++)
            {
                int top = RowTop(row);
                if (top > ClientSize.Height)
                    break;
                DrawRow(g, shown[row], top, tree);
            }
            g.ResetClip();

            DrawHeader(g);
            base.OnPaint(e);
        }

        private void DrawRow(Graphics g, PxTreeListViewItem item, int top, bool tree)
        {
            // The row reaches at least the client's right edge: with a 300-pixel client scrolled
            // by 50, it starts at -50 and spans 350 pixels, so fills extend past the last column.
            int width = Math.Max(ColumnsWidth(), ClientSize.Width - AutoScrollPosition.X);
            Rectangle row = new Rectangle(AutoScrollPosition.X, top, width, ItemHeight);
            // The selection highlight wins over the item's BackColor; an empty BackColor leaves
            // the control background.
            if (item.State == ItemState.isSelected)
                g.FillRectangle(SystemBrushes.Highlight, row);
            else if (!item.BackColor.IsEmpty)
            {
                using (Brush b = new SolidBrush(item.BackColor))
                    g.FillRectangle(b, row);
            }

            for (int col = 0; col < _columns.Count; col++)
            {
                Rectangle content = CellContentRect(item, col, top);
                if (col == 0)
                    DrawGlyphAndImage(g, item, content, tree);
                // An item with fewer subitems than columns leaves the remaining cells blank, while
                // their grid lines are still drawn.
                if (col < item.SubItems.Count)
                    DrawSubitem(g, item, col, content);
                if (ShowLines)
                {
                    int right = ColumnLeft(col) + _columns[col].Width - 1;
                    using (Pen p = new Pen(LinesColor))
                        g.DrawLine(p, right, top, right, top + ItemHeight - 1);
                }
            }

            if (ShowLines)
            {
                using (Pen p = new Pen(LinesColor))
                    g.DrawLine(p, row.Left, row.Bottom - 1, row.Right, row.Bottom - 1);
            }
        }

        private void DrawGlyphAndImage(Graphics g, PxTreeListViewItem item, Rectangle content, bool tree)
        {
            // The same x as the glyph hit area in IsHit, since ColumnLeft(0) is
            // AutoScrollPosition.X.
            int x = ColumnLeft(0) + item.Level * Indent;
            if (item.HasChild)
            {
                // An 8-pixel box centred in the row: with ItemHeight 20 its top is 5 pixels down.
                // The horizontal bar is always drawn and the vertical bar only when collapsed,
                // giving a plus for collapsed and a minus for expanded items.
                Rectangle box = new Rectangle(x + 3, content.Top + (ItemHeight - 9) / 2, 8, 8);
                g.FillRectangle(SystemBrushes.Window, box);
                g.DrawRectangle(SystemPens.ControlDark, box);
                int mid = box.Top + 4;
                g.DrawLine(SystemPens.ControlText, box.Left + 2, mid, box.Right - 2, mid);
                if (!item.Expanded)
                    g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
            }

            if (ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
            {
                // The image follows the glyph slot whenever the view has a tree, matching the
                // offset in CellContentRect.
                int ix = x + (tree ? Indent : 0);
                int iy = content.Top + (ItemHeight - ImageList.ImageSize.Height) / 2;
                ImageList.Draw(g, ix, iy, item.ImageIndex);
            }
        }

        private void DrawSubitem(Graphics g, PxTreeListViewItem item, int col, Rectangle content)
        {
            PxTreeListViewSubitem si = item.SubItems[col];
            PxTreeListViewOwnerDrawEventArgs ea = new PxTreeListViewOwnerDrawEventArgs(g, content, item, col);
            if (OwnerDraw && DrawSubItem != null)
                DrawSubItem(this, ea);
            // A handler that leaves DrawResult anything other than odrDefault replaces the default
            // drawing of this cell.
            if (ea.DrawResult != PxOwnerDrawResults.odrDefault)
                return;

            IPxTreeListViewSubitemRenderer renderer = _defaultRenderer;
            // A subitem with no Renderer uses the default renderer. On a cache miss TryGetValue
            // sets renderer to null, so an instance is created and cached;
            // Activator.CreateInstance needs a public parameterless constructor on that type.
            if (si.Renderer != null && !_renderers.TryGetValue(si.Renderer, out renderer))
            {
                renderer = (IPxTreeListViewSubitemRenderer)Activator.CreateInstance(si.Renderer);
                _renderers.Add(si.Renderer, renderer);
            }
            renderer.Draw(g, content, si);
        }

        private void DrawHeader(Graphics g)
        {
            // The header background spans the client width at y 0 and moves only horizontally with
            // the columns.
            Rectangle header = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
            g.FillRectangle(SystemBrushes.Control, header);
            int left = AutoScrollPosition.X;
            foreach (PxTreeListViewColumn c in _columns)
            {
                Rectangle rc = new Rectangle(left, 0, c.Width, HeaderHeight);
                // Text is inset 3 pixels on each side and cut with an ellipsis; NoPrefix keeps an
                // ampersand in a title from turning into a mnemonic underline.
                TextRenderer.DrawText(g, c.Text, Font, new Rectangle(rc.X + 3, rc.Y, Math.Max(0, rc.Width - 6), rc.Height), SystemColors.ControlText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                g.DrawLine(SystemPens.ControlDark, rc.Right - 1, 2, rc.Right - 1, HeaderHeight - 3);
                left = rc.Right;
            }
            g.DrawLine(SystemPens.ControlDark, 0, HeaderHeight - 1, ClientSize.Width, HeaderHeight - 1);
        }

        #endregion

        #region mouse e tastiera

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus is taken on every click so the keys handled in OnKeyDown arrive afterwards.
            Focus();

            int border;
            int col = ColumnAt(e.X, out border);
            if (IsHit(e.Location, HitTest.htHeader))
            {
                // A press on a column border starts a resize and wins over a column click; the
                // click event is raised only for columns allowing sort, with row -1.
                if (border >= 0 && AllowColumnRisize)
                    _resizeColumn = border;
                else if (col >= 0 && _columns[col].AllowItemsSort && SendEvents && ColumnClicked != null)
                    ColumnClicked(this, new PxTreeListViewEventArgs(-1, col));
                return;
            }

            List<PxTreeListViewItem> shown = ShownItems();
            int row = RowAt(e.Y);
            if (row < 0 || row >= shown.Count)
                return;
            PxTreeListViewItem item = shown[row];

            // A glyph click only toggles expansion and leaves the selection as it was.
            if (IsHit(e.Location, HitTest.htExpandGlyph))
            {
                item.Expanded = !item.Expanded;
                return;
            }

            // Ctrl+click toggles one item: deselecting sets its state directly and raises no
            // event, while selecting goes through SelectItem, which keeps the others since
            // MultipleSelection is on.
            if (MultipleSelection && (ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (item.State == ItemState.isSelected)
                    item.State = ItemState.isNormal;
                else
                    SelectItem(item);
                return;
            }

            // A click on the only selected item edits the cell under the mouse.
            bool wasSelected = item.State == ItemState.isSelected && SelectedItems.Count == 1;
            // This reset must come after wasSelected is read; otherwise the clicked item would
            // always look freshly selected.
            SelectedItems.Clear();
            SelectItem(item);
            // Only the left button edits, and only over a column for which the item has a subitem.
            if (wasSelected && e.Button == MouseButtons.Left && col >= 0 && col < item.SubItems.Count)
                EditSubitem(item.SubItems[col]);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_resizeColumn >= 0)
            {
                // The column's right edge follows the mouse, never narrower than 6 pixels; the
                // drag goes on outside the header until the button is released.
                _columns[_resizeColumn].Width = Math.Max(ResizeMargin * 2, e.X - ColumnLeft(_resizeColumn));
                Invalidate();
                return;
            }
            int border;
            ColumnAt(e.X, out border);
            // The split cursor shows only over a border inside the header, and only while resizing
            // is allowed.
            Cursor = AllowColumnRisize && border >= 0 && IsHit(e.Location, HitTest.htHeader) ? Cursors.VSplit : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any button release ends a resize drag.
            _resizeColumn = -1;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Rows are placed from AutoScrollPosition and the header stays fixed, so the whole
            // control is repainted after a scroll.
            Invalidate();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                // Arrow keys are declared input keys so they reach OnKeyDown instead of moving
                // focus to another control.
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Arrows move the selection and expand or collapse, F1 asks for help on the selected
        /// item, Ctrl+C and Ctrl+V ask the owner to copy or paste.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            PxTreeListViewSelectedItems sel = SelectedItems;
            // The current item is the first selected item in Items order.
            PxTreeListViewItem current = sel.Count > 0 ? sel[0] : null;
            // Index -1 when nothing is selected; copy, paste and help are still raised then.
            PxTreeListViewEventArgs ea = new PxTreeListViewEventArgs(current == null ? -1 : _items.IndexOf(current), 0);

            // Ctrl+C and Ctrl+V are checked before every other key.
            if (e.Control && e.KeyCode == Keys.C)
            {
                if (SendEvents && RequestCopy != null)
                    RequestCopy(this, ea);
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                if (SendEvents && RequestPaste != null)
                    RequestPaste(this, ea);
            }
            else if (e.KeyCode == Keys.F1)
            {
                if (SendEvents && ItemHelpRequest != null)
                    ItemHelpRequest(this, ea);
            }
            else if (current != null && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right))
            {
                // Right expands and Left collapses the current item, whether or not it has
                // children.
                current.Expanded = e.KeyCode == Keys.Right;
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                List<PxTreeListViewItem> shown = ShownItems();
                // Moves by one shown row; with nothing selected either arrow goes to the first
                // row, and at either end the key does nothing.
                int row = shown.IndexOf(current) + (e.KeyCode == Keys.Down ? 1 : -1);
                if (current == null)
                    row = 0;
                if (row < 0 || row >= shown.Count)
                    return;
                sel.Clear();
                SelectItem(shown[row]);
                // The newly selected item is then scrolled into view.
                EnsureVisible(shown[row]);
            }
        }

        #endregion
    }
}
