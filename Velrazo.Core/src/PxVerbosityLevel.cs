namespace Velrazo.Core
{
    /// <summary>
    /// Verbosity bits of a log message; a logger masks the message id with its verbosity.
    /// </summary>
    public enum PxVerbosityLevel
    {
        VERBOSITY_INFO = 0x1,
        VERBOSITY_DEBUG = 0x2,
        VERBOSITY_ERROR = 0x4
    }
}
