using Velrazo.Debug;

namespace LORDEZO.Debugger
{
    /// <summary>
    /// Debugger shared by the watch variables, and the display setting of their values.
    /// </summary>
    public static class ELSAVIADebuggerService
    {
        /// <summary>
        /// Set by ELSAVIADebugger.Initialize; the watch variables read and write through it.
        /// </summary>
        public static PxDebugger Debugger { get; set; }

        /// <summary>
        /// Integer values are shown in hexadecimal when true.
        /// </summary>
        public static bool ShowHexadecimalValue { get; set; }
    }
}
