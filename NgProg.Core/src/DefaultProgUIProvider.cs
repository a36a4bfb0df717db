/*
 * A do-nothing INgProgUIProvider. AppPath is empty, FindImage returns null, logging calls are
 * ignored, and both message methods return 0 without showing anything. Only CanCloseApplication
 * stores a value.
 */
using System;

namespace NgProg.Core
{
    public class DefaultProgUIProvider : INgProgUIProvider
    {
        public DefaultProgUIProvider()
        {

        }

        public string AppPath
        {
            get
            {
                return "";
            }
        }

        public bool CanCloseApplication
        {
            get;set;
        }

        public object FindImage(string name)
        {
            return null;
        }

        public void InitLogTransf()
        {
        }

        public void Log(string msg, Exception ex)
        {
        }

        public void LogTransf(string msg)
        {
        }

        public int ShowErrorMessage(string msg)
        {
            return 0;
        }

        public int ShowYesNoMessage(string msg)
        {
            return 0;
        }
    }
}
