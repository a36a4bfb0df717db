/*
 * Holds one decoded log entry with its time, type and text; ToString returns the text so lists
 * display it.
 */
namespace Velrazo.Debug.Data
{
    public class PxDebugLogInfo
    {
        public PxDebugLogInfo()
        {
        }

        public int Time { get; set; }
        public int LogType { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
