/*
 * Edits an IPv4 address as four borderless text boxes placed side by side, with the dots painted
 * between them rather than held in any box. Each box carries its index in Tag, which the key and
 * text handlers use to find the next box and to report which field changed. The boxes are the only
 * state: Text joins their texts and its setter splits a dotted string back into them. Typing a dot
 * moves focus on, values above 255 are clamped, and every text change raises FieldChangedEvent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LORDEZO.Forms.Controls
{
    /// <summary>
    /// Data of a FieldChangedEvent: the index (0-3) and the new text of the changed field.
    /// </summary>
    public class FieldChangedEventArgs : EventArgs
    {
        public FieldChangedEventArgs(int fieldIndex, string text)
        {
            FieldIndex = fieldIndex;
            Text = text;
        }

        public int FieldIndex { get; private set; }
        public string Text { get; private set; }
    }

    /// <summary>
    /// IPv4 address box: four fields of 0-255 separated by dots; Text is the dotted address
    /// ("..." when empty).
    /// </summary>
    public class IPAddressControl : UserControl
    {
        private readonly TextBox[] _fields = new TextBox[4];
        private bool _readOnly;

        public event EventHandler<FieldChangedEventArgs> FieldChangedEvent;

        public IPAddressControl()
        {
            BackColor = SystemColors.Window;
            for (int i = 0; i < 4; i++)
            {
                TextBox tb = new TextBox();
                tb.BorderStyle = BorderStyle.None;
                tb.MaxLength = 3;
                tb.TextAlign = HorizontalAlignment.Center;
                // Tag holds the field index 0-3 as a boxed int; both handlers unbox it with (int),
                // so it must stay an int.
                tb.Tag = i;
                tb.KeyPress += Field_KeyPress;
                tb.TextChanged += Field_TextChanged;
                _fields[i] = tb;
                Controls.Add(tb);
            }
            LayoutFields();
        }

        public bool AllowInternalTab { get; set; }

        public bool AutoHeight { get; set; }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                // The field only serves the getter; the flag takes effect by being pushed to each
                // of the four boxes.
                _readOnly = value;
                foreach (TextBox tb in _fields)
                    tb.ReadOnly = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return string.Join(".", Array.ConvertAll(_fields, f => f.Text)); }
            set
            {
                // Null becomes empty, so all four fields are cleared. For "192.168.1" there are
                // three parts, so the fourth field is emptied; for "1.2.3.4.5" the extra "5" is
                // ignored.
                string[] parts = (value ?? string.Empty).Split('.');
                for (int i = 0; i < 4; i++)
                    _fields[i].Text = i < parts.Length ? parts[i].Trim() : string.Empty;
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutFields();
        }

        private void LayoutFields()
        {
            // Layout can run before the constructor has filled all four slots, so nothing is
            // placed until the last box exists.
            if (_fields[3] == null)
                return;
            // For a client width of 200, w is 50: boxes start at x 1, 51, 101 and 151 and are 44
            // wide, leaving gaps for the painted dots. The minimums of 8 and 10 keep the sizes
            // positive on a tiny control.
            int w = Math.Max(ClientSize.Width / 4, 8);
            for (int i = 0; i < 4; i++)
                _fields[i].SetBounds(i * w + 1, 2, w - 6, Math.Max(ClientSize.Height - 4, 10));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Uses the same w as LayoutFields so each dot lands in a gap, at x 45, 95 and 145 for
            // a width of 200.
            int w = Math.Max(ClientSize.Width / 4, 8);
            for (int i = 1; i < 4; i++)
                e.Graphics.DrawString(".", Font, SystemBrushes.WindowText, i * w - 5, 1);
        }

        private void Field_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            int idx = (int)tb.Tag;
            // The dot is always swallowed. It moves focus only from a non-empty field that is not
            // the last one, so repeated dots cannot skip past empty fields.
            if (e.KeyChar == '.')
            {
                e.Handled = true;
                if (idx < 3 && tb.Text.Length > 0)
                    _fields[idx + 1].Focus();
                return;
            }
            // Only digits and control keys such as Backspace reach the box; every other character
            // is discarded.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void Field_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            int val;
            // "300" becomes "255". Setting Text raises TextChanged again, and that nested call
            // raises the event with "255". The outer call then raises it with "255" too, so
            // listeners see the clamped value twice.
            if (int.TryParse(tb.Text, out val) && val > 255)
                tb.Text = "255";
            if (FieldChangedEvent != null)
                FieldChangedEvent(this, new FieldChangedEventArgs((int)tb.Tag, tb.Text));
        }
    }
}
