using LORDEZO.Debugger.Managers.Internal;

namespace LORDEZO.Debugger
{
    /// <summary>
    /// Creates the project debugger.
    /// </summary>
    public static class ELSAVIADebuggerFactory
    {
        /// <summary>
        /// Every ELSAVIADebugSourceType gets the debugger that wraps PxDebugger.
        /// </summary>
        public static IVTBDebugger CreateDebugger(int nType)
        {
            return new ELSAVIADebugger();
        }
    }
}
