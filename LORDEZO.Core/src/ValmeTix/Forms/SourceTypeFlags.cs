using System;

namespace ValmeTix.Forms
{
    /// <summary>
    /// Source kinds that the new-program dialog offers: plain text, structured text, and the
    /// graphical network (ladder).
    /// </summary>
    [Flags]
    public enum SourceTypeFlags
    {
        Plaintext = 1,
        ST4 = 2,
        GraphReteST = 4
    }
}
