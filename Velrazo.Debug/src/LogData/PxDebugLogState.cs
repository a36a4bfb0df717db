/*
 * Severity levels for debugger log entries, from Info (0) up to Fatal (3).
 */
namespace Velrazo.Debug.LogData
{
    public enum PxDebugLogState
    {
        Info = 0,
        Warning = 1,
        Error = 2,
        Fatal = 3
    }
}
