/*
 * Forwards log calls to one process-wide IEldeTroLogger kept in a static property; while Logger is
 * null, both Write overloads return without logging or throwing.
 */
using System;

namespace EldeTro
{
    public static class EldeTroLoggerManager
    {
        public static IEldeTroLogger Logger
        {
            get;set;
        }
        public static void Write(int id, string message)
        {
            if (Logger != null)
            {
                Logger.WriteLog(id, message, null);
            }
        }
        public static void Write(int id, string message, Exception exc)
        {
            if (Logger != null)
            {
                Logger.WriteLog(id, message, exc);
            }
        }
    }
}
