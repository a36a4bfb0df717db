using System;

namespace Velrazo.Core.Globalization
{
    /// <summary>
    /// Arguments of the CultureChanged event.
    /// </summary>
    public class LocaleEventArgs : EventArgs
    {
    }
}
