using Velrazo.Debug.Data;

namespace LORDEZO.Debugger
{
    /// <summary>
    /// A log entry read from the controller: time, log type and description of PxDebugLogInfo.
    /// </summary>
    public class ELSAVIADebugLogInfo : PxDebugLogInfo
    {
    }
}
