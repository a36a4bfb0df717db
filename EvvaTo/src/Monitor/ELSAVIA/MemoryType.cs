namespace EvvaTo.Monitor.ELSAVIA
{
    /// <summary>
    /// Memory area of a variable: the number in the fourth field of a .dbg line and the Type of a
    /// Memory element in the .mon file (the debugger keys its memory areas on it; LOG is its
    /// LOG_MEMORY). TYPE4 and TYPE7 are areas that the monitor leaves out.
    /// </summary>
    public enum MemoryType
    {
        INTERNAL = 1,
        VCB = 3,
        TYPE4 = 4,
        SYSTEM = 6,
        TYPE7 = 7,
        STATIC = 8,
        LOG = 100
    }
}
