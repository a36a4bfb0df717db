using System.Collections.Generic;

namespace LORDEZO.Debugger.Common
{
    /// <summary>
    /// A breakpoint read from a .brk file
    /// </summary>
    public class ELSAVIADebugBreakpoint
    {
        /// <summary>
        /// Source line number (N field)
        /// </summary>
        public int NLine { get; set; }

        /// <summary>
        /// Values of the BRK fields
        /// </summary>
        public List<int> LinesOrTypes { get; } = new List<int>();

        /// <summary>
        /// Code reference (&amp; field)
        /// </summary>
        public string CodeRef { get; set; }

        /// <summary>
        /// Address (# field)
        /// </summary>
        public int Address { get; set; }
    }

    /// <summary>
    /// Breakpoints of one source line
    /// </summary>
    public class ELSAVIADebugBreakpointsCollection : List<ELSAVIADebugBreakpoint>
    {
    }

    /// <summary>
    /// Breakpoints of a module by source line number
    /// </summary>
    public class ELSAVIADebugModuleBreakpoints : Dictionary<int, ELSAVIADebugBreakpointsCollection>
    {
    }
}
