using System;
using System.IO;

namespace NgProg.Core
{
    /// <summary>
    /// Class for log Writing for Ng Prog
    /// </summary>
    public class NgProgLogger
    {
        #region [ ========== PRIVATE ========== ] ]

        /// <summary>
        /// absolute Path of Log file
        /// </summary>
        private string _filename = "";

        /// <summary>
        /// Lock object
        /// </summary>
        private object _lockObject = new object();
        #endregion

        #region [=== PUBLIC ~===]
        /// <summary>
        /// Constructor
        /// </summary>
        public NgProgLogger()
        {
        }

        /// <summary>
        /// Setup Log File
        /// </summary>
        /// <param name="filename">Absolute path of Log File</param>
        public void Initialize(string filename)
        {
            // Only stores the path. Log opens it on every call, and no check is made here.
            _filename = filename;
        }

        /// <summary>
        /// Log a message
        /// </summary>
        /// <param name="id">Message type</param>
        /// <param name="message">Message to write</param>
        public void Log(LoggerType id, string message)
        {
            // The lock serialises writers only within this instance. Two loggers on the same file
            // are not coordinated.
            lock (_lockObject)
            {
                // DateTime.Now.ToString() follows the current culture, so the timestamp format
                // varies with the machine's locale.
                string msg = "[" + DateTime.Now.ToString() + "]" + id.ToString() + ":" + message;
                StreamWriter fil = null;

                try
                {
                    // The file is opened, appended to and closed for each message, so nothing
                    // stays locked between calls. IO exceptions still reach the caller after
                    // finally closes the writer.
                    fil = File.AppendText(_filename);

                    fil.WriteLine(msg);
                    fil.Flush();
                }
                finally
                {
                    if (fil != null)
                        fil.Close();
                }
            }
        }

        /// <summary>
        /// Logger a message and exception
        /// </summary>
        /// <param name="id">Message type</param>
        /// <param name="message">Message to write</param>
        /// <param name="ex">Exception to write</param>
        public void Log(LoggerType id, string message, Exception ex)
        {
            lock (_lockObject)
            {
                string msg = "[" + DateTime.Now.ToString() + "]" + id.ToString() + ":" + message;
                StreamWriter sw = null;

                try
                {
                    sw = File.AppendText(_filename);

                    if (ex != null)
                    {
                        // Only the stack trace is appended, not ex.Message. A null ex logs the
                        // message alone.
                        msg += "\n" + ex.StackTrace;
                    }

                    sw.WriteLine(msg);
                    sw.Flush();
                }
                finally
                {
                    if (sw != null)
                        sw.Close();
                }
            }
        }
        #endregion
    }
}
