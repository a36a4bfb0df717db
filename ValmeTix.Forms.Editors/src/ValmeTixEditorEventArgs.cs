using System;

namespace ValmeTix.Forms.Editors
{
    /// <summary>
    /// An editor command, by its number (the numbers that MenageCommand takes).
    /// </summary>
    public class ValmeTixEditorEventArgs : EventArgs
    {
        public ValmeTixEditorEventArgs(int cmdId)
        {
            CmdId = cmdId;
        }

        public int CmdId { get; private set; }
    }
}
