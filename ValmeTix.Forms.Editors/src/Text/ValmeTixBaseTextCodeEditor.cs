/*
 * A user control hosting one text editor made by an overridable factory, sized to fill it and
 * anchored on all sides. The editor's text-change and find events are re-raised with this control
 * as sender, and most editor properties pass straight through to it. Setting DebugMode locks
 * editing and starts a background worker that calls MenageDebugLoop again and again, pausing for
 * the configured interval, until the stop flag is raised. The worker's completion handler then
 * clears both the worker reference and the flag so debugging can start again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using ValmeTix.Data;
using ValmeTix.Editors;
using Velrazo.Core.Globalization;

using LORDEZO.Debugger;

namespace ValmeTix.Forms.Editors.Text
{
    public class ValmeTixBaseTextCodeEditor : UserControl, IValmeTixEditor
    {
        protected ValmeTixBaseTextEditor _textEditor; // riferimento alla window del text editor
        protected bool _debugMode;
        /// <summary>
        /// Stop request read by the worker loop on its own thread; raised by StopDebugMode or
        /// Dispose and cleared only when the worker completes.
        /// </summary>
        protected bool _stopDebug;
        /// <summary>
        /// Non-null while a debug worker is running; used to refuse a second start and to ignore a
        /// stop when nothing is running.
        /// </summary>
        private BackgroundWorker _debugWorker;
        private IContainer components;

        #region Constructor/Destructor

        public ValmeTixBaseTextCodeEditor()
        {
            InitializeComponent();

            // The factory is virtual and called from this constructor, so an override runs before
            // the derived class's constructor body and cannot rely on fields that body sets.
            _textEditor = CreateTextEditor();
            if (_textEditor == null)
                throw new ValmeTixException("No text editor created");

            _textEditor.Location = new Point(0, 0);
            // At this point the control has the designer size 681x432, so the editor starts at
            // that size and the anchors keep it matched on resize.
            _textEditor.Size = new Size(Width, Height);
            _textEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _textEditor.BorderStyle = BorderStyle.FixedSingle;
            _textEditor.TextChanged += Editor_TextChanged;
            _textEditor.TextChangedDelayed += Editor_TextChangedDelayed;
            _textEditor.RequestFind += Editor_RequestFind;
            Controls.Add(_textEditor);
        }

        protected override void Dispose(bool disposing)
        {
            // Raising the flag lets a running debug loop end at its next check instead of
            // outliving the control.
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
            this.Name = "ValmeTixBaseTextCodeEditor";
            this.Size = new Size(681, 432);
            this.ResumeLayout(false);
        }
        #endregion

        #region Events

        private void Editor_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
            RaiseTextChangedDelayed(e);
        }

        private void Editor_TextChanged(object sender, FastColoredTextBoxNS.TextChangedEventArgs e)
        {
            RaiseTextChanged(e);
        }

        private void Editor_RequestFind(object sender, ValmeTixEditorEventArgs e)
        {
            RaiseRequestFind(e);
        }

        #endregion

        #region Methods

        protected virtual ValmeTixBaseTextEditor CreateTextEditor()
        {
            return new ValmeTixBaseTextEditor();
        }

        #endregion

        #region Interface

        public string DescriptionFile
        {
            get { return _textEditor.DescriptionFile; }
            set { _textEditor.DescriptionFile = value; }
        }

        public IAutocompleteProvider AutocompleteProvider
        {
            get { return _textEditor.AutocompleteProvider; }
            set { _textEditor.AutocompleteProvider = value; }
        }

        public IHelpTooltipProvider HelpTooltipProvider
        {
            get { return _textEditor.HelpTooltipProvider; }
            set { _textEditor.HelpTooltipProvider = value; }
        }

        /// <summary>
        /// Defaults to an empty string; derived editors can override it.
        /// </summary>
        public virtual String FilenameReference
        {
            get { return String.Empty; }
        }

        #endregion

        /// <summary>
        /// Gets or sets the provider.
        /// </summary>
        /// <value>The provider.</value>
        [Browsable(false)]
        public IValmeTixDataProvider Provider { get; set; }

        /// <summary>
        /// Gets or sets the debugger.
        /// </summary>
        /// <value>The debugger.</value>
        [Browsable(false)]
        public IVTBDebugger Debugger { get; set; }


        #region IPxIEC16131Editor Members - Properties

        /// <summary>
        /// Gets the Code Unit.
        /// </summary>
        [Browsable(false)]
        public ValmeTixPOU Pou { get { return _textEditor.Pou; } }

        /// <summary>
        /// Gets the Editor Control
        /// </summary>
        [Browsable(false)]
        public object EditorControl { get { return _textEditor; } }

        /// <summary>
        /// Gets or sets a value indicating whether [read only].
        /// </summary>
        /// <value><c>true</c> if [read only]; otherwise, <c>false</c>.</value>
        public bool ReadOnly { get { return _textEditor.ReadOnly; } set { _textEditor.ReadOnly = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ValmeTixBaseTextCodeEditor"/> is in debug mode.
        /// </summary>
        /// <value><c>true</c> if debug mode; otherwise, <c>false</c>.</value>
        public bool DebugMode
        {
            get { return _debugMode; }

            set
            {
                _debugMode = value;
                // Every assignment, even of the current value, goes through the start/stop logic.
                MenageChangeDebugState();
            }
        }

        #endregion

        #region IPxIEC16131Editor Members - Methods

        /// <summary>
        /// Hands the unit to the inner editor, which loads its source text; always reports success.
        /// </summary>
        public virtual bool SetPOU(ValmeTixPOU p)
        {
            _textEditor.SetPOU(p);
            return true;
        }


        public virtual bool MenageCommand(int cmd, object[] pars)
        {
            // Command 1 writes the editor's current text back into the unit's source code; any
            // other command is reported as not handled by returning false.
            if (cmd == 1)
            {
                Pou.SourceCode = _textEditor.Text;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Menages the change debug state.
        /// </summary>
        protected virtual void MenageChangeDebugState()
        {
            // Editing is blocked while debug mode is on and allowed again when it ends.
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

        /// <summary>
        /// Starts the debug mode.
        /// </summary>
        protected virtual void StartDebugMode()
        {
            // Only one worker at a time; a repeated start while one is running is ignored.
            if (_debugWorker != null)
                return;

            _debugWorker = new BackgroundWorker();
            _debugWorker.WorkerReportsProgress = true;
            _debugWorker.RunWorkerCompleted += DebugWorker_RunWorkerCompleted;
            _debugWorker.ProgressChanged += DebugWorker_ProgressChanged;
            _debugWorker.DoWork += DebugWorker_DoWork;
            _debugWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Stops the debug mode.
        /// </summary>
        protected virtual void StopDebugMode()
        {
            if (_debugWorker == null)
                return;

            // Only signals the loop; the worker ends after its current iteration and sleep, and
            // the completion handler does the cleanup.
            _stopDebug = true;
        }

        /// <summary>
        /// Menages the debug loop.
        /// </summary>
        protected virtual void MenageDebugLoop()
        {
        }

        #region Debug mode 

        private void DebugWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The interval is read once per start, so a changed setting applies from the next
            // debug session.
            int interval = ValmeTixEditorSettings.Instance.IECSettings.General.DebugInterval;

            while (!_stopDebug)
            {
                // Runs on the worker's thread-pool thread, not the UI thread, so overrides must
                // not touch controls directly.
                this.MenageDebugLoop();
                System.Threading.Thread.Sleep(interval);
            }
        }

        private void DebugWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress reports arrive on the UI thread, where repainting is allowed.
            Invalidate();
        }

        private void DebugWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Invalidate();
            // Clearing both here, after the loop has exited, lets a later StartDebugMode create a
            // fresh worker; clearing _stopDebug any earlier could keep the old loop running.
            _debugWorker = null;
            _stopDebug = false;
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Re-raised from the inner editor with this control as sender, so handlers attached here
        /// see the editor's text changes.
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChanged;
        protected void RaiseTextChanged(TextChangedEventArgs e)
        {
            if (TextChanged != null)
                TextChanged(this, e);
        }

        /// <summary>
        /// Same forwarding for the editor's delayed text-change notification.
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChangedDelayed;
        protected void RaiseTextChangedDelayed(TextChangedEventArgs e)
        {
            if (TextChangedDelayed != null)
                TextChangedDelayed(this, e);
        }

        public event RequestFind RequestFind;
        protected void RaiseRequestFind(ValmeTixEditorEventArgs e)
        {
            if (RequestFind != null)
                RequestFind(this, e);
        }
        #endregion

        private void valmeTixComboFunction_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
