/*
 * Runs a job on a background thread. Start passes ThreadParameter to Run, which calls the three
 * overridable steps in order, then raises ThreadTerminated on success or ThreadAborted when any
 * step throws.
 */
using System;
using System.Threading;

namespace LORDEZO.Core.Services.Threading
{
    /// <summary>
    /// Runs OnBeforeRun, OnRun and OnAfterRun with ThreadParameter on a background thread, then
    /// raises ThreadTerminated, or ThreadAborted when the run throws or is aborted.
    /// </summary>
    public class PxWorkerThread
    {
        protected Thread _thread;

        public event ThreadTerminated ThreadTerminated;
        public event ThreadAborted ThreadAborted;

        public PxWorkerThread()
        {
        }

        public object ThreadParameter { get; set; }

        public void Start()
        {
            _thread = new Thread(Run);
            // A background thread does not keep the process alive, so an unfinished job ends when
            // the application exits.
            _thread.IsBackground = true;
            _thread.Start(ThreadParameter);
        }

        private void Run(object obj)
        {
            try
            {
                OnBeforeRun(obj);
                OnRun(obj);
                OnAfterRun(obj);
            }
            catch (Exception)
            {
                // An exception skips the remaining steps, OnAfterRun included, and goes no
                // further. Both events fire on the worker thread.
                if (ThreadAborted != null)
                    ThreadAborted(this);
                return;
            }
            if (ThreadTerminated != null)
                ThreadTerminated(this);
        }

        protected virtual void OnBeforeRun(object obj)
        {
        }

        protected virtual void OnRun(object obj)
        {
        }

        protected virtual void OnAfterRun(object obj)
        {
        }
    }
}
