using System.Threading;

namespace Velrazo.Debug
{
    /// <summary>
    /// Calls ReadValues about every 100 ms on a background thread until stopped.
    /// </summary>
    public class PxDebugThread
    {
        protected PxDebugger _mv;

        protected Thread _thread;
        protected bool _stop;

        public PxDebugThread(PxDebugger mv)
        {
            _mv = mv;
        }

        public bool Start()
        {
            if (_thread != null)
                return true;

            _thread = new Thread(new ThreadStart(Run));
            _stop = false;
            _thread.Start();

            return true;
        }

        public bool Stop()
        {
            if (_thread == null)
                return true;

            _stop = true;
            // Thread.Abort may interrupt a frame exchange in the middle. _stop alone would only
            // take effect after the current sleep ends.
            _thread.Abort();
            _thread = null;

            return true;
        }

        private void Run()
        {
            while (!_stop)
            {
                // --- Read Values
                if (_mv != null)
                    _mv.ReadValues();

                // --- Sleep for a while
                Thread.Sleep(100);
            }
        }

    }

}
