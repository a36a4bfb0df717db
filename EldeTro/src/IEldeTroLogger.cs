using System;

namespace EldeTro
{
    /// <summary>
    /// Receiver of the library's diagnostics; EldeTroLoggerManager hands every Write to it.
    /// </summary>
    public interface IEldeTroLogger
    {
        void WriteLog(int id, string message, Exception exc);
    }
}
