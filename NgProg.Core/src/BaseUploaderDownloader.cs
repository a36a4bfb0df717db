/*
 * Base for transfer jobs that run on a BackgroundWorker. Start stores the session and operation
 * provider, blocks application close through the UI provider service if one is registered, and
 * starts the worker. DoWork calls the subclass's InternalDoWork on a pool thread. Each report
 * carries an NgProgDefs state code as its progress value and an args object as UserState, and is
 * relayed to the IOperationProvider. The INGTransferDataProvider methods post the same kind of
 * report and do nothing once the worker has completed.
 */
using NgProg.Core.Communication;
using System.ComponentModel;

namespace NgProg.Core
{
    public class BaseUploaderDownloader : INGTransferDataProvider
    {
        #region [ ========= PRIVATE PROPERTY ========= ]

        /// <summary>
        /// A new worker is created by each Start and set to null on completion; subclasses call
        /// ReportProgress on it from InternalDoWork.
        /// </summary>
        protected BackgroundWorker _worker = null;

        #endregion
        public BaseUploaderDownloader()
        {
        }

        protected SessionSettings SessionData { get; private set; }

        protected IOperationProvider Provider { get; private set; }

        /// <summary>
        /// True if is Running
        /// </summary>
        public bool IsRunning { get; protected set; }

        /// <summary>
        /// Start
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public bool Start( IOperationProvider provider, SessionSettings settings)
        {
            SessionData = settings;
           _worker = new BackgroundWorker();
            _worker.RunWorkerCompleted += _worker_RunWorkerCompleted;
            _worker.ProgressChanged += _worker_ProgressChanged;
            _worker.DoWork += _worker_DoWork;
            // Reports must be enabled before any ReportProgress call, or BackgroundWorker throws
            // InvalidOperationException.
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            Provider = provider;

            /* Stop close the application */
            INgProgUIProvider uiP = NgProgServices.GetService<INgProgUIProvider>();
            if (uiP != null)
                uiP.CanCloseApplication = false;

            // IsRunning is set before RunWorkerAsync so that it is already true when DoWork
            // begins; completion clears it.
            IsRunning = true;
            _worker.RunWorkerAsync();

            return false;
        }

        #region [ ======== PRIVATE  ======== ]

        private void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            InternalDoWork(e);
        }

        /// <summary>
        /// BackgroundWorker raises ProgressChanged and RunWorkerCompleted through the
        /// synchronization context of the thread that called RunWorkerAsync, such as a UI thread
        /// when there is one.
        /// </summary>
        private void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            InternalProgressChanged(e);
        }

        private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The subclass hook runs while _worker is still set. The field is cleared afterwards,
            // so later provider calls return without reporting.
            InternalRunWorkerCompleted(e);

            if (_worker != null)
                _worker = null;

            IsRunning = false;
        }
        #endregion

        #region [ ======== PROTECTED  ======== ]

        protected virtual void InternalDoWork(DoWorkEventArgs e)
        {
        }
        protected virtual void InternalProgressChanged(ProgressChangedEventArgs e)
        {
            // Without a provider, reports are dropped.
            if (Provider == null)
                return;

            Provider.ProgressChanged(e.ProgressPercentage, e.UserState);

            // EndState (13) and every higher code re-enable closing, so ErrorState (14) also does.
            // InitState, BlockTransferState and TextUpdate (10 to 12) leave it blocked.
            if (e.ProgressPercentage >= NgProgDefs.EndState)
            {
                INgProgUIProvider uiP = NgProgServices.GetService<INgProgUIProvider>();
                if (uiP != null)
                    uiP.CanCloseApplication = true;
            }

        }
        protected virtual void InternalRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
        }
        #endregion

        #region [ ======== INGTransferDataProvider  ======== ]

        public void InitTx(InitTxArgs args)
        {
            if (_worker == null)
                return;

            _worker.ReportProgress(NgProgDefs.InitState, args);
        }

        public void WriteMessage(TextArgs args)
        {
            if (_worker == null)
                return;

            _worker.ReportProgress(NgProgDefs.TextUpdate, args);
        }

        public void BlocTxTransfer(BlocTxTransferArgs args)
        {
            if (_worker == null)
                return;

            _worker.ReportProgress(NgProgDefs.BlockTransferState, args);
        }

        public void EndTx(InitTxArgs args)
        {
            if (_worker == null)
                return;

            _worker.ReportProgress(NgProgDefs.EndState, args);
        }

        public void ErrorTx(ErrorTxArgs args)
        {
            if (_worker == null)
                return;

            _worker.ReportProgress(NgProgDefs.ErrorState, args);
        }

        public void TextUpdate(TextArgs args)
        {
            if (_worker == null)
                return;

            _worker.ReportProgress(NgProgDefs.TextUpdate, args);
        }
        #endregion
    }
}
