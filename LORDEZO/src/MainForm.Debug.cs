using System;
using System.ComponentModel;
using System.Windows.Forms;
using Velrazo.Core.Globalization;
using WeifenLuo.WinFormsUI.Docking;
using LORDEZO.Core;
using LORDEZO.Forms.Panels;
using LORDEZO.Core.Panels;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Bookmarks;
using LORDEZO.Core.Finder;
using ValmeTix.Forms.Editors;
using PxEtCatConfig;

namespace LORDEZO
{
	/// <summary>
	/// Form principale della piattaforma
	/// </summary>
	public partial class MainForm : Form, IPluginsManagerLogger,
        IVTBOutput, IVTBHelpProvider,
        IVTBBookmarksListProvider, IVTBFindListProvider,
        IVTBErrorListProvider, IValmeTixToolbarProvider,
        IPxEtCatProvider
	{
		/// <summary>
		/// Aggiorna le informazioni sui dati del progetto 
		/// </summary>
		private void UpdatePrjData()
		{
			string ttstatus = Locale.Instance["@_Tipo target : "];
			string ttau = "TAU : ";
			string ttcan = Locale.Instance["@_Protocolli : "];

			// Without an open project the labels show only their prefixes.
			if ((_project != null) && (_project.Opened))
			{
				ttstatus += _project.CurrentTarget.Name;
				if (_project.HWManager.CanOpenManager.Enable)
				{	// CANOpen
					ttcan += "[CANOpen]";
				}
				if (_project.HWManager.EthercatManager.Enable)
				{	// Ethercat
					ttcan += "[Ethercat]";
				}
				// For example, a Tau of 10 shows as "TAU : 10ms".
				ttau += _project.ProjectSettings.Tau.ToString() + "ms";
			}
			tsslTargetType.Text = ttstatus;
			tsslProtocolls.Text = ttcan;
			tsslTAU.Text = ttau;
		}

        private void UpdateConfigurationsData()
        {
            // The list is cleared even without an open project, so the combo stays empty in that
            // case.
            this.cbCurrentConfiguration.Items.Clear();
            if ((_project != null) && (_project.Opened))
            {
                ELSAVIAProjectConfiguration currentCnf = null;
                foreach (ELSAVIAProjectConfiguration pcnf in this._project.Configurations)
                {
                    this.cbCurrentConfiguration.Items.Add(pcnf);
                    // The configuration is matched by name. If no name matches Current, the list
                    // is filled but nothing is selected.
                    if (pcnf.Name == this._project.Configurations.Current)
                        currentCnf = pcnf;
                }
                if (currentCnf != null)
                    this.cbCurrentConfiguration.SelectedItem = currentCnf;
            }
        }



		#region Debug
		private void miDebugStart_Click(object sender, EventArgs e)
		{
			StartDebug();
		}

		private void miDebugStop_Click(object sender, EventArgs e)
		{
			StopDebug();
		}

		private void tbStartDebug_Click(object sender, EventArgs e)
		{
			StartDebug();
		}

		private void tbStopDebug_Click(object sender, EventArgs e)
		{
			StopDebug();
		}

		/// <summary>
		/// Fa partire il debugger
		/// </summary>
		private void StartDebug()
		{
			if (_project == null)
			{
				return;
			}
			if (!_project.Opened)
			{
				return;
			}
			// Documents are notified only if the project reports that the debugger started.
			if (!_project.StartDebugger())
			{
				return;
			}
            SendBroadcastCommand(11, new object[]{1});
		}

		/// <summary>
		/// Arresta il debugger
		/// </summary>
		private void StopDebug()
		{
			if (_project == null)
			{
				return;
			}
			if (!_project.Opened)
			{
				return;
			}
			_project.StopDebugger();
		}

		#endregion Debug

		#region Debugger Event Handler
		/// <summary>
		/// Gestore dell'evento generato all'avvio del debugger
		/// </summary>
		private void Project_ProjectDebugStarted(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			if (!Core.Services.Settings.ELSAVIASettings.Instance.DebugSettings.EnableDevelopDebug)
			{
				foreach (IDockContent content in mainDockPanel.Documents)
				{
					if (!(content is ELSAVIAExtensionForm))
						continue;
					ELSAVIAExtensionForm extForm = content as ELSAVIAExtensionForm;
					if (!(extForm.Extension is IVTBDocumentViewExtension))
						continue;
					IVTBDocumentViewExtension viewExt = extForm.Extension as IVTBDocumentViewExtension;
					if (string.Compare(viewExt.FileName, Core.ELSAVIADocumentNames.Debugger, true) == 0)
					{	// Mostra la pagina del debugger aperta
						string tab = Locale.Instance[viewExt.Title];
						extForm.TabText = tab;
						extForm.Text = tab;
						// The close button is hidden while debugging, so the debugger page stays
						// open until the stop handler closes it.
						extForm.CloseButton = false;
						extForm.Show(mainDockPanel);
						return;
					}
				}

				// When no debugger page is open yet, the extension is found by the file extension
				// of the debugger document name and created through the plugin manager.
				string ext = System.IO.Path.GetExtension(Core.ELSAVIADocumentNames.Debugger);
				PluginObjectData pData = _piManager.FindObjectFromExtension(ext);
				if (pData == null)
					return;	// tipo di estensione non registrata
				IVTBExtension extension = _piManager.CreateObject(pData) as IVTBExtension;
				if (extension == null)
				{
					MessageBox.Show("Estensione non valida", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if ((extension as IVTBDocumentViewExtension) != null)
				{
					IVTBDocumentViewExtension vde = extension as IVTBDocumentViewExtension;
					vde.Started += new LORDEZO.Core.Plugins.Started(Extension_Started);
					vde.Modified += new LORDEZO.Core.Plugins.Modified(Extension_Modified);
					vde.Init(_project);
					if (!vde.Load(Core.ELSAVIADocumentNames.Debugger))
					{
						// If the debugger page cannot load its file, cancelling the event stops
						// the debug start.
						e.Cancel = true;
						return;
					}
					vde.Run();
				}
				foreach (IDockContent content in mainDockPanel.Documents)
				{
					if (!(content is ELSAVIAExtensionForm))
						continue;
					ELSAVIAExtensionForm extForm = content as ELSAVIAExtensionForm;
					if (!(extForm.Extension is IVTBDocumentViewExtension))
						continue;
					IVTBDocumentViewExtension viewExt = extForm.Extension as IVTBDocumentViewExtension;
					if (string.Compare(viewExt.FileName, Core.ELSAVIADocumentNames.Debugger) == 0)
					{	// Mostra la pagina del debugger aperta
						string tab = Locale.Instance[viewExt.Title];
						extForm.TabText = tab;
						extForm.Text = tab;
						extForm.Show(mainDockPanel);
                        extForm.CloseButton = false;
						break; // Non c'è bisogno di guardare oltre
					}
				}
			}
			// This runs whether or not development debugging is enabled, so documents are told
			// that the debugger is running (command 11, parameter 1) in both cases.
			SendBroadcastCommand(11, new object[] {1});
		}

		/// <summary>
		/// Gestore del'arresto del debugger
		/// </summary>
		private void Project_ProjectDebugStopped(object sender, EventArgs e)
		{
            // Gestore di un evento che può essere generato in un thread non principale (lavora su controlli gestiti anche lui...)
            //      Per passare al thread padre uso BeginInvoke
			if (!InvokeRequired)
			{
                // Forzo la chiusura del debugger
				if (!LORDEZO.Core.Services.Settings.ELSAVIASettings.Instance.DebugSettings.EnableDevelopDebug)
				{
					foreach (IDockContent content in mainDockPanel.Contents)
					{
						if (!(content is ELSAVIAExtensionForm))
							continue;
						ELSAVIAExtensionForm extForm = content as ELSAVIAExtensionForm;
						if (!(extForm.Extension is IVTBDocumentViewExtension))
							continue;
						IVTBDocumentViewExtension viewExt = extForm.Extension as IVTBDocumentViewExtension;
						if (string.Compare(viewExt.FileName, Core.ELSAVIADocumentNames.Debugger) == 0)
						{	// Chiude la pagina del debugger aperta
							// The dock state is saved before closing, so it can be used when the
							// debugger page is reopened.
							this._lastDebugDockState = extForm.DockState;
							// The page gets command 11 with parameter 0 before it is closed, so it
							// is told that debugging stopped while it still exists.
							viewExt.ExecCommand(11, new object[] { 0 });
							content.DockHandler.Close();
							break;
						}
					}
				}
				SendBroadcastCommand(11, new object[] {0});
			}
			else
			{
                // BeginInvoke accoda il metodo dentro i messaggi della form principale...
				BeginInvoke(new EventHandler(Project_ProjectDebugStopped), new object[] { sender, e });
			}
		}

        /// <summary>
        /// Gestore dell'evento di errore del debugger
        /// </summary>
        private void Project_ProjectDebugError(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            MessageBox.Show(e.Text, "Debug", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
		#endregion Debugger Event Handler

		/// <summary>
		/// Gestore del cambiamento del target nel progetto !!! Richiede il preventivo salvataggio!
		/// </summary>
		private void Project_ProjectTargetChanging(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			// The target can change only after a successful save of a modified project. Declining
			// or failing the save cancels the change. Open documents are then closed because they
			// were loaded for the old target.
			if ((_project.Modified) && (!SaveProject(string.Empty, true, false)))
			{	// Se non salvo non permetto la modifica del target
				e.Cancel = true;
				return;
			}
			CloseAllDocuments();
		}

		/// <summary>
		/// Gestore del cambiamento del tipo di target nel progetto
		/// </summary>
		private void Project_ProjectTargetChanged(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			UpdatePrjData();
		}

		#region Elementi di edit
		private void Redo()
		{
			// Edit command codes: 1 undo, 2 redo, 3 cut, 4 copy, 5 paste, 6 delete, 7 select all;
			// receivers must use the same numbers.
			SendCommandToCurrentContent(2, null);
		}
		private void Undo()
		{
			SendCommandToCurrentContent(1, null);
		}
		private void Cut()
		{
			SendCommandToCurrentContent(3, null);
		}
		private void Copy()
		{
			SendCommandToCurrentContent(4, null);
		}
		private void Paste()
		{
			SendCommandToCurrentContent(5, null);
		}
		private void Delete()
		{
			SendCommandToCurrentContent(6, null);
		}
		private void SelectAll()
		{
			SendCommandToCurrentContent(7, null);
		}
		#endregion Elementi di edit

		#region State

        /// <summary>
        /// Stato corrente MainForm
        /// </summary>
        protected OpState CurrentState
        {
            get
            {
                return this._currentState;
            }
            set
            {
                this._currentState = value;
                this.UpdateState();
            }
        }
        /// <summary>
        /// Aggiorna lo stato delle operazioni
        /// </summary>
        protected void UpdateState()
        {
            if (!InvokeRequired)
            {
                if (this._currentState == OpState.osNull)
                    this.tsslState.Image = null;
                else
                    this.tsslState.Image = imgListState.Images[(int)this._currentState];
            }
            else
            {
                // Same re-posting rule as the debug-stopped handler: the image is only ever set on
                // the UI thread, because progress and state changes can come from the backup
                // worker.
                BeginInvoke(new UpdateStateDelegate(UpdateState));
            }
        }
		#endregion  State

		#region Backup
		/// <summary>
		/// Esegue il backup del progetto attivo sotto la directory
		/// [root del progetto]\Versions\
		/// </summary>
		private void BackupProject()
		{
			// Only one backup runs at a time. A save during a running backup is skipped, not
			// queued; _buWorker is reset to null only when the worker completes.
			if (_buWorker != null)
				return;
			ELSAVIASettings settings = ELSAVIAServiceManager.SettingsService;
			if (!settings.BackupProjectOnSave)
				return;
			if (_project == null)
				return;
			if (!_project.Opened)
				return;
			string rootDir = System.IO.Path.GetDirectoryName(_project.ProjectFile);
			// With a project file "Plant.elsavia" the filter becomes
			// "Plant.*|*.vco|*.pxe|*.xml|*.tsm", so every file sharing the project's base name is
			// included along with the fixed extensions.
			string prjFilter = System.IO.Path.GetFileNameWithoutExtension(_project.ProjectFile) + ".*|*.vco|*.pxe|*.xml|*.tsm";
			string codeFilter = ".dll|.cs|.bin|.srec";
			string destDir = System.IO.Path.Combine(rootDir, "Versions");
			_buWorker = new BackupWorker();
			_buWorker.ProgressChanged += new ProgressChangedEventHandler(BackupWorker_ProgressChanged);
			_buWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackupWorker_RunWorkerCompleted);
			_buWorker.StartBackup(
				_project,
				destDir,
				prjFilter,
				codeFilter,
				settings.ExecMultipleProjectBackup);
		}

		private void BackupWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Handlers are detached before the reference is dropped, so the finished worker no
			// longer calls back into the form and the next save can start a new backup.
			_buWorker.ProgressChanged -= new ProgressChangedEventHandler(BackupWorker_ProgressChanged);
			_buWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(BackupWorker_RunWorkerCompleted);
			_buWorker = null;
		}

		private void BackupWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// A progress value of 0 shows the backup icon; any other value clears it.
			if (e.ProgressPercentage == 0)
				this.CurrentState = OpState.osBackup;
			else
				this.CurrentState = OpState.osNull;
		}

		#endregion


		private void MainForm_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void MainForm_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
			{
				Object obFN = e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
				if (obFN == null)
					return;
				string[] vstrFN = obFN as string[];
				// Only a single dropped file is opened; dropping several files does nothing.
				if (vstrFN.Length != 1)
					return;
				LoadProject(vstrFN[0]);
			}
		}

		/// <summary>
		/// Invia il comando al documento correntemente attivo
		/// </summary>
		/// <param name="cmd">comando da inviare</param>
		/// <param name="pars">parametri del comando da inviare (null se non necessari) - Vedi ELSAVIABuiltInEXTs</param>
		private bool SendCommandToCurrentContent(int cmd, object[] pars)
		{
			// If the active content is not a document, the command goes to an active tool panel.
			// It returns false when neither is active or the document has no view extension.
			ELSAVIAExtensionForm extForm = ActiveContent as ELSAVIAExtensionForm;
			if (extForm == null)
			{
				ELSAVIAToolPanel tp = ActiveContent as ELSAVIAToolPanel;
				if (tp == null)
					return false;
				tp.ExecCommand(cmd, pars);
				return true;
			}
			Core.Plugins.IVTBDocumentViewExtension dvExt = extForm.Extension as Core.Plugins.IVTBDocumentViewExtension;
			if (dvExt == null)
				return false;
			dvExt.ExecCommand(cmd, pars);
			return true;
		}

		/// <summary>
		/// Invia il comando a tutti i documenti prendendoli da MainForm
		/// </summary>
		/// <param name="cmd">comando da inviare</param>
		/// <param name="pars">parametri del comando da inviare (null se non necessari) - Vedi ELSAVIABuiltInEXTs</param>
		private bool SendBroadcastCommand(int cmd, object[] pars)
		{
			foreach (IDockContent content in mainDockPanel.Documents)
			{
				if (!(content is ELSAVIAExtensionForm))
					continue;
				ELSAVIAExtensionForm extForm = content as ELSAVIAExtensionForm;
				if (extForm.Extension is Core.Plugins.IVTBDocumentViewExtension)
				{
					(extForm.Extension as Core.Plugins.IVTBDocumentViewExtension).ExecCommand(cmd, pars);
				}
			}
			// Every document gets the command, but among tool panels only the first one returning
			// true handles it; the rest are not called.
			foreach (IDockContent content in mainDockPanel.Contents)
			{
				if (!(content is ELSAVIAToolPanel))
					continue;
				if ((content as ELSAVIAToolPanel).ExecCommand(cmd, pars))
					break;
			}
			return true;
		}

		/// <summary>
		/// The content that has the focus. DockPanelSuite follows the focus through Win32 hooks,
		/// which Mono lacks: there only the active document is known.
		/// </summary>
		private IDockContent ActiveContent
		{
			get { return mainDockPanel.ActiveContent ?? mainDockPanel.ActiveDocument; }
		}

		private Core.Plugins.IVTBDocumentViewExtension GetCurrentDocument()
		{
			ELSAVIAExtensionForm extForm = ActiveContent as ELSAVIAExtensionForm;
			if (extForm == null)
				return null;
			Core.Plugins.IVTBDocumentViewExtension dvExt = extForm.Extension as Core.Plugins.IVTBDocumentViewExtension;
			if (dvExt == null)
				return null;
			return dvExt;
		}

		private ELSAVIAExtensionForm FindDocumentFromExtension(Core.Plugins.IVTBDocumentViewExtension ext)
		{
			if (ext == null)
				return null;
			foreach (IDockContent content in mainDockPanel.Documents)
			{
				if (!(content is ELSAVIAExtensionForm)) continue;
				ELSAVIAExtensionForm extForm = content as ELSAVIAExtensionForm;
				// Matching is by reference to the extension instance, not by file name.
				if (extForm.Extension == ext)
					return extForm;
			}
			return null;
		}



        /// <summary>
        /// Gestore delle pressione dei tasti Hot
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool result = false;
            // Verifico se è un Hot Key non riservato a Windows
            if (_hotKeysMap.ContainsKey(keyData))
			{
                // Only a handled hotkey is consumed; otherwise the key goes on to the base
                // processing, so menus and controls still see it.
                result = ManageHotKey(_hotKeysMap[keyData]);
                if (result)
                    return result;
			}
			return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Esegue la gestione dell'hot keys dalla sola MainForm
        /// </summary>
        /// <param name="code">Codice dell'hotkey</param>
        protected bool ManageHotKey(HotKeyCode code)
        {
            if (code == HotKeyCode.FindInProject )
            {
                this.FindInProject(true);
                return true;
            }
            return false;
        }
	
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            // The debugger is stopped before the components are disposed, even when disposing is
            // false.
            if ((this._project != null) && (this._project.DebuggerActive))
                this._project.StopDebugger();
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
