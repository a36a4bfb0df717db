/*
 * Turns FastColoredTextBox into a code editor for the ELSAVIA language, with auto-indent, its own
 * syntax highlighter, an autocomplete menu fed by a swappable provider, a function-help tooltip
 * and a context menu rebuilt each time it opens. Text can be dragged within the control:
 * OnMouseDown starts the drag from inside the selection, OnDragEnter/OnDragOver move a drop caret
 * that This_PaintLine draws, This_DragOver drives a timer that scrolls near the top or bottom
 * edge, and OnDragDrop copies or moves the selected text to the drop point. A Bookmark subclass
 * paints an icon chosen by its bookmark type.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using System.Xml;
using System.Text.RegularExpressions;
using LORDEZO.Core.Services;
using System.Runtime.InteropServices;
using Velrazo.Core.Globalization;
using LORDEZO.Core.CodeCompletion;
using ValmeTix.Forms.Editors.Text;
using ValmeTix.Forms.Editors.Text.ELSAVIA;

namespace LORDEZO.Core.Controls
{
    public class ELSAVIATextArea : FastColoredTextBox
    {
        protected string _fileName = string.Empty;
        protected string _descriptionName = string.Empty;
        protected IAutocompleteProvider _autocompleteProvider = null;
        protected IVTBHelpTooltipProvider _helpToolTipProvider = null;
        protected ELSAVIAAutocompleteMenu _autoMenu;
        protected ELSAVIAFunctionHelpToolTip _helpToolTip;

        private Timer tmrScroll;
        /// <summary>
        /// Holds SB_LINEUP or SB_LINEDOWN; This_DragOver sets it and each timer tick passes it as
        /// the scroll request.
        /// </summary>
        private int mintScrollDirection;

        /// <summary>
        /// Win32 scroll message ids and scroll-bar request codes, used to scroll the view one line
        /// per timer tick while dragging.
        /// </summary>
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int SB_LINEUP = 0;
        private const int SB_LINEDOWN = 1;

        #region DLL
        /// <summary>
        /// Native SendMessage, used only by TmrScroll_Tick to send WM_VSCROLL to this control's own
        /// window handle.
        /// </summary>
        [DllImportAttribute("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern int SendMessage(
            IntPtr hWnd,     // handle to window
            int wMsg,    // message
            IntPtr wParam,   // first message parameter
            IntPtr lParam    // second message parameter
            );
        #endregion

        /// <summary>
        /// The base highlighter is disposed before being replaced by the ELSAVIA one.
        /// InitializeHelpToolTip must run here, before any use of HelpToolTiProvider, because that
        /// property dereferences _helpToolTip.
        /// </summary>
        public ELSAVIATextArea()
        {
            Language = Language.ELSAVIA;

            AutoIndent = true;

            if (SyntaxHighlighter != null)
                SyntaxHighlighter.Dispose();
            SyntaxHighlighter = new ELSAVIASyntaxHighlighter();

            InitializeAutocompleteMenu();
            InitializeHelpToolTip();
            InitializeDragDrop();
            InitializeContextMenu();
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public string DescriptionName
        {
            get { return _descriptionName; }
            set { _descriptionName = value; }
        }
       
        public IAutocompleteProvider AutocompleteProvider { get; set; }

        /// <summary>
        /// Passes straight through to the tooltip created in the constructor.
        /// </summary>
        public IVTBHelpTooltipProvider HelpToolTiProvider
        {
            get { return _helpToolTip.Provider; }
            set { _helpToolTip.Provider = value; }
        }

        /// <summary>
        /// Any exception is swallowed, so a failure, for example in the settings service, leaves
        /// the editor without a working autocomplete menu instead of failing construction.
        /// </summary>
        protected virtual void InitializeAutocompleteMenu()
        {
            try
            {
                _autoMenu = new ELSAVIAAutocompleteMenu(this);
                _autoMenu.Items.ImageList = ELSAVIAServiceManager.SettingsService.CodeCompletionImageList;
                _autoMenu.FillSourceItemsRequest += new FillSourceItemsRequest(AutoMenu_FillSourceItemsRequest);
            }
            catch { }

        }

        /// <summary>
        /// Answers each request from the menu for the text being typed. An empty collection is set
        /// when there is no provider or its menu is disabled, so items from an earlier request are
        /// not shown again.
        /// </summary>
        void AutoMenu_FillSourceItemsRequest(object sender, FillSourceItemsEventArgs e)
        {
            if (AutocompleteProvider == null)
            {
                _autoMenu.Items.SetAutocompleteItems(new ValmeTix.Forms.Editors.Text.AutocompleteItemsCollection());
                return;
            }

            if (!AutocompleteProvider.MenuEnabled)
            {
                _autoMenu.Items.SetAutocompleteItems(new ValmeTix.Forms.Editors.Text.AutocompleteItemsCollection());
                return;
            }

            ValmeTix.Forms.Editors.Text.AutocompleteItemsCollection items = AutocompleteProvider.GetAutocompleteItems(e.Text);
            _autoMenu.Items.SetAutocompleteItems(items);
        }

        protected void InitializeHelpToolTip()
        {
            _helpToolTip = new ELSAVIAFunctionHelpToolTip(this);
            _helpToolTip.InitialDelay = 500;
        }

        public virtual void ShowLine(int line, bool select)
        {
            Navigate(line);
            if(!select)
                return;

            Range r = GetLine(line);
            this.Selection = r;
        }

        /// <summary>
        /// Scrolls to the line without selecting, then selects the first occurrence of str on that
        /// line. Example: line "  x = foo(1)" with str "foo" gives idx 6, so chars 6 to 9 are
        /// selected. A null, empty or missing str selects the whole line; a negative line only
        /// navigates.
        /// </summary>
        public virtual void SelectCode(int line, string str)
        {
            ShowLine(line, false);
            if(line < 0)
                return;

            Range r = GetLine(line);

            if (!string.IsNullOrEmpty(str))
            {
                int idx = r.Text.IndexOf(str);
                if(idx >= 0)
                {
                    r.Start = new Place(idx, line);
                    r.End = new Place(idx + str.Length, line);
                }
            }
            
            this.Selection = r;

        }

        /// <summary>
        /// Hooks that do nothing here; subclasses override them to mark and clear errors.
        /// </summary>
        public virtual void SetErrorStyle(Range range)
        {

        }

        public virtual void ClearErrors()
        {

        }

        /// <summary>
        /// Auto-indent is computed by the syntax highlighter set in the constructor rather than by
        /// the base code-folding logic.
        /// </summary>
        public override void CalcAutoIndentShiftByCodeFolding(object sender, AutoIndentEventArgs args)
        {
            base.SyntaxHighlighter.AutoIndentNeeded(sender, args);
        }

        #region Drag and Drop

        /// <summary>
        /// Drop caret state, written only through ShowDragCaret and read by This_PaintLine.
        /// </summary>
        protected bool _showDragCaret = false;
        protected Place _plDragCursor = new Place();

        /// <summary>
        /// A left press inside a non-empty selection starts a drag whose data is this control.
        /// DoDragDrop blocks until the drag ends, and only then does base.OnMouseDown run.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.AllowDrop && !Selection.IsEmpty)
            {
                Place pl = PointToPlace(new Point(e.X, e.Y));
                if (Selection.Contains(pl))
                    DoDragDrop(this, DragDropEffects.Copy | DragDropEffects.Move);
            }

            base.OnMouseDown(e);
        }

        protected virtual void InitializeContextMenu()
        {
            ContextMenu = new ContextMenu();
            // Items are cleared and refilled on every popup, so the entries match the selection at
            // that moment.
            ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
        }

        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu.MenuItems.Clear();

            FillContextMenu();
        }

        /// <summary>
        /// With an empty selection only paste is offered. Otherwise the menu holds
        /// go-to-definition, copy, delete and paste, with labels looked up through Locale.Instance.
        /// </summary>
        protected virtual void FillContextMenu()
        {
            if(Selection.IsEmpty)
            {
                ContextMenu.MenuItems.Add(Locale.Instance["@_Incolla"], new EventHandler(OnMenuIncolla_click));
                return;
            }
            string text = Selection.Text;

            ContextMenu.MenuItems.Add(Locale.Instance["@_Vai a definizione"], new EventHandler(OnMenuGotoDefinition_click));
            ContextMenu.MenuItems.Add(Locale.Instance["@_Copia"], new EventHandler(OnMenuCopia_click));
            ContextMenu.MenuItems.Add(Locale.Instance["@_Elimina"], new EventHandler(OnMenuElimina_click));
            ContextMenu.MenuItems.Add(Locale.Instance["@_Incolla"], new EventHandler(OnMenuIncolla_click));
        }

        protected virtual void OnMenuGotoDefinition_click(object sender, EventArgs e)
        {
            // The selected text is passed as the symbol whose definition is requested.
            RaiseGotoDefinitionRequest(Selection.Text);
        }
        protected virtual void OnMenuCopia_click(object sender, EventArgs e)
        {
            Copy();
        }

        protected virtual void OnMenuElimina_click(object sender, EventArgs e)
        {
            
        }

        protected virtual void OnMenuIncolla_click(object sender, EventArgs e)
        {
            Paste();
        }

        protected virtual void InitializeDragDrop()
        {
            AllowDrop = true;
            PaintLine += new EventHandler<PaintLineEventArgs>(This_PaintLine);
            DragOver += new System.Windows.Forms.DragEventHandler(This_DragOver);

            // Stays disabled until This_DragOver sees the mouse in an edge zone.
            tmrScroll = new System.Windows.Forms.Timer();
            tmrScroll.Interval = 100;
            tmrScroll.Tick += new EventHandler(TmrScroll_Tick);
            tmrScroll.Enabled = false;
        }

        /// <summary>
        /// Scrolls one line per tick in the current direction, so at the 100 interval about ten
        /// lines per second.
        /// </summary>
        void TmrScroll_Tick(object sender, EventArgs e)
        {
            SendMessage(Handle, ELSAVIATextArea.WM_VSCROLL, new IntPtr(mintScrollDirection), System.IntPtr.Zero);
        }

        /// <summary>
        /// The edge zones are half a font height tall. Example: Font.Height 16 and
        /// ClientSize.Height 400 scroll up at Y ≤ 8 and down at Y ≥ 392; anywhere else the timer
        /// stops.
        /// </summary>
        void This_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Point dpi = this.PointToClient(new Point(e.X, e.Y));
            if (dpi.Y <= this.Font.Height / 2)
            {
                this.mintScrollDirection = ELSAVIATextArea.SB_LINEUP;
                tmrScroll.Enabled = true;
            }
            else if (dpi.Y >= this.ClientSize.Height - this.Font.Height / 2)
            {
                this.mintScrollDirection = ELSAVIATextArea.SB_LINEDOWN;
                tmrScroll.Enabled = true;
            }
            else
            {
                tmrScroll.Enabled = false;
            }
        }

        /// <summary>
        /// Moves the drop caret to the text place under the mouse. In KeyState, bit 8 is the Ctrl
        /// key: Ctrl gives Copy, otherwise Move.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            Point pt = new Point(drgevent.X, drgevent.Y);
            Point localPoint = PointToClient(pt);
            Place plCursor = PointToPlace(localPoint);
            ShowDragCaret(plCursor, true);
            
            if ((drgevent.KeyState & 8) != 0)
                drgevent.Effect = DragDropEffects.Copy;
            else
                drgevent.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Does the same as OnDragOver so the caret and effect are right as soon as the drag
        /// enters.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);

            Point pt = new Point(drgevent.X, drgevent.Y);
            Point localPoint = PointToClient(pt);
            Place plCursor = PointToPlace(localPoint);
            ShowDragCaret(plCursor, true);
            
            if ((drgevent.KeyState & 8) != 0)
                drgevent.Effect = DragDropEffects.Copy;
            else
                drgevent.Effect = DragDropEffects.Move;
        }

        protected override void OnDragLeave(EventArgs e)
        {
            tmrScroll.Enabled = false;
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Stops scrolling and hides the caret first. The text inserted is taken from this
        /// control's current Selection, not from the dropped data object, so the drop assumes the
        /// drag began here.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            tmrScroll.Enabled = false;
            ShowDragCaret(new Place(), false);

            if (drgevent.Effect == DragDropEffects.Copy)
            {
                Range r = this.Selection;

                //set caret to dragdrop-point
                Point pt = new Point(drgevent.X, drgevent.Y);
                Point localPoint = PointToClient(pt);
                Place plCursor = PointToPlace(localPoint);

                string text = r.Text;
                // Collapsing the selection to the drop point makes InsertText add the text there
                // instead of replacing anything.
                this.Selection = new Range(this, plCursor, plCursor);
                //insert text                
                InsertText(text);
            }
            else if (drgevent.Effect == DragDropEffects.Move)
            {
                Range r = Selection;

                //set caret to dragdrop-point
                Point pt = new Point(drgevent.X, drgevent.Y);
                Point localPoint = PointToClient(pt);
                Place plCursor = PointToPlace(localPoint);

                string text = r.Text;
                // Character positions are ordered with Min and Max because the selection can run
                // backwards.
                int selStart = Math.Min(PlaceToPosition(r.Start), PlaceToPosition(r.End));
                int selEnd = Math.Max(PlaceToPosition(r.Start), PlaceToPosition(r.End));
                int dropPos = PlaceToPosition(plCursor);
                ClearSelected();
                // Deleting the dragged text shifts everything after it, so the drop position is
                // moved back by the deleted length before it is mapped to a place again.
                if (dropPos >= selEnd)
                    dropPos -= selEnd - selStart;
                else if (dropPos > selStart)
                    dropPos = selStart;
                // Example: dragged text at 10 to 15, drop at 20 becomes 15; a drop at 12, inside
                // the removed text, becomes 10.
                plCursor = PositionToPlace(dropPos);
                this.Selection = new Range(this, plCursor, plCursor);
                //insert text                
                InsertText(text);
            }
        }

        /// <summary>
        /// Invalidates the whole control so the caret is painted at its new line and erased from
        /// the old one.
        /// </summary>
        protected void ShowDragCaret(Place pl, bool show)
        {
            _showDragCaret = show;
            _plDragCursor = pl;
            this.Invalidate();
        }        

        /// <summary>
        /// Draws a 1-pixel-wide, CharHeight-tall bar at the caret's place, and only while painting
        /// the caret's line.
        /// </summary>
        private void This_PaintLine(object sender, PaintLineEventArgs e)
        {
            if (!_showDragCaret)
                return;
            if (e.LineIndex != _plDragCursor.iLine)
                return;

            Point pt = PlaceToPoint(_plDragCursor);
            e.Graphics.DrawRectangle(Pens.Black, pt.X, pt.Y, 1, CharHeight);
        }
        #endregion 

        #region Eventi

        public event GotoDefinitionRequest GotoDefinitionRequest;
        /// <summary>
        /// Raises the event only when there are subscribers.
        /// </summary>
        protected void RaiseGotoDefinitionRequest(string text)
        {
            if(this.GotoDefinitionRequest != null)
            {
                this.GotoDefinitionRequest(this, text);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Scans left from the character before the caret, minus offset, and stops at the first
        /// char that is not a letter, digit or underscore. Example: line "abc foo_1" with caret at
        /// 9 gives "foo_1" for offset 0 and "foo" for offset 2. It uses Selection.End.
        /// </summary>
        public virtual string GetLeftWord(int offset)
        {
            string Text = GetLine(Selection.End.iLine).Text;
            int Position = Selection.End.iChar-1-offset;
            for (; Position >= 0; Position--)
            {
                if (!char.IsLetterOrDigit(Text[Position]) && Text[Position] != '_')
                    break;
            }
            Position++;

            return Text.Substring(Position, Selection.End.iChar - Position - offset);
        }
        public virtual string GetLeftWord()
        {
            return GetLeftWord(0);
        }

        /// <summary>
        /// Always returns an empty string in this class; subclasses can override it.
        /// </summary>
        public virtual string GetRightWord(int offset)
        {
            return string.Empty;
        }
        public virtual string GetRightWord()
        {
            return GetRightWord(0);
        }

        /// <summary>
        /// Hook that does nothing here; subclasses override it.
        /// </summary>
        public virtual void InitializeReadOnly()
        {

        }


        #endregion
    }


    /// <summary>
    /// Bookmark that carries a BookmarkType and paints an icon chosen by that type instead of the
    /// default look.
    /// </summary>
    public class ELSAVIATextBookmark : Bookmark
    {
        protected LORDEZO.Core.Bookmarks.BookmarkType _bookmarkType;

        public ELSAVIATextBookmark(FastColoredTextBox tb, string name, int lineIndex)
            : base(tb, name, lineIndex)
        {}

        public LORDEZO.Core.Bookmarks.BookmarkType BookmarkType
        {
            get { return _bookmarkType; }
            set { _bookmarkType = value; }
        }

        public override void Paint(System.Drawing.Graphics gr, System.Drawing.Rectangle lineRect)
        {
            // A square as tall as the line, 2 pixels from the left; the image is picked from
            // BookmarksManager.ImageList by the enum's integer value.
            Rectangle rect = new Rectangle((int)2, lineRect.Top, lineRect.Height, lineRect.Height);
            gr.DrawImage(LORDEZO.Core.Bookmarks.BookmarksManager.ImageList.Images[(int)BookmarkType], rect);
        }
    }
}
