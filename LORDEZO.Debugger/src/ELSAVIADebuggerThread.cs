/*
 * Runs a loop on its own thread and reports the loop's start and end through events. Each event is
 * delivered synchronously to the SynchronizationContext captured when the object was built. Start
 * creates the thread, which raises Started, runs DoWork until Stop sets the stop flag, raises
 * Stopped and then clears the reference that IsRunning checks.
 */
using System.Threading;

namespace LORDEZO.Debugger
{
    public class ELSAVIADebuggerThread
    {
        private SynchronizationContext mContext = null;
        private Thread _debugThread = null;
        private bool _stop = false;

        public ELSAVIADebuggerThread()
        {
            // Captured at construction, so create the object on the thread where the handlers
            // should run.
            mContext = SynchronizationContext.Current;
        }
        public bool IsRunning { get { return (_debugThread != null); } }


        public bool Start()
        {
            // Calling Start again while the worker is alive does nothing and still returns true.
            if (_debugThread != null) return true;
            _stop = false;
            _debugThread = new Thread(new ThreadStart(this.DebugFunction));
            _debugThread.Start();
            return true;
        }

        public bool Stop()
        {
            if (!IsRunning) return true;
            // Only asks the loop to end; false means the worker may still be running, so poll
            // IsRunning to wait for it.
            _stop = true;
            return false;
        }

        public void DebugFunction()
        {
            this.RaiseStarted(new ELSAVIADebuggerEventArgs());
            this.DoWork();
            this.RaiseStopped(new ELSAVIADebuggerEventArgs());
            // Cleared only after the Stopped handlers return, so IsRunning is still true inside
            // them.
            _debugThread = null;
        }

        protected virtual void DoWork()
        {
            while (!_stop)
            {
                // The flag is checked every 100 ms, so Stop is noticed within about that time.
                Thread.Sleep(100);
            }
        }

        #region EVENTI

        public event DebuggerStarted Started;
        protected void RaiseStarted(ELSAVIADebuggerEventArgs e)
        {
            // Send blocks the worker until the handler has finished on the captured context.
            if (Started != null) this.mContext.Send((o) => Started(this, e), null);
        }

        public event DebuggerDataChanged DataChanged;
        protected void RaiseDataChanged(ELSAVIADebuggerEventArgs e)
        {
            if (DataChanged != null) this.mContext.Send((o) => DataChanged(this, e), null);
        }

        public event DebuggerStopped Stopped;
        protected void RaiseStopped(ELSAVIADebuggerEventArgs e)
        {
            if (Stopped != null) this.mContext.Send((o) => Stopped(this, e), null);
        }
        #endregion
    }
}
