/*
 * Hosts an IVTBLongOperationManager as its progress provider. Start sets the form as the
 * operation's Provider and shows it modally, OnShown runs Execute on a background thread, and
 * Finished handles the result back on the UI thread. Reports may arrive from any thread:
 * ReportProgress marshals them with BeginInvoke, then updates the label, the bar and the error box
 * according to the report's Id. An Error report or a non-zero result marks the run as failed.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using LORDEZO.Core;
using Velrazo.Core.Globalization;

namespace LORDEZO.Forms.Dialogs
{
    /// <summary>
    /// Runs a long operation (upload, download, objects update) on a worker thread and shows its
    /// progress reports. The form closes by itself when the operation ends without errors; after
    /// an error it stays open with the message until the user closes it.
    /// </summary>
    public class LongOperationForm : DialogForm, IVTBLongOperationProvider
    {
        private readonly Label lbMessage = new Label();
        private readonly ProgressBar pbProgress = new ProgressBar();
        private readonly TextBox tbErrors = new TextBox();
        private readonly Button btnClose = new Button();
        /// <summary>
        /// Set by Start before the form is shown; OnShown starts nothing without it.
        /// </summary>
        private IVTBLongOperationManager _operation;
        /// <summary>
        /// Non-null only from OnShown until Finished, that is while the operation runs;
        /// OnFormClosing uses it to refuse closing.
        /// </summary>
        private Thread _thread;
        /// <summary>
        /// Kept so that Finished can put the error text back if a later Message report has replaced
        /// the label.
        /// </summary>
        private string _errorText;

        public LongOperationForm()
        {
            ClientSize = new System.Drawing.Size(400, 170);
            lbMessage.SetBounds(10, 10, 380, 20);
            pbProgress.SetBounds(10, 35, 380, 20);
            tbErrors.SetBounds(10, 62, 380, 70);
            tbErrors.Multiline = true;
            tbErrors.ReadOnly = true;
            tbErrors.ScrollBars = ScrollBars.Vertical;
            btnClose.SetBounds(315, 139, 75, 23);
            btnClose.Text = Locale.Instance["@_Chiudi"];
            // Close stays disabled until Finished, so the button cannot dismiss the form mid-run.
            btnClose.Enabled = false;
            btnClose.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { lbMessage, pbProgress, tbErrors, btnClose });
        }

        public string Title
        {
            get { return Text; }
            // The value is a locale key, e.g. "@_Scarica progetto", translated when set; the
            // getter returns the translated text.
            set { Text = Locale.Instance[value]; }
        }

        /// <summary>The value returned by the operation's Execute.</summary>
        public int Result { get; private set; }

        /// <summary>True when the operation reported an error.</summary>
        public bool Failed { get; private set; }

        public string Message
        {
            get { return lbMessage.Text; }
        }

        /// <summary>
        /// Runs the operation and shows the form until it ends; returns the operation's result.
        /// </summary>
        public int Start(IVTBLongOperationManager operation)
        {
            _operation = operation;
            _operation.Provider = this;
            // ShowDialog blocks until the form closes, and closing is refused until Finished has
            // run, so Result is already set when it is read.
            ShowDialog();
            return Result;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_operation == null)
                return;
            // The thread starts from OnShown rather than Start, so the form has a handle before
            // any report calls BeginInvoke.
            _thread = new Thread(Run);
            // A background thread does not keep the process alive if the application exits
            // mid-operation.
            _thread.IsBackground = true;
            _thread.Start();
        }

        private void Run()
        {
            int res;
            // An exception becomes an Error report with code -1 and a result of -1, so it is shown
            // like any reported error instead of ending the thread.
            try
            {
                res = _operation.Execute();
            }
            catch (Exception ex)
            {
                LongOperationProviderArguments err = new LongOperationProviderArguments(LongOperationArgumentType.Error);
                err.Message = ex.Message;
                err.ErrorCode = -1;
                ReportProgress(0, err);
                res = -1;
            }
            // Finished touches controls and may close the form, so BeginInvoke queues it on the UI
            // thread.
            BeginInvoke(new Action<int>(Finished), res);
        }

        private void Finished(int result)
        {
            Result = result;
            // _thread is cleared before the Close below, so OnFormClosing lets the form close.
            _thread = null;
            btnClose.Enabled = true;
            // A zero result after an Error report still counts as failed, because the report has
            // already set Failed.
            if (result != 0)
                Failed = true;
            if (Failed)
            {
                // A message reported after the error does not hide it.
                pbProgress.Style = ProgressBarStyle.Blocks;
                // _errorText is null when the failure came only from a non-zero result with no
                // Error report; the label then keeps its last message.
                if (_errorText != null)
                    lbMessage.Text = _errorText;
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The form stays open while the operation runs.
            if (_thread != null)
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        public void ReportProgress(int percentage, LongOperationProviderArguments state)
        {
            // A null state is ignored. The percentage is not shown; it is only passed along when
            // marshalling.
            if (state == null)
                return;
            // Calls from the worker thread are posted to the UI thread and return at once, without
            // waiting for the update.
            if (InvokeRequired)
            {
                // The state object may be reused by the operation, so a copy is handed over.
                LongOperationProviderArguments copy = new LongOperationProviderArguments(state.Id);
                copy.Message = state.Message;
                copy.MaximumStep = state.MaximumStep;
                copy.Step = state.Step;
                copy.ErrorCode = state.ErrorCode;
                copy.UseIndeterminate = state.UseIndeterminate;
                BeginInvoke(new Action<int, LongOperationProviderArguments>(ReportProgress), percentage, copy);
                return;
            }

            switch (state.Id)
            {
                case LongOperationArgumentType.Setup:
                    pbProgress.Style = ProgressBarStyle.Blocks;
                    // Math.Max keeps the maximum at 1 or more, so a step count of 0 or less does
                    // not produce an empty range.
                    pbProgress.Maximum = Math.Max(state.MaximumStep, 1);
                    pbProgress.Value = 0;
                    break;
                case LongOperationArgumentType.Message:
                    // The marquee style is used only when UseIndeterminate is set. The message is
                    // looked up as a locale key.
                    pbProgress.Style = state.UseIndeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
                    lbMessage.Text = Locale.Instance[state.Message ?? ""];
                    break;
                case LongOperationArgumentType.StepData:
                    pbProgress.Style = ProgressBarStyle.Blocks;
                    pbProgress.Maximum = Math.Max(state.MaximumStep, 1);
                    // The step is clamped into 0..Maximum; e.g. Step 12 with MaximumStep 10 shows
                    // a full bar, and Step -3 an empty one.
                    pbProgress.Value = Math.Max(0, Math.Min(state.Step, pbProgress.Maximum));
                    if (!string.IsNullOrEmpty(state.Message))
                        lbMessage.Text = Locale.Instance[state.Message];
                    break;
                case LongOperationArgumentType.Error:
                    Failed = true;
                    pbProgress.Style = ProgressBarStyle.Blocks;
                    // The label shows the translated word followed by the code, e.g. " -1" for an
                    // exception. Each error's own message is added to the box on a new line, so
                    // several errors pile up.
                    _errorText = Locale.Instance["@_Errore"] + " " + state.ErrorCode;
                    lbMessage.Text = _errorText;
                    tbErrors.AppendText(Locale.Instance[state.Message ?? ""] + Environment.NewLine);
                    break;
                case LongOperationArgumentType.End:
                    pbProgress.Style = ProgressBarStyle.Blocks;
                    pbProgress.Value = pbProgress.Maximum;
                    lbMessage.Text = Locale.Instance["@_Operazione completata"];
                    break;
                case LongOperationArgumentType.Close:
                    // A Close report handled while _thread is still set is refused by
                    // OnFormClosing.
                    Close();
                    break;
                case LongOperationArgumentType.Reset:
                    pbProgress.Style = ProgressBarStyle.Blocks;
                    pbProgress.Value = 0;
                    lbMessage.Text = string.Empty;
                    break;
            }
        }
    }
}
