/*
 * Hosts the main window's menu, toolbar and document-tab handlers, plus plugin loading and the
 * wiring between the form and the project manager. Most menu and toolbar handlers forward to a
 * shared project operation, so a menu item and its toolbar button run the same code. Plugin menu
 * clicks create an extension through _piManager; document extensions report back through Started,
 * Modified and Saved, and are hosted in ELSAVIAExtensionForm windows inside mainDockPanel.
 * _project is the state shared by nearly every handler, so InitializeProjectManager must run
 * before any of them. It needs the panel fields to exist already, because it hands the new manager
 * to them.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;
using System.IO;

using WeifenLuo.WinFormsUI.Docking;

using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Finder;
using LORDEZO.Core.Bookmarks;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Services.Help;

using LORDEZO.Forms;
using LORDEZO.Forms.Panels;
using LORDEZO.Forms.Wizard;
using LORDEZO.Forms.Bookmarks;
using LORDEZO.Forms.Dialogs;

using Velrazo;
using Velrazo.Globalization;
using Velrazo.Forms;
using Velrazo.BugTracker;
using Velrazo.UpdateChecker;
using Velrazo.Core;

using Velrazo.Core.Globalization;

using ValmeTix.Forms.Editors;

using PxEtCatConfig;
using ValmeTix;

using EldeTro;

using FastColoredTextBoxNS;

namespace LORDEZO
{
    public partial class MainForm :Form, IPluginsManagerLogger, IVTBOutput, IVTBHelpProvider, IVTBBookmarksListProvider, IVTBFindListProvider, IVTBErrorListProvider, 
        IValmeTixToolbarProvider, IPxEtCatProvider
    {
        #region Private Methods

        #region Event Manager 

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The form is shown before the splash screen closes, so a window is already on screen
            // when the splash goes away. Activate then brings it to the front and gives it focus.
            Show();
            Velrazo.SplashScreen.PxSplashScreenClass.CloseSplashScreen();
            Activate();

            //Imposto lo stile di toolstrip VS
            SetSchema(VSToolStripExtender.VsVersion.Vs2012);
            // The toolstrip schema is set before the renderer is enabled, and both use the same
            // VS2012 version.
            EnableVSRenderer(VSToolStripExtender.VsVersion.Vs2012);
        }

        #region Plugins

        /// <summary>
        /// Builds the plugins manager, loads plugins from the configured plugins path and adds
        /// their menu entries. It then publishes the manager globally.
        /// </summary>
        private void LoadPlugins()
        {
            _piManager = new PluginsManager();
            // The logger is set before Load, so messages produced while loading go to this form,
            // which implements IPluginsManagerLogger.
            _piManager.Logger = this;
            _piManager.Load(ELSAVIAServiceManager.SettingsService.PluginsPath);

            // The menus are built before the manager is published in ELSAVIASettings, so anything
            // reading PIManager sees a manager whose menu entries already exist.
            CreatePluginsMenu();

            //Rendo disponibile il gestore dei plugins
            ELSAVIASettings.Instance.PIManager = _piManager;
        }

        /// <summary>
        /// Does nothing when no plugins manager exists yet. Otherwise the manager adds its entries
        /// under menuMain and miStrumenti, and each entry is wired to OnPluginMenuClick.
        /// </summary>
        private void CreatePluginsMenu()
        {
            if (_piManager == null)
                return;

            _piManager.GeneratePluginsMenus(menuMain, miStrumenti, OnPluginMenuClick);
            // miStrumenti is passed to localeMng only after the plugin entries have been added, so
            // the new items are included in what it receives.
            localeMng.AddControl(miStrumenti);
        }

        #endregion

        #region Menu - Plugins

        /// <summary>
        /// Each plugin menu item carries its PluginObjectData in Tag. The handler quietly ignores
        /// any sender that is not a menu item, or whose Tag is empty or of another type.
        /// </summary>
        private void OnPluginMenuClick(object sender, EventArgs e)
        {
            ToolStripMenuItem miSender = sender as ToolStripMenuItem;
            if (miSender == null)
                return;

            if (miSender.Tag == null)
                return;

            PluginObjectData pData = miSender.Tag as PluginObjectData;
            if (pData == null)
                return;

            // A new extension object is created on every click, so two clicks give two separate
            // instances.
            IVTBExtension extension = _piManager.CreateObject(pData) as IVTBExtension;

            // If the created object is missing or does not implement IVTBExtension, an error box
            // is shown and nothing else happens.
            if (extension == null)
            {
                MessageBox.Show("Estensione non valida",
                    Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Only document view extensions are wired and started here. Any other valid extension
            // is created and then left unused by this handler.
            if (extension is IVTBDocumentViewExtension)
            {
                (extension as IVTBDocumentViewExtension).Started += new Started(Extension_Started);
                (extension as IVTBDocumentViewExtension).Modified += new Modified(Extension_Modified);
                (extension as IVTBDocumentViewExtension).Saved += new Saved(Extension_Saved);

                (extension as IVTBDocumentViewExtension).Init(_project);
                (extension as IVTBDocumentViewExtension).Run();
            }
        }

        /// <summary>
        /// Finds the dock form hosting the extension that raised the event and refreshes that
        /// form's text from the extension's current Title. When no hosting form is found, nothing
        /// changes.
        /// </summary>
        private void Extension_Modified(object sender, bool modify)
        {
            IVTBDocumentViewExtension extension = sender as IVTBDocumentViewExtension;

            ELSAVIAExtensionForm form = FindDocumentFromExtension(extension);
            if (form != null)
            {
                form.UpdateText(extension.Title);
            }
        }

        /// <summary>
        /// Only a ELSAVIAObject payload triggers a refresh. Every project object that has a matching
        /// custom object in the target manager, looked up by file name and ID, is rebased on it.
        /// </summary>
        private void Extension_Saved(object sender, object objSaved)
        {
            if (objSaved is ELSAVIAObject)
            {
                ELSAVIAObject objFromExtension = objSaved as ELSAVIAObject;
                if (objFromExtension == null)
                    return;

                if (objFromExtension != null)
                {
                    //Aggiorno tutti gli oggetti di progetto
                    foreach (ELSAVIAObject obj in _project.ProjectObjects)
                    {
                        // Each project object is matched against the target manager's custom
                        // objects by both file name and ID. An object with no match is left
                        // untouched.
                        ELSAVIAObject baseObject = _project.TargetObjectsManager.FindCustomObject(obj.FileName, obj.ID);
                        if (baseObject != null)
                        {
                            // The base object is replaced first, and then the property data and
                            // event data are refreshed from it, in that order.
                            obj.UpdateBaseObject(baseObject);
                            obj.UpdatePropertiesDataFromBase(baseObject);
                            obj.UpdateEventsDataFromBase(baseObject);

                            // The project is marked modified once for each matched object. If
                            // nothing matches, the modified flag is not changed by this loop.
                            _project.Modified = true;
                        }
                    }

                    //Aggiorno le informazioni per il completamento
                    _project.CodeCompletionDatabase.UpdateCompletionObjectsData();
                }
            }
        }

        /// <summary>
        /// Raised by a document extension when it starts: its control is wrapped in a dockable
        /// ELSAVIAExtensionForm and shown in the main dock panel.
        /// </summary>
        private void Extension_Started(object sender, EventArgs e)
        {
            IVTBExtension extension = sender as IVTBExtension;
            if (extension == null)
                return;

            // Only extensions of type Document get a hosting form. Other types are ignored.
            if (extension.PluginType == ExtensionType.Document)
            {
                IVTBViewExtension viewExtension = extension as IVTBViewExtension;
                // An extension without a control has nothing to dock, so no form is created.
                if (viewExtension.Control == null)
                    return;

                ELSAVIAExtensionForm form = new ELSAVIAExtensionForm();
                form.Extension = viewExtension;

                // If the form fails to initialize, it is never shown and the extension stays
                // without a window.
                if (!form.Initialize())
                    return;
                form.Show(mainDockPanel);

                // TabText and the debugger handling apply only to document view extensions. A
                // plain view extension keeps whatever tab text the form gave it.
                IVTBDocumentViewExtension docViewExtension = viewExtension as IVTBDocumentViewExtension;
                if (docViewExtension != null)
                {
                    //Documento di debug --> Aggiorno lo stato
                    if (docViewExtension.FileName == ELSAVIADocumentNames.Debugger)
                    {
                        // The debugger document is restored to the dock state remembered in
                        // _lastDebugDockState. It also loses its close button, so the user cannot
                        // close it from the tab.
                        form.DockState = _lastDebugDockState;
                        form.CloseButton = false;
                    }

                    string locTitle = Locale.Instance[docViewExtension.Title];
                    form.TabText = Locale.Instance[locTitle];
                }
            }
        }

        #endregion

        #region Start Page

        /// <summary>
        /// Opens the start page only when the ShowInitPage setting is on. Each call creates and
        /// docks a new StartPageForm.
        /// </summary>
        private void LoadStartPage(bool force)
        {
            if (!ELSAVIAServiceManager.SettingsService.ShowInitPage)
                return;

            StartPageForm frm = new StartPageForm();
            frm.Show(mainDockPanel);
        }

        #endregion

        #region Command Extensions

        private void InitializeCommandExtensions()
        {

        }

        /// <summary>
        /// The clicked menu item's Tag holds the command extension to run. A sender of another
        /// kind, or a Tag of another type, is ignored.
        /// </summary>
        private void CommandExt_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem miTemp = sender as ToolStripMenuItem;
            if (miTemp == null)
                return;

            IVTBCommandExtension extension = miTemp.Tag as IVTBCommandExtension;
            if (extension == null)
                return;

            extension.Run();
        }

        #endregion

        #region Menu

        private void miFileNewProject_Click(object sender, EventArgs e)
        {
            CreateProject();
        }

        private void miFileOpenProject_Click(object sender, EventArgs e)
        {
            LoadProject();
        }

        private void miFileImportProject_Click(object sender, EventArgs e)
        {
            ImportProject();
        }

        private void miFileSaveProject_Click(object sender, EventArgs e)
        {
            // Plain save passes an empty file name and false for both flags. Save As passes the
            // chosen path and true as the third argument.
            SaveProject(string.Empty, false, false);
        }

        private void miFileSaveProjectAs_Click(object sender, EventArgs e)
        {
            // The dialog uses the project's file filter. Cancelling leaves the project unsaved.
            SaveFileDialog fDlg = new SaveFileDialog();
            fDlg.Filter = _project.ProjectfileFilter;
            if (fDlg.ShowDialog() != DialogResult.OK)
                return;

            SaveProject(fDlg.FileName, false, true);
        }

        private void miFileCreateTemplate_Click(object sender, EventArgs e)
        {
            CreateTemplate();
        }

        private void miFileClose_Click(object sender, EventArgs e)
        {
            CloseProject();
        }

        private void miFilePrint_Click(object sender, EventArgs e)
        {
            PrintProject();
        }

        private void miFileExit_Click(object sender, EventArgs e)
        {
            // Closing the form goes through the normal form-closing path rather than ending the
            // process directly.
            Close();
        }

        private void miEditRedo_Click(object sender, EventArgs e)
        {
            Redo();
        }

        private void miEditUndo_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void miEditCut_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void miEditCopy_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void miEditPaste_Click(object sender, EventArgs e)
        {
            Paste();
        }

        private void miEditDelete_Click(object sender, EventArgs e)
        {
            Delete();
        }

        private void miEditSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        private void miEditBookmarksToogle_Click(object sender, EventArgs e)
        {
            ToogleBookmark();
        }

        private void miEditBookmarksPrev_Click(object sender, EventArgs e)
        {
            GotoBookmark(BookmarkDirection.Prev);
        }

        private void miEditBookmarksNext_Click(object sender, EventArgs e)
        {
            GotoBookmark(BookmarkDirection.Next);
        }

        private void miEditBookmarksClear_Click(object sender, EventArgs e)
        {
            ClearBookmarks();
        }

        private void miEditBookmarkGotoLine_Click(object sender, EventArgs e)
        {
            GotoPosition();
        }

        private void miEditFind_Click(object sender, EventArgs e)
        {
            Find();
        }

        /// <summary>
        /// The menu command passes true to FindInProject, while the toolbar button tpFindInProject
        /// passes false.
        /// </summary>
        private void miFindInProject_Click(object sender, EventArgs e)
        {
            FindInProject(true);
        }

        private void miEditReplace_Click(object sender, EventArgs e)
        {
            Replace();
        }

        private void miEditReplaceInProject_Click(object sender, EventArgs e)
        {
            ReplaceInProject(true);
        }

        private void miFindUnusedVars_Click(object sender, EventArgs e)
        {
            FindUnusedVars(true);
        }

        private void miEditAdvancedCommentSelection_Click(object sender, EventArgs e)
        {
            // Comment and uncomment send the same editor command to the current content. Argument
            // 1 comments the selection and argument 0 uncomments it.
            SendCommandToCurrentContent(Commands.TextEditorComment, new object[] { 1 });
        }

        private void miEditAdvancedUncommentSelection_Click(object sender, EventArgs e)
        {
            SendCommandToCurrentContent(Commands.TextEditorComment, new object[] { 0 });
        }

        private void miProjectAddNewModule_Click(object sender, EventArgs e)
        {
            AddNewModule();
        }

        private void miProjectObjsBrowser_Click(object sender, EventArgs e)
        {
            ShowProjectObjectsBrowser();
        }

        private void miProjectVariables_Click(object sender, EventArgs e)
        {
            ShowProjectVariables();
        }

        private void miProjectStructures_Click(object sender, EventArgs e)
        {
            ShowProjectStructures();
        }

        private void miProjectHWConfiguration_Click(object sender, EventArgs e)
        {
            ShowHardwareConfiguration();
        }

        private void miProjectCANOpenConfiguration_Click(object sender, EventArgs e)
        {
            // Both the menu and the toolbar call ConfigureCANOpen and DriveDataSettings with null.
            ConfigureCANOpen(null);
        }

        private void miProjectEthercatConfiguration_Click(object sender, EventArgs e)
        {
            ConfigureEthercat();
        }

        private void miProjectDrivesSettings_Click(object sender, EventArgs e)
        {
            DriveDataSettings(null);
        }

        private void miProjectCompile_Click(object sender, EventArgs e)
        {
            CompileProject();
        }

        private void miProjectDownload_Click(object sender, EventArgs e)
        {
            SendProjectData();
        }

        private void miProjectDownloadCode_Click(object sender, System.EventArgs e)
        {
            ManageDownloadProjectCode();
        }

        private void miProjectSettings_Click(object sender, EventArgs e)
        {
            MenageProjectSettings();
        }

        private void miProjectConfigurations_Click(object sender, EventArgs e)
        {
            MenageProjectConfigurations();
        }

        private void miProjectUpdateObjects_Click(object sender, EventArgs e)
        {
            MenageProjectObjectsUpdate();
        }

        private void miDebugBreakpointsToogle_Click(object sender, EventArgs e)
        {
            ToogleBreakpoint();
        }

        /// <summary>
        /// Each View handler docks its panel only when it is hidden. A panel that is already
        /// visible stays where it is.
        /// </summary>
        private void miViewProject_Click(object sender, EventArgs e)
        {
            if (!_projectPanel.Visible)
                _projectPanel.Show(mainDockPanel);
        }

        private void miViewFunctions_Click(object sender, EventArgs e)
        {
            if (!_functionsPanel.Visible)
                _functionsPanel.Show(mainDockPanel);
        }

        private void miViewObjects_Click(object sender, EventArgs e)
        {
            if (!_objectsPanel.Visible)
                _objectsPanel.Show(mainDockPanel);
        }

        private void miViewOutput_Click(object sender, EventArgs e)
        {
            if (!_outputPanel.Visible)
                _outputPanel.Show(mainDockPanel);
        }

        private void miViewFind_Click(object sender, EventArgs e)
        {
            if (!_findPanel.Visible)
                _findPanel.Show(mainDockPanel);
        }

        /// <summary>
        /// The toolbar items only ever make a toolbar visible. Hiding is not handled here.
        /// </summary>
        private void miViewToolbarsMain_Click(object sender, EventArgs e)
        {
            if (!mainToolBar.Visible)
                mainToolBar.Visible = true;
        }

        private void miViewToolbarsBookmark_Click(object sender, EventArgs e)
        {
            if (!bookmarksToolBar.Visible)
                bookmarksToolBar.Visible = true;
        }

        private void miViewBookmarks_Click(object sender, EventArgs e)
        {
            if (!_bookmarksPanel.Visible)
                _bookmarksPanel.Show(mainDockPanel);
        }

        private void miViewErrors_Click(object sender, EventArgs e)
        {
            if (!_errPanel.Visible)
                _errPanel.Show(mainDockPanel);
        }

        private void miViewToolbox_Click(object sender, EventArgs e)
        {
            if (!_toolboxPanel.Visible)
                _toolboxPanel.Show(mainDockPanel);
        }

        private void miStrumentiOpzioni_Click(object sender, EventArgs e)
        {
            MenageOptions();
        }

        private void miStrumentiTargets_Click(object sender, EventArgs e)
        {
            MenageTargets();
        }

        private void miStrumentiPlugins_Click(object sender, EventArgs e)
        {
            MenagePlugins();
        }

        private void miStrumentiEsterniGestisci_Click(object sender, EventArgs e)
        {
            MenageExternTools();
        }

        private void miStrumentiAggiornamentiControllo_Click(object sender, EventArgs e)
        {
            MenageCheckUpdate();
        }

        private void miStrumentiAggiornamentiRipristino_Click(object sender, EventArgs e)
        {
            MenageRestoreOldVersion();
        }

        private void miHelpManual_Click(object sender, EventArgs e)
        {
            ShowApplicationHelp(new ELSAVIAHelpReference(string.Empty));
        }

        private void miHelpAbout_Click(object sender, EventArgs e)
        {
            //Info Form
            AboutBox frm = new AboutBox();
            // The owner is set so the modal About box belongs to the main window.
            frm.Owner = this;
            frm.ShowDialog();
        }

        /// <summary>
        /// The tip is sent only if the dialog returns OK. The title and description are joined with
        /// a newline, and the attached file is sent with them.
        /// </summary>
        private void miHelpSendTip_Click(object sender, EventArgs e)
        {
            TipsAndBugsForm frm = new TipsAndBugsForm();
            frm.Text = Locale.Instance["@_Invia un suggerimento..."];
            if (frm.ShowDialog() != DialogResult.OK)
                return;

            // A wait cursor is shown while the send call runs, and the default cursor is restored
            // after it returns.
            Cursor = Cursors.WaitCursor;
            Program.SendRequestFeature(frm.Title + "\n" + frm.Description, frm.File);
            Cursor = Cursors.Default;
        }

        private void miHelpSendBug_Click(object sender, EventArgs e)
        {
            // Works the same way as the tip handler, but the text goes through Program.SendBug.
            TipsAndBugsForm frm = new TipsAndBugsForm();
            frm.Text = Locale.Instance["@_Segnala un problema..."];
            if (frm.ShowDialog() != DialogResult.OK)
                return;

            Cursor = Cursors.WaitCursor;
            Program.SendBug(frm.Title + "\n" + frm.Description, frm.File);
            Cursor = Cursors.Default;
        }

        #endregion

        #region Toolbar

        private void tbNewProject_Click(object sender, EventArgs e)
        {
            CreateProject();
        }

        private void tbOpenProject_Click(object sender, EventArgs e)
        {
            LoadProject();
        }

        /// <summary>
        /// This shares the save path used by the File menu's plain save.
        /// </summary>
        private void tbSave_Click(object sender, EventArgs e)
        {
            SaveProject(string.Empty, false, false);
        }

        private void tbPrint_Click(object sender, EventArgs e)
        {
            PrintProject();
        }

        private void tpUndo_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void tpRedo_Click(object sender, EventArgs e)
        {
            Redo();
        }

        private void tpCut_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void tpCopy_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void tpPaste_Click(object sender, EventArgs e)
        {
            Paste();
        }

        private void tpDelete_Click(object sender, System.EventArgs e)
        {
            Delete();
        }

        private void tpFind_Click(object sender, EventArgs e)
        {
            Find();
        }

        private void tpFindInProject_Click(object sender, EventArgs e)
        {
            // The toolbar passes false here, while the menu version of FindInProject passes true.
            FindInProject(false);
        }

        private void tbProjectSettings_Click(object sender, EventArgs e)
        {
            MenageProjectSettings();
        }

        private void tbObjsBrowser_Click(object sender, EventArgs e)
        {
            ShowProjectObjectsBrowser();
        }

        private void tsbtnCANOpenConfig_Click(object sender, System.EventArgs e)
        {
            ConfigureCANOpen(null);
        }

        private void tsbtnEtercatConfig_Click(object sender, EventArgs e)
        {
            ConfigureEthercat();
        }

        private void tsbtnDrivesSettings_Click(object sender, EventArgs e)
        {
            DriveDataSettings(null);
        }

        private void tbCompile_Click(object sender, EventArgs e)
        {
            CompileProject();
        }

        private void tbSendData_Click(object sender, EventArgs e)
        {
            SendProjectData();
        }

        private void tbDownloadCode_Click(object sender, EventArgs e)
        {
            ManageDownloadProjectCode();
        }

        private void tbToogleBookmark_Click(object sender, EventArgs e)
        {
            ToogleBookmark();
        }

        private void tbPrevBookmark_Click(object sender, EventArgs e)
        {
            GotoBookmark(BookmarkDirection.Prev);
        }

        private void tbNextBookmark_Click(object sender, EventArgs e)
        {
            GotoBookmark(BookmarkDirection.Next);
        }

        private void tbClearBookmarks_Click(object sender, EventArgs e)
        {
            ClearBookmarks();
        }

        private void tbGotoPosition_Click(object sender, EventArgs e)
        {
            GotoPosition();
        }

        private void tbToogleBreakpoint_Click(object sender, EventArgs e)
        {
            ToogleBreakpoint();
        }

        /// <summary>
        /// Changing the configuration combo has no effect while there is no project or while the
        /// project is closed.
        /// </summary>
        private void cbCurrentConfiguration_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_project == null)
                return;

            if (!_project.Opened)
                return;

            // An item that is not an ELSAVIAProjectConfiguration is ignored. Otherwise the
            // configuration is applied by name and the project is marked modified.
            ELSAVIAProjectConfiguration cfg = cbCurrentConfiguration.SelectedItem as ELSAVIAProjectConfiguration;
            if (cfg == null)
                return;

            _project.SetConfiguration(cfg.Name);
            _project.Modified = true;
        }

        #endregion

        #region Menu documenti

        /// <summary>
        /// Every opening of this context menu is cancelled, so it never appears through this event.
        /// </summary>
        private void contextDocuments_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Closes only the active document, through its dock handler. Nothing happens when no
        /// document is active.
        /// </summary>
        private void cmDocumentsClose_Click(object sender, EventArgs e)
        {
            // Close the current document
            IDockContent content = mainDockPanel.ActiveDocument;
            if (content == null)
                return;

            content.DockHandler.Close();
        }

        private void cmDocumentsCloseAll_Click(object sender, System.EventArgs e)
        {
            CloseAllDocuments();
        }

        private void cmDocumentsCloseAllNotThis_Click(object sender, EventArgs e)
        {
            // The active document is captured before the loop so it can be skipped in the non-MDI
            // branch.
            IDockContent activeContent =  mainDockPanel.ActiveDocument;

            if (mainDockPanel.DocumentStyle == DocumentStyle.SystemMdi)
            {
                foreach (Form form in MdiChildren)
                    form.Close();
            }
            else
            {
                // The loop walks an array of the documents rather than the live collection, which
                // each Close changes.
                foreach (IDockContent content in mainDockPanel.DocumentsToArray())
                {
                    if (activeContent != content)
                        content.DockHandler.Close();
                }
            }
        }

        #endregion

        #region Project Manager

        /// <summary>
        /// Creates the project manager and subscribes the form to its events. The manager is then
        /// handed to the project, functions and toolbox panels and published as the global project.
        /// </summary>
        private void InitializeProjectManager()
        {
            //Init
            _project = new ELSAVIAProjectManager();

            //Per la GUI
            _project.ProjectLoading += new ProjectLoading(ProjectManager_ProjectLoading);
            // The load, import, save, backup, restore, close, generation, debug and target events
            // are all attached before the manager is given to any panel. As a result, no manager
            // event can fire without the form listening.
            _project.ProjectLoadingFail += new ProjectLoadingFail(ProjectManager_ProjectLoadingFail);
            _project.ProjectLoaded += new ProjectLoading(ProjectManager_ProjectLoaded);

            //Importazione progetti
            _project.ProjectImporting += new ProjectImporting(ProjectManager_ProjectImporting);
            _project.ProjectImported += new ProjectImported(ProjectManager_ProjectImported);
            _project.ProjectImportFail += new ProjectImportFail(ProjectManager_ProjectImportFail);

            //Da notificare
            _project.ProjectModified += new ProjectModified(ProjectManager_ProjectModified);
            _project.ProjectSaving += new ProjectSaving(ProjectManager_ProjectSaving);
            _project.ProjectSavingFail += new ProjectSavingFail(ProjectManager_ProjectSavingFail);
            _project.ProjectSaved += new ProjectSaved(ProjectManager_ProjectSaved);
            _project.ProjectTemplateOverrideRequest += new ProjectTemplateOverrideResquest(ProjectManager_ProjectTemplateOverrideRequest);
            
            //Backup progetto
            _project.ProjectStartBackup += new ProjectStartBackup(ProjectManager_ProjectStartBackup);
            _project.ProjectEndBackup += new ProjectEndBackup(ProjectManager_ProjectEndBackup);

            //Ripristino progetto da bk
            _project.ProjectStartRestore += new ProjectStartRestore(ProjectManager_ProjectStartRestore);
            _project.ProjectEndRestore += new ProjectEndRestore(ProjectManager_ProjectEndRestore);

            _project.ProjectClosing += new ProjectClosing(ProjectManager_ProjectClosing);
            _project.ProjectClosed += new ProjectClosed(ProjectManager_ProjectClosed);
            
            _project.PagesManagerChanged += new PagesManagerChanged(ProjectManager_PagesManagerChanged);
            _project.ProjectObjectSelected += new ProjectObjectSelected(ProjectManager_ProjectObjectSelected);

            _project.ProjectGenerating += new ProjectGenerating(ProjectManager_ProjectGenerating);
            _project.ProjectGenerated += new ProjectGenerated(ProjectManager_ProjectGenerated);
            _project.ProjectGenerationFailed += new ProjectGenerationFailed(ProjectManager_ProjectGenerationFailed);

            _project.ProjectGotoDefinitionRequest += new ProjectGotoDefinitionRequest(Project_ProjectGotoDefinitionRequest);
            _project.ProjectPOURemoved += new ProjectPOURemoved(Project_ProjectPOURemoved);

            //Per il debug
            _project.ProjectDebugStarted += new ProjectDebugStarted(Project_ProjectDebugStarted);
            _project.ProjectDebugStopped += new ProjectDebugStopped(Project_ProjectDebugStopped);
            _project.ProjectDebugError += new ProjectDebugError(Project_ProjectDebugError);

            _project.ProjectTargetChanging += new ProjectTargetChanging(Project_ProjectTargetChanging);
            _project.ProjectTargetChanged += new ProjectTargetChanged(Project_ProjectTargetChanged);            

            // These assignments need the panel fields to already exist when this method runs.
            _projectPanel.Project = _project;
            _functionsPanel.Project = _project;
            _toolboxPanel.Project = _project;

            //Mi ricordo il progetto per l'app globale
            ELSAVIAGlobalProject.GlobalProject = _project;
        }

        private void CreateProject()
        {
            // The shared output is cleared before the wizard opens, so only messages from this
            // creation attempt remain.
            ELSAVIAServiceManager.SettingsService.Output.Clear();
            ELSAVIAProjectWizardForm frm = new ELSAVIAProjectWizardForm();
            // The wizard starts at the last path used for a new project.
            frm.Data.ProjectPath = ELSAVIASettings.Instance.LastPrjNewPath;
            if (frm.ShowDialog() != DialogResult.OK)
                return;

            // If creation fails, a localized error is printed and the output panel is brought up
            // so the user sees it.
            if (!_project.Create(frm.Data))
            {
                ELSAVIAServiceManager.SettingsService.Output.PrintLine(ELSAVIAServiceManager.LocaleService["@_Errore nella creazione del progetto"]);
                ShowOutputPanel();
                return;
            }
        }

        private void LoadProject()
        {
            OpenFileDialog oDlg = new OpenFileDialog();
            // The dialog filters on the current project file type. Cancelling does nothing.
            oDlg.Filter = _project.ProjectfileFilter;
            if (oDlg.ShowDialog() != DialogResult.OK)
                return;

            // An old-format project is never loaded directly. The user is offered an import
            // instead, and the method returns whether they answer yes or no.
            if (_project.IsOldProject(oDlg.FileName))
            {
                if (MessageBox.Show(Locale.Instance["@_Tentativo di aprire un vecchio progetto. Importare progetto?"],
                    Locale.Instance["@_Apertura progetto"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    _project.ImportOldProject(oDlg.FileName);
                }

                return;
            }

            // A file in the current format goes on to the overload, which also checks the
            // extension.
            string fileName = oDlg.FileName;
            LoadProject(fileName);
        }

        /// <summary>
        /// Loads a project file after checking its extension.
        /// </summary>
        private void LoadProject(string filename)
        {
            string filePath = filename;

            // The extension check ignores case, so a file whose extension differs only in letter
            // case counts as matching. If the user declines the correction, loading continues with
            // the original path.
            if (string.Compare(Path.GetExtension(filePath), _project.ProjectExtension, true) != 0)
            {
                if (MessageBox.Show(Locale.Instance["@_Estensione file progetto non corretta. Correggere?"],
                        Locale.Instance["@_Apertura progetto"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // CorrectExtension takes the path by reference, so a successful correction
                    // changes the path that is loaded. On failure an error box is shown and
                    // nothing is loaded.
                    if (!_project.CorrectExtension(ref filePath))
                    {
                        MessageBox.Show(Locale.Instance["@_Errore nel cambio di estensione del file"],
                            Locale.Instance["@_Apertura progetto"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            // A wait cursor is shown around the Load call, and the default cursor is restored
            // after Load returns.
            SetCursorAsync(Cursors.WaitCursor);
            _project.Load(filePath);
            SetCursorAsync(Cursors.Default);
        }

        /// <summary>
        /// Creates a template from the open project. It requires the project to exist and be open.
        /// </summary>
        private void CreateTemplate()
        {
            if (_project == null)
                return;

            if (!_project.Opened)
                return;

            //Trovo il path per i template
            string projectPath = ELSAVIAServiceManager.SettingsService.TemplatesPath;

            ELSAVIACreateTemplateForm frm = new ELSAVIACreateTemplateForm();

            //Target corrente
            IVTBTarget target = _project.CurrentTarget;

            // The suggested folder is the templates path combined with the current target's name.
            // For example, templates path "Templates" and target "X" give "Templates\X".
            string templatefolder = System.IO.Path.Combine(projectPath, target.Name);
            frm.TemplateFolder = templatefolder;
            if (frm.ShowDialog() != DialogResult.OK)
                return;

            // The project is saved before the template is created. If the save returns false, no
            // template is made.
            if (!SaveProject(string.Empty, false, false))
                return;

            // The template is created from the folder, name and description entered in the dialog,
            // not from the suggested folder.
            _project.CreateTemplate(frm.TargetFolder, frm.ProjectName, frm.ProjectDescription);
        }

        /// <summary>
        /// Imports a project in the old format, which the user picks with a dialog that uses the
        /// old-project filter.
        /// </summary>
        private void ImportProject()
        {
            OpenFileDialog oDlg = new OpenFileDialog();
            oDlg.Filter = _project.OldProjectfileFilter;
            if (oDlg.ShowDialog() != DialogResult.OK)
                return;

            _project.ImportOldProject(oDlg.FileName);
        }

        /// <summary>
        /// A null or empty file name makes this overload ask the user for the file. A non-empty
        /// name is imported without showing any dialog.
        /// </summary>
        private void ImportProject(string filename)
        {
            string filePath = filename;

            if (string.IsNullOrEmpty(filePath))
            {
                OpenFileDialog oDlg = new OpenFileDialog();
                oDlg.Filter = _project.OldProjectfileFilter;
                if (oDlg.ShowDialog() != DialogResult.OK)
                    return;

                filePath = oDlg.FileName;
            }

            _project.ImportOldProject(filePath);
        }

        /// <summary>
        /// Saves only documents hosted by a ELSAVIAExtensionForm whose extension is a document view
        /// extension; an empty name is passed so each one saves to its current file.
        /// </summary>
        private void SaveAllOpenDocuments()
        {
            // Other kinds of dock content in the document area are skipped without being saved.
            foreach (IDockContent content in mainDockPanel.Documents)
            {
                if (content is ELSAVIAExtensionForm)
                {
                    ELSAVIAExtensionForm form = content as ELSAVIAExtensionForm;
                    if (form.Extension is IVTBDocumentViewExtension)
                    {
                        IVTBDocumentViewExtension extension = form.Extension as IVTBDocumentViewExtension;
                        if (extension == null)
                            continue;

                        extension.Save(string.Empty);
                    }
                }
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
