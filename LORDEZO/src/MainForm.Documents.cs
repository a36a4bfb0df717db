/*
 * Manages the main window's docked documents and routes editor commands from the menus and
 * toolbars. A reference to open is matched by file name against the documents already docked, and
 * a match is shown and focused. Otherwise the plugin manager creates a view from the file's
 * extension, the view is given its Started/Modified/Saved handlers, and it is initialized, loaded
 * and run. Bookmark, find and replace commands go to the active document's view. The same form
 * also wires the toolbars, the recent-files menu, the external tools menu, the title bar and the
 * cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using System.Windows.Forms;

using Velrazo.Core.Globalization;
using Microsoft.Win32;
using Velrazo.BugTracker;

using LORDEZO.Core.Plugins;

using WeifenLuo.WinFormsUI.Docking;

using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services.Logging;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Finder;
using LORDEZO.Core.Replacer;
using LORDEZO.Core.Services.ExtTools;
using LORDEZO.Core.Bookmarks;

using LORDEZO.Debugger;

using LORDEZO.Forms.Panels;

using ValmeTix;
using ValmeTix.Forms.Editors;
using ValmeTix.Forms.Editors.Graphic;

using Velrazo.Framework.Forms;
using LORDEZO.Core.Services.Updater;
using Velrazo.UpdateChecker;

namespace LORDEZO
{
	public partial class MainForm : System.Windows.Forms.Form, IPluginsManagerLogger, IVTBOutput, IVTBHelpProvider, 
														IVTBBookmarksListProvider, IVTBFindListProvider, IVTBErrorListProvider,
														IValmeTixToolbarProvider, PxEtCatConfig.IPxEtCatProvider
	{
		/// <summary>
		/// Deletes an object definition's file beside the project file. It first asks the user to
		/// confirm, then refuses while the project still holds any object of that type. Nothing
		/// happens when the file is absent, and a failed delete is dropped without a message.
		/// </summary>
		private void ObjectsPanel_ObjectDeleteRequest(object sender, ELSAVIAObjectsPanelEventArgs e)
		{
			if(e.Object == null)
				return;

			if(MessageBox.Show(Locale.Instance["@_Eliminare l'oggetto selezionato ?"], Locale.Instance["@_Elimina oggetto"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
				return;

			// The project must have no objects of this type before the definition can go;
			// otherwise the user gets an error and nothing is deleted.
			if(_project.ProjectObjects.HasObjectOfType(e.Object.ObjectType))
			{
				MessageBox.Show(Locale.Instance["@_Prima eliminare tutti gli oggetti dello stesso tipo presenti nel progetto"], Locale.Instance["@_Errore"], MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The object's file name is taken as relative to the folder of the project file, e.g.
			// project C:\prj\a.prj and file x.obj give C:\prj\x.obj.
			string prjObjFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_project.ProjectFile), e.Object.FileName);

			if(!System.IO.File.Exists(prjObjFile))
				return;

			try
			{
				System.IO.File.Delete(prjObjFile);
			}
			catch
			{
			}
		}

		private void ObjectsPanel_ObjectAddToProjectRequest(object sender, ELSAVIAObjectsPanelEventArgs e)
		{
			// The project receives a clone, so later changes to the panel's object do not reach
			// the project's copy.
			ELSAVIAObject newObj = e.Object.Clone();
			_project.AddObject(newObj);
		}

		#region MainDockPanel Events
		/// <summary>
		/// When the objects panel becomes active and a project is open, this expands the objects
		/// node in the project tree. It skips that step when the active document is a view whose
		/// file name contains "$objects$".
		/// </summary>
		private void mainDockPanel_ActiveContentChanged(object sender, EventArgs e)
		{
			if(mainDockPanel.ActiveContent == _objectsPanel)
			{
				if(_project == null)
					return;

				if(!_project.Opened)
					return;

				// SelectedExtension is null unless the active document is exactly an
				// ELSAVIAExtensionForm, so in every other case the node is opened.
				IVTBExtension ext = SelectedExtension;
				if(ext != null)
					if(ext.PluginType == ExtensionType.View)
					{
						IDockContent dc = mainDockPanel.ActiveDocument;
						if(dc is ELSAVIAExtensionForm)
						{
							ELSAVIAExtensionForm elsaviaForm = dc as ELSAVIAExtensionForm;
							if(elsaviaForm.Extension is IVTBDocumentViewExtension2)
								if((elsaviaForm.Extension as IVTBDocumentViewExtension2).FileName.Contains("$objects$"))
									return;
						}
					}
				_projectPanel.OpenObjectsNode();
			}
		}

		/// <summary>
		/// Raises DocumentActivated with the view's control only for view-type extensions; other
		/// extensions and non-extension documents raise nothing.
		/// </summary>
		void mainDockPanel_ActiveDocumentChanged(object sender, EventArgs e)
		{
			IVTBExtension ext = SelectedExtension;

			if(ext == null)
				return;

			if(ext.PluginType == ExtensionType.View)
			{
				IVTBViewExtension viewer = ext as IVTBViewExtension;
				RaiseDocumentActivated(viewer.Control);
			}
		}
		#endregion

		private void InitializeToolStrips()
		{
			// The item indices must match the toolbar layout: item 0 toggles, 1 goes to the
			// previous, 2 to the next bookmark, 3 clears them, 4 goes to a line. Reordering the
			// items requires changing these indices.
			bookmarksToolBar.ImageList = BookmarksManager.ImageList;
			bookmarksToolBar.Items[0].ImageKey = BookmarkType.Text.ToString();
			bookmarksToolBar.Items[1].ImageKey = BookmarkType.Prev.ToString();
			bookmarksToolBar.Items[2].ImageKey = BookmarkType.Next.ToString();
			bookmarksToolBar.Items[3].ImageKey = BookmarkType.RemoveAllText.ToString();
			bookmarksToolBar.Items[4].ImageKey = BookmarkType.GotoLine.ToString();

			// The debugger toolbar follows the same fixed-index rule: items 0, 1 and 2 map to
			// Start, Stop and Pause.
			debugToolbar.ImageList = ELSAVIAServiceManager.DebuggerService.ToolbarImageList;
			debugToolbar.Items[0].ImageKey = ELSAVIADebuggerCommand.Start.ToString();
			debugToolbar.Items[1].ImageKey = ELSAVIADebuggerCommand.Stop.ToString();
			debugToolbar.Items[2].ImageKey = ELSAVIADebuggerCommand.Pause.ToString();

			// The three editor toolbars take this form as provider, and each forwards its command
			// id to the current content without a parameter.
			networksToolbar.Provider = this;
			networksToolbar.EditorCommand += new ValmeTix.EditorCommand(NetworkToolbar_EditorCommand);
			
			graphToolbar.Provider = this;
			graphToolbar.EditorCommand += new ValmeTix.EditorCommand(GraphToolbar_EditorCommand);

			ldToolbar.Provider = this;
			ldToolbar.EditorCommand += new ValmeTix.EditorCommand(LadderToolbar_EditorCommand);

			// Raises the event with no document, so listeners begin in the state where nothing is
			// active.
			RaiseDocumentActivated(null);
		}

		private void NetworkToolbar_EditorCommand(object sender, ValmeTixEditorEventArgs e)
		{
			SendCommandToCurrentContent(e.CmdId, null);
		}

		private void GraphToolbar_EditorCommand(object sender, ValmeTixEditorEventArgs e)
		{
			SendCommandToCurrentContent(e.CmdId, null);
		}

		private void LadderToolbar_EditorCommand(object sender, ValmeTixEditorEventArgs e)
		{
			SendCommandToCurrentContent(e.CmdId, null);
		}



		public event ValmeTix.Forms.Editors.DocumentActivated DocumentActivated;
		/// <summary>
		/// Does nothing when no handler is attached; doc may be null.
		/// </summary>
		protected void RaiseDocumentActivated(object doc)
		{
			if(DocumentActivated != null)
			{
				DocumentActivated(this, doc);
			}
		}

		/// <summary>
		/// Returns the extension of the active document, or null when there is none. The exact type
		/// check means a subclass of ELSAVIAExtensionForm also yields null.
		/// </summary>
		protected IVTBExtension SelectedExtension
		{
			get
			{
				IDockContent ctrl = mainDockPanel.ActiveDocument;
				if(ctrl == null)
					return null;

				if(ctrl.GetType() != typeof(ELSAVIAExtensionForm))
					return null;

				return (ctrl as ELSAVIAExtensionForm).Extension;
			}
		}

		/// <summary>
		/// Each loop runs over a copied array, so closing forms does not change the collection
		/// being enumerated. In system MDI style the MDI children are closed; in any other style
		/// every dock document is closed through its handler.
		/// </summary>
		private void CloseAllDocuments()
		{
			if(mainDockPanel.DocumentStyle == DocumentStyle.SystemMdi)
			{
				System.Windows.Forms.Form[] forms = this.MdiChildren;
				foreach(Form f in forms)
					f.Close();
			}
			else
			{
				IDockContent[] forms = mainDockPanel.DocumentsToArray();
				foreach(IDockContent dc in forms)
					dc.DockHandler.Close();
			}
		}

		//*****************************************************************

		public void SelectReference(ELSAVIAReference reference)
		{
			// Dispatches a reference. Object references open an object view. The CANopen document
			// opens the CANopen configuration only while the project's CANopen manager is enabled,
			// and is otherwise ignored. Everything else is opened as a file.
			if(reference == null)
				return;

			if(reference.ReferenceObjectType == ReferenceObjectType.rotOBJECT)
			{
				SelectObjectReference(reference);
				return;
			}

			if(reference.FileName == ELSAVIADocumentNames.ProjectCANOpen)
			{
				if(!_project.HWManager.CanOpenManager.Enable)
					return;

				ConfigureCANOpen(reference);
				return;
			}

			SelectFileReference(reference);
		}

		/// <summary>
		/// Opens the file a reference points to, or focuses it if it is already open, then selects
		/// the referenced code in it. An empty file name does nothing. The first scan matches open
		/// views case-insensitively.
		/// </summary>
		public void SelectFileReference(ELSAVIAReference reference)
		{
			if(reference == null)
				return;

			if(string.IsNullOrEmpty(reference.FileName))
				return;

			string fullName = reference.DocName;

			ELSAVIALogging logging = ELSAVIAServiceManager.LoggingService;

			logging.Debug("DOC: -------------------- Openfile request ------------------");
			// Logs the full call stack at debug level, so the log shows where each open request
			// came from.
			logging.DebugFormatted("DOC: Stack -> {0}", System.Environment.StackTrace);
			logging.DebugFormatted("DOC: Request open file -> {0}", reference.FileName);

			// Cerco tra i documenti aperti se esiste già il file
			foreach(IDockContent dc in mainDockPanel.Documents)
			{
				if(dc is ELSAVIAExtensionForm)
				{
					ELSAVIAExtensionForm elsaviaForm = dc as ELSAVIAExtensionForm;

					if(elsaviaForm.Extension is IVTBDocumentViewExtension)
					{
						IVTBDocumentViewExtension docExt = elsaviaForm.Extension as IVTBDocumentViewExtension;

						logging.DebugFormatted("DOC: CheckOpened -> {0}", docExt.FileName);

						if(string.Compare(docExt.FileName, reference.FileName, true) == 0)
						{
							string tabText = Locale.Instance[docExt.Title];
							elsaviaForm.TabText = tabText;
							elsaviaForm.Text = tabText;
							elsaviaForm.Show(mainDockPanel);
							docExt.SelectCode(reference);

							logging.DebugFormatted("DOC: JustOpened -> {0}", docExt.FileName);
							return;
						}
						else if(reference.ReferenceObjectType == ReferenceObjectType.rotPOU)
						{
							string fileName = System.IO.Path.GetFileName(reference.FileName);
							if(string.Compare(docExt.FileName, fileName, true) == 0)
							{
								string tabText = Locale.Instance[docExt.Title];
								elsaviaForm.TabText = tabText;
								elsaviaForm.Text = tabText;
								elsaviaForm.Show(mainDockPanel);
								docExt.SelectCode(reference);

								logging.DebugFormatted("DOC: JustOpened -> {0}", docExt.FileName);
								return;
							}
						}
					}
				}
			}

			// Cerco il plugin di competenza
			string ext = System.IO.Path.GetExtension(reference.FileName);
			// The plugin is chosen by file extension; an extension no plugin handles returns
			// silently.
			PluginObjectData po = _piManager.FindObjectFromExtension(ext);
			if(po == null)
				return;

			// Se il plugin viene trovato crea uno nuovo documento
			IVTBExtension extension = _piManager.CreateObject(po) as IVTBExtension;
			if(extension == null)
			{
				MessageBox.Show("Estensione non valida", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			logging.DebugFormatted("DOC: NotOpened -> {0}", reference.FileName);

			if(extension is IVTBDocumentViewExtension)
			{
				IVTBDocumentViewExtension docView = extension as IVTBDocumentViewExtension;

				// Handlers are attached before Init/Load/Run so the view's first
				// Started/Modified/Saved events are seen; if Load returns false the method stops
				// and the view is not run.
				docView.Started += new Started(Extension_Started);
				docView.Modified += new Modified(Extension_Modified);
				docView.Saved += new Saved(Extension_Saved);

				docView.Init(_project);
				if(!docView.Load(reference.FileName))
					return;
				docView.Run();
			}

			// Cerco tra i documenti aperti se esiste già il file
			foreach(IDockContent dc in mainDockPanel.Documents)
			{
				if(dc is ELSAVIAExtensionForm)
				{
					ELSAVIAExtensionForm elsaviaForm = dc as ELSAVIAExtensionForm;

					if(elsaviaForm.Extension is IVTBDocumentViewExtension)
					{
						IVTBDocumentViewExtension docExt = elsaviaForm.Extension as IVTBDocumentViewExtension;

						if(string.Compare(docExt.FileName, reference.FileName) == 0)
						{
							string tabText = Locale.Instance[docExt.Title];
							elsaviaForm.UpdateText(tabText);
							elsaviaForm.Show(mainDockPanel);
							docExt.SelectCode(reference);

							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Works like SelectFileReference for object references, using the
		/// IVTBDocumentViewExtension2 view. The view is loaded from reference.Tag, not from the
		/// file, so a null Tag returns early. No code selection is made.
		/// </summary>
		public void SelectObjectReference(ELSAVIAReference reference)
		{
			if(reference == null)
				return;

			if(reference.ReferenceObjectType != ReferenceObjectType.rotOBJECT)
				return;

			if(reference.Tag == null)
				return;

			// Cerco tra i documenti aperti se esiste già il file
			foreach(IDockContent dc in mainDockPanel.Documents)
			{
				if(dc is ELSAVIAExtensionForm)
				{
					ELSAVIAExtensionForm elsaviaForm = dc as ELSAVIAExtensionForm;

					if(elsaviaForm.Extension is IVTBDocumentViewExtension2)
					{
						IVTBDocumentViewExtension2 docExt = elsaviaForm.Extension as IVTBDocumentViewExtension2;

						if(string.Compare(docExt.FileName, reference.FileName, true) == 0)
						{
							string tabText = Locale.Instance[docExt.Title];
							elsaviaForm.TabText = tabText;
							elsaviaForm.Text = tabText;
							elsaviaForm.Show(mainDockPanel);
							return;
						}
					}
				}
			}

			// Cerco il plugin di competenza
			string ext = System.IO.Path.GetExtension(reference.FileName);
			PluginObjectData po = _piManager.FindObjectFromExtension(ext);
			if(po == null)
				return;

			// Se il plugin viene trovato crea uno nuovo documento
			IVTBExtension extension = _piManager.CreateObject(po) as IVTBExtension;
			if(extension == null)
			{
				MessageBox.Show("Estensione non valida", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if(extension is IVTBDocumentViewExtension2)
			{
				(extension as IVTBDocumentViewExtension2).Started += new Started(Extension_Started);
				(extension as IVTBDocumentViewExtension2).Modified += new Modified(Extension_Modified);
				(extension as IVTBDocumentViewExtension2).Saved += new Saved(Extension_Saved);

				(extension as IVTBDocumentViewExtension2).Init(_project);
				IVTBDocumentViewExtension2 docView = extension as IVTBDocumentViewExtension2;
				// The result of Load is not checked here; Run follows in any case.
				docView.Load(reference.Tag);
				docView.Run();
			}

			// Cerco tra i documenti aperti se esiste già il file
			foreach(IDockContent dc in mainDockPanel.Documents)
			{
				if(dc is ELSAVIAExtensionForm)
				{
					ELSAVIAExtensionForm elsaviaForm = dc as ELSAVIAExtensionForm;

					if(elsaviaForm.Extension is IVTBDocumentViewExtension2)
					{
						IVTBDocumentViewExtension docExt = elsaviaForm.Extension as IVTBDocumentViewExtension2;

						if(string.Compare(docExt.FileName, reference.FileName) == 0)
						{
							string tabText = Locale.Instance[docExt.Title];
							elsaviaForm.UpdateText(tabText);
							elsaviaForm.Show(mainDockPanel);
							break;
						}
					}
				}
			}
		}
		//*****************************************************************

		#region Menu File

		private void InitializeMRUFiles()
		{
			// The recent-files list is kept in the registry under appRegKey\MRU, and clicks on it
			// go to mruMenu_Click.
			_mruMenu = new PxMruStripMenuInline(
				miFile, miFileRecenti, 
				new PxMruStripMenu.ClickedHandler(mruMenu_Click), 
				appRegKey + "\\MRU", 6);

			_mruMenu.LoadFromRegistry(appRegKey + "\\MRU");
		}

		private void AddMruFile(string fileName)
		{
			_mruMenu.AddFile(fileName);
		}

		private void RemoveMruFile(string fileName)
		{
			_mruMenu.RemoveFile(fileName);
		}

		/// <summary>
		/// A recent project that still exists is loaded. For a missing one the user may remove the
		/// entry, and nothing is loaded either way.
		/// </summary>
		private void mruMenu_Click(int number, String filename)
		{
			if(!System.IO.File.Exists(filename))
			{
				if(MessageBox.Show(Locale.Instance["@_Il file non esiste. Rimuoverlo dalla lista?"],
								Locale.Instance["@_Files recenti"],
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					RemoveMruFile(filename);
				}
			}
			else 
				LoadProject(filename);
		}

		#endregion

		#region Menu Edit
		/// <summary>
		/// The toggle goes through the active document's view; with no extension form or document
		/// view active, nothing happens.
		/// </summary>
		private void ToogleBookmark()
		{
			ELSAVIAExtensionForm f = this.mainDockPanel.ActiveDocument as ELSAVIAExtensionForm;
			if(f == null)
				return;

			IVTBDocumentViewExtension doc = f.Extension as IVTBDocumentViewExtension;
			if(doc == null)
				return;

			doc.ToogleBookmarkAtCurrentPos(BookmarkType.Text);
		}

		private void GotoBookmark(int dir)
		{
			_bookmarksPanel.GotoBookmark(dir);
		}

		private void ToogleBreakpoint()
		{
			ELSAVIAExtensionForm f = this.mainDockPanel.ActiveDocument as ELSAVIAExtensionForm;
			if(f == null)
				return;

			IVTBDocumentViewExtension doc = f.Extension as IVTBDocumentViewExtension;
			if(doc == null)
				return;

			// Breakpoints use the bookmark mechanism with the Breakpoint bookmark type.
			doc.ToogleBookmarkAtCurrentPos(BookmarkType.Breakpoint);
		}

		private void ClearBookmarks()
		{
			_bookmarksManager.Clear();
		}

		private void GotoPosition()
		{
			ELSAVIAExtensionForm f = this.mainDockPanel.ActiveDocument as ELSAVIAExtensionForm;
			if(f == null)
				return;

			IVTBDocumentViewExtension doc = f.Extension as IVTBDocumentViewExtension;
			if(doc == null)
				return;

			doc.ExecCommand((int)ElsaviaHostCommand.GotoPosition, null);
		}
		#endregion
		
		#region Menu Sviluppo
		/// <summary>
		/// Opens the project-settings document, or shows it if it is already docked; a closed
		/// project does nothing. Unlike file references, the name is compared exactly and no code
		/// is selected.
		/// </summary>
		private void MenageProjectSettings()
		{
			// vedo se il gestore del progetto è valido
			if(_project == null)
				throw new ApplicationException("Gestore progetto non valido");

			if(!_project.Opened)
				return;

			string fileName = ELSAVIADocumentNames.ProjectSettings;

			// controllo se è già aperta la finestra
			foreach(IDockContent dc in mainDockPanel.Documents)
			{
				if(dc is ELSAVIAExtensionForm)
				{
					ELSAVIAExtensionForm elsaviaForm = dc as ELSAVIAExtensionForm;

					if(elsaviaForm.Extension is IVTBDocumentViewExtension)
					{
						if(string.Compare((elsaviaForm.Extension as IVTBDocumentViewExtension).FileName, fileName) == 0)
						{
							elsaviaForm.Show(mainDockPanel);
							return;
						}
					}
				}
			}

			// Cerco il plugin di competenza
			string ext = System.IO.Path.GetExtension(fileName);
			PluginObjectData po = _piManager.FindObjectFromExtension(ext);
			if(po == null)
				return;

			// Se il plugin viene trovato crea uno nuovo documento
			IVTBExtension extension = _piManager.CreateObject(po) as IVTBExtension;
			if(extension == null)
			{
				MessageBox.Show("Estensione non valida", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if(extension is IVTBDocumentViewExtension)
			{
				(extension as IVTBDocumentViewExtension).Started += new Started(Extension_Started);
				(extension as IVTBDocumentViewExtension).Modified += new Modified(Extension_Modified);
				(extension as IVTBDocumentViewExtension).Saved += new Saved(Extension_Saved);

				(extension as IVTBDocumentViewExtension).Init(_project);
				IVTBDocumentViewExtension docView = extension as IVTBDocumentViewExtension;
				docView.Load(fileName);
				docView.Run();
			}
		}

		private void MenageProjectConfigurations()
		{
			// vedo se il gestore del progetto è valido
			if(_project == null)
				throw new ApplicationException("Gestore progetto non valido");

			if(!_project.Opened)
				return;

			ProjectConfigurationsForm frm = new ProjectConfigurationsForm();

			// The dialog edits a clone, so Cancel leaves the project's configurations as they
			// were; only OK replaces them and refreshes the configuration data.
			frm.Configurations = _project.Configurations.Clone();
			if(frm.ShowDialog() != DialogResult.OK)
				return;

			_project.Configurations = frm.Configurations;

			this.UpdateConfigurationsData();
		}

		private void MenageOptions()
		{
			SettingsForm dlg = new SettingsForm();
			dlg.ShowDialog();
		}

		private void MenageTargets()
		{
			ELSAVIAServiceManager.TargetService.MenageTargets();
		}

		private void MenagePlugins()
		{
			if(_piManager == null)
				return;

			LORDEZO.Forms.Dialogs.ELSAVIAPluginsManagerForm frm = new LORDEZO.Forms.Dialogs.ELSAVIAPluginsManagerForm();

			frm.PluginsManager = _piManager;
			frm.ShowDialog();
		}

		private void MenageCheckUpdate()
		{
			ELSAVIAUpdaterManager updateManager = new ELSAVIAUpdaterManager();
			updateManager.CheckUpdateData();
		}

		public void MenageRestoreOldVersion()
		{
		}
		#endregion

		#region Find & Replace
		private void InitializeFindManager()
		{
			// The find manager reports results to the find panel and searches the current project;
			// its start/end events drive the cursor and the panel.
			_findManager = new ELSAVIAFindManager();
			_findManager.Provider = _findPanel;
			_findManager.Project = _project;
			_findManager.FindStarted += new FindStarted(FindManager_FindStarted);
			_findManager.FindTerminated += new FindTerminated(FindManager_FindTerminated);

			// Calls the settings-updated handler directly so it runs once at initialization and
			// does not wait for the event.
			SettingsService_SettingsUpdated(this, EventArgs.Empty);
		}

		private void Find()
		{
			ELSAVIAExtensionForm f = this.mainDockPanel.ActiveDocument as ELSAVIAExtensionForm;
			if(f == null)
				return;

			IVTBDocumentViewExtension doc = f.Extension as IVTBDocumentViewExtension;
			if(doc == null)
				return;

			doc.ExecCommand((int)ElsaviaHostCommand.Find, null);
		}

		/// <summary>
		/// Before searching, UpdateDocument is called on every open document view; the search then
		/// starts from the active view's text selection, or from an empty string when no view is
		/// active.
		/// </summary>
		private void FindInProject(bool showForm)
		{
			// Aggiorno i documenti aperti
			foreach(IDockContent dc in mainDockPanel.Documents)
			{
				if(dc is ELSAVIAExtensionForm)
				{
					ELSAVIAExtensionForm elsaviaForm = dc as ELSAVIAExtensionForm;

					if(elsaviaForm.Extension is IVTBDocumentViewExtension)
					{
						IVTBDocumentViewExtension docExt = elsaviaForm.Extension as IVTBDocumentViewExtension;

						if(docExt != null)
							docExt.UpdateDocument();
					}
				}
			}

			// Provvedo a cercare nel progetto
			string findString = "";
			IVTBDocumentViewExtension extension = GetCurrentDocument();
			if(extension != null)
				findString = extension.TextSelection;

			_findPanel.Show();
			_findManager.FindInProject(findString);
		}

		/// <summary>
		/// Refreshes every open document view the same way, then runs the unused-variable search
		/// into the find panel.
		/// </summary>
		private void FindUnusedVars(bool showForm)
		{
			foreach(IDockContent dc in mainDockPanel.Documents)
			{
				if(dc is ELSAVIAExtensionForm)
				{
					ELSAVIAExtensionForm elsaviaForm = dc as ELSAVIAExtensionForm;

					if(elsaviaForm.Extension is IVTBDocumentViewExtension)
					{
						IVTBDocumentViewExtension docExt = elsaviaForm.Extension as IVTBDocumentViewExtension;

						if(docExt != null)
							docExt.UpdateDocument();
					}
				}
			}

			_findPanel.Show();
			_findManager.FindUnusedVariables();
		}

		/// <summary>
		/// The find events may be raised off the UI thread, so the cursor is changed through
		/// SetCursorAsync.
		/// </summary>
		private void FindManager_FindTerminated(object sender, EventArgs e)
		{
			SetCursorAsync(Cursors.Default);
		}

		private void FindManager_FindStarted(object sender, EventArgs e)
		{
			ShowFindPanel();
			SetCursorAsync(Cursors.WaitCursor);
		}

		private void InitializeReplaceManager()
		{
			_replaceManager = new ELSAVIAReplaceManager();
			_replaceManager.Project = _project;
			_replaceManager.ReplaceStarted += new ReplaceStarted(ReplaceManager_ReplaceStarted);
			_replaceManager.ReplaceTerminated += new ReplaceTerminated(ReplaceManager_ReplaceTerminated);

			SettingsService_SettingsUpdated(this, EventArgs.Empty);
		}

		private void Replace()
		{
			ELSAVIAExtensionForm f = this.mainDockPanel.ActiveDocument as ELSAVIAExtensionForm;
			if(f == null)
				return;

			IVTBDocumentViewExtension doc = f.Extension as IVTBDocumentViewExtension;
			if(doc == null)
				return;

			doc.ExecCommand((int)ElsaviaHostCommand.Find, null);
		}

		/// <summary>
		/// Same refresh and selection seeding as FindInProject, but the replace manager runs
		/// without showing the find panel.
		/// </summary>
		private void ReplaceInProject(bool showForm)
		{
			// Aggiorno i documenti aperti
			foreach(IDockContent dc in mainDockPanel.Documents)
			{
				if(dc is ELSAVIAExtensionForm)
				{
					ELSAVIAExtensionForm elsaviaForm = dc as ELSAVIAExtensionForm;

					if(elsaviaForm.Extension is IVTBDocumentViewExtension)
					{
						IVTBDocumentViewExtension docExt = elsaviaForm.Extension as IVTBDocumentViewExtension;

						if(docExt != null)
							docExt.UpdateDocument();
					}
				}
			}

			// Provvedo a cercare nel progetto
			string findString = "";
			IVTBDocumentViewExtension extension = GetCurrentDocument();
			if(extension != null)
				findString = extension.TextSelection;

			_replaceManager.ReplaceInProject(findString);
		}

		/// <summary>
		/// Once replacing ends, ProjectChanged is broadcast so open documents can react to the
		/// edited project.
		/// </summary>
		private void ReplaceManager_ReplaceTerminated(object sender, EventArgs e)
		{
			SetCursorAsync(Cursors.Default);
			SendBroadcastCommand((int)ElsaviaHostCommand.ProjectChanged, null);
		}

		private void ReplaceManager_ReplaceStarted(object sender, EventArgs e)
		{
			SetCursorAsync(Cursors.WaitCursor);
		}
		#endregion

		#region ExternTools

		// inizializza il menu strumenti in base alle informazioni lette dal gestore
		// degli extratools
		private void InitializeExternTools()
		{
			// The tools manager comes from the settings service, and the same instance is later
			// edited and saved by MenageExternTools.
			_extToolsManager = ELSAVIAServiceManager.SettingsService.ToolsManager;
			_extToolsManager.FillMenu(miStrumentiEsterni);
		}

		// gestisce la dlg di configurazione dei tools esterni
		private void MenageExternTools()
		{
			// controllo se il tools manager è valido
			if(_extToolsManager == null)
				return;

			// imposto per la form il tools manager
			LORDEZO.Forms.Dialogs.ELSAVIAExtToolsForm frm = new LORDEZO.Forms.Dialogs.ELSAVIAExtToolsForm();

			frm.ToolsManager = _extToolsManager;
			frm.ShowDialog();

			// salvo le impostazioni col nuovo path
			ELSAVIAServiceManager.SettingsService.Save();

			// svuoto il menu
			ToolStripItem navBarItem = miStrumentiEsterni.DropDownItems[0];

			miStrumentiEsterni.DropDownItems.Clear();
			miStrumentiEsterni.DropDownItems.Add(navBarItem);

			// inizializzo di nuovo il menu
			_extToolsManager.FillMenu(miStrumentiEsterni);
		}

		#endregion

		/// <summary>
		/// Off the UI thread the call is posted back to the form with BeginInvoke and returns at
		/// once; on the UI thread the cursor is set directly.
		/// </summary>
		public void SetCursorAsync(Cursor c)
		{
			if (this.InvokeRequired == false)
			{
				this.Cursor = c;
			}
			else
			{
				this.BeginInvoke(new SetCursorAsyncDelegate(SetCursorAsync), new object[] { c });
			}
		}

		/// <summary>
		/// The title is the product name, plus " - " and the project file path when a project is
		/// open, plus "*" when it has unsaved changes, e.g. "App - C:\prj\a.prj*".
		/// </summary>
		private void UpdateTitle()
		{
			string title = Application.ProductName;

			if(_project != null)
				if(_project.Opened)
				{
					title += " - ";
					title += _project.ProjectFile;
					if(_project.Modified)
						title += "*";

				}

			this.Text = title;
		}

	}
}
