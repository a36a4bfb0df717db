/*
 * Keeps an integer in _value and writes it into Text in the chosen base. Typing is parsed back
 * into the value, and leaving the box rewrites Text from the value. ShowValue raises _updating
 * around its own write so OnTextChanged does not parse that text again. ValueChanged fires only
 * when the stored number really changes.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Velrazo.Forms
{
    /// <summary>
    /// Text box holding an integer Value, shown in decimal or, with ShowExadecimal, in
    /// hexadecimal ("0x1F"). Typed text that is a number in the shown base becomes the Value.
    /// </summary>
    public class PxNumericTextBox : TextBox
    {
        private int _value;
        private bool _showExadecimal;
        private bool _updating;

        public event ValueChanged ValueChanged;

        public int Value
        {
            get { return _value; }
            set
            {
                // The change is measured before storing, but the text is rewritten even for the
                // same number, so setting 7 over typed "007" shows "7".
                bool changed = _value != value;
                _value = value;
                ShowValue();
                if (changed)
                    ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ShowExadecimal
        {
            get { return _showExadecimal; }
            set
            {
                _showExadecimal = value;
                ShowValue();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_updating)
                return;
            int value;
            // Text that does not parse, such as "", "abc" or "1F" in decimal mode, leaves the
            // value as it was; OnLeave then puts the last valid value back.
            if (TryParse(Text, out value) && value != _value)
            {
                _value = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            ShowValue();
            base.OnLeave(e);
        }

        private bool TryParse(string text, out int value)
        {
            text = (text ?? string.Empty).Trim();
            if (_showExadecimal)
            {
                // HexNumber does not accept the prefix, so it is cut off first: "0x1f" and "1F"
                // both give 31.
                if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    text = text.Substring(2);
                return int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        private void ShowValue()
        {
            _updating = true;
            // With the prefix and upper-case digits 31 shows as "0x1F", which TryParse reads back
            // unchanged.
            Text = _showExadecimal ? "0x" + _value.ToString("X") : _value.ToString(CultureInfo.InvariantCulture);
            _updating = false;
        }
    }
}
