using System;
using System.Diagnostics;

namespace Velrazo.Core.Services.Log
{
    /// <summary>
    /// Log of the framework: messages go to the trace listeners of the application.
    /// </summary>
    public static class PxLogService
    {
        public static void Warn(string message, Exception exception)
        {
            Trace.TraceWarning(exception == null ? message : message + Environment.NewLine + exception);
        }
    }
}
