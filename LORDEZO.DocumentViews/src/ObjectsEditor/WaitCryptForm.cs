/*
 * Wait dialog that, as soon as it loads, encrypts or decrypts marked regions of code text on a
 * background worker. Entries of CodeData whose key has the dtCode bit are copied into a working
 * dictionary. Each one is rewritten line by line with Password and written back to Code on the
 * same ObjectCodeData object, leaving its ranges untouched. Progress is reported once to set the
 * bar's range and then once per finished entry. When the work ends, the form disposes the worker
 * and closes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LORDEZO.Core.Services.Utils;
using Velrazo.Core.Services.Log;

namespace LORDEZO.DocumentViews.ObjectsEditor
{
    public class WaitCryptForm : Form
    {
        /// <summary>
        /// Snapshot of the code text to convert, keyed like CodeData and filled on the worker
        /// thread.
        /// </summary>
        Dictionary<DataType, String> _tmpData;
        private BackgroundWorker _worker = null;
        private IContainer components = null;
        private Label lbMessage;
        private ProgressBar pbSteps;

        public WaitCryptForm()
        {
            InitializeComponent();
        }

        internal Dictionary<DataType, ObjectCodeData> CodeData { get; set; }
        public string Password { get; set; }
        public bool EnableCrypt { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Start();
        }

        public void Start()
        {
            // A second call, such as an explicit Start before the form loads, does nothing once a
            // worker exists.
            if (_worker != null)
                return;
            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = true;
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
            _worker.ProgressChanged += new ProgressChangedEventHandler(_worker_ProgressChanged);
            _worker.DoWork += new DoWorkEventHandler(_worker_DoWork);
            _tmpData = new Dictionary<DataType, string>();
            _worker.RunWorkerAsync();
        }

        void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Without data the work ends at once, and the completed handler closes the form.
            if (CodeData == null)
                return;
            foreach (DataType t in CodeData.Keys)
            {
                if ((t & DataType.dtCode) != 0)
                    _tmpData.Add(t, CodeData[t].Code);
            }
            // Progress -1 is a sentinel telling the UI handler to set the bar range. For three
            // entries the maximum is 2, matching the indexes 0 to 2 reported later, and zero
            // entries still give 0.
            _worker.ReportProgress(-1, Math.Max(0, _tmpData.Count - 1));
            if (!EnableCrypt)
            {
                Decrypt();
            }
            else
            {
                Crypt();
            }
        }

        private void Crypt()
        {
            try
            {
                // The region flag is declared outside the loop, so a start marker without an end
                // marker keeps encrypting into the next entry.
                int ct = 0;
                bool cr = false;
                foreach (DataType k in _tmpData.Keys)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string tl in _tmpData[k].Split('\n'))
                    {
                        // TrimEnd also removes the carriage return left by splitting CRLF text on
                        // newline, and blank lines are dropped from the output.
                        string l = tl.TrimEnd();
                        if (!string.IsNullOrEmpty(l))
                        {
                            // Marker lines must start at column zero. The start marker is replaced
                            // by the header built from the password, and the end marker by the hex
                            // end tag.
                            if (l.IndexOf("'[Start_Crypt]") == 0)
                            {
                                string stt = ELSAVIACodeCripter.CreateStart(Password);
                                sb.AppendLine(stt);
                                cr = true;
                            }
                            else
                                if (l.IndexOf("'[End_Crypt]") == 0)
                                {
                                    sb.AppendLine("$$END_CODE_HEX");
                                    cr = false;
                                }
                                else
                                    if (!cr)
                                    {
                                        sb.AppendLine(l);
                                    }
                                    else
                                    {
                                        string tmp = "";
                                        ELSAVIACodeCripter.Cript(l, Password, ref tmp);
                                        sb.AppendLine(tmp);
                                    }
                        }
                    }
                    _worker.ReportProgress(ct, k.ToString());
                    CodeData[k].Code = sb.ToString();
                    ct++;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. Entries finished before the failure keep their converted
                // code, the rest keep their original text, and the form still closes.
                PxLogService.Warn(ex.Message, ex);
            }
        }

        private void Decrypt()
        {
            try
            {
                int ct = 0;
                bool cr = false;
                foreach (DataType k in _tmpData.Keys)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string tl in _tmpData[k].Split('\n'))
                    {
                        string l = tl.TrimEnd();
                        if (!string.IsNullOrEmpty(l))
                        {
                            if (l.IndexOf("$$BEGIN_CODE_HEX") == 0)
                            {
                                string pmx = ELSAVIACodeCripter.ExtractStart(l);
                                // A header with no password is compared against a fixed fallback
                                // value instead.
                                if (string.IsNullOrEmpty(pmx))
                                    pmx = "<default-password>";
                                // Only regions whose header password matches are decrypted; the
                                // others, header and body, are copied unchanged.
                                if (pmx == Password)
                                {
                                    sb.AppendLine("'[Start_Crypt]");
                                    cr = true;
                                }
                                else
                                {
                                    sb.AppendLine(l);
                                    cr = false;
                                }
                            }
                            else
                                if (l.IndexOf("$$END_CODE_HEX") == 0)
                                {
                                    // An end tag closing a decrypted region becomes the plain end
                                    // marker, but it is kept as is after a region that was not
                                    // decrypted.
                                    if (!cr)
                                        sb.AppendLine("$$END_CODE_HEX");
                                    else
                                        sb.AppendLine("'[End_Crypt]");
                                    cr = false;
                                }
                                else
                                    if (!cr)
                                    {
                                        sb.AppendLine(l);
                                    }
                                    else
                                    {
                                        string tmp = "";
                                        ELSAVIACodeCripter.UnCript(l, Password, ref tmp);
                                        sb.AppendLine(tmp);
                                    }
                        }
                    }
                    _worker.ReportProgress(ct, k.ToString());
                    CodeData[k].Code = sb.ToString();
                    ct++;
                }
            }
            catch (Exception ex)
            {
                PxLogService.Warn(ex.Message, ex);
            }
        }

        private void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. The sentinel resets the bar; otherwise the bar moves to the
            // entry index and the label shows the entry's key name.
            if (e.ProgressPercentage == -1)
            {
                pbSteps.Minimum = 0;
                pbSteps.Maximum = (int)e.UserState;
                pbSteps.Value = 0;
            }
            else
            {
                pbSteps.Value = e.ProgressPercentage;
                lbMessage.Text = e.UserState.ToString();
            }
        }

        private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closing here ends the dialog once all entries are processed or the work stopped
            // early.
            _worker.Dispose();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbMessage = new Label();
            this.pbSteps = new ProgressBar();
            this.SuspendLayout();
            // 
            // lbMessage
            // 
            this.lbMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbMessage.Location = new Point(12, 9);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new Size(412, 34);
            this.lbMessage.TabIndex = 0;
            this.lbMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pbSteps
            // 
            this.pbSteps.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pbSteps.Location = new Point(12, 52);
            this.pbSteps.Name = "pbSteps";
            this.pbSteps.Size = new Size(412, 23);
            this.pbSteps.TabIndex = 1;
            // 
            // WaitCryptForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(436, 87);
            this.ControlBox = false;
            this.Controls.Add(this.pbSteps);
            this.Controls.Add(this.lbMessage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitCryptForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "@_Attendere.....";
            this.ResumeLayout(false);
        }
    }
}
