/*
 * A FastColoredTextBox subclass that shows the source code of a program unit and adds editing
 * helpers around it. It loads or reloads text from the unit, jumps to 1-based lines, treats text
 * after an apostrophe as a comment, and reads the identifier to the left of the caret. Its find
 * dialog drives FindNext, which searches forward from the selection, remembers where searching
 * first began and wraps to the document start. Debug mode makes the text read-only and keeps a
 * background worker idling until stopped, in the same pattern as the host control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using FastColoredTextBoxNS;

using ValmeTix.Data;
using ValmeTix.Editors;
using Velrazo.Core.Globalization;

using LORDEZO.Debugger;

namespace ValmeTix.Forms.Editors.Text
{
    public class ValmeTixBaseTextEditor : FastColoredTextBox, IValmeTixEditor, IVTBFindDocumentProvider
    {
        /// <summary>
        /// Created on the first ShowFindDialog call and reused afterwards, so the dialog keeps its
        /// last search text.
        /// </summary>
        public ELSAVIAFindForm findForm;
        protected IAutocompleteProvider _autocompleteProvider;
        protected AutocompleteMenu _autoMenu;
        private IHelpTooltipProvider _helpTooltipProvider;
        protected ValmeTixPOU _pou;
        protected bool _debugMode;
        protected bool _stopDebug;
        private BackgroundWorker _debugWorker;
        private IContainer components;

        public ValmeTixBaseTextEditor()
        {
            InitializeComponent();
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _stopDebug = true;
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ValmeTixBaseTextEditor";
            this.Size = new Size(669, 279);
            this.ResumeLayout(false);
        }

        #region properties for codecompletion

        public IAutocompleteProvider AutocompleteProvider
        {
            get { return _autocompleteProvider; }
            set
            {
                _autocompleteProvider = value;
                // The image list is copied into _autoMenu, which must already be assigned before a
                // non-null provider is set.
                if (_autocompleteProvider != null)
                    _autoMenu.Items.ImageList = _autocompleteProvider.CodeCompletionImageList;
            }
        }
        public virtual IHelpTooltipProvider HelpTooltipProvider
        {
            get { return _helpTooltipProvider; }
            set { _helpTooltipProvider = value; }
        }

        #endregion

        #region Finder stuffs

        public virtual void GotoLine(int nLine)
        {
            // Lines are 1-based and clamped to the document: with 120 lines, 0 goes to the first
            // line and 500 to line index 119.
            int nIdx = nLine - 1;

            if (nIdx < 0) nIdx = 0;
            if (nIdx >= LinesCount)
                nIdx = LinesCount - 1;

            Selection = new Range(this, 0, nIdx, 0, nIdx);
            DoSelectionVisible();
        }
        protected virtual void UpdateSettings()
        {
        }

        public virtual void CommentSelection(bool enable)
        {

        }


        public override void ShowGoToDialog()
        {
        }

        public override bool IsInComment(Place range)
        {
            if (range.iLine < 0 || range.iLine >= Lines.Count)
                return false;
            // Only the first apostrophe on the line counts, wherever it appears: in "a := 1; '
            // note" it sits at index 8, so iChar 9 is in a comment and iChar 8 is not.
            var temppp = Lines[range.iLine].IndexOf("'");
            if (temppp < 0)
                return false;
            if (temppp < range.iChar)
                return true;
            return false;
        }

        protected virtual void InitializeHelpToolTip()
        {
        }

        protected virtual void InitializeAutocompleteMenu()
        {
        }


        /// <summary>
        /// Walks left from the caret, minus offset, over letters, digits and underscores. For "x :=
        /// myVar_1" with the caret at 12, offset 0 returns "myVar_1" and offset 1 returns "myVar_",
        /// leaving out the last character.
        /// </summary>
        public virtual string GetLeftWord(int offset)
        {
            string line = GetLine(Selection.End.iLine).Text;
            int ix = Selection.End.iChar - 1 - offset;

            while (ix >= 0)
            {
                if (!(Char.IsLetterOrDigit(line[ix]) || line[ix] == '_'))
                    break;
                ix--;
            }
            ix++;
            return line.Substring(ix, Selection.End.iChar - ix - offset);
        }

        public virtual string GetLeftWord()
        {
            return GetLeftWord(0);
        }
        public virtual string GetRightWord(int offset)
        {
            return String.Empty;
        }

        public virtual string GetRightWord()
        {
            return GetRightWord(0);
        }

        #endregion

        #region IPxIEC16131Editor Members - Properties
        /// <summary>
        /// Gets or sets the provider.
        /// </summary>
        /// <value>The provider.</value>
        [Browsable(false)]
        public IValmeTixDataProvider Provider { get; set; }

        /// <summary>
        /// Gets the Code Unit.
        /// </summary>
        [Browsable(false)]
        public ValmeTixPOU Pou { get { return _pou; } }

        /// <summary>
        /// Gets or sets the debugger.
        /// </summary>
        /// <value>The debugger.</value>
        [Browsable(false)]
        public IVTBDebugger Debugger { get; set; }

        /// <summary>
        /// Gets the Editor Control
        /// </summary>
        [Browsable(false)]
        public object EditorControl { get { return this; } }

        bool IValmeTixEditor.ReadOnly
        {
            get { return base.ReadOnly; }
            set { base.ReadOnly = value; }
        }

        #endregion

        #region IPxIEC16131Editor Members - Methods

        public virtual bool SetPOU(ValmeTixPOU p)
        {
            _pou = p;
            // Replacing the text and then clearing undo keeps undo from stepping back into the
            // previously loaded unit's text.
            Text = Pou.SourceCode;
            this.ClearUndo();
            this.Invalidate();
            return true;
        }

        public virtual void UpdateCode()
        {
            if (Pou == null)
                return;

            // The selection is saved before the reload and restored afterwards, so the caret stays
            // put when the source is reloaded from the unit; without a unit nothing happens.
            Range range = Selection;
            Text = Pou.SourceCode;
            Selection = range;
            Invalidate();
        }


        public bool DebugMode
        {
            get { return _debugMode; }

            set
            {
                _debugMode = value;
                MenageChangeDebugState();
            }
        }

        public virtual bool MenageCommand(int cmd, object[] pars)
        {
            return false;
        }

        protected virtual void MenageChangeDebugState()
        {
            ReadOnly = DebugMode;

            if (!DebugMode)
            {
                StopDebugMode();
            }
            else
            {
                StartDebugMode();
            }
        }

        protected virtual void StartDebugMode()
        {
            // A second start while a worker runs is ignored; stopping only raises the flag that
            // DoWork checks.
            if (_debugWorker != null)
                return;

            _debugWorker = new BackgroundWorker();
            _debugWorker.WorkerReportsProgress = true;
            _debugWorker.RunWorkerCompleted += DebugWorker_RunWorkerCompleted;
            _debugWorker.ProgressChanged += DebugWorker_ProgressChanged;
            _debugWorker.DoWork += DebugWorker_DoWork;
            _debugWorker.RunWorkerAsync();
        }

        protected virtual void StopDebugMode()
        {
            if (_debugWorker == null)
                return;

            _stopDebug = true;
        }

        #region Debug mode 

        private void DebugWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The loop does no work itself; it only polls the stop flag every 10 ms so the worker
            // stays alive for the debug session.
            while (!_stopDebug)
                System.Threading.Thread.Sleep(10);
        }

        private void DebugWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Invalidate();
        }

        private void DebugWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Invalidate();
            _debugWorker = null;
            _stopDebug = false;
        }

        #endregion

        #endregion

        #region Events

        public event RequestFind RequestFind;
        protected void RaiseRequestFind(ValmeTixEditorEventArgs e)
        {
            if (RequestFind != null)
                RequestFind(this, e);
        }

        #endregion

        #region Find form stuffs

        public override void ShowFindDialog(string findText)
        {
            if (findForm == null)
                findForm = new ELSAVIAFindForm(this);

            // Search text precedence: an explicit argument, else a non-empty selection within one
            // line, else whatever the dialog already held.
            if (findText != null)
                findForm.tbFind.Text = findText;
            else if (!Selection.IsEmpty && Selection.Start.iLine == Selection.End.iLine)
                findForm.tbFind.Text = Selection.Text;

            findForm.tbFind.SelectAll();
            findForm.Show();
        }


        /// <summary>
        /// startPlace is the selection start of the first FindNext call; firstSearch is cleared
        /// there and set nowhere else, so every later search is bounded by that same place.
        /// </summary>
        bool firstSearch = true;
        Place startPlace;
        public bool FindNext(string pattern, bool matchCase, bool regex, bool wholeWord)
        {
            FastColoredTextBox textbox = (this.EditorControl as FastColoredTextBox);

            try
            {

                var opts = matchCase ? RegexOptions.None : RegexOptions.IgnoreCase;
                // A literal pattern is escaped and a whole-word search is wrapped in \b: "x.y"
                // becomes "\bx\.y\b".
                if (!regex)
                    pattern = Regex.Escape(pattern);
                if (wholeWord)
                    pattern = "\\b" + pattern + "\\b";

                var r = textbox.Selection.Clone();
                r.Normalize();

                if (firstSearch)
                {
                    startPlace = r.Start;
                    firstSearch = false;
                }

                // Searching starts at the end of the current selection so repeated calls move past
                // the last match. At or after startPlace the range runs to the end of the
                // document; before it, only up to startPlace, which covers the wrapped part.
                r.Start = r.End;
                if (r.Start >= startPlace)
                    r.End = new Place(textbox.GetLineLength(textbox.LinesCount - 1), textbox.LinesCount - 1);
                else
                    r.End = startPlace;

                // Only the first match is used: it becomes the selection, is scrolled into view
                // and the method returns.
                foreach (var found in r.GetRangesByLines(pattern, opts))
                {
                    textbox.Selection = found;
                    textbox.DoSelectionVisible();
                    textbox.Invalidate();

                    return true;
                }

                // With nothing left below startPlace and a start place past the document start,
                // the search restarts at 0,0. The pattern is already escaped and wrapped, so the
                // recursive call passes regex true and wholeWord false to keep it from being
                // changed again.
                if (r.Start >= startPlace && startPlace > Place.Empty)
                {
                    textbox.Selection.Start = new Place(0, 0);
                    this.FindNext(pattern, matchCase, true, false);

                    return true;
                }

                // Reached when the wrapped part also had no match, or when the search began at the
                // document start.
                MessageBox.Show(Locale.Instance["@_Non trovato"]);
            }
            catch (Exception ex)
            {
                // Errors such as an invalid regular expression are shown to the user and the
                // method returns false.
                MessageBox.Show(ex.Message);
            }

            return false;
        }


        public void Activate()
        {
            this.Focus();
        }

        #endregion
    }
}
