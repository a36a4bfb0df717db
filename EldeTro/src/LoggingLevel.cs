namespace EldeTro
{
    /// <summary>
    /// Level ids passed to EldeTroLoggerManager.Write; they are bits, so a logger can mask them
    /// with its verbosity.
    /// </summary>
    public static class LoggingLevel
    {
        public const int Info = 0x1;
        public const int Debug = 0x2;
        public const int Error = 0x4;
    }
}
