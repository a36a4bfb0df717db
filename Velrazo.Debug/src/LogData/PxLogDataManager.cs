/*
 * Stores a log file name, ignoring append and always reporting success; the virtual Log discards
 * messages unless overridden.
 */
using System;

namespace Velrazo.Debug.LogData
{
    public class PxLogDataManager
    {
        public PxLogDataManager()
        {}

        public String Filename { get; private set; }

        public Boolean Initialize(String filename, Boolean append)
        {
            Filename = filename;

            return true;
        }

        public virtual void Log(PxDebugLogState state, String message, Boolean showMessage)
        {}

    }
}
