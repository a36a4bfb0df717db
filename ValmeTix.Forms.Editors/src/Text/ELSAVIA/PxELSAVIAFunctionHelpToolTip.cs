using System;
using System.Drawing;
using System.Windows.Forms;
using FastColoredTextBoxNS;

namespace ValmeTix.Forms.Editors.Text.ELSAVIA
{
    /// <summary>
    /// Class for displaying function help tooltips new style (i.e. forever)
    /// </summary>
    /// <remarks>
    /// It was specially developed for help to ELSAVIA (Virtual Text Box) for commands responsible for showing
    /// tooltips is implemented in FastColorizedText project so we cannot interfere there
    /// while FCT (FastColorizedText) project should not be aware of ELSAVIA (where is the provider
    /// for tooltips). The resolution was to implement our own function help tooltips.
    /// </remarks>
    public class PxELSAVIAFunctionHelpToolTip : ToolTip
    {
        /// <summary>TextBox object</summary>
        protected PxELSAVIATextEditor _tb;
        /// <summary>Timer after going off of which popup menu with hints is hiiden</summary>
        protected System.Windows.Forms.Timer _hideTimer;
        /// <summary>Gets or sets provider for tooltips</summary>
        public IHelpTooltipProvider Provider 
        {
            get { return _provider; }
            set { _provider = value; }
        }
        /// <summary>Provider for tooltips</summary>
        protected IHelpTooltipProvider _provider;
        /// <summary>Gets or sets delay after which help tooltip hides if was located after <b>(</b></summary>
        public int HideDelay { get; set; }

        /// <summary>Constructor</summary>
        /// <param name="tb">Text editor</param>
        public PxELSAVIAFunctionHelpToolTip(PxELSAVIATextEditor tb)
        {
            // The editor may be null. Every method then returns early or returns empty text, so a
            // detached tooltip never shows or hides anything.
            _tb = tb;
            if (_tb != null)
                _tb.KeyPressed += new System.Windows.Forms.KeyPressEventHandler(Tb_KeyPressed);
            // The timer is created even without an editor. Only its Tick calls Hide, and Hide
            // disables it, so it fires once per Show rather than repeatedly.
            _hideTimer = new System.Windows.Forms.Timer();
            _hideTimer.Tick += new EventHandler(HideTimer_Tick);
        }

        /// <summary>Reaction on pressing key in the text editor</summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void Tb_KeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            string text = string.Empty;
            switch (e.KeyChar)
            {
                // '(' asks the provider for help on the word left of the cursor. Empty text shows
                // nothing, so no blank tooltip appears.
                case '(':
                    text = GetFunctionHelp();
                    if (!string.IsNullOrEmpty(text))
                        this.Show(text);
                    break;
                // A closing bracket or Enter ends the call being typed, so the help is hidden at
                // once instead of waiting for the timer.
                case ')':
                    this.Hide();
                    break;
                case '\r':
                    this.Hide();
                    break;

            }
        }

        /// <summary>Gets help for function located before cursor</summary>
        /// <returns>Text of help</returns>
        protected virtual string GetFunctionHelp()
        {
            // Any of these guards returns empty text, which the key handler treats as nothing to
            // show. Help switched off in settings lands here too.
            if (this.Provider == null)
                return string.Empty;
            if (_tb == null)
                return string.Empty;
            if (!this.Provider.HelpEnabled)
                return string.Empty;
            string curLineText = _tb.GetLineText(_tb.Selection.End.iLine);
            // At moment we support only first option
            string leftWord = _tb.GetLeftWord(1);
            return this.Provider.GetFunctionHelpText(leftWord);
        }

        /// <summary>Method of displaying function help tooltip</summary>
        /// <param name="text">Text of tooltip</param>
        /// <param name="pos">Position of tooltip</param>
        protected virtual void Show(string text, System.Drawing.Point pos)
        {
            if (_tb == null)
                return;
            this.Show(text, _tb, pos);
            // The interval is read from HideDelay on each Show, so a changed delay applies from
            // the next tooltip. Timer.Interval rejects values below 1.
            _hideTimer.Interval = HideDelay;
            // The tooltip hides after HideDelay milliseconds unless ')' or Enter hides it first.
            _hideTimer.Enabled = true;
        }

        /// <summary>Method of displaying function help tooltip</summary>
        /// <param name="text">Text of tooltip</param>
        protected virtual void Show(string text)
        {
            if (_tb == null)
                return;
            Range selRange = _tb.Selection;
            // The tooltip is placed one text line below the cursor so it does not cover the typed
            // call. With a cursor point at Y 40 and a CharHeight of 15, it opens at Y 55.
            Point selPoint = _tb.PlaceToPoint(selRange.End);
            selPoint.Y += _tb.CharHeight;
            this.Show(text, selPoint);
        }

        /// <summary>Method of hiding function help tooltip</summary>
        protected void Hide()
        {
            if (_tb == null)
                return;
            this.Hide(_tb);
            // The timer is stopped so it does not tick again while nothing is shown.
            _hideTimer.Enabled = false;
        }

        /// <summary>Method answering to tick of Hide timer</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void HideTimer_Tick(object sender, EventArgs e)
        {
            Hide();
        }
    }
}
