using System.ComponentModel;
using LORDEZO.Core.Project;

namespace LORDEZO
{
    /// <summary>
    /// Zips the project into the backup folder on a background thread (ELSAVIAProjectBackup).
    /// Progress 0 is reported when the backup starts and 100 when it ends.
    /// </summary>
    public class BackupWorker : BackgroundWorker
    {
        private ELSAVIAProjectManager _project;
        private string _destDir;
        private string _prjFilter;
        private string _codeFilter;
        private bool _multiple;

        public BackupWorker()
        {
            WorkerReportsProgress = true;
        }

        /// <summary>
        /// prjFilter lists the file masks to save ('|' between them); codeFilter the extensions
        /// left out.
        /// </summary>
        public void StartBackup(ELSAVIAProjectManager project, string destDir, string prjFilter, string codeFilter, bool multipleBackup)
        {
            _project = project;
            _destDir = destDir;
            _prjFilter = prjFilter;
            _codeFilter = codeFilter;
            _multiple = multipleBackup;
            RunWorkerAsync();
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            ReportProgress(0);
            try
            {
                ELSAVIAProjectBackup.Backup(_project, _destDir, _prjFilter, _codeFilter, _multiple);
            }
            finally
            {
                ReportProgress(100);
            }
            base.OnDoWork(e);
        }
    }
}
