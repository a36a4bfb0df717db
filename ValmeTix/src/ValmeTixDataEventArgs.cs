using System;
using ValmeTix.Data;

namespace ValmeTix
{
    /// <summary>
    /// Arguments of a change to the program units: the unit concerned.
    /// </summary>
    public class ValmeTixDataEventArgs : EventArgs
    {
        public ValmeTixDataEventArgs(ValmeTixPOU pou)
        {
            POU = pou;
        }

        public ValmeTixPOU POU { get; private set; }
    }
}
