namespace NgProg.Core
{
    /// <summary>
    /// Type of a message written by NgProgLogger
    /// </summary>
    public enum LoggerType
    {
        WARNING,
        ERROR
    }
}
