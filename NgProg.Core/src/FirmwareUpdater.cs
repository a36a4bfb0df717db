/*
 * Updates a target's firmware over a serial port on a background worker. Start checks the session
 * and target and launches the worker. DoWork can look up a file on an FTP server, ask the UI to
 * confirm, and download it into Provider.AppPath; it then asks the UI for a serial port name and
 * passes the file to FirmwareSerialTransfertData. Questions are posted as CurrentDataArgs states,
 * and the UI answers by writing Provider.RequestOpeartionResult or RequestOperationString, which
 * DoWork polls every 100 ms. Every report uses progress value 1, and its meaning is carried in
 * CurrentState.
 */
using NgProg.Core.Communication;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace NgProg.Core
{
    public class FirmwareUpdater : IFirmwareTransferProvider
    {
        #region [ ========= PRIVATE ========= ]

        /// <summary>
        /// Non-null while an update runs; Start refuses to begin another until RunWorkerCompleted
        /// clears it.
        /// </summary>
        BackgroundWorker _worker = null;

        /// <summary>
        /// Holds the FTP host and credentials, loaded on each Start and read by GetRemoteVers and
        /// Download.
        /// </summary>
        FTPRequestData _ftpData = null;

        /// <summary>
        /// The session passed to Start, which supplies the Target and the local FirmwareFilename.
        /// </summary>
        SessionSettings _session = null;

        #endregion
        public FirmwareUpdater()
        {
        }

        /// <summary>
        /// Provider
        /// </summary>
        public IFirmwareProvider Provider { get; private set; }

        /// <summary>
        /// Start
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        public bool Start(IFirmwareProvider provider, SessionSettings session)
        {
            if (_worker != null)
                return false;

            // Connection data is requested before the session checks, so it happens even when
            // Start then returns false.
            _ftpData = new FTPRequestData();
            _ftpData.RequestConnectionData();

            _session = session;
            if (_session == null)
                return false;

            // A target is required because DoWork and GetRemoteVers read Target.TargetType and
            // Target.FWNameRef.
            if (_session.Target == null)
                return false;

            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = true;

            _worker.DoWork += _worker_DoWork;
            _worker.ProgressChanged += _worker_ProgressChanged;
            _worker.RunWorkerCompleted += _worker_RunWorkerCompleted;

            Provider = provider;
            Provider.IsUpdateTerminated = false;

            _worker.RunWorkerAsync();

            // True means the worker was started; false means a run is already active or the
            // session or target is missing.
            return true;
        }

        #region [ ======== WorkerEvents ======== ]

        private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _worker = null;
        }

        private void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is cast with as, so any report that does not carry CurrentDataArgs reaches
            // the provider as null. DoWork reuses one instance for most reports and changes it
            // between them.
            Provider.SetCurrentData(e.UserState as CurrentDataArgs);
        }

        private void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Used only on the server path, where GetRemoteVers replaces it with the listed file
            // name.
            string localApplicationName = Provider.Filename;

            CurrentDataArgs _currentData = new CurrentDataArgs();

            // Flashed as it is when not updating from the server; otherwise replaced by the path
            // of the downloaded file.
            string local_binFilename = _session.FirmwareFilename;

            if (Provider.UpdateFromServer)
            {
                #region [ ===== Request data from Server ===== ]
                _currentData.CurrentState = NgProgDefs.TextUpdate;
                _currentData.Description = NgProgLocalizer.Translate("@_Connessione al server...");
                _worker.ReportProgress(1, _currentData);

                // Get the Data from FTP Server
                string vers = GetRemoteVers(out localApplicationName);

                // Null covers both a failed listing and the case where no entry matches; either
                // one ends the run with an error state.
                if (string.IsNullOrEmpty(vers))
                {
                    _currentData.CurrentState = NgProgDefs.ErrorState;
                    _currentData.Description = NgProgLocalizer.Translate("@_Impossibile collegarsi al server");
                    _worker.ReportProgress(1, _currentData);
                    return;
                }

                _currentData.CurrentState = NgProgDefs.RequestYesNo;
                _currentData.Description =
                    NgProgLocalizer.Translate("@_Versione remota") + " : " + vers + "\n" +
                    NgProgLocalizer.Translate("@_Nome del file") + " : " + localApplicationName + "\n\n" + 
                    NgProgLocalizer.Translate("@_Aggiornare il firmware ?");

                // The sentinel is set before the question is posted, so an answer the UI writes
                // quickly cannot be overwritten. The loop then waits, without a timeout, for any
                // other value.
                Provider.RequestOpeartionResult = Int32.MinValue;
                _worker.ReportProgress(1, _currentData);
                while (Provider.RequestOpeartionResult == Int32.MinValue)
                {
                    // Wait response from Ui
                    Thread.Sleep(100);
                }

                // 0 cancels; any other value, such as 1, goes on to the download.
                if (Provider.RequestOpeartionResult == 0)
                {
                    _currentData.CurrentState = NgProgDefs.EndState;
                    _currentData.Description = NgProgLocalizer.Translate("@_Aggiornamento annullato");
                    _worker.ReportProgress(1, _currentData);
                    return;
                }

                // Download File from server
                string errMessage = "";
                // The file is saved in Provider.AppPath under its server name. An empty result
                // means the transfer failed or the name resolved outside that folder.
                local_binFilename = Download(Provider.AppPath, localApplicationName, out errMessage);

                if (string.IsNullOrEmpty(local_binFilename))
                {
                    _currentData.CurrentState = NgProgDefs.ErrorState;
                    _currentData.Description = NgProgLocalizer.Translate("@_Errore durante lo scaricamento del file") + "\n" + errMessage;
                    _worker.ReportProgress(1, _currentData);
                    return;
                }


                #endregion
            }

            // Get the Com port
            string _comPortName = "";
            // The port is asked for on both paths, after any server download.
            _currentData.CurrentState = NgProgDefs.ShowCustomDialog;
            // Null is the waiting sentinel; the UI answers with a port name, or with an empty
            // string to cancel.
            Provider.RequestOperationString = null;
            _worker.ReportProgress(1, _currentData);
            while (Provider.RequestOperationString == null)
            {
                // Wait response from Ui
                Thread.Sleep(100);
            }
            _comPortName = Provider.RequestOperationString;

            if (string.IsNullOrEmpty(_comPortName))
            {
                _currentData.CurrentState = NgProgDefs.EndState;
                _currentData.CurrentBytesNum = 0;
                _currentData.TotalBytesNum = 0;
                _currentData.Description = NgProgLocalizer.Translate("@_Aggiornamento annulato");
                _worker.ReportProgress(1, _currentData);
                return;
            }

            _currentData.CurrentState = NgProgDefs.InitState;
            _currentData.Description = NgProgLocalizer.Translate("@_Aggiornamento in corso...");
            _currentData.TotalBytesNum = 10;
            _currentData.CurrentBytesNum = 0;
            _worker.ReportProgress(1, _currentData);

            FirmwareSerialTransfertData fwTransf = new FirmwareSerialTransfertData();
            // Gives the serial transfer this object as its IFirmwareTransferProvider, whose
            // SendTransferData posts updates through this worker.
            fwTransf.Provider = this;
            int retCode = fwTransf.StartUploadFirmware(local_binFilename, _session.Target.TargetType, _comPortName);

            // Both outcomes report EndState, and only the description, which includes the return
            // code on failure, tells them apart. Afterwards a file fetched from the server is
            // deleted, while a local FirmwareFilename is kept.
            if (retCode != NgProgExitCodes.Ok)
            {
                _currentData.CurrentState = NgProgDefs.EndState;
                _currentData.Description = NgProgLocalizer.Translate("@_Errore durante aggiornamento del firmware(Code:" + retCode.ToString() + ")");
                _worker.ReportProgress(1, _currentData);
            }
            else
            {
                _currentData.CurrentState = NgProgDefs.EndState;
                _currentData.Description = NgProgLocalizer.Translate("@_Aggiornamento terminato");
                _worker.ReportProgress(1, _currentData);
            }

            // Delete the firmware file
            if (Provider.UpdateFromServer && File.Exists(local_binFilename))
                File.Delete(local_binFilename);
        }
        #endregion

        /// <summary>
        /// Wrap to FTP class
        /// </summary>
        /// <param name="NomeFile"></param>
        /// <returns></returns>
        private string GetRemoteVers( out string NomeFile)
        {
            // Returns the version text, and through NomeFile the full listed name, of the first
            // root entry that contains Target.FWNameRef and both parentheses. Returns null when
            // the listing fails or nothing matches.
            NomeFile = "";
            string refFW = _session.Target.FWNameRef;
            string[] arrFile = null;
            try
            {
                StringBuilder result = new StringBuilder();

                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(new Uri(_ftpData.FtpServerIP + "/"));

                ftp.UseBinary = true;
                ftp.Credentials = new NetworkCredential(_ftpData.FtpUserID, _ftpData.FtpPassword);
                // NLST asks the server for a bare list of names in the root directory, one per
                // line.
                ftp.Method = "NLST";

                WebResponse response = ftp.GetResponse();

                StreamReader reader = new StreamReader(response.GetResponseStream());
                string line = reader.ReadLine();

                while (line != null)
                {
                    result.Append(line);
                    result.Append("\n");
                    line = reader.ReadLine();
                }

                // Drops the newline added after the last name. With an empty listing LastIndexOf
                // gives -1, Remove throws, and the catch returns null.
                result.Remove(result.ToString().LastIndexOf('\n'), 1);

                reader.Close();
                response.Close();
                
                arrFile = result.ToString().Split('\n');
            }
            catch (Exception ex)
            {
                // Any failure is logged with its exception and returns null, leaving NomeFile
                // empty.
                NgProgServices.Logger.Log(LoggerType.ERROR, ex.Message, ex);
                arrFile = null;
                return null;
            }

            // Analize the file list
            if (arrFile == null)
                return null;

            int indexRefFile = -1;
            for (int cnt = 0; cnt < arrFile.Length; cnt++)
            {
                // Matching is a case-sensitive substring search, and only the first match in
                // listing order is used.
                if (arrFile[cnt].Contains(refFW) && arrFile[cnt].Contains("(") && arrFile[cnt].Contains(")"))
                {
                    indexRefFile = cnt;
                    break;
                }
            }

            if (indexRefFile == -1)
                return null;

            // For example, with FWNameRef ABC and entry ABC(1.2).bin, splitting at '(' gives ABC
            // and 1.2).bin. IndexOf finds ')' at 3, Remove(3) leaves version 1.2, and NomeFile is
            // ABC(1.2).bin.
            string[] arr = arrFile[indexRefFile].Split(new char[] { '(' });
            int endIndex = arr[1].IndexOf(")");

            // An entry whose only ')' comes before its first '(', such as A)B(C, passes the filter
            // but yields null here.
            if (endIndex == -1)
                return null;

            string version = arr[1].Remove(endIndex);
            NomeFile = arrFile[indexRefFile];
            return version;
        }

        /// <summary>
        /// Download file from FTP server
        /// </summary>
        /// <param name="localFilePath"></param>
        /// <param name="fileName"></param>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        private string Download(string localFilePath, string fileName, out string errMessage)
        {
            errMessage = "";
            // Returns the full local path on success and an empty string on any failure, with the
            // reason in errMessage.
            string outputfilePath = Path.Combine(localFilePath, fileName); ;
            FileStream outPutStream = null;
            FtpWebResponse response = null;
            Stream ftpStream = null;
            try
            {
                // Rejects names that resolve outside localFilePath, such as ..\x.bin, before any
                // file is created.
                if (!IsInsideFolder(localFilePath, outputfilePath))
                {
                    errMessage = NgProgLocalizer.Translate("@_Nome del file non valido") + " : " + fileName;
                    return "";
                }

                outPutStream = new FileStream(outputfilePath, FileMode.Create);

                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(new Uri(_ftpData.FtpServerIP + "/" + fileName));
                ftp.Method = WebRequestMethods.Ftp.DownloadFile;
                ftp.UseBinary = true;
                ftp.Credentials = new NetworkCredential(_ftpData.FtpUserID, _ftpData.FtpPassword);
                
                response = (FtpWebResponse)ftp.GetResponse(); 
                ftpStream = response.GetResponseStream();
                
                // TotalBytesNum is the response ContentLength cast to int, and this one instance
                // is updated and reported again for every block.
                CurrentDataArgs _currentData = new CurrentDataArgs(0, (int)response.ContentLength);
                _currentData.CurrentState = NgProgDefs.FileTransferState;
                _currentData.Description = NgProgLocalizer.Translate("@_Scaricamento del file") + " '" + fileName + "' " + NgProgLocalizer.Translate("@_dal server");
                _worker.ReportProgress(1, _currentData);

                int bufferSize = 2048;
                int readCount;
                byte[] buffer = new byte[bufferSize];
                int sum = 0;
                readCount = ftpStream.Read(buffer, 0, bufferSize);

                // Each 2048-byte read is reported before that block is written; for example, a
                // 5000-byte file gives reports at 2048, 4096 and 5000.
                while (readCount > 0)
                {
                    // Update progress 
                    sum += readCount;
                    _currentData.CurrentBytesNum = sum;
                    _worker.ReportProgress(1, _currentData);
                    outPutStream.Write(buffer, 0, readCount);
                    readCount = ftpStream.Read(buffer, 0, bufferSize);
                }

                _currentData.CurrentBytesNum = sum;
                _currentData.CurrentState = NgProgDefs.FileTransferState;
                _currentData.Description = NgProgLocalizer.Translate("@_Scaricamento del file") + " '" + fileName + "' " + NgProgLocalizer.Translate("@_terminato");
                _worker.ReportProgress(1, _currentData);
                ftpStream.Close();
                outPutStream.Flush();
                outPutStream.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                // On failure the partial local file is closed and deleted, and an empty path is
                // returned.
                errMessage = ex.Message;
                if (outPutStream != null)
                {
                    outPutStream.Close();
                    File.Delete(outputfilePath);
                }
                if (ftpStream != null)
                    ftpStream.Close();
                if (response != null)
                    response.Close();
                outputfilePath = "";
            }
            
            return outputfilePath;
        }

        /// <summary>
        /// Check that a path stays inside the given folder
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool IsInsideFolder(string folder, string path)
        {
            // An empty folder means the current directory.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator keeps a sibling folder with the same prefix from matching:
            // base C:\App\ is not a prefix of C:\AppX\f.bin.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // The comparison ignores case, and the path must be longer than the base, so a name
            // that resolves to the folder itself is rejected.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) && fullPath.Length > basePath.Length;
        }

        #region [ ======== IFirmwareTransferProvider  ======== ]
        public void SendTransferData(CurrentDataArgs args)
        {
            // Posts a serial-transfer update through the running worker, and ProgressChanged
            // passes it to Provider.SetCurrentData.
            _worker.ReportProgress(1, args);
        }
        #endregion
    }
}
