using System;
using System.Diagnostics;

namespace LORDEZO.Core.Services.Utils
{
    /// <summary>
    /// Measures the time between Start and Stop; Duration is in seconds.
    /// </summary>
    public class ELSAVIAHiPerfTimer
    {
        private Stopwatch _watch = new Stopwatch();

        public void Start()
        {
            _watch.Reset();
            _watch.Start();
        }

        public void Stop()
        {
            _watch.Stop();
        }

        public double Duration
        {
            get { return _watch.Elapsed.TotalSeconds; }
        }
    }
}
