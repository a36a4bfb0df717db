// Stand-in for FastColoredTextBox's autocomplete (AutocompleteItem, AutocompleteMenu and its item
// list), an outside library not served by any registry here. Written from the callers in
// ValmeTix.Forms.Editors and LORDEZO.Core: the menu asks RequestItemsData for the fragment left of the caret, keeps the items that
// match it and shows them under the caret; Enter, Tab or a double click inserts the chosen one.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public class AutocompleteItem
    {
        private string _menuText;

        public AutocompleteItem() : this(string.Empty)
        {
        }

        public AutocompleteItem(string text) : this(text, -1)
        {
        }

        public AutocompleteItem(string text, int imageIndex) : this(text, imageIndex, null)
        {
        }

        public AutocompleteItem(string text, int imageIndex, string menuText)
        {
            Text = text;
            ImageIndex = imageIndex;
            _menuText = menuText;
        }

        public string Text { get; set; }
        public int ImageIndex { get; set; }
        public string ToolTipTitle { get; set; }
        public string ToolTipText { get; set; }

        /// <summary>Text shown in the list; the item's text when none is given.</summary>
        public string MenuText
        {
            get { return string.IsNullOrEmpty(_menuText) ? Text : _menuText; }
            set { _menuText = value; }
        }

        /// <summary>Text that replaces the typed fragment.</summary>
        public virtual string GetTextForReplace()
        {
            return Text;
        }

        /// <summary>An item starting with the fragment is a best match; one containing it is shown.</summary>
        public virtual CompareResult Compare(string fragmentText)
        {
            if (Text.StartsWith(fragmentText, StringComparison.OrdinalIgnoreCase))
                return CompareResult.VisibleAndSelected;
            if (Text.IndexOf(fragmentText, StringComparison.OrdinalIgnoreCase) >= 0)
                return CompareResult.Visible;
            return CompareResult.Hidden;
        }

        public override string ToString()
        {
            return MenuText;
        }
    }

    /// <summary>The list of the menu: holds the source items and shows those matching the fragment.</summary>
    public class AutocompleteListView : ListBox
    {
        private List<AutocompleteItem> _source = new List<AutocompleteItem>();

        public AutocompleteListView()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            IntegralHeight = false;
            Visible = false;
            TabStop = false;
        }

        public ImageList ImageList { get; set; }

        public void SetAutocompleteItems(IEnumerable<AutocompleteItem> items)
        {
            _source = items == null ? new List<AutocompleteItem>() : new List<AutocompleteItem>(items);
        }

        /// <summary>Shows the source items that match the fragment; returns how many.</summary>
        internal int Filter(string fragment)
        {
            BeginUpdate();
            Items.Clear();
            int selected = -1;
            foreach (AutocompleteItem item in _source)
            {
                CompareResult res = item.Compare(fragment);
                if (res == CompareResult.Hidden)
                    continue;
                if (res == CompareResult.VisibleAndSelected && selected < 0)
                    selected = Items.Count;
                Items.Add(item);
            }
            if (Items.Count > 0)
                SelectedIndex = selected < 0 ? 0 : selected;
            EndUpdate();
            return Items.Count;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            AutocompleteItem item = (AutocompleteItem)Items[e.Index];
            int x = e.Bounds.X + 2;
            if (ImageList != null)
            {
                if (item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
                    e.Graphics.DrawImage(ImageList.Images[item.ImageIndex], x, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height);
                x += e.Bounds.Height + 2;
            }
            using (Brush b = new SolidBrush(e.ForeColor))
                e.Graphics.DrawString(item.MenuText, e.Font, b, x, e.Bounds.Y);
        }
    }

    public class AutocompleteMenu : IDisposable
    {
        private readonly FastColoredTextBox _tb;
        private readonly Timer _timer = new Timer();
        private Place _fragmentStart;

        public AutocompleteMenu(FastColoredTextBox tb)
        {
            _tb = tb;
            Items = new AutocompleteListView();
            Items.Font = tb.Font;
            Items.Size = new Size(220, 120);
            Items.DoubleClick += (s, e) => Apply();
            tb.Controls.Add(Items);
            AppearInterval = 500;
            MinFragmentLength = 2;
            _timer.Tick += Timer_Tick;
            tb.KeyPressed += Tb_KeyPressed;
            tb.KeyDown += Tb_KeyDown;
            tb.MouseDown += (s, e) => Close();
        }

        public AutocompleteListView Items { get; private set; }

        /// <summary>Milliseconds between the last typed character and the menu.</summary>
        public int AppearInterval
        {
            get { return _timer.Interval; }
            set { _timer.Interval = Math.Max(1, value); }
        }

        /// <summary>Characters the fragment needs before the menu opens.</summary>
        public int MinFragmentLength { get; set; }

        public bool Visible { get { return Items.Visible; } }

        /// <summary>Called with the fragment before the menu filters its items; a derived menu
        /// fills the items here.</summary>
        public virtual void RequestItemsData(string text)
        {
        }

        private void Tb_KeyPressed(object sender, KeyPressEventArgs e)
        {
            _timer.Stop();
            if (char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == '_' || e.KeyChar == '.')
                _timer.Start();
            else
                Close();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            Show(false);
        }

        /// <summary>Opens the menu for the fragment left of the caret; forced ignores the minimum length.</summary>
        public void Show(bool forced)
        {
            Place caret = _tb.Selection.End;
            string line = _tb.Lines[caret.iLine];
            int i = Math.Min(caret.iChar, line.Length);
            while (i > 0 && (char.IsLetterOrDigit(line[i - 1]) || line[i - 1] == '_' || line[i - 1] == '.'))
                i--;
            string fragment = line.Substring(i, Math.Min(caret.iChar, line.Length) - i);
            _fragmentStart = new Place(i, caret.iLine);
            if ((!forced && fragment.Length < MinFragmentLength) || _tb.IsInComment(caret))
            {
                Close();
                return;
            }
            RequestItemsData(fragment);
            if (Items.Filter(fragment) == 0)
            {
                Close();
                return;
            }
            Point p = _tb.PlaceToPoint(_fragmentStart);
            Items.Location = new Point(p.X, p.Y + _tb.CharHeight);
            Items.Visible = true;
            Items.BringToFront();
        }

        public void Close()
        {
            _timer.Stop();
            Items.Visible = false;
        }

        private void Tb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.Space)
            {
                Show(true);
                e.Handled = e.SuppressKeyPress = true;
                return;
            }
            if (!Items.Visible)
                return;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    Items.SelectedIndex = Math.Max(0, Items.SelectedIndex - 1);
                    break;
                case Keys.Down:
                    Items.SelectedIndex = Math.Min(Items.Items.Count - 1, Items.SelectedIndex + 1);
                    break;
                case Keys.Enter:
                case Keys.Tab:
                    Apply();
                    break;
                case Keys.Escape:
                    Close();
                    break;
                default:
                    return;
            }
            e.Handled = e.SuppressKeyPress = true;
        }

        /// <summary>Replaces the fragment with the chosen item's text.</summary>
        private void Apply()
        {
            AutocompleteItem item = Items.SelectedItem as AutocompleteItem;
            Close();
            if (item == null)
                return;
            _tb.Selection = new Range(_tb, _fragmentStart, _tb.Selection.End);
            _tb.InsertText(item.GetTextForReplace());
            _tb.Focus();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
