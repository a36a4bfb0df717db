using System;
using System.Diagnostics;

namespace LORDEZO.Core.Services.Utils
{
    /// <summary>
    /// Starts a program, or opens a document or address with the program the system associates
    /// with it, and can wait for it to end.
    /// </summary>
    public class ELSAVIAProcessLauncher
    {
        private Process _process;

        public void Start(string fileName)
        {
            Start(fileName, String.Empty);
        }

        public void Start(string fileName, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments);
            info.UseShellExecute = true;
            // Mono's shell execute on Unix starts programs only: a document or an address goes
            // to the desktop's opener, xdg-open.
            if (Environment.OSVersion.Platform == PlatformID.Unix && !fileName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                info = new ProcessStartInfo("xdg-open", ("\"" + fileName.Trim('"') + "\" " + arguments).TrimEnd());
                info.UseShellExecute = false;
            }
            _process = Process.Start(info);
        }

        /// <summary>
        /// Returns at once when nothing was started, or when the system handed the document to a
        /// program already running.
        /// </summary>
        public void WaitForExit()
        {
            if (_process != null)
                _process.WaitForExit();
        }
    }
}
