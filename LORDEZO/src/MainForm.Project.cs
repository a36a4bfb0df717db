/*
 * Handles the main window's side of the project lifecycle. It saves, closes, compiles and
 * downloads the project, and opens the project, CANOpen, Ethercat and object dialogs. It also
 * reacts to the project manager's events for loading, saving, backup, restore, closing and
 * generation, so that docked documents, panels, the recent-files list and the title stay in step
 * with _project. Most actions first check that _project is open, and several route through
 * SaveProject, SelectReference and ShowOutputPanel. Dock themes are switched by saving the panel
 * layout to a temporary file and reloading it through the delegate created in LoadPanelsState, so
 * that method must run before SetSchema.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;

using WeifenLuo.WinFormsUI.Docking;
using LORDEZO.Forms.Objects;
using ValmeTix.Forms.Editors;
using LORDEZO.Forms.Controls;
using LORDEZO.Core.Controls;
using LORDEZO.Forms.Panels;
using LORDEZO.Core.Bookmarks;
using LORDEZO.Forms.Bookmarks;
using LORDEZO.Core.Finder;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Plugins;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Objects;
using LORDEZO.Core.HWConfig;
using LORDEZO.Core.HWConfig.Ethercat;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Communications;
using ValmeTix;
using LORDEZO.Forms;
using Velrazo.Core.Globalization;

namespace LORDEZO
{
	public partial class MainForm
		: Form, IPluginsManagerLogger, IVTBOutput, IVTBHelpProvider,
          IVTBBookmarksListProvider, IVTBFindListProvider,
          IVTBErrorListProvider, IValmeTixToolbarProvider, PxEtCatConfig.IPxEtCatProvider
	{
        /// <summary>
        /// Returns true when the caller may go on: no open project, nothing modified, the user
        /// answered No, or the save succeeded. It returns false only when the user cancels the
        /// prompt or the save fails, and ProjectManager_ProjectClosing uses that to cancel a close.
        /// With isSaveAs true both the Modified check and the prompt are skipped, so a save-as
        /// always writes.
        /// </summary>
        private bool SaveProject(string filename, bool confirmReq, bool isSaveAs)
		{
			if (_project.Opened == false)
			{
				return true;
			}

			//  Sincronizza i documenti aperti con il projectManager
			SaveAllOpenDocuments();

			// The document sync above runs before this test, so whatever it pushes into the
			// project is already counted by the Modified check.
			if (isSaveAs == false)
			{
				if (_project.Modified == false)
				{
					return true;
				}
				// CompileProject passes confirmReq false and saves silently; the closing handler
				// passes true and asks the user.
				if (confirmReq)
				{
					DialogResult res = MessageBox.Show(Locale.Instance["@_Salvare le modifiche del progetto ?"],
						Locale.Instance["@_Salvataggio"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
					if (res == DialogResult.Cancel)
					{
						return false;
					}

					// Answering No clears Modified, so a later check does not ask again, and
					// returns true so a pending close goes on without writing anything.
					if (res == DialogResult.No)
					{
						_project.Modified = false;
						return true;
					}
				}
			}

			//  Salvataggio nella destinazione finale
			if (false == _project.Save(filename, isSaveAs))
			{
				// A failed save shows a generic error and returns false, which makes a closing
				// caller set e.Cancel.
				MessageBox.Show(Locale.Instance["@_Errore nel salvataggio del progetto"],
					Locale.Instance["@_Errore"], MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return false;
			}

			return true;
		}

		private void CloseProject()
		{
			_project.Close();
		}

		/// <summary>
		/// Shows the print dialog for the current project modally.
		/// </summary>
		private void PrintProject()
		{
			ELSAVIAPrintDialog form = new ELSAVIAPrintDialog(_project);
			form.ShowDialog();
		}

		/// <summary>
		/// Does nothing without an open project; otherwise broadcasts command 14 with no arguments.
		/// </summary>
		private void AddNewModule()
		{
			if (_project.Opened == false)
			{
				return;
			}

			SendBroadcastCommand(14, null);
		}

		/// <summary>
		/// Lets the user pick one of the project's objects and, only on OK, sends command 13 to the
		/// active content with the chosen value as its single argument.
		/// </summary>
		private void ShowProjectObjectsBrowser()
		{
			ELSAVIAPrjObjectsBrowserForm form = new ELSAVIAPrjObjectsBrowserForm(_project);
			if (form.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			SendCommandToCurrentContent(13,
				new object[] { form.Value }
			);
		}

        /// <summary>
        /// Configura il nodo CANOpen.
        /// </summary>
        /// <param name="reference">Riferimento del nodo CANOpen.</param>
		private void ConfigureCANOpen(LORDEZO.Core.ELSAVIAReference reference)
		{
			LORDEZO.Forms.CANOpen.VTBCANOpenEditorForm frm = new LORDEZO.Forms.CANOpen.VTBCANOpenEditorForm();

			// Editing is refused with a warning unless CANOpen is enabled in the global project's
			// hardware configuration.
			if (ELSAVIAGlobalProject.GlobalProject.HWManager.CanOpenManager.Enable == false)
			{
				MessageBox.Show(Locale.Instance["@_Abilitare il protocollo CANOpen nella configurazione hardware"],
					Locale.Instance["@_Attenzione!"], MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}

			// The editor gets the device definitions from the settings service, and its current
			// node is cleared before the given reference is set.
			frm.VTBCANOpenDevicesDefinitionsManager = ELSAVIAServiceManager.SettingsService.CanopenDefinitionDeviceManager;
            frm.SetCurrentNode(null);
            frm.SetReference(reference);
            frm.ShowDialog();
		}

		/// <summary>
		/// Configura i drive assi CAN.
		/// </summary>
		private void DriveDataSettings(LORDEZO.Core.ELSAVIAReference reference)
		{
			// Opens the motor drives editor modally; no project data is passed to it from here.
			LORDEZO.Forms.MotorDrives.ELSAVIAMotorDrivesEditorForm frm = new LORDEZO.Forms.MotorDrives.ELSAVIAMotorDrivesEditorForm();
			frm.ShowDialog();
        }

        /// <summary>
        /// True only when a global project exists, has a current target, and that target's
        /// InvertVCBList flag is set. A null at either level gives false rather than an exception.
        /// </summary>
        public bool InvertVariableList
        {
            get
            {
                var prj = ELSAVIAGlobalProject.GlobalProject;
                return prj != null
                    && prj.CurrentTarget != null
                    && prj.CurrentTarget.InvertVCBList;
            }
        }

        /// <summary>
        /// Returns the global project's file name without its folder or extension, so a ProjectFile
        /// ending in Line1.prj gives Line1; with no global project it returns an empty string.
        /// </summary>
        public string ProjectName
        {
            get
            {
                var prj = ELSAVIAGlobalProject.GlobalProject;
                if (prj != null)
                {
                    return System.IO.Path.GetFileNameWithoutExtension(prj.ProjectFile);
                }
                return "";
            }
        }

        /// <summary>
        /// Shows the message in a modal error box whose caption is a fixed, non-localized "Error".
        /// </summary>
        public void ShowErrorMessage(string message, Exception ex)
        {
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Configura la periferica Ethercat
        /// </summary>
        private void ConfigureEthercat()
        {
            // Works on the global project rather than _project. If Ethercat is not enabled in the
            // hardware configuration, it warns the user and changes nothing.
            ELSAVIAProjectManager prj = ELSAVIAGlobalProject.GlobalProject;

            if (prj.HWManager.EthercatManager.Enable == false)
            {
                MessageBox.Show(Locale.Instance["@_Abilitare il protocollo Ethercat nella configurazione hardware"],
                    Locale.Instance["@_Attenzione!"], MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // The flag value 8 in the extensions settings picks the editor. When it is clear, the
            // external configuration tool edits the file entry with an empty build condition; when
            // it is set, the project's own Ethercat form is used.
            if ((ELSAVIAServiceManager.SettingsService.ExtensionsFlags & 8) != 8)
            {
                // The entry's SourceFile is resolved against the project folder, and the tool also
                // receives the project's Tau setting and this form as its provider.
                VTBHWEthercatFileInfo fileInfo = prj.HWManager.EthercatFilesInfo.FindFromBuildCondition("");

                PxEtCatConfig.MainForm frm = new PxEtCatConfig.MainForm(System.IO.Path.Combine(prj.ProjectPath, fileInfo.SourceFile), prj.ProjectSettings.Tau, this);
                frm.PxeFile = fileInfo.Filename;
                frm.SourceFile = fileInfo.SourceFile;

                // Nothing is written back unless the tool closes with OK.
                var res = frm.ShowDialog();
                if (res != DialogResult.OK)
                    return;

                // Only bare file names are stored in the entry, so a PxeFile returned as a path
                // ending in out\net.pxe is kept as net.pxe.
                fileInfo.Filename = System.IO.Path.GetFileName(frm.PxeFile);
                fileInfo.SourceFile = System.IO.Path.GetFileName(frm.SourceFile);

                // The manager's Filename, by contrast, is rebuilt as a full path under the project
                // folder. The project is then marked modified so the change is written on the next
                // save.
                prj.HWManager.EthercatManager.Filename = System.IO.Path.Combine(prj.ProjectPath, fileInfo.Filename);
                prj.Modified = true;
            }
            else
            {
                LORDEZO.Forms.Ethercat.ELSAVIAEthercatForm frm = new LORDEZO.Forms.Ethercat.ELSAVIAEthercatForm();
                frm.Project = prj;
                frm.ShowDialog();
            }
        }

		/// <summary>
		/// Gestione apertura del tab delle variabili e strutture.
		/// </summary>
		private void ShowProjectVariables()
		{
			// Like the two methods below, this is a no-op when no project is open; otherwise it
			// asks the project panel to open the matching node.
			if (_project.Opened == false)
			{
				return;
			}

			_projectPanel.OpenVariablesNode();
		}
		private void ShowProjectStructures()
		{
			if (_project.Opened == false)
			{
				return;
			}
			_projectPanel.OpenStructuresNode();
		}

		private void ShowHardwareConfiguration()
		{
			if (_project.Opened == false)
			{
				return;
			}

			_projectPanel.OpenHwConfigurationNode();
		}

		/// <summary>
		/// Compila il progetto.
		/// </summary>
		private void CompileProject()
		{
            // Compiling needs an open project and starts only after saving, then shows the output
            // panel.
            if (_project.Opened == false)
            {
                return;
            }

            // The SavePrjBeforeComp setting decides how much is saved. When it is off, open
            // documents are only synced into the project; when it is on, the whole project is
            // saved with no prompt and an empty file name.
            if (ELSAVIAServiceManager.SettingsService.SavePrjBeforeComp == false)
            {
                SaveAllOpenDocuments();
            }
            else
            {
                SaveProject(string.Empty, false, false);
            }
            // The output panel is brought forward before StartCompiling; ShowOutputPanel does
            // nothing if this runs off the UI thread.
            ShowOutputPanel();
			_project.StartCompiling();
		}

		/// <summary>
		/// Carica nel PLC.
		/// </summary>
		private void SendProjectData()
		{
			// Download is refused when there is no project, no open project, an active debugger,
			// or connection parameters that fail CheckDownloadParameters. The last two cases show
			// a warning.
			if (_project == null)
				return;

			if (_project.Opened == false)
            {
				return;
            }

            if (_project.DebuggerActive)
            {
                MessageBox.Show(ELSAVIAServiceManager.LocaleService["@_Chiudere debugger prima di scaricare l'applicazione"],
                    ELSAVIAServiceManager.LocaleService["@_Debugger attivo"], MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            var settings = ELSAVIAServiceManager.SettingsService;

            if (_project.ProjectSettings.CheckDownloadParameters() == false)
            {
                MessageBox.Show(ELSAVIAServiceManager.LocaleService["@_Controllare i parametri di connessione"],
                    ELSAVIAServiceManager.LocaleService["@_Upload"], MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            // The uploader holds the project and is run through LongOperationForm.Start. The title
            // is passed in the same @_ key form that elsewhere goes through Locale.
            ELSAVIAProjectUploader operation = new ELSAVIAProjectUploader();
            operation.Project = _project;

            LORDEZO.Forms.Dialogs.LongOperationForm frm = new LORDEZO.Forms.Dialogs.LongOperationForm();
            frm.Title = "@_Caricamento applicazione...";
            frm.Start(operation);
        }

        /// <summary>
        /// Gestione DLL di progetto codice progetto.
        /// </summary>
        private void ManageDownloadProjectCode()
        {
            // Nothing happens unless the dialog returns OK.
            DownloadCodeForm frm = new DownloadCodeForm();
            if (frm.ShowDialog() != DialogResult.OK)
                return;

            // The chosen file must be non-empty and must exist, and each failure shows its own
            // error. Even a valid file is loaded only when the dialog's OpenProject option is set.
            if (string.IsNullOrEmpty(frm.ProjectFile))
            {
                MessageBox.Show(Locale.Instance["@_Il nome del file è nullo o vuoto"],
                    Locale.Instance["@_Scarica progetto"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (File.Exists(frm.ProjectFile) == false)
            {
                MessageBox.Show(Locale.Instance["@_Il file"] + " '" + frm.ProjectFile + "' " + Locale.Instance["@_non eiste"],
                    Locale.Instance["@_Scarica progetto"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (frm.OpenProject)
                LoadProject(frm.ProjectFile);
        }

        /// <summary>
        /// Aggiorna gli oggetti degli slave all'interno del progetto.
        /// </summary>
        public void MenageProjectObjectsUpdate()
        {
            // Requires an open project and an explicit Yes, because the update may reopen the
            // project.
            if (_project == null)
                return;

            if (_project.Opened == false)
                return;

            if (MessageBox.Show(
                Locale.Instance["@_Se verranno aggiornati gli oggetti il progetto verra riaperto. Continuare ?"],
                Locale.Instance["@_Aggiornamento oggetti"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            // The update form works on _project, and its ReopenProject result decides whether the
            // project is closed and loaded again.
            UpdateProjectObjectsForm form = new UpdateProjectObjectsForm();
            form.Owner = this;
            form.Project = _project;
            form.ShowDialog();
            if (form.ReopenProject == false)
                return;

            // The path is read before CloseProject so that the same file can be passed to
            // LoadProject afterwards.
            string fileName = _project.ProjectFile;
            
            CloseProject();
            LoadProject(fileName);
        }

		#region << Intercettazione eventi >>
		/// <summary>
		/// Intercettazione eventi rilasciati dal gestore del progetto
		/// </summary>
		private void ProjectManager_ProjectLoading(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			string filename = e.Filename;
			if (string.IsNullOrEmpty(filename))
			{
				filename = string.Empty;
			}

			// Before a load starts, any debugger session is stopped, the output panel is brought
			// forward and Clear is called.
			_project.StopDebugger();
			ShowOutputPanel();
			Clear();
		}
		private void ProjectManager_ProjectLoadingFail(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			// When loading fails, the file named by _project.ProjectFile, not e.Filename, is
			// removed from the recent-files list.
			RemoveMruFile(_project.ProjectFile);
		}
		private void ProjectManager_ProjectImporting(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			ShowOutputPanel();
			Clear();
		}
		private void ProjectManager_ProjectImported(object sender, ELSAVIAProjectManagerEventArgs e)
		{
		}
		private void ProjectManager_ProjectImportFail(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			MessageBox.Show(ELSAVIAServiceManager.LocaleService["@_Importazione del progetto fallita!"],
				Application.ProductName, MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}

		/// <summary>
		/// After a load, the objects panel is pointed at the new target objects manager, the file
		/// is added to the recent list and the project panel is docked. The title, project data and
		/// configurations are then refreshed.
		/// </summary>
		private void ProjectManager_ProjectLoaded(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			_objectsPanel.ObjectsManager = _project.TargetObjectsManager;

			AddMruFile(_project.ProjectFile);
			_projectPanel.Show(mainDockPanel);

			UpdateTitle();
			UpdatePrjData();
			UpdateConfigurationsData();
		}
		private void ProjectManager_ProjectSaving(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			//  Salvataggio di tutte le istanze delle estensioni aperte
			foreach (Form content in mainDockPanel.Documents)
			{
				// Every open extension document whose extension is a document view writes its
				// editor content back to its document before the project is written.
				if (content is ELSAVIAExtensionForm)
				{
					ELSAVIAExtensionForm frm = content as ELSAVIAExtensionForm;
					if (frm.Extension is IVTBDocumentViewExtension)
					{
						(frm.Extension as IVTBDocumentViewExtension).UpdateDocument();
					}
				}
			}

			//  Se il progetto non ha un nome aprie la maschera per la selezione del nome del file
			if (string.IsNullOrEmpty(_project.ProjectFile))
			{
				// A project with no file name gets a Save dialog. Cancelling sets e.Cancel for the
				// caller; otherwise the chosen path becomes ProjectFile.
				SaveFileDialog form = new SaveFileDialog();
				form.Filter = _project.ProjectfileFilter;
				if (form.ShowDialog() != DialogResult.OK)
				{
					e.Cancel = true;
					return;
				}

				_project.ProjectFile = form.FileName;
			}
		}
		private void ProjectManager_ProjectSavingFail(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			MessageBox.Show(e.Text,
				Locale.Instance["@_Errore"], MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}

		/// <summary>
		/// Each time a save is reported, the title and project data are refreshed and then
		/// BackupProject runs.
		/// </summary>
		private void ProjectManager_ProjectSaved(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			UpdateTitle();
			UpdatePrjData();

			BackupProject();
		}
		/// <summary>
		/// Only the answer No sets e.Cancel and stops the template overwrite.
		/// </summary>
		private void ProjectManager_ProjectTemplateOverrideRequest(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			if (MessageBox.Show(Locale.Instance["@_Il file esiste già. Sovrascrivere?"],
				Locale.Instance["@_Genara template"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Repeats the write-back done in ProjectSaving, so the backup that follows includes
		/// content still held in editors.
		/// </summary>
		private void ProjectManager_ProjectStartBackup(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			//  Salvataggio di tutte le istanze delle estensioni aperte
			foreach (Form content in mainDockPanel.Documents)
			{
				if (content is ELSAVIAExtensionForm)
				{
					ELSAVIAExtensionForm frm = content as ELSAVIAExtensionForm;
					if (frm.Extension is IVTBDocumentViewExtension)
					{
						(frm.Extension as IVTBDocumentViewExtension).UpdateDocument();
					}
				}
			}	
		}
		private void ProjectManager_ProjectEndBackup(object sender, ELSAVIAProjectManagerEventArgs e)
		{	
		}
		/// <summary>
		/// The previous version is restored only on Yes; any other answer sets e.Cancel.
		/// </summary>
		private void ProjectManager_ProjectStartRestore(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			if (MessageBox.Show(
				Locale.Instance["@_E' stata trovata la versione precedente creata per una chiusura anomala del programma.\nRipristinare la versione precedente ?"],
				Locale.Instance["@_Ripristino"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
			{
				e.Cancel = true;
				return;
			}
		}
		private void ProjectManager_ProjectEndRestore(object sender, ELSAVIAProjectManagerEventArgs e)
		{

		}

		/// <summary>
		/// Closing first runs SaveProject with a prompt. If the user cancels or the save fails,
		/// e.Cancel is set and the debugger and documents are left as they are.
		/// </summary>
		private void ProjectManager_ProjectClosing(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			if (SaveProject(string.Empty, true, false) == false)
			{
				e.Cancel = true;
				return;
			}

            //  Termina il debugger e chiude i documenti
            _project.StopDebugger();

            // Reached only when saving succeeded or was declined: the debugger has been stopped
            // and all documents are now closed.
            CloseAllDocuments();
		}
		/// <summary>
		/// Undoes what ProjectLoaded set up: the objects panel is detached, Clear runs, and then
		/// the title, project data and configurations are refreshed.
		/// </summary>
		private void ProjectManager_ProjectClosed(object sender, ELSAVIAProjectManagerEventArgs e)
		{
            _objectsPanel.ObjectsManager = null;
			Clear();

			UpdateTitle();
			UpdatePrjData();
			UpdateConfigurationsData();
		}
		private void ProjectManager_ProjectModified(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			UpdateTitle();
			UpdatePrjData();
		}
		private void ProjectManager_ProjectObjectSelected(object sender, ELSAVIAProjectManagerEventArgs e)
		{

		}

		/// <summary>
		/// Only removals of a non-null page are handled; other operations are ignored.
		/// </summary>
		private void ProjectManager_PagesManagerChanged(object sender, PagesManagerEventArgs e)
		{
			if (e.Page == null)
				return;


			if (e.Operation == PageOperation.poREMOVED)
			{
				// Walks a snapshot from DocumentsToArray, skips non-extension forms, and closes
				// only the first extension form whose Extension.Document is the removed page.
				foreach (IDockContent content in mainDockPanel.DocumentsToArray())
				{
					ELSAVIAExtensionForm form = content as ELSAVIAExtensionForm;
					if (form == null)
						continue;

					if (form.Extension.Document == e.Page)
					{
						content.DockHandler.Close();
						break;
					}
                }

            }
        }

        /// <summary>
        /// Marks a generation as running. The output panel is shown only on the UI thread, and then
        /// this handler polls every 10 ms until CurrentState is osNull before setting osCompiling.
        /// </summary>
        private void ProjectManager_ProjectGenerating(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            if (InvokeRequired == false)
            {
                ShowOutputPanel();
            }
            while(CurrentState != OpState.osNull)
            {
                System.Threading.Thread.Sleep(10);
            }
            CurrentState = OpState.osCompiling;
        }
        /// <summary>
        /// ProjectGenerated and ProjectGenerationFailed both put CurrentState back to osNull, which
        /// ends the wait loop of a later ProjectGenerating.
        /// </summary>
        private void ProjectManager_ProjectGenerated(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            CurrentState = OpState.osNull;
        }
        private void ProjectManager_ProjectGenerationFailed(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            CurrentState = OpState.osNull;
        }

        /// <summary>
        /// Go-to-definition requests navigate to e.Reference through SelectReference.
        /// </summary>
        private void Project_ProjectGotoDefinitionRequest(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            SelectReference(e.Reference);
        }
        /// <summary>
        /// Closes the first open document-view extension whose document is the removed POU, then
        /// stops looking.
        /// </summary>
        private void Project_ProjectPOURemoved(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            foreach (IDockContent content in mainDockPanel.Documents)
            {
                if (content is ELSAVIAExtensionForm)
                {
                    ELSAVIAExtensionForm frm = content as ELSAVIAExtensionForm;
                    if (frm.Extension is IVTBDocumentViewExtension)
                    {
                        var doc_form = frm.Extension as IVTBDocumentViewExtension;
                        // The null check ensures that a view with no document never matches, even
                        // when e.POUObject is null.
                        if (doc_form.Document != null && doc_form.Document == e.POUObject)
                        {
                            frm.Close();
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Applica lo schema vs201X.
        /// </summary>
        /// <param name="version">Versione da applicare.</param>
        private void SetSchema(VSToolStripExtender.VsVersion version)
        {
            // A theme change first saves the current layout to DockPanel.temp.config in the
            // executable's folder and closes all documents.
            string fileName = System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(Application.ExecutablePath),
            "DockPanel.temp.config");

            mainDockPanel.SaveAsXml(fileName);

            CloseAllDocuments();


            // Vs2005, Vs2012 and Vs2013 each select their stored theme; any other version leaves
            // the theme unchanged. The menu renderer is styled with the same version in every
            // case.
            if (version == VSToolStripExtender.VsVersion.Vs2005)
            {
                mainDockPanel.Theme = this._standardTheme;
            }
            else
            {
                if (version == VSToolStripExtender.VsVersion.Vs2012)
                {
                    mainDockPanel.Theme = this._vs2012Theme;
                }
                else
                {
                    if (version == VSToolStripExtender.VsVersion.Vs2013)
                    {
                        mainDockPanel.Theme = this._vs2013Theme;
                    }
                }
            }

            EnableVSRenderer(version);

            // The saved layout is reloaded through m_deserializeDockContent, which maps each
            // persisted string back to an existing panel instance.
            if (File.Exists(fileName))
            {
                mainDockPanel.LoadFromXml(fileName, m_deserializeDockContent);
            }
        }

        private void EnableVSRenderer(VSToolStripExtender.VsVersion version)
        {
            this.vS2012ToolStripExtender.SetStyle(this.menuMain, version);
        }

		#region << Gestione pannelli >>
		/// <summary>
		/// Sets docking-window style for documents and creates the delegate that turns persisted
		/// layout strings back into panels. SetSchema's LoadFromXml needs this delegate to be set.
		/// </summary>
		private void LoadPanelsState()
		{
			mainDockPanel.DocumentStyle = DocumentStyle.DockingWindow;

            //  Impostazione di dockingpanel e delle icone
            m_deserializeDockContent = new DeserializeDockContent(GetContentFromPersistString);
        }

		/// <summary>
		/// Connects the panels' events to the handlers in this file and makes this form the
		/// provider for the bookmarks, find and error panels.
		/// </summary>
		private void InitializePanelDelegates()
		{
			_projectPanel.ProjectItemDoubleClick +=
				new LORDEZO.Forms.Panels.ProjectItemDoubleClick(ProjectPanel_ProjectItemDoubleClick);
			_projectPanel.ProjectPropertiesClick +=
				new LORDEZO.Forms.Panels.ProjectPropertiesClick(ProjectPanel_ProjectPropertiesClick);

			_functionsPanel.ProjectFunctionDoubleClick +=
				new LORDEZO.Forms.Panels.ProjectFunctionDoubleClick(FunctionsPanel_ProjectFunctionDoubleClick);

			_objectsPanel.ObjectAddRequest +=
				new ObjectAddRequest(ObjectsPanel_ObjectAddRequest);
			_objectsPanel.ObjectAddFromEDSRequest +=
				new ObjectAddFromEDSRequest(ObjectsPanel_ObjectAddFormEDSRequest);
			_objectsPanel.ObjectModifyRequest +=
				new ObjectModifyRequest(ObjectsPanel_ObjectModifyRequest);
			_objectsPanel.ObjectDeleteRequest +=
				new ObjectDeleteRequest(ObjectsPanel_ObjectDeleteRequest);
			_objectsPanel.ObjectAddToProjectRequest +=
				new ObjectAddToProjectRequest(ObjectsPanel_ObjectAddToProjectRequest);

			_outputPanel.OutputSelectedText +=
				new OutputEvent(OutputPanel_OutputSelectedText);

			_bookmarksPanel.Provider = this;
			_bookmarksPanel.UpdateBookmarksImageList();

			_findPanel.Provider = this;

			// The error panel also gets _project, so _project must already exist when this runs.
			_errPanel.Provider = this;
			_errPanel.Project = _project;
		}



		/// <summary>
		/// Compares the persisted string with each panel type's full name and returns the matching
		/// single instance; an unknown string gives null, so that entry gets no content.
		/// </summary>
		private IDockContent GetContentFromPersistString(string persistString)
		{
			if (persistString == typeof(LORDEZO.Forms.Panels.ELSAVIAProjectPanel).ToString())
				return _projectPanel;
			if (persistString == typeof(LORDEZO.Forms.Panels.ELSAVIAFunctionPanel).ToString())
				return _functionsPanel;
			if (persistString == typeof(LORDEZO.Forms.Panels.ELSAVIATargetObjectsPanel).ToString())
				return _objectsPanel;
			if (persistString == typeof(LORDEZO.Forms.Panels.ELSAVIAOutputPanel).ToString())
				return _outputPanel;
			if (persistString == typeof(LORDEZO.Forms.Panels.ELSAVIAFindPanel).ToString())
				return _findPanel;
			if (persistString == typeof(ELSAVIABookmarksPanel).ToString())
				return _bookmarksPanel;
			if (persistString == typeof(LORDEZO.Forms.Panels.ELSAVIAErrCompilerPanel).ToString())
				return _errPanel;
			return null;
		}

		/// <summary>
		/// Does nothing off the UI thread. A hidden panel is shown, activated and focused, with
		/// pending messages processed between activating and focusing.
		/// </summary>
		private void ShowFindPanel()
		{
			if (this.InvokeRequired)
				return;

			if (_findPanel.Visible == false)
			{
				//	Visualizza il pannello se non è già aperto
				_findPanel.Show(mainDockPanel);
				_findPanel.Activate();
				Application.DoEvents();
				_findPanel.Focus();
				// In both branches the panel is also made the active auto-hide content, and any
				// exception from that assignment is swallowed.
				try
				{
					mainDockPanel.ActiveAutoHideContent = _findPanel;
				}
				catch { }
			}
			else
			{
				try
				{
					mainDockPanel.ActiveAutoHideContent = _findPanel;
				}
				catch { }
				_findPanel.Focus();
			}
		}

		/// <summary>
		/// Same steps as ShowFindPanel, applied to the output panel; compile, load and import paths
		/// call this and rely on its silent return off the UI thread.
		/// </summary>
		private void ShowOutputPanel()
		{
			if (this.InvokeRequired)
				return;

			if (_outputPanel.Visible == false)
			{
				//	Visualizza il pannello se non è già aperto
				_outputPanel.Show(mainDockPanel);
				_outputPanel.Activate();
				Application.DoEvents();
				_outputPanel.Focus();
				try
				{
					mainDockPanel.ActiveAutoHideContent = _outputPanel;
				}
				catch { }
			}
			else
			{
				try
				{
					mainDockPanel.ActiveAutoHideContent = _outputPanel;
				}
				catch { }
				_outputPanel.Focus();
			}
		}

		/// <summary>
		/// Selected output text is parsed as an error message into a reference. Text that gives
		/// null is ignored; otherwise SelectReference navigates to it.
		/// </summary>
		void OutputPanel_OutputSelectedText(object sender, ELSAVIAOutputEventArgs e)
		{
			ELSAVIAReference reference = ELSAVIAPathObjectSplitter.CreateFromErrorMessage(e.Text, _project);
			if (reference == null)
				return;

			SelectReference(reference);	
		}
		/// <summary>
		/// The node's Tag decides the action: a reference is opened with SelectReference, a target
		/// task only shows its name, and a missing node, a missing Tag or any other Tag does
		/// nothing.
		/// </summary>
		void ProjectPanel_ProjectItemDoubleClick(object sender, ELSAVIAProjectPanelEventArgs e)
		{
			if (e.Node == null)
				return;

			if (e.Node.Tag == null)
				return;

			ELSAVIAReference reference = e.Node.Tag as ELSAVIAReference;
			if (reference != null)
			{
				SelectReference(reference);
				return;
			}
			ELSAVIATargetTask task = e.Node.Tag as ELSAVIATargetTask;
			if (task != null)
			{
				MessageBox.Show(task.Name);
				return;
			}
		}
        void FunctionsPanel_ProjectFunctionDoubleClick(object sender, ELSAVIAProjectPanelEventArgs e)
        {
            SelectReference(e.Reference);
        }

        void ProjectPanel_ProjectPropertiesClick(object sender, ELSAVIAProjectPanelEventArgs e)
        {
            MenageProjectSettings();
        }

		/// <summary>
		/// Runs only when the dialog returns OK, and builds the object from the dialog's name, ID
		/// and version.
		/// </summary>
		void ObjectsPanel_ObjectAddRequest(object sender, LORDEZO.Forms.Panels.ELSAVIAObjectsPanelEventArgs e)
		{
			AddNewObjectForm form = new AddNewObjectForm();
			if (form.ShowDialog() != DialogResult.OK)
				return;

			// The new object has default properties, a new task set and neither CANOpen nor
			// Ethercat data.
			ELSAVIAObject item = new ELSAVIAObject();
			item.ObjectType = form.NewObjectName;
			item.ID = Convert.ToInt32(form.NewObjectID);
            item.Version = form.NewObjectVersion;

            item.Properties.CreateDefault(false);
            item.Tasks.CreateNew();
            item.CANOpenData = null;
			item.EthercatData = null;

			// The object is saved as its type name plus .vco in the project file's folder, so a
			// type Valve gives Valve.vco there.
			string fileName = Path.Combine(Path.GetDirectoryName(_project.ProjectFile), item.ObjectType + ".vco");
			item.Save(fileName, "");
		}
		/// <summary>
		/// The user picks an EDS file first and then the object details; cancelling either dialog
		/// stops the request.
		/// </summary>
		void ObjectsPanel_ObjectAddFormEDSRequest(object sender, LORDEZO.Forms.Panels.ELSAVIAObjectsPanelEventArgs e)
		{
			FileDialog dialog = new OpenFileDialog();
			dialog.Filter = Locale.Instance["@Files EDS (*.eds)|*.eds"];
			if (dialog.ShowDialog() != DialogResult.OK)
				return;

			AddNewObjectForm objform = new AddNewObjectForm();
			if (objform.ShowDialog() != DialogResult.OK)
				return;

			// The EDS file is copied into the CANOpen EDS folder only when no file of that name is
			// already there, so an existing copy is kept and used instead.
			string edsFile = Path.Combine(_project.HWManager.CanOpenManager.EdsPath, Path.GetFileName(dialog.FileName));
			if (File.Exists(edsFile) == false)
			{
				File.Copy(dialog.FileName, edsFile);
			}

			ELSAVIAObject item = new ELSAVIAObject();
			item.ObjectType = objform.NewObjectName;
			item.ID = Convert.ToInt32(objform.NewObjectID);
            item.Version = objform.NewObjectVersion;
            item.Properties.CreateDefault(true);
			item.Tasks.CreateNew();
			item.CANOpenData = new EldeTro.CANOpen.ELSAVIAObjectCANOpenNodeData();
			item.EthercatData = null;

			// A device definition is built from the EDS copy and fills the new CANOpen data.
			// Properties were created with CreateDefault(true), unlike the plain add above.
			ELSAVIAServiceManager.SettingsService.CanopenDefinitionDeviceManager.CreateFromEds(edsFile).SetObjectCANOpenData(item.CANOpenData);

			string fileName = Path.Combine(Path.GetDirectoryName(_project.ProjectFile), item.ObjectType + ".vco");
			item.Save(fileName, "");
		}
		/// <summary>
		/// Only modify requests are handled. A reference of object type in the objects manager is
		/// built from the object's file, with the object itself as Tag, and opened through
		/// SelectReference.
		/// </summary>
		void ObjectsPanel_ObjectModifyRequest(object sender, LORDEZO.Forms.Panels.ELSAVIAObjectsPanelEventArgs e)
		{
			if (e.ModifyRequest == true)
			{
				ELSAVIAReference reference = new ELSAVIAReference();
				reference.ReferenceObjectType = ReferenceObjectType.rotOBJECT;
				reference.ManagerType = ManagerType.mtOBJECTS;
				reference.FileName = e.Object.FileName;
				reference.Tag = e.Object;
				SelectReference(reference);
				return;
			}
		}
		#endregion
	}
	
}
