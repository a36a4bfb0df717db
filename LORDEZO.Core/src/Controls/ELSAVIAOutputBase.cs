/*
 * Shows a read-only, no-wrap rich text box that collects text appended in chosen colors,
 * optionally in a bold-italic font, from any thread, and reports what the user double-clicks.
 * Clear and the four-argument append methods first hand themselves to the UI thread through
 * Invoke. Each append then formats an empty selection at the end of the text, writes, restores the
 * default colors, scrolls to the end and pumps messages. The bold-italic font is rebuilt whenever
 * the control's Font changes. A double-click optionally widens the selection to the whole line and
 * raises OutputSelectedText with the selected text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LORDEZO.Core.Controls
{
    public partial class ELSAVIAOutputBase : UserControl
    {
        public ELSAVIAOutputBase()
        {
            InitializeComponent();

            // The first bold-italic font copies the name and size of the box's designer font
            // (Courier New, 9.75).
            _boldFont = new System.Drawing.Font(rtbOutput.Font.Name, rtbOutput.Font.Size, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);

            // Copying the box's colors keeps the control's own surface from showing a different
            // color around the box.
            this.BackColor = rtbOutput.BackColor;
            this.ForeColor = rtbOutput.ForeColor;
        }

        #region Fonts
        
        private Font _boldFont;

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            rtbOutput.Font = this.Font;

            // The previous font is disposed before it is replaced, so each font change leaves only
            // one live bold-italic font.
            if (_boldFont != null)
            {
                _boldFont.Dispose();
                _boldFont = null;
            }

            _boldFont = new System.Drawing.Font(this.Font.Name, this.Font.Size, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
        }

        #endregion

        /// <summary>
        /// Declared without override, so it hides the inherited Text: only code that calls it
        /// through this type reaches the box.
        /// </summary>
        public string Text
        {
            get
            {
                return rtbOutput.Text;
            }
            set
            {
                rtbOutput.Text = value;
            }
        }

        /// <summary>
        /// True by default, so a double-click reports the whole line unless a caller turns this
        /// off.
        /// </summary>
        private Boolean _selectEntireLine = true;

        public Boolean SelectEntireLine
        {
            get { return _selectEntireLine; }
            set { _selectEntireLine = value; }
        }

        public void Clear()
        {
            // Invoke blocks until the call has run on the UI thread, where InvokeRequired is false
            // and the body runs.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => Clear()));
                return;
            }

            rtbOutput.Text = string.Empty;
            System.Windows.Forms.Application.DoEvents();            
        }

        /// <summary>
        /// Passes the box's background color, so only the foreground differs from the default.
        /// </summary>
        public void AppendText(string str, Color clr, Boolean bold)
        {
            AppendText(str, rtbOutput.BackColor, clr, bold);
        }

        public void AppendText(string str, Color backClr, Color foreClr, Boolean bold)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => AppendText(str, backClr, foreClr, bold)));
                return;
            }

            try
            {
                // The bold-italic font is set as the selection font before the caret moves, and
                // the box's own font is restored at the end, so only this text is bold.
                if (bold) rtbOutput.SelectionFont = _boldFont;
                // A zero-length selection at the end makes the colors below apply to the appended
                // text and to nothing already shown.
                rtbOutput.SelectionStart = rtbOutput.TextLength;
                rtbOutput.SelectionLength = 0;
                rtbOutput.SelectionColor = foreClr;
                rtbOutput.SelectionBackColor = backClr;
                rtbOutput.AppendText(str);
                // Resetting colors after writing keeps the next insertion at the caret in the
                // default look.
                rtbOutput.SelectionColor = rtbOutput.ForeColor;
                rtbOutput.SelectionBackColor = rtbOutput.BackColor;
                rtbOutput.SelectionStart = rtbOutput.TextLength;
                rtbOutput.ScrollToCaret();
                if (bold) rtbOutput.SelectionFont = rtbOutput.Font;

                // DoEvents lets the box repaint between appends even when the caller keeps the UI
                // thread busy.
                Application.DoEvents();
            }
            catch { }
        }

        public void AppendLine(string str, Color clr, Boolean bold)
        {
            AppendLine(str, rtbOutput.BackColor, clr, bold);
        }

        /// <summary>
        /// Same steps as AppendText, but adds "\n" and leaves the caret before that newline.
        /// </summary>
        public void AppendLine(string str, Color backClr, Color foreClr, Boolean bold)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => AppendLine(str, backClr, foreClr, bold)));
                return;
            }

            try
            {
                if (bold) rtbOutput.SelectionFont = _boldFont;
                rtbOutput.SelectionStart = rtbOutput.TextLength;
                rtbOutput.SelectionLength = 0;
                rtbOutput.SelectionColor = foreClr;
                rtbOutput.SelectionBackColor = backClr;
                rtbOutput.AppendText(str + "\n");
                rtbOutput.SelectionColor = rtbOutput.ForeColor;
                rtbOutput.SelectionBackColor = rtbOutput.BackColor;
                // The caret stops before the trailing newline so the scroll lands on the line just
                // written; for "ab\n" in an empty box TextLength is 3 and the caret goes to 2.
                rtbOutput.SelectionStart = rtbOutput.TextLength - 1;
                rtbOutput.ScrollToCaret();
                if (bold) rtbOutput.SelectionFont = rtbOutput.Font;

                Application.DoEvents();
            }
            catch
            {
                rtbOutput.Font = rtbOutput.Font;
            }
        }

        #region Events

        /// <summary>
        /// Raised by the box's double-click handler with the selected text.
        /// </summary>
        public event OutputEvent OutputSelectedText;
        protected void InvokeOutputSelectedText(ELSAVIAOutputEventArgs args)
        {
            if (this.OutputSelectedText != null)
                this.OutputSelectedText(this, args);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
        }

        private void rtbOutput_DoubleClick(object sender, EventArgs e)
        {
            // An empty box raises no event.
            if(string.IsNullOrEmpty(rtbOutput.Text))
                return;

            if (this.SelectEntireLine)
            {
                // Finds the start of the caret's line and its index in Lines; the selection length
                // is that line's length, so the line break is not included.
                int firstChar = rtbOutput.GetFirstCharIndexOfCurrentLine();
                int currLine = rtbOutput.GetLineFromCharIndex(firstChar);
                string line = rtbOutput.Lines[currLine];
                rtbOutput.SelectionStart = firstChar;
                rtbOutput.SelectionLength = line.Length;
            }

            ELSAVIAOutputEventArgs args = new ELSAVIAOutputEventArgs();
            // With SelectEntireLine off this is whatever selection the double-click left.
            args.Text = rtbOutput.SelectedText;

            this.InvokeOutputSelectedText(args);
        }

        #endregion
    }
}
