/*
 * Runs an application download on a background worker supplied by BaseUploaderDownloader. It picks
 * a transfer manager for the session's communication type, connects, starts the download, and
 * reports each outcome as a progress state.
 */
using NgProg.Core.Communication;
using System;
using System.ComponentModel;

namespace NgProg.Core
{
    public class ApplicationDownloader : BaseUploaderDownloader
    {
        public ApplicationDownloader() : base()
        {

        }
   
        protected override void InternalDoWork(DoWorkEventArgs e)
        {
            _worker.ReportProgress(NgProgDefs.InitState, new InitTxArgs(DateTime.Now));
            NGTransferData tranferData = NGTransferData.CreateTranferManager(SessionData.CommunicationType);
            // An unknown communication type yields no manager, so an error state with
            // ConnectionTypeError is reported and nothing is connected.
            if (tranferData == null)
            {
                _worker.ReportProgress(NgProgDefs.ErrorState, new ErrorTxArgs(NgProgLocalizer.Translate("@_Tipo di comunicazione non valido") + "(" + SessionData.CommunicationType + ")", NgProgExitCodes.ConnectionTypeError));
                return;
            }

            try
            {
                // This object's INGTransferDataProvider methods are handed to the manager, and
                // each of them forwards to the worker's ReportProgress.
                tranferData.Provider = this;
                _worker.ReportProgress(NgProgDefs.TextUpdate, new TextArgs(NgProgLocalizer.Translate("@_Connessione..."), true));
                tranferData.Connect(SessionData);
                // Start Transfer and get Application file...
                if (tranferData.StartDownload(SessionData) == NgProgExitCodes.Ok)
                    _worker.ReportProgress(NgProgDefs.EndState, new InitTxArgs(DateTime.Now));
            }
            catch (Exception ex)
            {
                // Exceptions from Connect or StartDownload become an error state with
                // ApplicationDownloaderError. EndState is reported only when StartDownload returns
                // Ok.
                _worker.ReportProgress(NgProgDefs.ErrorState, new ErrorTxArgs(ex.Message, NgProgExitCodes.ApplicationDownloaderError));
            }
        }
    }
}
