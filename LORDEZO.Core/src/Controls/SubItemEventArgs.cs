using System;

namespace LORDEZO.Core.Controls
{
    /// <summary>
    /// Arguments of SubItemEventHandler.
    /// </summary>
    public class SubItemEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Arguments of SubItemEndEditingEventHandler.
    /// </summary>
    public class SubItemEndEditingEventArgs : EventArgs
    {
    }
}
