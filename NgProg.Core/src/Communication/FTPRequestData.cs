#region Using directives

using System.Runtime.InteropServices;

#endregion

namespace NgProg.Core.Communication
{
    /// <summary>
    /// Contiene le informazioni di richiestra dei parametri necessari per la connessione ftp
    /// </summary>
    public class FTPRequestData
    {
        public FTPRequestData()
        {
        }
        /// <summary>
        /// Indirizzo Server FTP
        /// </summary>
        public string FtpServerIP
        {get; set;}
        /// <summary>
        /// Userid utente Server FTP
        /// </summary>
        public string FtpUserID
        {get; set;}
        /// <summary>
        /// Password utente Server FTP
        /// </summary>
        public string FtpPassword
        {get; set;}
        /// <summary>
        /// In caso di errore, messaggio di descrizione guasto
        /// </summary>
        public string ErrorMessage
        {get; private set;}
        /// <summary>
        /// Richiede all'utente i parametri di connessione ftp
        /// </summary>
        /// <returns></returns>
        public bool RequestConnectionData()
        {
            bool res = true;
            // Fixed values are assigned without prompting, so this always returns true.
            FtpServerIP = "ftp://ftp.vendor.example/web/file_download/Firmware Update";
            FtpUserID = "<FTP_USER_ID>";
            FtpPassword = "<FTP_PASSWORD>";
            return res;
        }
        private bool TestIpServer()
        {
            // Always succeeds and only clears ErrorMessage.
            ErrorMessage = string.Empty;
            return true;
        }
    }
}
