/*
 * Appends one tab-separated line per log call to a file: a level letter, an optional timestamp,
 * the message and any exception text. While debug logging is on, each line is also echoed to the
 * console. Each level has a flag that is checked before writing. A level method stores its letter
 * in the shared _type field and then calls Write, which reads it inside the lock. StartTime and
 * StopTime wrap a timer, and the measured duration is logged at debug level.
 */
using System;
using System.IO;
using LORDEZO.Core.Services.Utils;

namespace LORDEZO.Core.Services.Logging
{
	public class ELSAVIALogging
	{ 
        private readonly string path;
        private readonly object _lock = new object();
        private string _type=string.Empty;
 

        /// <summary>
        /// A null or empty path throws before any flag is set. All six flags then start true.
        /// </summary>
        public ELSAVIALogging(string path, bool eraseLastLog)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("writer");

            this.path = path;
            IsFatalEnabled = true;
            IsErrorEnabled = true;
            IsWarnEnabled = true;
            IsInfoEnabled = true;
            IsDebugEnabled = true;
            IsWriteDateEnabled = true;

            // File.Delete does not throw when the file itself is absent, so erasing on the first
            // run works.
            if (eraseLastLog)
            {
                File.Delete(this.path);
            }
        }

        private ELSAVIAHiPerfTimer _tmExecution = new ELSAVIAHiPerfTimer();

        public void StartTime()
        {
            _tmExecution.Start();
        }

        /// <summary>
        /// The timer stops even when debug logging is off. The duration is appended in square
        /// brackets right after the message.
        /// </summary>
        public void StopTime(object message)
        {
            _tmExecution.Stop();

            if (IsDebugEnabled)
            {
                Debug(message + "[" + _tmExecution.Duration + "]");
            }
        }

        private void Write(object message, Exception exception)
        {
            // The lock orders writes made through this instance only.
            lock (_lock) 
            {
                // Example layout with dates on: "W", a tab, "[date time]", a tab, then the message
                // followed directly by the exception text with no separator between them.
                string listaByte = _type + "\t";

                if (IsWriteDateEnabled)
                {
                    DateTime now = DateTime.Now;
                    listaByte += "[" + now.ToShortDateString() + " " + now.ToLongTimeString() + "]" + "\t";
                }

                if (message != null)
                    listaByte += message.ToString();

                if (exception != null)
                    listaByte += exception.ToString();


                StreamWriter writer = null;
                try
                {
                    // The file is opened in append mode for each line and closed in finally, so no
                    // handle stays open between calls. An exception from the write still
                    // propagates to the caller.
                    writer = new StreamWriter(this.path, true);
                    writer.WriteLine(listaByte);
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Flush();
                        writer.Close();
                    }
                    writer = null;
                }

                // The console echo depends on IsDebugEnabled, not on the line's level, so with
                // debug off nothing is echoed at any level.
                if (IsDebugEnabled)
                {
                    Console.WriteLine(listaByte);
                }
            }
        }

        public bool IsDebugEnabled { get; set; }
        public bool IsInfoEnabled { get; set; }
        public bool IsWarnEnabled { get; set; }
        public bool IsErrorEnabled { get; set; }
        public bool IsFatalEnabled { get; set; }
        public bool IsWriteDateEnabled { get; set; }


        public void Debug(object message)
        {
            if (IsDebugEnabled)
            {
                _type = "D";
                Write(message, null);
            }
        }

        public void DebugFormatted(string format, params object[] args)
        {
            // string.Format runs before the level flag is checked, here and in the other Formatted
            // methods. A bad format string therefore throws even when that level is disabled.
            Debug(string.Format(format, args));
        }


		public void Info(object message) 
        {
            if (IsInfoEnabled)
            {
                _type = "I";
                Write(message, null);
            }
        }
        

        public void InfoFormatted(string format, params object[] args)
        {
            Info(string.Format(format, args));
        }


		public void Warn(object message) 
        {
            // Passes a null exception, so only the message text is written.
            Warn(message, null);
        }

        public void Warn(object message, Exception exception)
        {
            if (IsWarnEnabled)
            {
                _type = "W";
                Write(message, exception);
            }
        }

        public void WarnFormatted(string format, params object[] args)
        {
            Warn(string.Format(format, args));
        }


        public void Error(object message)
        {
            Error(message, null);
        }

        public void Error(object message, Exception exception)
        {
            if (IsErrorEnabled)
            {
                _type = "E";
                Write(message, exception);
            }
        }

        public void ErrorFormatted(string format, params object[] args)
        {
            Error(string.Format(format, args));
        }
	
	
		public void Fatal(object message) 
        {
            Fatal(message, null);
        }

        public void Fatal(object message, Exception exception)
        {
            if (IsFatalEnabled)
            {
                _type = "F";
                Write(message, exception);
            }
        }

        public void FatalFormatted(string format, params object[] args)
        {
            Fatal(string.Format(format, args));
        }
    }
}
