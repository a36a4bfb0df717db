/*
 * Shows a dialog that names the project's target data file and moves a progress bar forward from a
 * thread-pool worker. Load checks the file name and queues SendData. SendData sends each step and
 * the final message to the UI thread through the SynchronizationContext captured in the
 * constructor. Close stays disabled until SendData finishes.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Velrazo;
using LORDEZO.Core.Project;

namespace LORDEZO.Core.Communication
{
    public class ELSAVIADownloader
    {
        public ELSAVIADownloader()
        {
        }
        public virtual bool SendFile(string path)
        {
            return true;
        }
    }
    public partial class ELSAVIADownloadWaitForm : Form
    {
        public ELSAVIADownloadWaitForm(ELSAVIAProjectManager prjManager)
            :base()
        {
            InitializeComponent();
            _uiContext = System.Threading.SynchronizationContext.Current;
            _project = prjManager;
        }
        protected string TargetDataFile
        {
            get
            {
                if(this._project == null)
                {
                    throw new ApplicationException("Gestore progetto non valido");
                }
                return this._project.TargetDataFile;
            }
        }
        private void ELSAVIADownloadWaitForm_Load(object sender, EventArgs e)
        {
            // TargetDataFile throws ApplicationException when no project manager was given. When
            // the name is empty no worker starts, so Close has to be enabled here.
            if(string.IsNullOrEmpty(this.TargetDataFile))
            {
                lbMessage.ForeColor = System.Drawing.Color.Red;
                lbMessage.Text = "@_File dati non valido";
                btnClose.Enabled = true;
                return;
            }
            string fileName = Path.GetFileName(this.TargetDataFile);
            lbMessage.Text = "@_Caricamento :"+fileName;
            ThreadPool.QueueUserWorkItem((o) =>
                {
                    SendData(_loader);
                });
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void SendTerminated()
        {
            lbMessage.Text = "@_Caricamento terminato";
            btnClose.Enabled = true;
        }
        private void SendStepup(int val)
        {
            pbProceedOperation.Value = val;
        }
        /// <summary>
        /// Steps the bar through 0, 10, … 90, one second apart, then sets 100, waits another second
        /// and reports completion. Send blocks until the UI thread has run the callback, so the
        /// captured i is read before i += 10 changes it.
        /// </summary>
        private void SendData(ELSAVIADownloader loader)
        {
            int i = 0;
            for (i = 0; i < 100;)
            {
                _uiContext.Send(new System.Threading.SendOrPostCallback((state) => { SendStepup(i); }), null);
                System.Threading.Thread.Sleep(1000);
                i += 10;
            }
            _uiContext.Send(new System.Threading.SendOrPostCallback((state) => { SendStepup(i); }), null);
            System.Threading.Thread.Sleep(1000);
            _uiContext.Send(new System.Threading.SendOrPostCallback((state) => { SendTerminated(); }), null);
        }
        ELSAVIADownloader _loader = new ELSAVIADownloader();
    }
}
