using System;

namespace Velrazo.Debug.Commands
{
    /// <summary>
    /// Arguments of a line received from the debug channel.
    /// </summary>
    public class LineReceivedEventArgs : EventArgs
    {
    }
}
