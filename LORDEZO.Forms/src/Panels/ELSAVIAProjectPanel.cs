/*
 * Shows the open project as a tree and turns user actions on it into project-manager calls and
 * panel events. Setting Project subscribes the panel to the manager's events. Each ProjectLoaded
 * rebuilds the whole tree: fixed nodes, task and section nodes, program units and external files.
 * A double-click, or a programmatic call to the same handler, raises ProjectItemDoubleClick for
 * nodes whose Tag is an ELSAVIAReference. Rename, delete and add-unit work on the selected node,
 * which a right mouse-down sets first. The cached node fields and _nodes are refilled on every
 * load and used later by the Open*Node methods and by UpdateTreeNodesText.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using LORDEZO.Core;
using LORDEZO.Core.Utils;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Tasks;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Panels;
using LORDEZO.Core.Project;
using LORDEZO.Forms.Dialogs;
using ValmeTix;
using ValmeTix.Data;
using Velrazo.Core.Globalization;
using Velrazo.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace LORDEZO.Forms.Panels
{
	/// <summary>
	/// Dockable panel that shows the open project as a tree. Each node's Tag says what it opens: a
	/// ELSAVIAReference for items that open on double-click, a ELSAVIATargetTask for task nodes, or a
	/// ELSAVIATargetTaskSection for section nodes that hold program units.
	/// </summary>
	public class ELSAVIAProjectPanel: ELSAVIAToolPanel
	{
		#region ELSAVIATreeNodesviewPanel Members
		/// <summary>
		/// Parent of page nodes; ProjectManager_PagesManagerChanged does nothing while this is
		/// null.
		/// </summary>
		private TreeNode _pageNode = null;
		private TreeNode _objectsNode = null;
		private TreeNode _hwConfigurationNode = null;
		private TreeNode _settingsNode = null;
		private TreeNode _variablesNode = null;
		private TreeNode _structuresNode = null;
		private TreeNode _extFileNode = null;
		/// <summary>
		/// Node under the cursor at the last right-click, or null if the click hit empty space;
		/// csmPOURename_Click edits this node.
		/// </summary>
		private TreeNode _currMenuNode= null;
		/// <summary>
		/// Reference of the node last opened by elsaviaTreeProject_DoubleClick.
		/// </summary>
		private ELSAVIAReference _currRef = null;
		
		/// <summary>
		/// Maps each fixed node to its locale key, so UpdateTreeNodesText can relabel those nodes
		/// when the language changes. Task, section, unit and external-file nodes are not in it and
		/// keep their own names.
		/// </summary>
		private Dictionary<TreeNode, string>_nodes = new Dictionary<TreeNode, string>();
		#endregion

		public ELSAVIAProjectPanel()
		{
			// Must run first: it creates the tree, image list and context menus that the rest of
			// the panel uses.
			InitializeComponent();
			this._settings = ELSAVIASettings.Instance;

			// si iscrive all'evento di selezione
			this.ProjectItemSelected += new ProjectItemSelected(this.This_ProjectItemSelected); 
		}
		#region Events
		public event ProjectItemSelected ProjectItemSelected;
		private void InvokeProjectItemSelected(object sender, ELSAVIAProjectPanelEventArgs e)
		{
			if(this.ProjectItemSelected != null)
				this.ProjectItemSelected(sender, e);
		}
		public event ProjectItemDoubleClick ProjectItemDoubleClick;
		private void InvokeProjectItemDoubleClick(object sender, ELSAVIAProjectPanelEventArgs e)
		{
			if(this.ProjectItemDoubleClick != null)
				this.ProjectItemDoubleClick(sender, e);
		}
		public event ProjectPropertiesClick ProjectPropertiesClick;
		private void InvokeProjectPropertiesClick(object sender, ELSAVIAProjectPanelEventArgs e)
		{
			if(this.ProjectPropertiesClick != null)
				this.ProjectPropertiesClick(sender, e);
		}
		#endregion
		#region Projetc management

		private ELSAVIASettings _settings = null;

		private ELSAVIAProjectManager _project = null;
		public ELSAVIAProjectManager Project
		{
			get
			{
				return _project;
			}
			set
			{
				// Returning on the same instance keeps the handlers from being attached twice,
				// which would make every event run twice.
				if(_project == value)
					return;

				// Handlers are detached from the old manager before switching, so its events no
				// longer reach this panel. Setting null leaves the panel detached from every
				// manager.
				if(_project != null)
				{
					Project.ProjectLoading -= new LORDEZO.Core.Project.ProjectLoading(ProjectManager_ProjectLoading);
					Project.ProjectLoaded -= new LORDEZO.Core.Project.ProjectLoading(ProjectManager_ProjectLoaded);
					Project.ProjectSaving -= new LORDEZO.Core.Project.ProjectSaving(ProjectManager_ProjectSaving);
					Project.ProjectSaved -= new LORDEZO.Core.Project.ProjectSaved(ProjectManager_ProjectSaved);
					Project.ProjectClosing -= new LORDEZO.Core.Project.ProjectClosing(ProjectManager_ProjectClosing);
					Project.ProjectClosed -= new LORDEZO.Core.Project.ProjectClosed(ProjectManager_ProjectClosed);
					Project.DocumentModified -= new LORDEZO.Core.Project.DocumentModified(ProjectManager_DocumentModified);
					Project.PagesManagerChanged -= new PagesManagerChanged(ProjectManager_PagesManagerChanged);
					Project.ProjectPOUAdded -= new ProjectPOUAdded(ProjectManager_ProjectPOUAdded);
				}

				_project = value;

				if(_project == null)
					return;

				Project.ProjectLoading += new LORDEZO.Core.Project.ProjectLoading(ProjectManager_ProjectLoading);
				Project.ProjectLoaded += new LORDEZO.Core.Project.ProjectLoading(ProjectManager_ProjectLoaded);
				Project.ProjectSaving += new LORDEZO.Core.Project.ProjectSaving(ProjectManager_ProjectSaving);
				Project.ProjectSaved += new LORDEZO.Core.Project.ProjectSaved(ProjectManager_ProjectSaved);
				Project.ProjectClosing += new LORDEZO.Core.Project.ProjectClosing(ProjectManager_ProjectClosing);
				Project.ProjectClosed += new LORDEZO.Core.Project.ProjectClosed(ProjectManager_ProjectClosed);
				Project.DocumentModified += new LORDEZO.Core.Project.DocumentModified(ProjectManager_DocumentModified);
				Project.PagesManagerChanged += new PagesManagerChanged(ProjectManager_PagesManagerChanged);
				Project.ProjectPOUAdded += new ProjectPOUAdded(ProjectManager_ProjectPOUAdded);
			}
		}

		
		/// <summary>
		/// Program, function and function-block tasks all get image 16 ("Task.png" in
		/// imgListItems). Any other task type gets 12 ("POU.png").
		/// </summary>
		protected int GetTaskImageIndex(ELSAVIATargetTask t)
		{
			switch(t.TypeId)
			{
				case (int)LORDEZO.Core.Services.Tasks.ELSAVIATask.ttPrograms:
					return 16;
				case (int)LORDEZO.Core.Services.Tasks.ELSAVIATask.ttFunctions:
					return 16;
				case (int)LORDEZO.Core.Services.Tasks.ELSAVIATask.ttFunctionBlocks:
					return 16;
			}

			return 12;
		}
		/// <summary>
		/// Picks the image from the parent task type first, then the section type. Example: the
		/// Init section of a function-block task gives 19 ("TaskInit.png") and its Methods section
		/// gives 22. Every section of a functions task gives 17. It returns -1 when no case
		/// matches.
		/// </summary>
		protected int GetSectionTaskImageIndex(ELSAVIATaskSection t)
		{
			if(t.Parent.TypeId == (int)LORDEZO.Core.Services.Tasks.ELSAVIATask.ttPrograms)
			{
				switch(t.TypeId)
				{
					case(int)ELSAVIATaskSection.tsInit:
						return 19;
					case(int)ELSAVIATaskSection.tsCycle:
						return 17;
				}
				return -1;
			}
			if(t.Parent.TypeId == (int)LORDEZO.Core.Services.Tasks.ELSAVIATask.ttFunctions)
				return 17;
			else if(t.Parent.TypeId == (int)LORDEZO.Core.Services.Tasks.ELSAVIATask.ttFunctionBlocks)
			{
				switch(t.TypeId)
				{
					case(int)ELSAVIATaskSection.tsInit:
						return 19;
					case(int)ELSAVIATaskSection.tsCycle:
						return 17;
					case(int)ELSAVIATaskSection.tsEvent:
						return 18;
					case(int)ELSAVIATaskSection.tsMethods:
						return 22;
				}
				return -1;
			}
			return -1;
		}
		#region Project Manager Event Handling
		private void ProjectManager_ProjectLoading(object sender, ELSAVIAProjectManagerEventArgs e)
		{
		}
		/// <summary>
		/// Rebuilds the tree from scratch. Clearing both the tree and _nodes first means
		/// relabelling only ever touches nodes that are on screen. Fixed nodes are added under the
		/// root in this order: settings, variables, structures, HW configuration, object instances,
		/// tasks, external files.
		/// </summary>
		private void ProjectManager_ProjectLoaded(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			Velrazo.Core.Globalization.Locale loc = Velrazo.Core.Globalization.Locale.Instance;
			elsaviaTreeProject.Nodes.Clear();
			_nodes.Clear();
			// The root is never opened, because elsaviaTreeProject_DoubleClick returns when
			// Nodes[0] is selected. Its context menu is the project-settings menu.
			TreeNode np = elsaviaTreeProject.Nodes.Add(loc["@_Progetto"]);
			np.ImageIndex = 0;
			np.SelectedImageIndex = 0;
			np.ContextMenuStrip = cmsProject;
			_nodes.Add(np, "@_Progetto");

			TreeNode n = np.Nodes.Add(loc["@_Impostazioni"]);
			 n.ImageIndex = 25; n.SelectedImageIndex = 25;
			_nodes.Add(n, "@_Impostazioni");
			// Each fixed node carries a reference with a pseudo file name such as
			// "Project.$settings$". Handlers of ProjectItemDoubleClick get it through the node.
			// Only the Variables node uses rotMANAGER with mtVARIABLES; the others use rotNULL and
			// mtNULL.
			ELSAVIAReference r = new ELSAVIAReference();
			r.ReferenceObjectType = ReferenceObjectType.rotNULL;
			r.ManagerType = ManagerType.mtNULL;
			r.FileName = "Project.$settings$";
			n.Tag = r;
			_settingsNode = n;

			 n = np.Nodes.Add(loc["@_Variabili"]); 
			n.ImageIndex = 1; n.SelectedImageIndex = 1;
			_nodes.Add(n, "@_Variabili");
			 r = new ELSAVIAReference();
			r.ReferenceObjectType = ReferenceObjectType.rotMANAGER;
			r.ManagerType = ManagerType.mtVARIABLES;
			r.FileName = "Project.$var$";
			n.Tag = r;
			_variablesNode = n;



			 n = np.Nodes.Add(loc["@_Strutture"]);
			n.ImageIndex = 7; n.SelectedImageIndex = 7;
			_nodes.Add(n, "@_Strutture");
			r = new ELSAVIAReference();
			r.ReferenceObjectType = ReferenceObjectType.rotNULL;
			r.ManagerType = ManagerType.mtNULL;
			r.FileName = "Project.$struct$";
			n.Tag = r;
			_structuresNode = n;
			
			 n = np.Nodes.Add(loc["@_Configurazione HW"]);
			n.ImageIndex = 11; n.SelectedImageIndex = 11;
			_nodes.Add(n, "@_Configurazione HW");
			r = new ELSAVIAReference();
			r.ReferenceObjectType = ReferenceObjectType.rotNULL;
			r.ManagerType = ManagerType.mtNULL;

			r.FileName = "Project.$hwcfg$";
			n.Tag = r;
			_hwConfigurationNode = n;



			 n = np.Nodes.Add(loc["@_Istanze oggetti"]);
			n.ImageIndex = 3; n.SelectedImageIndex = 3;
			_nodes.Add(n, "@_Istanze oggetti");
			r = new ELSAVIAReference();
			r.ReferenceObjectType = ReferenceObjectType.rotNULL;
			r.ManagerType = ManagerType.mtNULL;

			r.FileName = "Project.$objects$";
			n.Tag = r;
			_objectsNode = n;

			// The Tasks node has no Tag, so double-clicking it does nothing. The variable n still
			// points to it after the loop, and the final ExpandAll relies on that.
			n = np.Nodes.Add(loc["@_Tasks"]);
			 n.ImageIndex = 20;
			n.SelectedImageIndex = 20;
			_nodes.Add(n, "@_Tasks");
			// Each task gets a child node for each of its sections. Only ELSAVIATargetTaskSection
			// sections are shown, and only sections that allow new programs get the add-unit menu.
			foreach(ELSAVIATargetTask c in Project.CurrentTarget.Tasks.Values)
			{
				TreeNode st = n.Nodes.Add(c.Name);
				int imageIndex = GetTaskImageIndex(c);
				st.ImageIndex = imageIndex; st.SelectedImageIndex = imageIndex;
				// A task node's Tag is the task itself, not a reference, so double-clicking it
				// does not open anything.
				st.Tag = c;
				if(c.Sections.Count > 0)
				{

					foreach(ELSAVIATaskSection ts in c.Sections.Values)
					{
						if(ts is ELSAVIATargetTaskSection)
						{
							ELSAVIATargetTaskSection tc = ts as ELSAVIATargetTaskSection;
							TreeNode pu = st.Nodes.Add(tc.Name);
							imageIndex = GetSectionTaskImageIndex(tc);
							pu.ImageIndex = imageIndex; pu.SelectedImageIndex = imageIndex;
							if(tc.EnableAddProgram) pu.ContextMenuStrip = cmsPOUAddItems;
							pu.Tag = tc;
							// Adds the program-unit nodes for this section.
							UpdateTaskNode(pu, tc);
						}
					}
				}
			}

			// Must be set before the loop below, because AddExternFile returns without doing
			// anything while _extFileNode is null.
			_extFileNode = np.Nodes.Add(loc["@_File Esterni"]);
			_extFileNode.ImageIndex = 9;_extFileNode.SelectedImageIndex = 9;
			_extFileNode.ContextMenuStrip = cmsExternFiles;
			_nodes.Add(_extFileNode, "@_File Esterni");

			foreach(string extFilePath in Project.ExternFiles)
				this.AddExternFile(extFilePath);
			
			// After loading, only the root's children and the full Tasks subtree (tasks, sections
			// and units) are shown expanded.
			elsaviaTreeProject.CollapseAll();
			elsaviaTreeProject.SelectedNode = np;
			np.Expand();
			n.ExpandAll();
		}

		/// <summary>
		/// Adds one node for each name in the section's ProgramObjects. A name whose document is
		/// not found in POUDocuments, or is not a ValmeTixPOU, is skipped without any notice. Unit
		/// nodes get the rename and delete menu only in sections that allow adding programs.
		/// </summary>
		protected void UpdateTaskNode(TreeNode pgc, ELSAVIATargetTaskSection tc)
		{
			ELSAVIAReference r = null;
			foreach(string s in tc.ProgramObjects)
			{
				ValmeTixPOU obd = Project.POUDocuments.Find(s) as ValmeTixPOU;
				if(obd != null)
				{
					TreeNode n = pgc.Nodes.Add(obd.Name);
					if(tc.EnableAddProgram)
						n.ContextMenuStrip = cmsPOUItem;
					r = new ELSAVIAReference();
					r.ReferenceObjectType = ReferenceObjectType.rotPOU;
					switch(obd.SourceType)
					{
						// Example: an LD unit named "Main" gets image 13 and the file name
						// "Project.Main.$ld$". For a source type that matches neither case, the
						// node keeps its default image and no FileName is set.
						case ValmeTixPOUSourceType.LD:
							n.ImageIndex = 13; n.SelectedImageIndex = 13;
							r.FileName = "Project."+obd.Name+".$ld$";
							break;
						case ValmeTixPOUSourceType.ELSAVIA:
							n.ImageIndex = 14; n.SelectedImageIndex = 14;
							r.FileName = "Project."+obd.Name+".$elsavia$";
							break;
					}
					r.Tag = obd;
					n.Tag = r;
				}
			}
		}

		private void ProjectManager_ProjectSaving(object sender, LORDEZO.Core.Project.ELSAVIAProjectManagerEventArgs e)
		{
		}
		private void ProjectManager_ProjectSaved(object sender, LORDEZO.Core.Project.ELSAVIAProjectManagerEventArgs e)
		{
		}
		private void ProjectManager_ProjectClosing(object sender, LORDEZO.Core.Project.ELSAVIAProjectManagerEventArgs e)
		{
		}
		private void ProjectManager_ProjectClosed(object sender, LORDEZO.Core.Project.ELSAVIAProjectManagerEventArgs e)
		{
			// Only the visible tree is cleared here. The cached node fields and _nodes are
			// refilled on the next ProjectLoaded.
			elsaviaTreeProject.Nodes.Clear();
		}
		private void ProjectManager_DocumentModified(object sender, LORDEZO.Core.Project.ELSAVIAProjectManagerEventArgs e)
		{
		}
		private void ProjectManager_PagesManagerChanged(object sender, PagesManagerEventArgs e)
		{
			// nessuna pagina
			if(e.Page == null) return;
			if(_pageNode == null) return;
			// aggiunta di una pagina
			if(e.Operation == PageOperation.poADDED)
			{
				// The new page node is tagged with a rotPAGE reference that holds the page object,
				// and it is selected right away.
				TreeNode pn = _pageNode.Nodes.Add(e.Page.NameAndDescription);
				pn.ImageIndex = 5; pn.SelectedImageIndex = 5;
				ELSAVIAReference r = new ELSAVIAReference();
				r.FileName = e.Page.Name+".$page$";
				r.ReferenceObjectType = ReferenceObjectType.rotPAGE;
				r.Tag = e.Page;
				pn.Tag = r;
				pn.ContextMenuStrip = cmsPage;
				_pageNode.Expand();
				elsaviaTreeProject.SelectedNode = pn;
			}
			else if(e.Operation == PageOperation.poREMOVED)
			{
				// elimina il nodo
				foreach(TreeNode n in _pageNode.Nodes)
				{
					if(n.Tag != null)
					{
						ELSAVIAReference r = n.Tag as ELSAVIAReference;
						if(r.ReferenceObjectType == ReferenceObjectType.rotPAGE)
							if(r.Tag == e.Page)
							{
								_pageNode.Nodes.Remove(n);
								break;
							}
					}
				}
				// scorre tutti i nodi per aggiornare il testo
				foreach(TreeNode n in _pageNode.Nodes)
				{
					if(n.Tag != null)
					{
						ELSAVIAReference r = n.Tag as ELSAVIAReference;
						if(r.ReferenceObjectType == ReferenceObjectType.rotPAGE)
						{
							ELSAVIAPageSourceDocument d = r.Tag as ELSAVIAPageSourceDocument;
							if(d != null)
							{
								n.Text = d.NameAndDescription;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Places a newly added Program-type unit under the node that is selected when the event
		/// arrives, and only if that node is a task section. ExecAddPOUCommand checks the same
		/// selection before it calls AddNewPOU, so the unit lands in the section the user chose.
		/// </summary>
		private void ProjectManager_ProjectPOUAdded(object sender, ELSAVIAProjectManagerEventArgs e)
		{
			if(e.POUObject == null) 
				return;
			if(e.POUObject.POUType != ValmeTixPOUType.Program) 
				return;

			TreeNode ns = elsaviaTreeProject.SelectedNode;
			if(ns == null)
				return;
			ELSAVIAReference r = null;

			if(ns.Tag == null) return;
			ELSAVIATargetTaskSection ts = ns.Tag as ELSAVIATargetTaskSection;
			if(ts == null) 
				return;
			// Recording the name in the section means the next UpdateTaskNode pass rebuilds this
			// node as well.
			ts.ProgramObjects.Add(e.POUObject.Name);
			TreeNode n = ns.Nodes.Add(e.POUObject.Name);
			if(ts.EnableAddProgram)
				n.ContextMenuStrip = cmsPOUItem;
			// Builds the same reference and image as UpdateTaskNode, so units added now look the
			// same as units that were loaded.
			r = new ELSAVIAReference();
			r.ReferenceObjectType = ReferenceObjectType.rotPOU;
			switch(e.POUObject.SourceType)
			{
				case ValmeTixPOUSourceType.LD:
					n.ImageIndex = 13; n.SelectedImageIndex = 13;
					r.FileName = "Project."+e.POUObject.Name+".$ld$";
					break;
				case ValmeTixPOUSourceType.ELSAVIA:
					n.ImageIndex = 14; n.SelectedImageIndex = 14;
					r.FileName = "Project."+e.POUObject.Name+".$elsavia$";
					break;
			}
			r.Tag = e.POUObject;
			n.Tag = r;

			elsaviaTreeProject.SelectedNode = n;
			// Opens the new unit through the same path as a user double-click, which raises
			// ProjectItemDoubleClick.
			elsaviaTreeProject_DoubleClick(this, EventArgs.Empty);
		}
		#endregion
		private void elsaviaTreeProject_AfterSelect(object sender, TreeViewEventArgs e)
		{
		}
		/// <summary>
		/// Reads SelectedNode, not the mouse position, so the Open*Node methods and
		/// ProjectManager_ProjectPOUAdded can call this handler directly to open a node.
		/// </summary>
		private void elsaviaTreeProject_DoubleClick(object sender, EventArgs e)
		{
			if(elsaviaTreeProject.SelectedNode == null)
				return;
			if(elsaviaTreeProject.SelectedNode == elsaviaTreeProject.Nodes[0])
				return;
			if(elsaviaTreeProject.SelectedNode.Tag == null)
				return;

			// Only nodes tagged with a ELSAVIAReference are opened. Task and section nodes are
			// ignored.
			_currRef = elsaviaTreeProject.SelectedNode.Tag as ELSAVIAReference;
			if(_currRef == null)
				return;
			ELSAVIAProjectPanelEventArgs ea = new ELSAVIAProjectPanelEventArgs();
			ea.Node = elsaviaTreeProject.SelectedNode;
			this.InvokeProjectItemDoubleClick(this, ea);
		}
		private void elsaviaTreeProject_MouseClick(object sender, MouseEventArgs e)
		{
			// Remembers the right-clicked node for the rename menu item.
			if(e.Button == MouseButtons.Right)
			{
				TreeNode n = elsaviaTreeProject.GetNodeAt(e.Location);
				_currMenuNode = n;
			}
		}
		private void elsaviaTreeProject_MouseDown(object sender, MouseEventArgs e)
		{
			// A right mouse-down selects the node under the cursor before its context menu opens.
			// Menu commands that read SelectedNode (delete, add unit, page and file commands) then
			// act on the clicked node. A click on empty space leaves the selection unchanged.
			if(e.Button == MouseButtons.Right)
			{
				TreeNode n = elsaviaTreeProject.GetNodeAt(e.Location);
				if(n != null)
				{
					elsaviaTreeProject.SelectedNode = n;
				}
				_currMenuNode = n;
			}
		}
		private void elsaviaTreeProject_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// Only program-unit nodes may be renamed. CancelEdit is set true only to refuse: under
			// Mono, setting it true ends the edit at once and hides the edit box.
			TreeNode n = elsaviaTreeProject.SelectedNode;
			ELSAVIAReference r = n == null ? null : n.Tag as ELSAVIAReference;
			if(r == null || r.ReferenceObjectType != ReferenceObjectType.rotPOU)
				e.CancelEdit = true;
		}
		private void elsaviaTreeProject_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// CancelEdit starts as true, so every early return below puts the old label back. The
			// new text is kept only after RenamePOU succeeds.
			e.CancelEdit = true;
			// WinForms passes a null Label when the user leaves the edit without changing the
			// text.
			if(string.IsNullOrEmpty(e.Label))
				return;
			if(e.Node == null) 
				return;
			ELSAVIAReference r = e.Node.Tag as ELSAVIAReference;
			if(r == null)
				return;
			// solo POU
			if(r.ReferenceObjectType != ReferenceObjectType.rotPOU)
				return;
			if(r.Tag == null)
				return;
			ValmeTixPOU POUItem = r.Tag as ValmeTixPOU;
			if(POUItem == null)
				return;
			// recupera il parent
			TreeNode pn = e.Node.Parent;
			if(pn == null)
				return;
			if(pn.Tag == null)
				return;
			// The parent must be a section node, because RenamePOU takes the section together with
			// the unit.
			ELSAVIATargetTaskSection pc = pn.Tag as ELSAVIATargetTaskSection;
			if(pc == null)
				return;
			if(!this._project.RenamePOU(pc, POUItem, e.Label))
				return;

			// After the rename, the file name is built again from the unit's Name and its source kind.
			r.FileName = "Project."+POUItem.Name+(POUItem.SourceType == ValmeTixPOUSourceType.LD ? ".$ld$" : ".$elsavia$");
			e.CancelEdit = false;
		}
		/// <summary>
		/// Returns the document only when the selected node is tagged with a rotPAGE reference, and
		/// null otherwise. Assigning to this property has no effect.
		/// </summary>
		public ELSAVIADocument SelectedPage
		{
			get
			{
				TreeNode n = elsaviaTreeProject.SelectedNode;
				if(n == null)
					return null;
				if(n.Tag == null)
					return null;
				ELSAVIAReference r = n.Tag as ELSAVIAReference;
				if(r == null)
					return null;
				if(r.ReferenceObjectType != ReferenceObjectType.rotPAGE)
					return null;
				return r.Tag as ELSAVIADocument;
			}
			set
			{
			}
		}
		public void ModifyPageProperties(ELSAVIAPageSourceDocument doc)
		{
		}

		#endregion

		/// <summary>
		/// Selects the cached node and opens it through the double-click handler. Before the first
		/// ProjectLoaded the field is null and nothing happens.
		/// </summary>
		public void OpenVariablesNode()
		{
			if(this._variablesNode == null) 
				return;
			elsaviaTreeProject.SelectedNode = _variablesNode;
			this.elsaviaTreeProject_DoubleClick(this, EventArgs.Empty);
		}
		public void OpenStructuresNode()
		{
			if(this._structuresNode == null) 
				return;
			elsaviaTreeProject.SelectedNode = _structuresNode;
			this.elsaviaTreeProject_DoubleClick(this, EventArgs.Empty);
		}
		public void OpenHwConfigurationNode()
		{
			if(this._hwConfigurationNode == null)
				return;
			elsaviaTreeProject.SelectedNode = _hwConfigurationNode;
			this.elsaviaTreeProject_DoubleClick(this, EventArgs.Empty);
		}
		public void OpenObjectsNode()
		{
			if(this._objectsNode == null)
				return;
			elsaviaTreeProject.SelectedNode = _objectsNode;
			this.elsaviaTreeProject_DoubleClick(this, EventArgs.Empty);
		}

		protected override bool ProcessDialogKey(Keys keyData) 
		{
			// Delete is handled only while the tree has focus, so Delete pressed in other controls
			// is left alone. The base call still runs, so the key continues through normal
			// processing.
			if( keyData == Keys.Delete)
				if(elsaviaTreeProject.Focused)
				{
					ExecDeleteCommand();
				}
			return base.ProcessDialogKey(keyData);
		}

		protected void UpdateTreeNodesText()
		{
			Locale l = Locale.Instance;
			// Looks up the current translation again from each node's stored key.
			foreach(TreeNode n in _nodes.Keys)
			{
				n.Text = l[_nodes[n]];
			}
		}

		private void This_ProjectItemSelected(object sender, ELSAVIAProjectPanelEventArgs e)
		{
			if(e.Node == null) 
				return;
			UpdateFunctionsList(e.Node);
		}
		protected void UpdateFunctionsList(TreeNode node)
		{
		}

		/// <summary>
		/// Command 6 deletes the selected unit and then still falls through to the base class.
		/// Command 14 returns true only when a unit was actually added; otherwise the base class
		/// handles it.
		/// </summary>
		public override bool ExecCommand(int cmd, object[] pars)
		{
			switch(cmd)
			{
				case 6:
					this.ExecDeleteCommand();
					break;

				case 14:
					if(this.ExecAddPOUCommand())
						return true;
					break;
			}

			return base.ExecCommand (cmd, pars);
		}


		protected override void UpdateTitle()
		{
			this.Text = _locale["@_Progetto"];
			this.TabText = _locale["@_Progetto"];
			// Also relabels the fixed tree nodes, so a change of language reaches the tree.
			UpdateTreeNodesText();
		}
		public override ELSAVIAHelpReference GetRequestedHelpText()
		{
			return new ELSAVIAHelpReference("Project_panel");
		}

		/// <summary>
		/// The path is used both as the node text and as the reference FileName. tsmFileDel_Click
		/// later removes the entry from ExternFiles by this same string.
		/// </summary>
		protected void AddExternFile(string pth)
		{
			if(_extFileNode == null)
				return;
			TreeNode n = _extFileNode.Nodes.Add(pth);
			n.ImageIndex = 10;n.SelectedImageIndex = 10;
			ELSAVIAReference r = new ELSAVIAReference();
			r.ReferenceObjectType = ReferenceObjectType.rotEXT_FILE;
			r.FileName = pth;
			n.Tag = r;
			n.ContextMenuStrip = cmsExternFiles;
		}

		#region Menu Pagina
		
		private ToolStripMenuItem tsmPageNuova;
		private ToolStripMenuItem tsmPageDel;
		private ToolStripMenuItem tsmPageProperty;
		private System.Windows.Forms.ToolStripMenuItem tsmFileAdd;
		private System.Windows.Forms.ToolStripMenuItem tsmFileDel;


		private void tsmPageNuova_Click(object sender, EventArgs e)
		{
			if(Project == null) return;
			Project.AddNewPage(string.Empty);
		}

		private void tsmPageDel_Click(object sender, EventArgs e)
		{
			try
			{
				ELSAVIAPageSourceDocument doc = SelectedPage as ELSAVIAPageSourceDocument;
				if(doc == null)
					return;

				this.Project.PagesManager.RemovePage(doc);
			}
			catch(Exception ex)
			{
				ELSAVIAServiceManager.LoggingService.Error(ex.Message, ex);
			}
		}

		private void tsmPageProperty_Click(object sender, EventArgs e)
		{
			try
			{
				ELSAVIAPageSourceDocument doc = SelectedPage as ELSAVIAPageSourceDocument;
				if(doc == null)	
					return;
				if(doc != null)
					ModifyPageProperties(doc);
			}
			catch(Exception ex)
			{
				ELSAVIAServiceManager.LoggingService.Error(ex.Message, ex);
			}
		}


		private void tsmFileAdd_Click(object sender, EventArgs e)
		{
			// Project is dereferenced without a null check, so a manager must already be assigned.
			if(!Project.Opened)
				return;
			string prjPath = System.IO.Path.GetDirectoryName(Project.ProjectFile);
			ELSAVIAAddExtFileForm frm = new ELSAVIAAddExtFileForm();
			frm.PIManager = ELSAVIAServiceManager.SettingsService.PIManager;
			frm.ProjectPath = prjPath;
			if(frm.ShowDialog() != DialogResult.OK)
				return;
			// The chosen file is stored relative to the project file's folder. The list entry, the
			// node text and the reference all hold this relative path.
			string relPath = ELSAVIAPathHelper.GetRelativePath(prjPath, frm.FileName);
			Project.ExternFiles.Add(relPath);
			AddExternFile(relPath);
			Project.Modified = true;
		}

		private void tsmFileDel_Click(object sender, EventArgs e)
		{
			TreeNode n = elsaviaTreeProject.SelectedNode;
			if(n == null)
				return;
			// Only direct children of the external-files node can be removed here; the group node
			// itself is ignored.
			if(n.Parent != _extFileNode)
				return;
			ELSAVIAReference r = n.Tag as ELSAVIAReference;
			if(r == null)
				return;
			if(string.IsNullOrEmpty(r.FileName))
				return;

			Locale loc = Locale.Instance;
			if(MessageBox.Show(loc["@_Eliminare il file selezionato?"], loc["@_Elimina file"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
				return;
			
			Project.ExternFiles.Remove(r.FileName);
			_extFileNode.Nodes.Remove(n);
			Project.Modified = true;
		}

		#endregion


		#region cmsPOUItem
		private System.Windows.Forms.ToolStripMenuItem csmPOUNewPOU;
		private System.Windows.Forms.ToolStripMenuItem csmPOURename;
		private System.Windows.Forms.ToolStripMenuItem csmPOUDelete;
		
		private void csmPOUNewPOU_Click(object sender, System.EventArgs e)
		{
			this.ExecAddPOUCommand();
		}
		private void csmPOURename_Click(object sender, System.EventArgs e)
		{
			if(_currMenuNode == null) 
				return;
			// Starts an in-place edit. elsaviaTreeProject_BeforeLabelEdit then refuses the edit
			// for nodes that are not program units.
			_currMenuNode.BeginEdit();
		}

		private void csmPOUDelete_Click(object sender, System.EventArgs e)
		{
			this.ExecDeleteCommand();
		}
		#endregion

		#region Menu Impostazioni Progetto
		private System.Windows.Forms.ToolStripMenuItem tsmiPrjProperties;

		private void tsmiPrjProperties_Click(object sender, EventArgs e)
		{
			this.InvokeProjectPropertiesClick(this, new ELSAVIAProjectPanelEventArgs());
		}
		#endregion

		
		/// <summary>
		/// Returns false unless a project is open and the selected node is a section that allows
		/// new programs. The flag passed to AddNewPOU is true only for a tsCycle section. The new
		/// unit reaches the tree later through ProjectManager_ProjectPOUAdded.
		/// </summary>
		protected bool ExecAddPOUCommand()
		{
			if(Project == null) 
				return false;
			if(!Project.Opened)
				return false;
			// Solo se si ha selezionato un capitolo
			TreeNode n = elsaviaTreeProject.SelectedNode;
			if(n == null) 
				return false;
			if(n.Tag == null) return false;
			ELSAVIATargetTaskSection ts = n.Tag as ELSAVIATargetTaskSection;
			if(ts == null) 
				return false;
			if(!ts.EnableAddProgram) 
				return false;

			return _project.AddNewPOU(ts.TypeId == (int)ELSAVIATaskSection.tsCycle);
		}

		/// <summary>
		/// Acts only on program-unit nodes. A unit whose name contains "_ObjectsEvents" is refused
		/// with an error message. Any other unit is removed from POUDocuments and from the tree
		/// after the user confirms.
		/// </summary>
		protected void ExecDeleteCommand()
		{
			TreeNode n = elsaviaTreeProject.SelectedNode;
			if(n == null) 
				return;

			ELSAVIAReference r = n.Tag as ELSAVIAReference;
			if(r == null) return;
			
			if(r.ReferenceObjectType == ReferenceObjectType.rotPOU)
			{
				ValmeTixPOU o = r.Tag as ValmeTixPOU;
				if(o != null)
				{
					if(o.Name.Contains("_ObjectsEvents"))
					{
						MessageBox.Show(_locale["@_Il modulo selezionato non si può eliminare"],
							_locale["@_Errore"],
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
						return;
					}
					if(MessageBox.Show(_locale["@_Eliminare sezione di codice selezionata ?"],
						_locale["@_Elimina"],
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning) != DialogResult.Yes)
						return;

					this._project.POUDocuments.Remove(o);
					TreeNode pn = n.Parent;
					if(pn != null)
						pn.Nodes.Remove(n);
				}
			}
			return;
		}
		#region Designer
		private System.ComponentModel.IContainer components;
		private Velrazo.Forms.PxContextMenuStrip cmsProject;
		private System.Windows.Forms.TreeView elsaviaTreeProject;
		private System.Windows.Forms.ImageList imgListItems;
		private Velrazo.Forms.PxContextMenuStrip cmsPOUItem;
		private Velrazo.Forms.PxContextMenuStrip cmsPage;
		private Velrazo.Forms.PxContextMenuStrip cmsExternFiles;
		private Velrazo.Forms.PxContextMenuStrip cmsPOUAddItems;

		/// <summary>
		/// components owns the context menus and the image list created in InitializeComponent, so
		/// disposing it releases them as well.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The order of keys in imgListItems defines the image indices used above, for example 13
		/// "LD_POU_Prog.png" and 14 "ELSAVIA_POU_Prog.png". LabelEdit set to true is what allows
		/// renaming. HideSelection set to false keeps the selected node highlighted while the tree
		/// is not focused.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LORDEZO.Forms.Panels.ELSAVIAProjectPanel));
			this.cmsProject = new Velrazo.Forms.PxContextMenuStrip(this.components);
			this.tsmiPrjProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.elsaviaTreeProject = new System.Windows.Forms.TreeView();
			this.imgListItems = new System.Windows.Forms.ImageList(this.components);
			this.cmsPOUItem = new Velrazo.Forms.PxContextMenuStrip(this.components);
			this.csmPOURename = new System.Windows.Forms.ToolStripMenuItem();
			this.csmPOUDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsPage = new Velrazo.Forms.PxContextMenuStrip(this.components);
			this.tsmPageNuova = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmPageDel = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmPageProperty = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsExternFiles = new Velrazo.Forms.PxContextMenuStrip(this.components);
			this.tsmFileAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmFileDel = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsPOUAddItems = new Velrazo.Forms.PxContextMenuStrip(this.components);
			this.csmPOUNewPOU = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsProject.SuspendLayout();
			this.cmsPOUItem.SuspendLayout();
			this.cmsPage.SuspendLayout();
			this.cmsExternFiles.SuspendLayout();
			this.cmsPOUAddItems.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmsProject
			// 
			this.cmsProject.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
															 this.tsmiPrjProperties});
			this.cmsProject.Name = "csmProjectItemsTree";
			this.cmsProject.Size = new System.Drawing.Size(159, 26);
			// 
			// tsmiPrjProperties
			// 
			this.tsmiPrjProperties.Name = "tsmiPrjProperties";
			this.tsmiPrjProperties.Size = new System.Drawing.Size(158, 22);
			this.tsmiPrjProperties.Text = "@_&Impostazioni";
			this.tsmiPrjProperties.Click += new System.EventHandler(this.tsmiPrjProperties_Click);
			// 
			// elsaviaTreeProject
			// 
			this.elsaviaTreeProject.Dock = System.Windows.Forms.DockStyle.Fill;
			this.elsaviaTreeProject.HideSelection = false;
			this.elsaviaTreeProject.ImageIndex = 0;
			this.elsaviaTreeProject.ImageList = this.imgListItems;
			this.elsaviaTreeProject.ItemHeight = 16;
			this.elsaviaTreeProject.LabelEdit = true;
			this.elsaviaTreeProject.Location = new System.Drawing.Point(0, 0);
			this.elsaviaTreeProject.Name = "elsaviaTreeProject";
			this.elsaviaTreeProject.SelectedImageIndex = 0;
			this.elsaviaTreeProject.Size = new System.Drawing.Size(284, 447);
			this.elsaviaTreeProject.TabIndex = 2;
			this.elsaviaTreeProject.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.elsaviaTreeProject_BeforeLabelEdit);
			this.elsaviaTreeProject.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.elsaviaTreeProject_AfterLabelEdit);
			this.elsaviaTreeProject.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.elsaviaTreeProject_AfterSelect);
			this.elsaviaTreeProject.DoubleClick += new System.EventHandler(this.elsaviaTreeProject_DoubleClick);
			this.elsaviaTreeProject.MouseClick += new System.Windows.Forms.MouseEventHandler(this.elsaviaTreeProject_MouseClick);
			this.elsaviaTreeProject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.elsaviaTreeProject_MouseDown);
			// 
			// imgListItems
			// 
			this.imgListItems.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListItems.ImageStream")));
			this.imgListItems.TransparentColor = System.Drawing.Color.Transparent;
			this.imgListItems.Images.SetKeyName(0, "project.png");
			this.imgListItems.Images.SetKeyName(1, "variables.png");
			this.imgListItems.Images.SetKeyName(2, "folder.png");
			this.imgListItems.Images.SetKeyName(3, "Objects.png");
			this.imgListItems.Images.SetKeyName(4, "tasktime.png");
			this.imgListItems.Images.SetKeyName(5, "page.png");
			this.imgListItems.Images.SetKeyName(6, "table_ico.ico");
			this.imgListItems.Images.SetKeyName(7, "");
			this.imgListItems.Images.SetKeyName(8, "table.ico");
			this.imgListItems.Images.SetKeyName(9, "extFiles.png");
			this.imgListItems.Images.SetKeyName(10, "extFile.png");
			this.imgListItems.Images.SetKeyName(11, "hwcfg.png");
			this.imgListItems.Images.SetKeyName(12, "POU.png");
			this.imgListItems.Images.SetKeyName(13, "LD_POU_Prog.png");
			this.imgListItems.Images.SetKeyName(14, "ELSAVIA_POU_Prog.png");
			this.imgListItems.Images.SetKeyName(15, "POU_prog.png");
			this.imgListItems.Images.SetKeyName(16, "Task.png");
			this.imgListItems.Images.SetKeyName(17, "TaskCycle.png");
			this.imgListItems.Images.SetKeyName(18, "TaskEvent.png");
			this.imgListItems.Images.SetKeyName(19, "TaskInit.png");
			this.imgListItems.Images.SetKeyName(20, "Tasks.png");
			this.imgListItems.Images.SetKeyName(21, "POU_add.png");
			this.imgListItems.Images.SetKeyName(22, "method.png");
			this.imgListItems.Images.SetKeyName(23, "POU_fb.png");
			this.imgListItems.Images.SetKeyName(24, "POU_fun.png");
			this.imgListItems.Images.SetKeyName(25, "prjSettings.png");
			// 
			// cmsPOUItem
			// 
			this.cmsPOUItem.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
															 this.csmPOURename,
															 this.csmPOUDelete});
			this.cmsPOUItem.Name = "cmsMainItem";
			this.cmsPOUItem.Size = new System.Drawing.Size(142, 48);
			// 
			// csmPOURename
			// 
			this.csmPOURename.Name = "csmPOURename";
			this.csmPOURename.Size = new System.Drawing.Size(141, 22);
			this.csmPOURename.Text = "@_&Rinomina";
			this.csmPOURename.Click += new System.EventHandler(this.csmPOURename_Click);
			// 
			// csmPOUDelete
			// 
			this.csmPOUDelete.Name = "csmPOUDelete";
			this.csmPOUDelete.Size = new System.Drawing.Size(141, 22);
			this.csmPOUDelete.Text = "@_&Elimina";
			this.csmPOUDelete.Click += new System.EventHandler(this.csmPOUDelete_Click);
			// 
			// cmsPage
			// 
			this.cmsPage.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
															 this.tsmPageNuova,
															 this.tsmPageDel,
															 this.tsmPageProperty});
			this.cmsPage.Name = "cmsPage";
			this.cmsPage.Size = new System.Drawing.Size(169, 70);
			// 
			// tsmPageNuova
			// 
			this.tsmPageNuova.Name = "tsmPageNuova";
			this.tsmPageNuova.Size = new System.Drawing.Size(168, 22);
			this.tsmPageNuova.Text = "@_&Nuova pagina";
			this.tsmPageNuova.Click += new System.EventHandler(this.tsmPageNuova_Click);
			// 
			// tsmPageDel
			// 
			this.tsmPageDel.Name = "tsmPageDel";
			this.tsmPageDel.Size = new System.Drawing.Size(168, 22);
			this.tsmPageDel.Text = "@_&Elimina pagina";
			this.tsmPageDel.Click += new System.EventHandler(this.tsmPageDel_Click);
			// 
			// tsmPageProperty
			// 
			this.tsmPageProperty.Name = "tsmPageProperty";
			this.tsmPageProperty.Size = new System.Drawing.Size(168, 22);
			this.tsmPageProperty.Text = "@_&Proprieta";
			this.tsmPageProperty.Click += new System.EventHandler(this.tsmPageProperty_Click);
			// 
			// cmsExternFiles
			// 
			this.cmsExternFiles.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
															 this.tsmFileAdd,
															 this.tsmFileDel});
			this.cmsExternFiles.Name = "csmExternFiles";
			this.cmsExternFiles.Size = new System.Drawing.Size(159, 48);
			// 
			// tsmFileAdd
			// 
			this.tsmFileAdd.Name = "tsmFileAdd";
			this.tsmFileAdd.Size = new System.Drawing.Size(158, 22);
			this.tsmFileAdd.Text = "@_&Aggiungi file";
			this.tsmFileAdd.Click += new System.EventHandler(this.tsmFileAdd_Click);
			// 
			// tsmFileDel
			// 
			this.tsmFileDel.Name = "tsmFileDel";
			this.tsmFileDel.Size = new System.Drawing.Size(158, 22);
			this.tsmFileDel.Text = "@_&Elimina file";
			this.tsmFileDel.Click += new System.EventHandler(this.tsmFileDel_Click);
			// 
			// cmsPOUAddItems
			// 
			this.cmsPOUAddItems.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
															 this.csmPOUNewPOU});
			this.cmsPOUAddItems.Name = "csmProjectItemsTree";
			this.cmsPOUAddItems.Size = new System.Drawing.Size(172, 26);
			// 
			// csmPOUNewPOU
			// 
			this.csmPOUNewPOU.Name = "csmPOUNewPOU";
			this.csmPOUNewPOU.Size = new System.Drawing.Size(171, 22);
			this.csmPOUNewPOU.Text = "@_&Nuovo modulo";
			this.csmPOUNewPOU.Click += new System.EventHandler(this.csmPOUNewPOU_Click);
			// 
			// ELSAVIAProjectPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 447);
			this.Controls.Add(this.elsaviaTreeProject);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ELSAVIAProjectPanel";
			this.TabText = "@_Progetto";
			this.Text = "@_Progetto";
			this.cmsProject.ResumeLayout(false);
			this.cmsPOUItem.ResumeLayout(false);
			this.cmsPage.ResumeLayout(false);
			this.cmsExternFiles.ResumeLayout(false);
			this.cmsPOUAddItems.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
