/*
 * Hosts a tool panel around an object tree and turns toolbar clicks, context-menu items, the
 * Delete key and double-clicks into calls to Menage methods. The modify, delete, add and export
 * methods read the tree's selected node and check that it is a child node tagged with a
 * ELSAVIAObject. They then raise request events with a ELSAVIAObjectsPanelEventArgs, except
 * export, which the panel carries out itself by copying a file. New requests skip the node checks.
 * Application_Idle and the menu's Opening handler decide which actions are offered, and the Menage
 * methods repeat their own checks. The ObjectsManager set on the panel is shared with the tree.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Velrazo;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Project;
using LORDEZO.Core.Objects;

namespace LORDEZO.Forms.Panels
{
	/// <summary>
	/// Description of ELSAVIAObjectsForm.
	/// </summary>
	public partial class ELSAVIATargetObjectsPanel:LORDEZO.Core.Panels.ELSAVIAToolPanel
	{
		public ELSAVIATargetObjectsPanel():base()
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
			this.TabText = "@_Oggetti";
			// Application.Idle is a static event, so this handler runs after each batch of UI
			// messages in the application and refreshes the toolbar whatever changed the tree's
			// selection.
			Application.Idle += new EventHandler(Application_Idle);
		}
		/// <summary>
		/// Recomputes every toolbar button's Enabled state on each idle pass. New is allowed only
		/// on the project root; modify, delete and export only on a ELSAVIAObject child of the project
		/// root; Add works on any tagged child node.
		/// </summary>
		void Application_Idle(object sender, EventArgs e)
		{
			Boolean newObjectProject = false;
			Boolean modifyObjectProject = false;
			Boolean modifyObjectAvailabable = false;
			Boolean enableDeleteObject = false;
			Boolean enableExportObject = false;
			TreeNode n = this.tvCategories.SelectedNode;
			if(n != null)
			{
				if(n == this.tvCategories.ProjectCategory)
				{
					newObjectProject = true;
				}
				else if(n.Parent != null && n.Tag != null)
				{
					// The Tag may hold something other than a ELSAVIAObject, so o can be null. Add
					// still turns on in that case, but the Menage methods return early when the
					// cast fails.
					ELSAVIAObject o = n.Tag as ELSAVIAObject;
					modifyObjectAvailabable = true;
					if(
					   n.Parent == this.tvCategories.ProjectCategory && 
					   o != null
					   )
					{
						modifyObjectProject = true;
						enableDeleteObject = true;
						enableExportObject = true;
					}
				}
			}
			this.btnNewProjectObject.Enabled = newObjectProject;
			this.btnNewProjectObjectFromEDS.Enabled = newObjectProject;
			this.btnModifyProjectObject.Enabled = modifyObjectProject;
			this.btnRemoveProjectObject.Enabled = enableDeleteObject;
			this.btnAddObject.Enabled = modifyObjectAvailabable;
			this.btnExportToCustom.Enabled = enableExportObject;
		}
		/// <summary>
		/// The setter hands the same manager to the tree. MenageExportObject reads the project from
		/// it and does nothing while it is null.
		/// </summary>
		public ELSAVIATargetObjectsManager ObjectsManager
		{
			set
			{
				this._objectsManager = value;
				this.tvCategories.ObjectsManager = value;
			}
			get{return this._objectsManager;}
		}
		protected override void UpdateTitle()
		{
			// Title and tab text both come from the locale service lookup of the same key, which
			// replaces the literal set in the constructor.
			this.Text = ELSAVIAServiceManager.LocaleService["@_Oggetti"];
			this.TabText = ELSAVIAServiceManager.LocaleService["@_Oggetti"];
		}
		public override LORDEZO.Core.Services.Help.ELSAVIAHelpReference GetRequestedHelpText()
		{
			return (new LORDEZO.Core.Services.Help.ELSAVIAHelpReference("object_panel"));
		}
		/// <summary>
		/// Delete reaches MenageDeleteObject only while the tree has focus, and the key still goes
		/// on to base processing afterwards.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Delete && tvCategories.Focused)
			{
				MenageDeleteObject();
			}
			return base.ProcessDialogKey(keyData);
		}
		public override bool ExecCommand(int cmd, object[] pars)
		{
			return base.ExecCommand(cmd, pars);
		}
		/// <summary>
		/// Only a non-root node tagged with a ELSAVIAObject can be dragged, and only with the left
		/// button. The drag carries the result of o.Clone(false), not the tree's own object.
		/// </summary>
		void tvCategories_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if(e.Item == null)
			{
				return;
			}
			TreeNode n = (e.Item as TreeNode);
			if(n == null)
			{
				return;
			}
			if(n.Parent == null)
			{
				return;
			}
			if(n.Tag == null)
			{
				return;
			}
			ELSAVIAObject o = n.Tag as ELSAVIAObject;
			if(o == null)
			{
				return;
			}
			ELSAVIAObject no = o.Clone(false);
			if(e.Button == MouseButtons.Left)
			{
				this.DoDragDrop(no, DragDropEffects.Copy);
			}
		}
		/// <summary>
		/// F1 help opens the object_panel reference only when the settings service holds a
		/// HelpManager.
		/// </summary>
		private void ELSAVIAObjectsPanel_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ELSAVIASettings s = ELSAVIAServiceManager.SettingsService;
			if(s.HelpManager != null)
			{
				s.HelpManager.ShowApplicationHelp(GetRequestedHelpText());
			}
		}
		/// <summary>
		/// The tag test uses the clicked node, while MenageAddObjectToProject reads SelectedNode
		/// and repeats its own checks.
		/// </summary>
		void tvCategories_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if(!(e.Node.Tag is ELSAVIAObject))
			{
				return;
			}
			MenageAddObjectToProject();
		}
		void btnRemoveProjectObject_Click(object sender, EventArgs e)
		{
			MenageDeleteObject();
		}
		void btnNewProjectObject_Click(object sender, EventArgs e)
		{
			MenageNewObject();
		}
		void btnModifyProjectObject_Click(object sender, EventArgs e)
		{
			MenageModifyObject();
		}
		void btnAddObject_Click(object sender, EventArgs e)
		{
			MenageAddObjectToProject();
		}
		void btnNewProjectObjectFromEDS_Click(object sender, EventArgs e)
		{
			MenageNewObjectFromEDS();
		}
		void btnExportToCustom_Click(object sender, EventArgs e)
		{
			MenageExportObject();
		}
		void cmsObjectEditNew_Click(object sender, EventArgs e)
		{
			MenageNewObject();
		}
		void cmsObjectEditNewFromEDS_Click(object sender, EventArgs e)
		{
			MenageNewObjectFromEDS();
		}
		void cmsObjectEditDelete_Click(object sender, EventArgs e)
		{
			MenageDeleteObject();
		}
		void cmsObjectEditModify_Click(object sender, EventArgs e)
		{
			MenageModifyObject();
		}
		
		/// <summary>
		/// Starts cancelled, so the menu opens only when one of the accepted cases below is
		/// reached. The project root offers New and New from EDS; a ELSAVIAObject child of the root
		/// offers Delete and Modify.
		/// </summary>
		void cmsObjectEdit_Opening(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			TreeNode n = this.tvCategories.SelectedNode;
			if(n == null)
			{
				return;
			}
			if(n == this.tvCategories.ProjectCategory)
			{
				cmsObjectEditNew.Visible = true;
				this.cmsObjectEditNewFromEDS.Visible = true;
				cmsObjectEditDelete.Visible = false;
				cmsObjectEditModify.Visible = false;
				e.Cancel = false;
				return;
			}
			if(n.Parent == null)
			{
				return;
			}
			if(n.Parent != this.tvCategories.ProjectCategory)
			{
				return;
			}
			if(n.Tag == null)
			{
				return;
			}
			if(!(n.Tag is ELSAVIAObject))
			{
				return;
			}
			if(n.Parent != this.tvCategories.ProjectCategory)
			{
				return;
			}
			cmsObjectEditNew.Visible = false;
			this.cmsObjectEditNewFromEDS.Visible = false;
			cmsObjectEditDelete.Visible = true;
			cmsObjectEditModify.Visible = true;
			e.Cancel = false;
		}
		/// <summary>
		/// No node checks are made here. The request goes out with Object null and ModifyRequest
		/// false, and the same holds for the EDS variant below.
		/// </summary>
		protected void MenageNewObject()
		{
			RaiseObjectAddRequest(new ELSAVIAObjectsPanelEventArgs());
		}
		protected void MenageNewObjectFromEDS()
		{
			RaiseObjectAddFromEDSRequest(new ELSAVIAObjectsPanelEventArgs());
		}
		/// <summary>
		/// Copies a custom object's file from the project folder to the custom objects folder under
		/// the same FileName, for example ProjectPath\a.obj to CustomObjectsPath\a.obj. An existing
		/// destination is left as it is, and any exception from File.Copy is caught and ignored.
		/// Objects that are not custom return early even though Application_Idle enables the export
		/// button for them.
		/// </summary>
		protected void MenageExportObject()
		{
			if(this.ObjectsManager == null)
			{
				return;
			}
			ELSAVIAProjectManager prj = this.ObjectsManager.Project;
			if(prj == null)
			{
				return;
			}
			TreeNode n = this.tvCategories.SelectedNode;
			if(n == null)
			{
				return;
			}
			if(n.Parent == null)
			{
				return;
			}
			if(n.Tag == null)
			{
				return;
			}
			ELSAVIAObject o = (n.Tag as ELSAVIAObject);
			if(o == null)
			{
				return;
			}
			if(!o.IsCustom)
			{
				return;
			}
			string prjFile = Path.Combine(prj.ProjectPath, o.FileName);
			string destFile = Path.Combine(ELSAVIAServiceManager.SettingsService.CustomObjectsPath, o.FileName);
			if(!File.Exists(destFile))
			{
				try
				{
					File.Copy(prjFile, destFile);
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Only custom objects pass. The handler receives the tree's own object, not a clone, and
		/// the panel does not remove the node itself.
		/// </summary>
		protected void MenageDeleteObject()
		{
			TreeNode n = this.tvCategories.SelectedNode;
			if(n == null)
			{
				return;
			}
			if(n.Parent == null)
			{
				return;
			}
			if(n.Tag == null)
			{
				return;
			}
			ELSAVIAObject o = (n.Tag as ELSAVIAObject);
			if(o == null)
			{
				return;
			}
			if(!o.IsCustom)
			{
				return;
			}
			ELSAVIAObjectsPanelEventArgs e = new ELSAVIAObjectsPanelEventArgs();
			e.Object = o;
			RaiseObjectDeleteRequest(e);
		}
		/// <summary>
		/// Runs the same checks as delete, then sends the object with ModifyRequest set to true.
		/// </summary>
		protected void MenageModifyObject()
		{
			TreeNode n = this.tvCategories.SelectedNode;
			if(n == null)
			{
				return;
			}
			if(n.Parent == null)
			{
				return;
			}
			if(n.Tag == null)
			{
				return;
			}
			ELSAVIAObject o = (n.Tag as ELSAVIAObject);
			if(o == null)
			{
				return;
			}
			if(!o.IsCustom)
			{
				return;
			}
			ELSAVIAObjectsPanelEventArgs e = new ELSAVIAObjectsPanelEventArgs();
			e.Object = o;
			e.ModifyRequest = true;
			RaiseObjectModifyRequest(e);
		}
		/// <summary>
		/// Unlike delete and modify, this accepts objects that are not custom and that sit under
		/// any parent. The event carries o.Clone() instead of the tree's object.
		/// </summary>
		protected void MenageAddObjectToProject()
		{
			TreeNode n = this.tvCategories.SelectedNode;
			if(n == null)
			{
				return;
			}
			if(n.Parent == null)
			{
				return;
			}
			if(n.Tag == null)
			{
				return;
			}
			ELSAVIAObject o = (n.Tag as ELSAVIAObject);
			if(o == null)
			{
				return;
			}
			ELSAVIAObjectsPanelEventArgs e = new ELSAVIAObjectsPanelEventArgs();
			e.Object = o.Clone();
			RaiseObjectAddToProjectRequest(e);

		}
		public event ObjectAddRequest ObjectAddRequest;
		/// <summary>
		/// Each raise method checks for subscribers first, so a request made while nothing is
		/// subscribed is silently dropped.
		/// </summary>
		private void RaiseObjectAddRequest(ELSAVIAObjectsPanelEventArgs e)
		{
			if (ObjectAddRequest != null)
			{
				ObjectAddRequest(this, e);
			}
		}
		public event ObjectAddFromEDSRequest ObjectAddFromEDSRequest;
		private void RaiseObjectAddFromEDSRequest(ELSAVIAObjectsPanelEventArgs e)
		{
			if (ObjectAddFromEDSRequest != null)
			{
				ObjectAddFromEDSRequest(this, e);
			}
		}		
		public event ObjectAddToProjectRequest ObjectAddToProjectRequest;
		private void RaiseObjectAddToProjectRequest(ELSAVIAObjectsPanelEventArgs e)
		{
			if (ObjectAddToProjectRequest != null)
			{
				ObjectAddToProjectRequest(this, e);
			}
		}
		public event ObjectDeleteRequest ObjectDeleteRequest;
		private void RaiseObjectDeleteRequest(ELSAVIAObjectsPanelEventArgs e)
		{
			if (ObjectDeleteRequest != null)
			{
				ObjectDeleteRequest(this, e);
			}
		}
		public event ObjectModifyRequest ObjectModifyRequest;
		private void RaiseObjectModifyRequest(ELSAVIAObjectsPanelEventArgs e)
		{
			if (ObjectModifyRequest != null)
			{
				ObjectModifyRequest(this, e);
			}
		}
		private System.Windows.Forms.TreeNode _currMenuNode = null;
		/// <summary>
		/// Null until ObjectsManager is assigned.
		/// </summary>
		private ELSAVIATargetObjectsManager _objectsManager = null;
	}
}
