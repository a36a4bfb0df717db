namespace EvvaTo
{
    /// <summary>
    /// Receives the progress messages of a build step (compiler, linker, exporter).
    /// </summary>
    public interface IPxVerbose
    {
        void SetMessage(string msg);
    }
}
