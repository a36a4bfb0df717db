using System;

namespace LORDEZO.Debugger
{
    /// <summary>
    /// ELSAVIA debugger event arguments
    /// </summary>
    public class ELSAVIADebuggerEventArgs : EventArgs
    {
    }
}
