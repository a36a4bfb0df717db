/*
 * Uploads a project's application data, and optionally its code data, to a target over Ethernet or
 * a serial port. Execute builds a SessionSettings from Project and its ProjectSettings, starts an
 * ApplicationUploader with this object as its progress sink, and polls every 100 ms until the
 * uploader stops. ProgressChanged converts each transfer event into arguments for Provider and
 * keeps the error code that Execute returns.
 */
namespace LORDEZO.Core.Communications
{
    using System.Threading;
    using Velrazo.Core.Globalization;
    using Velrazo.Core;

    using NgProg.Core;
    using NgProg.Core.Communication;

    using LORDEZO.Core.Services.Target;
    using LORDEZO.Core.Project;

    public class ELSAVIAProjectUploader : IVTBLongOperationManager, IOperationProvider
    {
        /// <summary>
        /// Set from ProgressChanged when an ErrorTxArgs arrives; it is cleared before each upload
        /// starts, so every run reports only its own failing code.
        /// </summary>
        private int _errorCode;

        /// <summary>
        /// Costruttore di default.
        /// </summary>
        public ELSAVIAProjectUploader()
        {

        }

        /// <summary>
        /// Proprietà che restituisce o imposta il progetto in lavorazione.
        /// </summary>
        public ELSAVIAProjectManager Project
        {
            get;
            set;
        }

        public IVTBLongOperationProvider Provider
        {
            get;
            set;
        }

        /// <summary>
        /// Returns -1 when Project is null, checked before any service is initialized. Otherwise it
        /// returns the recorded transfer error code, or 0 after sending End. Provider must be set,
        /// since it is used without a check.
        /// </summary>
        public int Execute()
        {
            SessionSettings sessionSettings = new SessionSettings();

            // Prepara i parametri per l'upload.
            // -----------
            if (this.Project == null)
                return -1;

            sessionSettings.ExecCommand = "upload";

            // inizializzo il servizio con la disabilitazione del file di log.
            NgProgServices.Initialize("", new DefaultProgUIProvider());

            // imposto il tipo di comunicazione
            if (Project.ProjectSettings.CommType == CommunicationType.ETH)
            {
                // ETH uses IpAddress and ignores CommPort. Any other CommType is sent as a COM
                // session on CommPort.
                sessionSettings.CommunicationType = "ETH";
                sessionSettings.IpAddress = Project.ProjectSettings.IpAddress;
            }
            else
            {
                sessionSettings.CommunicationType = "COM";
                sessionSettings.SerialPort = Project.ProjectSettings.CommPort;
            }

            // cerco se esiste il target nel db, cerco per nome univco
            sessionSettings.Target = NgProgServices.Targets.FindTarget(Project.TargetName);

            sessionSettings.ApplicationFilename = Project.TargetDataFile;

            // upload dati di codice.
            if (Project.ProjectSettings.UploadCodeOnBuild)
            {
                // Without UploadCodeOnBuild no CodeFilename is set, so only the application file
                // is named. A null or empty password leaves CodePassword unset.
                sessionSettings.CodeFilename = Project.CodeDataFile;
                if (!string.IsNullOrEmpty(Project.ProjectSettings.UploadCodePassword))
                    sessionSettings.CodePassword = Project.ProjectSettings.UploadCodePassword;
            }

            NgProgServices.GetService<INgProgUIProvider>();

            ApplicationUploader up = new ApplicationUploader();

            this._errorCode = 0;

            up.Start(this, sessionSettings);
            // Blocks the caller. An error must reach ProgressChanged before IsRunning turns false
            // for the check below to see it.
            while (up.IsRunning)
                Thread.Sleep(100);

            if (this._errorCode != 0)
                return _errorCode;

            LongOperationProviderArguments message = new LongOperationProviderArguments();
            message.Id = LongOperationArgumentType.End;
            // End is reported only on success. After a transfer error, only the Error event from
            // ProgressChanged reaches Provider.
            this.Provider.ReportProgress(1, message);

            return 0;
        }

        public void ProgressChanged(int code, object obj)
        {
            LongOperationProviderArguments args = new LongOperationProviderArguments();

            // The checks are separate ifs. An unmatched object is still forwarded with default
            // arguments, always under code 1 regardless of the incoming code.
            if (obj is InitTxArgs)
            {
                args.Id = LongOperationArgumentType.Setup;
                args.MaximumStep = 0;
            }
            if (obj is TextArgs)
            {
                TextArgs ta = obj as TextArgs;
                args.Id = LongOperationArgumentType.Message;
                if (ta.IsIndeterminate == true)
                    args.UseIndeterminate = true;
                if (ta.IsIndeterminate == false)
                    args.UseIndeterminate = false;
                args.Message = ta.Message;
            }
            if (obj is BlocTxTransferArgs)
            {
                BlocTxTransferArgs bt = obj as BlocTxTransferArgs;
                args.Id = LongOperationArgumentType.StepData;
                // Block counts pass through unchanged: for example, block 3 of 10 becomes Step 3
                // with MaximumStep 10.
                args.MaximumStep = bt.TotalBlock;
                args.Step = bt.ActualBlock;
                args.Message = bt.Message;
                args.UseIndeterminate = false;
            }
            if (obj is ErrorTxArgs)
            {
                ErrorTxArgs et = obj as ErrorTxArgs;
                args.Id = LongOperationArgumentType.Error;
                args.Message = et.Error;
                args.ErrorCode = et.ErrorCode;
                _errorCode = et.ErrorCode;
            }

            this.Provider.ReportProgress(1, args);
        }
    }
}
