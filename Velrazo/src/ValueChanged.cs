using System;

namespace Velrazo
{
    /// <summary>
    /// Raised by a control when its value changes.
    /// </summary>
    public delegate void ValueChanged(object sender, EventArgs e);
}
