/*
 * Result codes: 0 means success, and each failure has its own negative value, carried in
 * ErrorTxArgs or compared with transfer results.
 */
namespace NgProg.Core
{
    /// <summary>
    /// Exit codes of the program
    /// </summary>
    public class NgProgExitCodes
    {
        /// <summary>
        /// ArgumentsData.CheckArgumentsList also returns this on success, but its failure codes 1
        /// to 4 are positive and separate from these.
        /// </summary>
        public const int Ok = 0;
        public const int ArgumentsError = -1;
        public const int ConnectionTypeError = -2;
        public const int ApplicationDownloaderError = -3;
        public const int ApplicationUploaderError = -4;
        public const int CodeDownloaderError = -5;
        public const int FileNotFound = -6;
        public const int UploadTransferError = -7;
        public const int DownloadTransferError = -8;
        public const int ProjectNotFound = -9;
        public const int PasswordError = -10;
        public const int SerialTransferError = -11;
        public const int SerialPortError = -12;
        public const int FileNotValidError = -13;
        public const int ResponseError = -14;
        public const int AddressError = -15;
    }
}
