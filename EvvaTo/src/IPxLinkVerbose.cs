namespace EvvaTo
{
    /// <summary>
    /// Receives the messages, errors and warnings that the linker's scanner reports.
    /// </summary>
    public interface IPxLinkVerbose
    {
        void SetMessage(string msg);
        void AddError(int errNumber, string msg);
        void AddWarning(int errNumber, string msg);
    }
}
