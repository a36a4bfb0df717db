/*
 * Simulates a code upload without any transfer manager. It reports InitState (10), then ten
 * BlockTransferState (11) steps 400 ms apart counting 1 to 10 of 10, then EndState (13).
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace NgProg.Core
{
    public class CodeUploader : BaseUploaderDownloader
    {
        public CodeUploader() : base()
        {
        }
        
        protected override void InternalDoWork(DoWorkEventArgs e)
        {
            _worker.ReportProgress(10, new Communication.InitTxArgs(DateTime.Now));
            int maxValue = 10;
            int cnt = 0;
            while (cnt < maxValue)
            {
                cnt += 1;
                _worker.ReportProgress(11, new Communication.BlocTxTransferArgs(maxValue, cnt, "@_Caricamento codice"));
                Thread.Sleep(400);
            }
            _worker.ReportProgress(13, new Communication.InitTxArgs(DateTime.Now));
        }
    }
}
