/*
 * Shared constants: the command and communication-type values compared by ArgumentsData, and state
 * codes 10 to 17 sent as BackgroundWorker progress values or as CurrentDataArgs.CurrentState.
 */
namespace NgProg.Core
{
    /// <summary>
    /// Commands, communication types and progress states
    /// </summary>
    public class NgProgDefs
    {
        public const string CMD_UPLOAD = "upload";
        public const string CMD_DOWNLOAD = "download";
        public const string CMD_UPLOAD_CODE = "upload_code";
        public const string CMD_DOWNLOAD_CODE = "download_code";

        public const string COMMTYPE_SERIAL = "COM";
        public const string COMMTYPE_ETH = "ETH";

        public const int InitState = 10;
        public const int BlockTransferState = 11;
        public const int TextUpdate = 12;
        /// <summary>
        /// This code and every higher one re-enable application close in BaseUploaderDownloader.
        /// </summary>
        public const int EndState = 13;
        public const int ErrorState = 14;
        public const int FileTransferState = 15;
        public const int RequestYesNo = 16;
        public const int ShowCustomDialog = 17;
    }
}
