/*
 * Declares an empty breakpoint manager type with only a parameterless constructor.
 */
using Velrazo.Debug.Data;

namespace Velrazo.Debug.Breakpoints
{
    public class PxBreakpointsManager
    {
        public PxBreakpointsManager()
        {
        }
    }
}
