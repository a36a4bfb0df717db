/*
 * Verbosity bit flags, one bit per level; All is 0x3F, the OR of all six bits.
 */
using System;

namespace LORDEZO.Core.Services.Settings
{
    [Flags]
    public enum VerboseFlags
    {
        FatalError = 0x01,
        Error = 0x02,
        Warning = 0x04,
        Info = 0x08,
        Debug = 0x10,
        Write = 0x20,
        All = 0x3F
    }
}
