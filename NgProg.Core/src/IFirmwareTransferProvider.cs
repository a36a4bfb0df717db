namespace NgProg.Core
{
    /// <summary>
    /// Receives the progress of a firmware transfer
    /// </summary>
    public interface IFirmwareTransferProvider
    {
        void SendTransferData(CurrentDataArgs args);
    }
}
