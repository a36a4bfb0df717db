namespace LORDEZO.Core.CodeGenerator
{
	using System.Collections.Generic;
	using System.ComponentModel;

	/// <summary>
	/// Runs Provider.Parse on the lines in the background and raises ParseCompleted or ParseAborted
	/// when the worker ends.
	/// </summary>
	public class ELSAVIABackgroundParseCode
	{
		protected BackgroundWorker _worker;
		protected IList<string> _lines;
		protected IVTBParseCodeProvider _provider;
		private readonly object _parseLock = new object();

		/// <summary>
		/// Costruttore di default.
		/// </summary>
		public ELSAVIABackgroundParseCode()
		{

		}

		/// <summary>
		/// Provider del parser.
		/// </summary>
		public IVTBParseCodeProvider Provider
		{
			get
			{
				return _provider;
			}
			set
			{
				_provider = value;
			}
		}

		/// <summary>
		/// Inizio scansione del testo.
		/// </summary>
		/// <param name="lines">Righe di testo da scansionare.</param>
		public virtual void Start(IList<string> lines)
		{
			// A running parse is cancelled before a new worker is created, so only the latest
			// worker is referenced.
			if (_worker != null)
				Stop();

			_worker = new BackgroundWorker();
			_worker.WorkerSupportsCancellation = true;
			_worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
			_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);

			this._lines = lines;
			_worker.RunWorkerAsync();
		}

		/// <summary>
		/// Stop scansione testo.
		/// </summary>
		public virtual void Stop()
		{
			if (_worker == null)
				return;

			// CancelAsync only requests cancellation; DoWork checks it before and after parsing,
			// so a stopped worker raises ParseAborted instead of ParseCompleted.
			_worker.CancelAsync();
			_worker = null;
		}

		/// <summary>
		/// Worker_DoWork.
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">e.</param>
		protected void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;
			if (worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}
			// Without a provider the worker ends at once and ParseCompleted is still raised.
			if (Provider == null)
				return;
			lock (_parseLock)
			{
				if (worker.CancellationPending)
				{
					e.Cancel = true;
					return;
				}
				Provider.Parse(_lines);
				if (worker.CancellationPending)
					e.Cancel = true;
			}
		}

		/// <summary>
		/// Worker_RunWorkerCompleted.
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">e.</param>
		protected void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Cancelled is true only if the work sets Cancel, which DoWork does when cancellation was requested.
			if (e.Cancelled)
			{
				RaiseParseAborted();
				return;
			}
			RaiseParseCompleted();
		}

		/// <summary>
		/// Evento emesso alla fine della scansione.
		/// </summary>
		public event ParseCompleted ParseCompleted;

		/// <summary>
		/// Evento emesso se la scansione è stata abortita.
		/// </summary>
		public event ParseAborted ParseAborted;

		/// <summary>
		/// Emissione evento di termine scansione.
		/// </summary>
		protected void RaiseParseCompleted()
		{
			if (ParseCompleted != null)
				ParseCompleted(this);
		}

		/// <summary>
		/// Emissione evento di scansione abortita.
		/// </summary>
		protected void RaiseParseAborted()
		{
			if (ParseAborted != null)
				ParseAborted(this);
		}
	}
}
