namespace NgProg.Core
{
    /// <summary>
    /// User side of FirmwareUpdater: answers its requests and shows its state
    /// </summary>
    public interface IFirmwareProvider
    {
        string AppPath { get; }

        string Filename { get; }

        bool UpdateFromServer { get; }

        bool IsUpdateTerminated { get; set; }

        int RequestOpeartionResult { get; set; }

        string RequestOperationString { get; set; }

        void SetCurrentData(CurrentDataArgs args);
    }
}
