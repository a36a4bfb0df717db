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
            _thread.IsBackground = true;
            _stop = false;
            _thread.Start();

            return true;
        }

        public bool Stop()
        {
            if (_thread == null)
                return true;

            _stop = true;
            // Wait for the current frame exchange and sleep to finish; _stop ends the loop
            // after the current sleep ends.
            _thread.Join();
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
