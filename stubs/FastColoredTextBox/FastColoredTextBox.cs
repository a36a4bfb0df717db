// Stand-in for the FastColoredTextBox control (namespace FastColoredTextBoxNS), an outside library
// that no registry here serves. A small working code editor written from the members that
// ValmeTix.Forms.Editors, LORDEZO.Core and LORDEZO.DocumentViews use: text by lines, caret and selection, keyboard and mouse editing, undo/redo,
// clipboard, styles over characters, syntax highlighting through a SyntaxHighlighter, auto-indent,
// line numbers, bookmarks, comment toggling, find and go-to dialogs, and its events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Keeps the text as a list of lines, each paired with a list of ushort masks in which bit i
    /// marks the style registered at index i, and its edits change both lists in step so every mask
    /// has one entry per character. InsertText, ClearSelected, the Text setter and comment toggling
    /// first push a snapshot of the whole text and selection onto the undo stack. They then call
    /// OnTextChanged, which reruns the SyntaxHighlighter over the whole text when one is set,
    /// resizes the scroll area, raises TextChanged and restarts the 100 ms timer behind
    /// TextChangedDelayed. Keys, typed characters and the mouse all change one shared selection,
    /// whose End is the caret. Painting walks the visible lines, drawing in turn the selection, the
    /// matching brackets, the styled runs, the bookmarks and the PaintLine event.
    /// </summary>
    public class FastColoredTextBox : UserControl, ISupportInitialize
    {
        private readonly List<string> _lines = new List<string> { string.Empty };
        // One bit per registered style for every character of every line.
        private readonly List<List<ushort>> _masks = new List<List<ushort>> { new List<ushort>() };
        private readonly List<Style> _styles = new List<Style>();
        private readonly Stack<KeyValuePair<string, Range>> _undo = new Stack<KeyValuePair<string, Range>>();
        private readonly Stack<KeyValuePair<string, Range>> _redo = new Stack<KeyValuePair<string, Range>>();
        private readonly Timer _delayTimer = new Timer();
        private Range _selection;
        private bool _mouseSelecting;
        private bool _showLineNumbers = true;
        private string _descriptionFile;
        private Language _language;

        public FastColoredTextBox()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            _selection = new Range(this);
            BackColor = Color.White;
            Cursor = Cursors.IBeam;
            AutoScroll = true;
            TabLength = 4;
            CommentPrefix = "//";
            // Bracket highlighting is on from the start here, with ( and ); in FastColoredTextBox,
            // LeftBracket and RightBracket default to the null character, which keeps it off until
            // they are set.
            LeftBracket = '(';
            RightBracket = ')';
            SelectionColor = Color.FromArgb(60, 0, 0, 255);
            DisabledColor = Color.FromArgb(100, 180, 180, 180);
            Paddings = new Padding(0);
            Zoom = 100;
            Bookmarks = new Bookmarks();
            SyntaxHighlighter = new SyntaxHighlighter();
            Font = new Font("Courier New", 9.75f);
            _delayTimer.Interval = 100;
            _delayTimer.Tick += DelayTimer_Tick;
        }

        #region Properties

        public override string Text
        {
            get { return GetText(Place.Empty, EndOfText, "\r\n"); }
            set
            {
                PushUndo();
                SetTextCore(value);
            }
        }

        private void SetTextCore(string value)
        {
            _lines.Clear();
            _masks.Clear();
            _lines.Add(string.Empty);
            _masks.Add(new List<ushort>());
            _selection = new Range(this);
            InsertAt(Place.Empty, value ?? string.Empty);
            OnTextChanged(Range);
        }

        /// <summary>The lines of the text, without line ends.</summary>
        [Browsable(false)]
        public IList<string> Lines { get { return _lines.AsReadOnly(); } }

        [Browsable(false)]
        public int LinesCount { get { return _lines.Count; } }

        /// <summary>The selection; its End is the caret. Setting it copies the places.</summary>
        [Browsable(false)]
        public Range Selection
        {
            get { return _selection; }
            set
            {
                if (value == null)
                    return;
                _selection.Set(Clamp(value.Start), Clamp(value.End));
                Invalidate();
            }
        }

        /// <summary>The whole text.</summary>
        [Browsable(false)]
        public Range Range { get { return new Range(this, Place.Empty, EndOfText); } }

        /// <summary>The lines shown in the window.</summary>
        [Browsable(false)]
        public Range VisibleRange
        {
            get
            {
                int first = FirstVisibleLine;
                int last = Math.Min(_lines.Count - 1, first + ClientSize.Height / CharHeight);
                return new Range(this, 0, first, _lines[last].Length, last);
            }
        }

        public bool ReadOnly { get; set; }
        /// <summary>
        /// AutoIndent starts false here, as a plain bool, while FastColoredTextBox turns it on by
        /// default.
        /// </summary>
        public bool AutoIndent { get; set; }
        public int TabLength { get; set; }
        public string CommentPrefix { get; set; }
        public char LeftBracket { get; set; }
        public char RightBracket { get; set; }
        public char LeftBracket2 { get; set; }
        public char RightBracket2 { get; set; }
        public Color SelectionColor { get; set; }
        public Color DisabledColor { get; set; }
        public Brush BackBrush { get; set; }
        public Padding Paddings { get; set; }
        /// <summary>
        /// IsReplaceMode is only stored, so typed characters are always inserted; in
        /// FastColoredTextBox, setting it makes a typed character overwrite the one after the
        /// caret.
        /// </summary>
        public bool IsReplaceMode { get; set; }
        /// <summary>
        /// Zoom is only stored and changes nothing that is drawn; in FastColoredTextBox, setting it
        /// scales the font.
        /// </summary>
        public int Zoom { get; set; }
        /// <summary>
        /// Hotkeys is only stored, and the keys that are handled stay fixed in OnKeyDown;
        /// FastColoredTextBox builds its key bindings from this string.
        /// </summary>
        public string Hotkeys { get; set; }
        public int CharHeight { get; set; }
        public int CharWidth { get; set; }

        [Browsable(false)]
        public Bookmarks Bookmarks { get; private set; }

        [Browsable(false)]
        public SyntaxHighlighter SyntaxHighlighter { get; set; }

        public bool ShowLineNumbers
        {
            get { return _showLineNumbers; }
            set { _showLineNumbers = value; UpdateScrollSize(); Invalidate(); }
        }

        public Language Language
        {
            get { return _language; }
            set { _language = value; Highlight(); Invalidate(); }
        }

        /// <summary>Syntax description handed to the highlighter instead of the language.</summary>
        public string DescriptionFile
        {
            get { return _descriptionFile; }
            set { _descriptionFile = value; Highlight(); Invalidate(); }
        }

        /// <summary>Width of the margin left of the text.</summary>
        [Browsable(false)]
        public int LeftIndent
        {
            get
            {
                int margin = Paddings.Left + 4;
                if (ShowLineNumbers)
                    margin += (_lines.Count.ToString().Length + 1) * CharWidth;
                return margin;
            }
        }

        private int FirstVisibleLine { get { return Math.Max(0, Math.Min(_lines.Count - 1, -AutoScrollPosition.Y / CharHeight)); } }
        private Place EndOfText { get { return new Place(_lines[_lines.Count - 1].Length, _lines.Count - 1); } }

        #endregion

        #region Events

        /// <summary>Raised after every change of the text.</summary>
        public new event EventHandler<TextChangedEventArgs> TextChanged;
        /// <summary>Raised once the text has stopped changing for a moment.</summary>
        public event EventHandler<TextChangedEventArgs> TextChangedDelayed;
        /// <summary>Raised after a typed character has been handled.</summary>
        public event KeyPressEventHandler KeyPressed;
        /// <summary>Raised for each painted line, after its text.</summary>
        public event EventHandler<PaintLineEventArgs> PaintLine;

        protected virtual void OnTextChanged(Range changedRange)
        {
            Highlight();
            UpdateScrollSize();
            Invalidate();
            if (TextChanged != null)
                TextChanged(this, new TextChangedEventArgs(changedRange));
            _delayTimer.Stop();
            _delayTimer.Start();
        }

        private void DelayTimer_Tick(object sender, EventArgs e)
        {
            _delayTimer.Stop();
            if (TextChangedDelayed != null)
                TextChangedDelayed(this, new TextChangedEventArgs(Range));
        }

        #endregion

        #region Text access

        public Range GetLine(int iLine)
        {
            return new Range(this, 0, iLine, _lines[iLine].Length, iLine);
        }

        public string GetLineText(int iLine)
        {
            return _lines[iLine];
        }

        public int GetLineLength(int iLine)
        {
            return _lines[iLine].Length;
        }

        internal string GetText(Place from, Place to, string newLine)
        {
            from = Clamp(from);
            to = Clamp(to);
            if (from.iLine == to.iLine)
                return _lines[from.iLine].Substring(from.iChar, Math.Max(0, to.iChar - from.iChar));
            StringBuilder sb = new StringBuilder(_lines[from.iLine].Substring(from.iChar));
            for (int i = from.iLine + 1; i < to.iLine; i++)
                sb.Append(newLine).Append(_lines[i]);
            return sb.Append(newLine).Append(_lines[to.iLine].Substring(0, to.iChar)).ToString();
        }

        private Place Clamp(Place p)
        {
            int line = Math.Max(0, Math.Min(_lines.Count - 1, p.iLine));
            return new Place(Math.Max(0, Math.Min(_lines[line].Length, p.iChar)), line);
        }

        #endregion

        #region Editing

        /// <summary>Replaces the selection with the text and puts the caret after it.</summary>
        public virtual void InsertText(string text)
        {
            if (ReadOnly)
                return;
            PushUndo();
            Place from = DeleteSelection();
            Place end = InsertAt(from, text ?? string.Empty);
            _selection.Set(end, end);
            OnTextChanged(new Range(this, from, end));
            DoCaretVisible();
        }

        /// <summary>Deletes the selected text.</summary>
        public virtual void ClearSelected()
        {
            if (ReadOnly || _selection.IsEmpty)
                return;
            PushUndo();
            Place from = DeleteSelection();
            OnTextChanged(new Range(this, from, from));
        }

        private Place DeleteSelection()
        {
            Place from = Clamp(_selection.From), to = Clamp(_selection.To);
            if (from != to)
            {
                if (from.iLine == to.iLine)
                {
                    _lines[from.iLine] = _lines[from.iLine].Remove(from.iChar, to.iChar - from.iChar);
                    _masks[from.iLine].RemoveRange(from.iChar, to.iChar - from.iChar);
                }
                else
                {
                    _lines[from.iLine] = _lines[from.iLine].Substring(0, from.iChar) + _lines[to.iLine].Substring(to.iChar);
                    List<ushort> mask = _masks[from.iLine].GetRange(0, from.iChar);
                    mask.AddRange(_masks[to.iLine].GetRange(to.iChar, _masks[to.iLine].Count - to.iChar));
                    _masks[from.iLine] = mask;
                    _lines.RemoveRange(from.iLine + 1, to.iLine - from.iLine);
                    _masks.RemoveRange(from.iLine + 1, to.iLine - from.iLine);
                }
            }
            _selection.Set(from, from);
            return from;
        }

        /// <summary>Inserts text at a place; returns the place after it.</summary>
        private Place InsertAt(Place p, string text)
        {
            string[] parts = Regex.Split(text, "\r\n|\n|\r");
            string line = _lines[p.iLine];
            List<ushort> mask = _masks[p.iLine];
            if (parts.Length == 1)
            {
                _lines[p.iLine] = line.Insert(p.iChar, text);
                mask.InsertRange(p.iChar, new ushort[text.Length]);
                return new Place(p.iChar + text.Length, p.iLine);
            }
            string tail = line.Substring(p.iChar);
            List<ushort> tailMask = mask.GetRange(p.iChar, mask.Count - p.iChar);
            _lines[p.iLine] = line.Substring(0, p.iChar) + parts[0];
            mask.RemoveRange(p.iChar, mask.Count - p.iChar);
            mask.AddRange(new ushort[parts[0].Length]);
            for (int k = 1; k < parts.Length; k++)
            {
                List<ushort> m = new List<ushort>(new ushort[parts[k].Length]);
                string s = parts[k];
                if (k == parts.Length - 1)
                {
                    s += tail;
                    m.AddRange(tailMask);
                }
                _lines.Insert(p.iLine + k, s);
                _masks.Insert(p.iLine + k, m);
            }
            return new Place(parts[parts.Length - 1].Length, p.iLine + parts.Length - 1);
        }

        /// <summary>Breaks the line at the caret; with AutoIndent the new line gets the indentation
        /// that the previous lines and the highlighter's rules give.</summary>
        private void InsertNewLine()
        {
            InsertText("\n");
            if (!AutoIndent)
                return;
            int prev = _selection.End.iLine - 1;
            AutoIndentEventArgs args = IndentArgs(prev);
            if (args.Shift != 0)
                SetIndent(prev, Math.Max(0, BlockIndent(prev - 1) + args.Shift));
            args = IndentArgs(prev);
            SetIndent(prev + 1, Math.Max(0, Leading(_lines[prev]) - args.Shift + args.ShiftNextLines));
        }

        private AutoIndentEventArgs IndentArgs(int iLine)
        {
            AutoIndentEventArgs args = new AutoIndentEventArgs(iLine, _lines[iLine], iLine > 0 ? _lines[iLine - 1] : string.Empty, TabLength);
            CalcAutoIndentShiftByCodeFolding(this, args);
            return args;
        }

        /// <summary>Indentation that the lines after a line get: the nearest non-blank line's own
        /// indentation, less its shift, plus the shift it gives the lines after it.</summary>
        private int BlockIndent(int iLine)
        {
            while (iLine >= 0 && _lines[iLine].Trim().Length == 0)
                iLine--;
            if (iLine < 0)
                return 0;
            AutoIndentEventArgs args = IndentArgs(iLine);
            return Math.Max(0, Leading(_lines[iLine]) - args.Shift + args.ShiftNextLines);
        }

        private static int Leading(string line)
        {
            return line.Length - line.TrimStart(' ', '\t').Length;
        }

        private void SetIndent(int iLine, int spaces)
        {
            int old = Leading(_lines[iLine]);
            _lines[iLine] = new string(' ', spaces) + _lines[iLine].Substring(old);
            _masks[iLine].RemoveRange(0, old);
            _masks[iLine].InsertRange(0, new ushort[spaces]);
            Place caret = _selection.End;
            if (caret.iLine == iLine)
            {
                caret = new Place(Math.Max(0, caret.iChar - old + spaces), iLine);
                _selection.Set(caret, caret);
            }
            OnTextChanged(GetLine(iLine));
        }

        /// <summary>Works out the indentation shifts of a line; here from the highlighter's rules.</summary>
        public virtual void CalcAutoIndentShiftByCodeFolding(object sender, AutoIndentEventArgs args)
        {
            // Here only the highlighter's AutoIndentNeeded sets the shifts; FastColoredTextBox's
            // method of this name works them out from the lines' folding markers.
            if (SyntaxHighlighter != null)
                SyntaxHighlighter.AutoIndentNeeded(sender, args);
        }

        public virtual void DoAction(FCTBAction action)
        {
            if (action == FCTBAction.CommentSelected)
                CommentSelected();
        }

        /// <summary>Comments the selected lines with CommentPrefix, or uncomments them when every
        /// non-blank one already starts with it.</summary>
        private void CommentSelected()
        {
            if (ReadOnly || string.IsNullOrEmpty(CommentPrefix))
                return;
            int first = _selection.From.iLine, last = _selection.To.iLine;
            bool allCommented = true;
            for (int i = first; i <= last; i++)
                if (_lines[i].Trim().Length > 0 && !_lines[i].TrimStart().StartsWith(CommentPrefix))
                    allCommented = false;
            PushUndo();
            for (int i = first; i <= last; i++)
            {
                string line = _lines[i];
                int at = Leading(line);
                if (line.Trim().Length == 0)
                    continue;
                if (allCommented)
                {
                    _lines[i] = line.Remove(at, CommentPrefix.Length);
                    _masks[i].RemoveRange(at, CommentPrefix.Length);
                }
                else
                {
                    _lines[i] = line.Insert(at, CommentPrefix);
                    _masks[i].InsertRange(at, new ushort[CommentPrefix.Length]);
                }
            }
            _selection.Set(Clamp(_selection.Start), Clamp(_selection.End));
            OnTextChanged(new Range(this, 0, first, _lines[last].Length, last));
        }

        private void PushUndo()
        {
            _undo.Push(new KeyValuePair<string, Range>(Text, _selection.Clone()));
            _redo.Clear();
        }

        /// <summary>Puts back the text and selection of the last step, keeping the current one for Redo.</summary>
        public void Undo()
        {
            if (_undo.Count > 0)
                Restore(_undo, _redo);
        }

        public void Redo()
        {
            if (_redo.Count > 0)
                Restore(_redo, _undo);
        }

        private void Restore(Stack<KeyValuePair<string, Range>> from, Stack<KeyValuePair<string, Range>> to)
        {
            KeyValuePair<string, Range> state = from.Pop();
            to.Push(new KeyValuePair<string, Range>(Text, _selection.Clone()));
            SetTextCore(state.Key);
            Selection = state.Value;
            DoCaretVisible();
        }

        public void ClearUndo()
        {
            _undo.Clear();
            _redo.Clear();
        }

        public void SelectAll()
        {
            _selection.Set(Place.Empty, EndOfText);
        }

        public void Copy()
        {
            if (!_selection.IsEmpty)
                Clipboard.SetText(_selection.Text);
        }

        public void Cut()
        {
            Copy();
            ClearSelected();
        }

        public void Paste()
        {
            if (Clipboard.ContainsText())
                InsertText(Clipboard.GetText());
        }

        public void SaveToFile(string fileName, Encoding enc)
        {
            File.WriteAllText(fileName, Text, enc);
        }

        #endregion

        #region Styles

        /// <summary>Registers a style; each character can carry any of the registered styles.</summary>
        public int AddStyle(Style style)
        {
            int i = _styles.IndexOf(style);
            if (i >= 0)
                return i;
            if (_styles.Count >= 16)
                throw new InvalidOperationException("Too many styles");
            _styles.Add(style);
            return _styles.Count - 1;
        }

        internal void SetStyle(Style style, Place from, Place to, bool set)
        {
            int i = set ? AddStyle(style) : _styles.IndexOf(style);
            if (i < 0)
                return;
            ushort bit = (ushort)(1 << i);
            from = Clamp(from);
            to = Clamp(to);
            for (int line = from.iLine; line <= to.iLine; line++)
            {
                List<ushort> mask = _masks[line];
                int start = line == from.iLine ? from.iChar : 0, end = line == to.iLine ? to.iChar : mask.Count;
                for (int c = start; c < end; c++)
                    mask[c] = set ? (ushort)(mask[c] | bit) : (ushort)(mask[c] & ~bit);
            }
            Invalidate();
        }

        private void Highlight()
        {
            if (SyntaxHighlighter == null)
                return;
            if (!string.IsNullOrEmpty(DescriptionFile))
                SyntaxHighlighter.HighlightSyntax(DescriptionFile, Range);
            else
                SyntaxHighlighter.HighlightSyntax(Language, Range);
        }

        /// <summary>Whether a place lies after the comment prefix of its line.</summary>
        public virtual bool IsInComment(Place place)
        {
            if (string.IsNullOrEmpty(CommentPrefix) || place.iLine < 0 || place.iLine >= _lines.Count)
                return false;
            int i = _lines[place.iLine].IndexOf(CommentPrefix);
            return i >= 0 && i < place.iChar;
        }

        #endregion

        #region Caret, scrolling, visibility

        public Point PlaceToPoint(Place place)
        {
            return new Point(LeftIndent + place.iChar * CharWidth + AutoScrollPosition.X, place.iLine * CharHeight + AutoScrollPosition.Y + Paddings.Top);
        }

        public Place PointToPlace(Point point)
        {
            int line = (point.Y - AutoScrollPosition.Y - Paddings.Top) / CharHeight;
            int ch = (int)Math.Round((point.X - AutoScrollPosition.X - LeftIndent) / (double)CharWidth);
            return Clamp(new Place(ch, line));
        }

        /// <summary>The place's offset in the text, a line end counting as one character.</summary>
        public int PlaceToPosition(Place place)
        {
            place = Clamp(place);
            int pos = place.iChar;
            for (int i = 0; i < place.iLine; i++)
                pos += _lines[i].Length + 1;
            return pos;
        }

        public Place PositionToPlace(int pos)
        {
            int line = 0;
            while (line < _lines.Count - 1 && pos > _lines[line].Length)
                pos -= _lines[line++].Length + 1;
            return Clamp(new Place(pos, line));
        }

        /// <summary>Scrolls so that the caret is in the window.</summary>
        public void DoCaretVisible()
        {
            Point p = PlaceToPoint(_selection.End);
            int x = -AutoScrollPosition.X, y = -AutoScrollPosition.Y;
            if (p.Y < 0)
                y += p.Y;
            else if (p.Y + CharHeight > ClientSize.Height)
                y += p.Y + CharHeight - ClientSize.Height;
            if (p.X < LeftIndent)
                x += p.X - LeftIndent;
            else if (p.X + CharWidth > ClientSize.Width)
                x += p.X + CharWidth - ClientSize.Width;
            AutoScrollPosition = new Point(Math.Max(0, x), Math.Max(0, y));
            Invalidate();
        }

        public void DoSelectionVisible()
        {
            DoCaretVisible();
        }

        /// <summary>Puts the caret at the start of a line and scrolls to it.</summary>
        public void Navigate(int iLine)
        {
            Place p = Clamp(new Place(0, iLine));
            _selection.Set(p, p);
            DoCaretVisible();
        }

        /// <summary>This stand-in has no folding: every line stays visible.</summary>
        public void SetVisibleState(int iLine, VisibleState state)
        {
        }

        private void UpdateScrollSize()
        {
            if (CharWidth <= 0 || CharHeight <= 0)
                return;
            int longest = 0;
            foreach (string line in _lines)
                longest = Math.Max(longest, line.Length);
            AutoScrollMinSize = new Size(LeftIndent + (longest + 2) * CharWidth, (_lines.Count + 1) * CharHeight + Paddings.Vertical);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
                CharWidth = Math.Max(1, (int)Math.Round(g.MeasureString(new string('M', 20), Font, int.MaxValue, StringFormat.GenericTypographic).Width / 20));
            CharHeight = Font.Height + 1;
            UpdateScrollSize();
            Invalidate();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Invalidate();
        }

        #endregion

        #region Keyboard and mouse

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Tab:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Every character is text for the editor: without this, Mono hands typed letters to the
        /// form's menu mnemonics.
        /// </summary>
        protected override bool IsInputChar(char charCode)
        {
            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            Place c = _selection.End;
            int page = Math.Max(1, ClientSize.Height / CharHeight);
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.A: SelectAll(); break;
                    case Keys.C: Copy(); break;
                    case Keys.X: Cut(); break;
                    case Keys.V: Paste(); break;
                    case Keys.Z: Undo(); break;
                    case Keys.Y: Redo(); break;
                    case Keys.F: ShowFindDialog(null); break;
                    case Keys.G: ShowGoToDialog(); break;
                    case Keys.Home: MoveCaret(Place.Empty, e.Shift); break;
                    case Keys.End: MoveCaret(EndOfText, e.Shift); break;
                    default: return;
                }
                e.Handled = e.SuppressKeyPress = true;
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Left:
                    MoveCaret(c.iChar > 0 ? new Place(c.iChar - 1, c.iLine) : new Place(int.MaxValue, c.iLine - 1), e.Shift);
                    break;
                case Keys.Right:
                    MoveCaret(c.iChar < _lines[c.iLine].Length ? new Place(c.iChar + 1, c.iLine) : new Place(0, c.iLine + 1 < _lines.Count ? c.iLine + 1 : c.iLine), e.Shift);
                    break;
                case Keys.Up: MoveCaret(new Place(c.iChar, c.iLine - 1), e.Shift); break;
                case Keys.Down: MoveCaret(new Place(c.iChar, c.iLine + 1), e.Shift); break;
                case Keys.PageUp: MoveCaret(new Place(c.iChar, c.iLine - page), e.Shift); break;
                case Keys.PageDown: MoveCaret(new Place(c.iChar, c.iLine + page), e.Shift); break;
                case Keys.Home: MoveCaret(new Place(0, c.iLine), e.Shift); break;
                case Keys.End: MoveCaret(new Place(int.MaxValue, c.iLine), e.Shift); break;
                case Keys.Back:
                    if (!ReadOnly && _selection.IsEmpty && c > Place.Empty)
                        _selection.Set(c.iChar > 0 ? new Place(c.iChar - 1, c.iLine) : new Place(_lines[c.iLine - 1].Length, c.iLine - 1), c);
                    ClearSelected();
                    break;
                case Keys.Delete:
                    if (!ReadOnly && _selection.IsEmpty && c < EndOfText)
                        _selection.Set(c, c.iChar < _lines[c.iLine].Length ? new Place(c.iChar + 1, c.iLine) : new Place(0, c.iLine + 1));
                    ClearSelected();
                    break;
                case Keys.Tab:
                    // Tab always replaces the selection with spaces up to the next tab stop: with
                    // the caret at column 6 and TabLength 4, 4 - 6 % 4 = 2 spaces.
                    // FastColoredTextBox instead indents every selected line when the selection
                    // spans several lines.
                    InsertText(new string(' ', TabLength - c.iChar % TabLength));
                    break;
                default:
                    return;
            }
            e.Handled = e.SuppressKeyPress = true;
        }

        private void MoveCaret(Place p, bool extend)
        {
            p = Clamp(p);
            _selection.Set(extend ? _selection.Start : p, p);
            DoCaretVisible();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled)
                return;
            if (e.KeyChar == '\r')
            {
                if (!ReadOnly)
                    InsertNewLine();
            }
            else if (!char.IsControl(e.KeyChar))
                InsertText(e.KeyChar.ToString());
            else
                return;
            e.Handled = true;
            if (KeyPressed != null)
                KeyPressed(this, e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left)
                return;
            Place p = PointToPlace(e.Location);
            _selection.Set((ModifierKeys & Keys.Shift) != 0 ? _selection.Start : p, p);
            _mouseSelecting = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_mouseSelecting && e.Button == MouseButtons.Left)
                _selection.Set(_selection.Start, PointToPlace(e.Location));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _mouseSelecting = false;
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (BackBrush != null)
                g.FillRectangle(BackBrush, ClientRectangle);
            else
                g.Clear(ReadOnly ? Color.FromArgb(250, 250, 250) : BackColor);
            int left = LeftIndent;
            if (ShowLineNumbers)
                g.FillRectangle(Brushes.WhiteSmoke, 0, 0, left - 2, ClientSize.Height);
            Place from = _selection.From, to = _selection.To;
            List<Place> brackets = MatchingBrackets();
            int first = FirstVisibleLine, last = Math.Min(_lines.Count - 1, first + ClientSize.Height / CharHeight + 1);
            using (Brush selBrush = new SolidBrush(SelectionColor))
            using (Brush foreBrush = new SolidBrush(ForeColor))
            {
                for (int i = first; i <= last; i++)
                {
                    int y = i * CharHeight + AutoScrollPosition.Y + Paddings.Top;
                    int x0 = left + AutoScrollPosition.X;
                    Rectangle lineRect = new Rectangle(0, y, ClientSize.Width, CharHeight);
                    if (ShowLineNumbers)
                        TextRenderer.DrawText(g, (i + 1).ToString(), Font, new Rectangle(0, y, left - 4, CharHeight), Color.Teal, TextFormatFlags.Right | TextFormatFlags.NoPadding);
                    if (from != to && i >= from.iLine && i <= to.iLine)
                    {
                        int s = i == from.iLine ? from.iChar : 0, t = i == to.iLine ? to.iChar : _lines[i].Length + 1;
                        g.FillRectangle(selBrush, x0 + s * CharWidth, y, (t - s) * CharWidth, CharHeight);
                    }
                    foreach (Place b in brackets)
                        if (b.iLine == i)
                            g.FillRectangle(Brushes.LightGreen, x0 + b.iChar * CharWidth, y, CharWidth, CharHeight);
                    PaintLineText(g, i, x0, y, foreBrush);
                    foreach (Bookmark b in Bookmarks)
                        if (b.LineIndex == i)
                            b.Paint(g, lineRect);
                    if (PaintLine != null)
                        PaintLine(this, new PaintLineEventArgs(i, lineRect, g, e.ClipRectangle));
                }
            }
            if (Focused)
            {
                Point caret = PlaceToPoint(_selection.End);
                g.DrawLine(Pens.Black, caret.X, caret.Y, caret.X, caret.Y + CharHeight - 1);
            }
            base.OnPaint(e);
        }

        /// <summary>The bracket at the caret (a left one after it, a right one before it) and the
        /// one that closes or opens it, for LeftBracket/RightBracket and LeftBracket2/RightBracket2.</summary>
        private List<Place> MatchingBrackets()
        {
            List<Place> found = new List<Place>();
            Place c = _selection.End;
            string line = _lines[c.iLine];
            foreach (char[] pair in new[] { new[] { LeftBracket, RightBracket }, new[] { LeftBracket2, RightBracket2 } })
            {
                if (!_selection.IsEmpty || pair[0] == '\0')
                    continue;
                if (c.iChar < line.Length && line[c.iChar] == pair[0])
                    AddMatch(found, new Place(c.iChar, c.iLine), pair[0], pair[1], 1);
                else if (c.iChar > 0 && line[c.iChar - 1] == pair[1])
                    AddMatch(found, new Place(c.iChar - 1, c.iLine), pair[1], pair[0], -1);
            }
            return found;
        }

        private void AddMatch(List<Place> found, Place at, char open, char close, int dir)
        {
            int depth = 0;
            for (int i = at.iLine; i >= 0 && i < _lines.Count; i += dir)
            {
                string line = _lines[i];
                for (int j = i == at.iLine ? at.iChar : (dir > 0 ? 0 : line.Length - 1); j >= 0 && j < line.Length; j += dir)
                {
                    if (line[j] == open)
                        depth++;
                    else if (line[j] == close && --depth == 0)
                    {
                        found.Add(at);
                        found.Add(new Place(j, i));
                        return;
                    }
                }
            }
        }

        /// <summary>Draws a line in runs of characters with the same styles: the first text style
        /// draws the characters (else the box's colour does), then the other styles draw over them.</summary>
        private void PaintLineText(Graphics g, int iLine, int x0, int y, Brush foreBrush)
        {
            string line = _lines[iLine];
            List<ushort> mask = _masks[iLine];
            int start = 0;
            while (start < line.Length)
            {
                int end = start + 1;
                while (end < line.Length && mask[end] == mask[start])
                    end++;
                Range run = new Range(this, start, iLine, end, iLine);
                Point pos = new Point(x0 + start * CharWidth, y);
                bool textDrawn = false;
                for (int s = 0; s < _styles.Count; s++)
                    if ((mask[start] & (1 << s)) != 0 && _styles[s] is TextStyle && !textDrawn)
                    {
                        _styles[s].Draw(g, pos, run);
                        textDrawn = true;
                    }
                if (!textDrawn)
                    DrawChars(g, line.Substring(start, end - start), pos, foreBrush, Font);
                for (int s = 0; s < _styles.Count; s++)
                    if ((mask[start] & (1 << s)) != 0 && !(_styles[s] is TextStyle))
                        _styles[s].Draw(g, pos, run);
                start = end;
            }
        }

        /// <summary>Draws characters one per cell, so that columns line up.</summary>
        internal void DrawChars(Graphics g, string text, Point pos, Brush brush, Font font)
        {
            if (brush == null)
            {
                using (Brush b = new SolidBrush(ForeColor))
                    DrawChars(g, text, pos, b, font);
                return;
            }
            for (int i = 0; i < text.Length; i++)
                if (text[i] != ' ')
                    g.DrawString(text[i].ToString(), font, brush, pos.X + i * CharWidth, pos.Y, StringFormat.GenericTypographic);
        }

        #endregion

        #region Dialogs

        /// <summary>Opens a small find box that selects the next match after the caret.</summary>
        public virtual void ShowFindDialog(string findText)
        {
            // This find box has only a text field and one button, so every search is plain text
            // and case-insensitive; FastColoredTextBox's find form also offers match case, whole
            // word and regex options.
            Form form = new Form { Text = "Find", FormBorderStyle = FormBorderStyle.FixedToolWindow, ClientSize = new Size(300, 34), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false };
            TextBox tbFind = new TextBox { Location = new Point(6, 6), Width = 200, Text = findText ?? (_selection.IsEmpty ? string.Empty : _selection.Text) };
            Button btFind = new Button { Text = "Find next", Location = new Point(212, 5), Width = 82 };
            btFind.Click += (s, e) =>
            {
                if (!FindNextMatch(tbFind.Text))
                    MessageBox.Show(form, "Not found");
            };
            form.AcceptButton = btFind;
            form.Controls.Add(tbFind);
            form.Controls.Add(btFind);
            form.Show(FindForm());
        }

        /// <summary>Selects the next occurrence of the text after the caret, wrapping to the top.</summary>
        internal bool FindNextMatch(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            Place caret = _selection.To;
            foreach (Range r in new Range(this, caret, EndOfText).GetRangesByLines(Regex.Escape(text), RegexOptions.IgnoreCase))
                return SelectFound(r);
            foreach (Range r in new Range(this, Place.Empty, caret).GetRangesByLines(Regex.Escape(text), RegexOptions.IgnoreCase))
                return SelectFound(r);
            return false;
        }

        private bool SelectFound(Range r)
        {
            Selection = r;
            DoSelectionVisible();
            return true;
        }

        /// <summary>Asks for a line number and moves the caret there.</summary>
        public virtual void ShowGoToDialog()
        {
            using (Form form = new Form { Text = "Go to line", FormBorderStyle = FormBorderStyle.FixedToolWindow, ClientSize = new Size(220, 34), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                NumericUpDown nLine = new NumericUpDown { Location = new Point(6, 6), Width = 120, Minimum = 1, Maximum = _lines.Count, Value = _selection.End.iLine + 1 };
                // Under Mono a typed line reaches Value only on Return or the arrows: leaving the field takes it.
                nLine.Leave += delegate { decimal typed; if (decimal.TryParse(nLine.Text, out typed)) nLine.Value = Math.Max(nLine.Minimum, Math.Min(nLine.Maximum, typed)); };
                Button btOk = new Button { Text = "OK", Location = new Point(134, 5), Width = 80, DialogResult = DialogResult.OK };
                form.AcceptButton = btOk;
                form.Controls.Add(nLine);
                form.Controls.Add(btOk);
                if (form.ShowDialog(FindForm()) == DialogResult.OK)
                    Navigate((int)nLine.Value - 1);
            }
        }

        #endregion

        /// <summary>Properties set by a designer apply at once: nothing waits for EndInit.</summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _delayTimer.Dispose();
                if (SyntaxHighlighter != null)
                    SyntaxHighlighter.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
