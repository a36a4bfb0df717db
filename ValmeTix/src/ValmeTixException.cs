using System;

namespace ValmeTix
{
    /// <summary>
    /// Error raised by the ValmeTix model and by the code that walks it.
    /// </summary>
    public class ValmeTixException : Exception
    {
        public ValmeTixException(string message) : base(message)
        {
        }
    }
}
