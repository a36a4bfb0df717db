using System.Windows.Forms;
using LORDEZO.Forms.Objects;
namespace LORDEZO.Forms.Panels
{
	partial class ELSAVIATargetObjectsPanel
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		System.Windows.Forms.ImageList imgListRootNode;
		ELSAVIATargetObjectsTree tvCategories;
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIATargetObjectsPanel));
			this.imgListRootNode = new System.Windows.Forms.ImageList(this.components);
			this.tsProjectObj = new System.Windows.Forms.ToolStrip();
			this.btnNewProjectObject = new System.Windows.Forms.ToolStripButton();
			this.btnNewProjectObjectFromEDS = new System.Windows.Forms.ToolStripButton();
			this.btnModifyProjectObject = new System.Windows.Forms.ToolStripButton();
			this.btnRemoveProjectObject = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.btnExportToCustom = new System.Windows.Forms.ToolStripButton();
			this.btnImportToProject = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnAddObject = new System.Windows.Forms.ToolStripButton();
			this.tvCategories = new ELSAVIATargetObjectsTree();
			this.cmsObjectEdit = new Velrazo.Forms.PxContextMenuStrip(this.components);
			this.cmsObjectEditNew = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsObjectEditNewFromEDS = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsObjectEditDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsObjectEditModify = new System.Windows.Forms.ToolStripMenuItem();
			this.tsProjectObj.SuspendLayout();
			this.cmsObjectEdit.SuspendLayout();
			this.SuspendLayout();
			// 
			// imgListRootNode
			// 
			this.imgListRootNode.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListRootNode.ImageStream")));
			this.imgListRootNode.TransparentColor = System.Drawing.Color.Transparent;
			this.imgListRootNode.Images.SetKeyName(0, "folder.png");
			this.imgListRootNode.Images.SetKeyName(1, "objects.ico");
			this.imgListRootNode.Images.SetKeyName(2, "Objects.png");
			// 
			// tsProjectObj
			// 
			this.tsProjectObj.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewProjectObject,
            this.btnNewProjectObjectFromEDS,
            this.btnModifyProjectObject,
            this.btnRemoveProjectObject,
            this.toolStripSeparator2,
            this.btnExportToCustom,
            this.btnImportToProject,
            this.toolStripSeparator1,
            this.btnAddObject});
			this.tsProjectObj.Location = new System.Drawing.Point(0, 0);
			this.tsProjectObj.Name = "tsProjectObj";
			this.tsProjectObj.Size = new System.Drawing.Size(330, 25);
			this.tsProjectObj.TabIndex = 2;
			this.tsProjectObj.Text = "toolStrip1";
			// 
			// btnNewProjectObject
			// 
			this.btnNewProjectObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnNewProjectObject.Image = ((System.Drawing.Image)(resources.GetObject("btnNewProjectObject.Image")));
			this.btnNewProjectObject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnNewProjectObject.Name = "btnNewProjectObject";
			this.btnNewProjectObject.Size = new System.Drawing.Size(23, 22);
			this.btnNewProjectObject.Text = "@_Crea un nuovo oggetto per il progetto";
			this.btnNewProjectObject.Click += new System.EventHandler(this.btnNewProjectObject_Click);
			// 
			// btnNewProjectObjectFromEDS
			// 
			this.btnNewProjectObjectFromEDS.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnNewProjectObjectFromEDS.Image = ((System.Drawing.Image)(resources.GetObject("btnNewProjectObjectFromEDS.Image")));
			this.btnNewProjectObjectFromEDS.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnNewProjectObjectFromEDS.Name = "btnNewProjectObjectFromEDS";
			this.btnNewProjectObjectFromEDS.Size = new System.Drawing.Size(23, 22);
			this.btnNewProjectObjectFromEDS.Text = "@_Crea un nuovo oggetto per il progetto da file EDS";
			this.btnNewProjectObjectFromEDS.Click += new System.EventHandler(this.btnNewProjectObjectFromEDS_Click);
			// 
			// btnModifyProjectObject
			// 
			this.btnModifyProjectObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnModifyProjectObject.Image = ((System.Drawing.Image)(resources.GetObject("btnModifyProjectObject.Image")));
			this.btnModifyProjectObject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnModifyProjectObject.Name = "btnModifyProjectObject";
			this.btnModifyProjectObject.Size = new System.Drawing.Size(23, 22);
			this.btnModifyProjectObject.Text = "@_Modifica un oggetto del progetto";
			this.btnModifyProjectObject.Click += new System.EventHandler(this.btnModifyProjectObject_Click);
			// 
			// btnRemoveProjectObject
			// 
			this.btnRemoveProjectObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnRemoveProjectObject.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveProjectObject.Image")));
			this.btnRemoveProjectObject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRemoveProjectObject.Name = "btnRemoveProjectObject";
			this.btnRemoveProjectObject.Size = new System.Drawing.Size(23, 22);
			this.btnRemoveProjectObject.Text = "@_Elimina l\'oggetto selezionato";
			this.btnRemoveProjectObject.Click += new System.EventHandler(this.btnRemoveProjectObject_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// btnExportToCustom
			// 
			this.btnExportToCustom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnExportToCustom.Image = ((System.Drawing.Image)(resources.GetObject("btnExportToCustom.Image")));
			this.btnExportToCustom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnExportToCustom.Name = "btnExportToCustom";
			this.btnExportToCustom.Size = new System.Drawing.Size(23, 22);
			this.btnExportToCustom.Text = "@_Esporta oggetto selezionato nella lista oggetti custom";
			this.btnExportToCustom.Click += new System.EventHandler(this.btnExportToCustom_Click);
			// 
			// btnImportToProject
			// 
			this.btnImportToProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnImportToProject.Image = ((System.Drawing.Image)(resources.GetObject("btnImportToProject.Image")));
			this.btnImportToProject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnImportToProject.Name = "btnImportToProject";
			this.btnImportToProject.Size = new System.Drawing.Size(23, 22);
			this.btnImportToProject.Text = "@_Importa l\'oggetto selezionato nella libreria nel progetto";
			this.btnImportToProject.Visible = false;
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// btnAddObject
			// 
			this.btnAddObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAddObject.Image = ((System.Drawing.Image)(resources.GetObject("btnAddObject.Image")));
			this.btnAddObject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAddObject.Name = "btnAddObject";
			this.btnAddObject.Size = new System.Drawing.Size(23, 22);
			this.btnAddObject.Text = "@_Aggiunge l\'oggetto selezionato al progetto";
			this.btnAddObject.Click += new System.EventHandler(this.btnAddObject_Click);
			// 
			// tvCategories
			// 
			this.tvCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tvCategories.BackColor = System.Drawing.SystemColors.Window;
			this.tvCategories.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tvCategories.ContextMenuStrip = this.cmsObjectEdit;
			this.tvCategories.FullRowSelect = true;
			this.tvCategories.ImageIndex = 0;
			this.tvCategories.ImageList = this.imgListRootNode;
			this.tvCategories.ItemHeight = 18;
			this.tvCategories.Location = new System.Drawing.Point(0, 28);
			this.tvCategories.Name = "tvCategories";
			this.tvCategories.ObjectsManager = null;
			this.tvCategories.SelectedImageIndex = 0;
			this.tvCategories.Size = new System.Drawing.Size(330, 330);
			this.tvCategories.TabIndex = 0;
			this.tvCategories.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvCategories_ItemDrag);
			this.tvCategories.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvCategories_NodeMouseDoubleClick);
			// 
			// cmsObjectEdit
			// 
			this.cmsObjectEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsObjectEditNew,
            this.cmsObjectEditNewFromEDS,
            this.cmsObjectEditDelete,
            this.cmsObjectEditModify});
			this.cmsObjectEdit.Name = "cmsObjectEdit";
			this.cmsObjectEdit.Size = new System.Drawing.Size(166, 92);
			this.cmsObjectEdit.Text = "@_&Nuovo";
			this.cmsObjectEdit.Opening += new System.ComponentModel.CancelEventHandler(this.cmsObjectEdit_Opening);
			// 
			// cmsObjectEditNew
			// 
			this.cmsObjectEditNew.Name = "cmsObjectEditNew";
			this.cmsObjectEditNew.Size = new System.Drawing.Size(165, 22);
			this.cmsObjectEditNew.Text = "@_&Nuovo";
			this.cmsObjectEditNew.Click += new System.EventHandler(this.cmsObjectEditNew_Click);
			// 
			// cmsObjectEditNewFromEDS
			// 
			this.cmsObjectEditNewFromEDS.Name = "cmsObjectEditNewFromEDS";
			this.cmsObjectEditNewFromEDS.Size = new System.Drawing.Size(165, 22);
			this.cmsObjectEditNewFromEDS.Text = "@_Nuovo da EDS";
			this.cmsObjectEditNewFromEDS.Click += new System.EventHandler(this.cmsObjectEditNewFromEDS_Click);
			// 
			// cmsObjectEditDelete
			// 
			this.cmsObjectEditDelete.Name = "cmsObjectEditDelete";
			this.cmsObjectEditDelete.Size = new System.Drawing.Size(165, 22);
			this.cmsObjectEditDelete.Text = "@_Elimina";
			this.cmsObjectEditDelete.Click += new System.EventHandler(this.cmsObjectEditDelete_Click);
			// 
			// cmsObjectEditModify
			// 
			this.cmsObjectEditModify.Name = "cmsObjectEditModify";
			this.cmsObjectEditModify.Size = new System.Drawing.Size(165, 22);
			this.cmsObjectEditModify.Text = "@_Modifica";
			this.cmsObjectEditModify.Click += new System.EventHandler(this.cmsObjectEditModify_Click);
			// 
			// ELSAVIATargetObjectsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(330, 358);
			this.Controls.Add(this.tsProjectObj);
			this.Controls.Add(this.tvCategories);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ELSAVIATargetObjectsPanel";
			this.TabText = "ELSAVIAObjectsForm";
			this.Text = "ELSAVIAObjectsForm";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ELSAVIAObjectsPanel_HelpRequested);
			this.tsProjectObj.ResumeLayout(false);
			this.tsProjectObj.PerformLayout();
			this.cmsObjectEdit.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		private ToolStrip tsProjectObj;
		private ToolStripButton btnNewProjectObject;
		private ToolStripButton btnModifyProjectObject;
		private Velrazo.Forms.PxContextMenuStrip cmsObjectEdit;
		private ToolStripMenuItem cmsObjectEditNew;
		private ToolStripMenuItem cmsObjectEditDelete;
		private ToolStripMenuItem cmsObjectEditModify;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton btnAddObject;
		private ToolStripButton btnNewProjectObjectFromEDS;
		private ToolStripMenuItem cmsObjectEditNewFromEDS;
		private ToolStripButton btnRemoveProjectObject;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton btnExportToCustom;
		private ToolStripButton btnImportToProject;
	}
}
