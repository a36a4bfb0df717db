namespace NgProg.Core
{
    /// <summary>
    /// Receives the progress of an upload or download (code is a NgProgDefs state)
    /// </summary>
    public interface IOperationProvider
    {
        void ProgressChanged(int code, object obj);
    }
}
