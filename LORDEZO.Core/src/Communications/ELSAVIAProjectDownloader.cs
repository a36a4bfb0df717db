/*
 * Downloads a project's code from a target over Ethernet, unpacks the received archive next to it
 * and keeps the path of the first project file found. Execute fills a SessionSettings, starts a
 * CodeDownloader with this object as its progress sink, and blocks, polling every 100 ms, until
 * the downloader stops running. ProgressChanged turns each transfer event into arguments for
 * Provider and records any error code, which Execute checks before extracting. Provider and Target
 * must be set first, since both are used without checks.
 */
namespace LORDEZO.Core.Communications
{
	using System;
	using System.IO;
	using System.Threading;
	using Velrazo.Core;
	using Velrazo.Core.Data.Compression;
	using Velrazo.Core.Globalization;
	using NgProg.Core;
	using NgProg.Core.Communication;
	using LORDEZO.Core.Services.Target;

	public class ELSAVIAProjectDownloader : IVTBLongOperationManager, IOperationProvider
	{
		/// <summary>
		/// Costruttore di default.
		/// </summary>
		public ELSAVIAProjectDownloader()
		{
		}

		public IVTBLongOperationProvider Provider
		{
			get;
			set;
		}

		public ELSAVIATargetData Target
		{
			get;
			set;
		}

		public string DestinationPath
		{
			get;
			set;
		}

		public string ProjectFile
		{
			get;
			private set;
		}

		public string Password
		{
			get;
			set;
		}

		public string IpAddress
		{
			get;
			set;
		}

		public bool OpenProject
		{
			get;
			set;
		}

		public int ErrorCode
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns 0 on success, the transfer's error code if ProgressChanged recorded one, -20 if
		/// extraction reports failure, or -21 if extraction or the file search throws.
		/// </summary>
		public int Execute()
		{
			SessionSettings sessionSettings = new SessionSettings();

			// Prepara i parametri per il download.
			// -----------
			sessionSettings.ExecCommand = "download_code";

			// inizializzo il servizio con la disabilitazione del file di log.
			NgProgServices.Initialize("", new DefaultProgUIProvider());

			sessionSettings.CommunicationType = "ETH";
			sessionSettings.IpAddress = this.IpAddress;

			// cerco se esiste il target nel db, cerco per nome univco
			sessionSettings.Target = NgProgServices.Targets.FindTarget(this.Target.Name);

			// The archive is expected at this path, and the extraction folder is derived from it
			// below.
			sessionSettings.CodeFilename = this.DestinationPath;
			sessionSettings.CodePassword = this.Password;
			sessionSettings.InsertedPassword = this.Password;

			NgProgServices.GetService<INgProgUIProvider>();

			CodeDownloader up = new CodeDownloader();

			// Cleared before starting, so only an error reported during this run makes Execute
			// return early.
			this.ErrorCode = 0;

			up.Start(this, sessionSettings);
			// Blocks the calling thread. An error must reach ProgressChanged before IsRunning
			// turns false for the check below to see it.
			while (up.IsRunning)
				Thread.Sleep(100);

			if (this.ErrorCode != 0)
				return ErrorCode;

			LongOperationProviderArguments message = new LongOperationProviderArguments();

			// messaggio
			message.Id = LongOperationArgumentType.Message;
			message.Message = Locale.Instance["@_Estrazione files progetto..."];
			this.Provider.ReportProgress(1, message);

			// estrazione in directory dei files
			string tempDirectory;
			try
			{
				// estraggo i dati nella directory
				tempDirectory = Path.GetDirectoryName(DestinationPath);
				// Files go into the folder that holds the archive: for example, a DestinationPath
				// of C:\dl\code.zip extracts into C:\dl.
				if (!PxZipArchive.ExtractFromArchive(DestinationPath, tempDirectory))
				{
					message = new LongOperationProviderArguments();
					message.Id = LongOperationArgumentType.Error;
					message.ErrorCode = -20;
					this.Provider.ReportProgress(1, message);
					return message.ErrorCode;
				}

				// restituisce il file di progetto.
				string[] files = Directory.GetFiles(tempDirectory, "*.pxp2");
				// With several .pxp2 files, only the first one returned is used. With none,
				// ProjectFile keeps its previous value.
				if (files != null && files.Length > 0)
					ProjectFile = files[0];

			}
			catch (Exception ex)
			{
				message = new LongOperationProviderArguments();
				message.Id = LongOperationArgumentType.Error;
				message.ErrorCode = -21;
				message.Message = ex.Message;
				this.Provider.ReportProgress(1, message);
				return message.ErrorCode;
			}

			message = new LongOperationProviderArguments();
			message.Id = LongOperationArgumentType.End;
			// End is sent only when both download and extraction succeed, because every failure
			// path returns before this point.
			this.Provider.ReportProgress(1, message);

			return 0;
		}

		public void ProgressChanged(int code, object obj)
		{

			LongOperationProviderArguments args = new LongOperationProviderArguments();

			// The type checks are separate ifs, not chained. An object that matches none is still
			// reported with default arguments, and every report is sent with code 1, whatever code
			// was passed in.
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
				// Stored so that Execute can stop after its polling loop instead of extracting.
				ErrorCode = et.ErrorCode;
			}

			this.Provider.ReportProgress(1, args);
		}
	}
}
