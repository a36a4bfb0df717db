/*
 * A wizard page where the user picks a project target, either straight from a list or through a
 * template file found in a folder tree, and enters the project's folder and name. Init fills the
 * target list from ELSAVIATargetManager.Instance and roots the folder tree at the settings'
 * TemplatesPath. Picking a folder lists its *.pxp2 files in lvTemplates, whose
 * RequestUpdateItemData handler appends each file's description and target name. Selecting a
 * template reads those values back to set _target and TemplateSourcePath, and the visible tab
 * decides IsTemplate. ApplyData pushes the choices into ELSAVIAWizardData.Instance, and UpdateData
 * reads only the path back.
 */
using Velrazo.Core.Globalization;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LORDEZO.Core.Project.Serialization;
using LORDEZO.Core.Project.Wizard;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Services.Target;
using LORDEZO.Forms.Controls;

namespace LORDEZO.Forms.Wizard
{
    /// <summary>
    /// Both tabs write the same _target field, so the chosen target is whichever list selection
    /// happened last, whatever tab is now shown.
    /// </summary>
    public class ELSAVIAWizardStartPage : LORDEZO.Core.Controls.ELSAVIAPageBase, IVTBWizardPage
    {
        /// <summary>
        /// Null until a selection is made, and set to null again when a template names an unknown
        /// target.
        /// </summary>
        private ELSAVIATargetData _target;

        public ELSAVIAWizardStartPage()
        {
            // Only builds the controls and wires the handlers; both lists stay empty until Init
            // runs.
            InitializeComponent();            
        }

        /// <summary>
        /// Fills the target list and the template folder tree; each call adds the targets again
        /// without clearing the list.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // inizializza i target
            ELSAVIATargetManager targets = ELSAVIATargetManager.Instance;
            UpdateTargetsList(targets);

            // inizializza I template
            ELSAVIASettings sett = ELSAVIAServiceManager.SettingsService;
            UpdateTemplatesList(sett);
        }

        public void RemoveTemplatePage()
        {
            // After this, tpTargets is the only tab and tcMain_SelectedIndexChanged no longer sets
            // IsTemplate to true.
            this.tcMain.TabPages.Remove(tpTemplate);
        }

        private void UpdateTargetsList(ELSAVIATargetManager mng)
        {
            // One image list serves both views, so large and small icons are drawn from images of
            // a single size.
            lvTargets.LargeImageList = mng.TargetsImages;
            lvTargets.SmallImageList = mng.TargetsImages;

            // prepara i target disponibili
            foreach (ELSAVIATargetData target in mng.TargetsDefinitions.Values)
            {
                ListViewItem it = lvTargets.Items.Add(target.Name);
                // ImageKey uses the target name, so TargetsImages must hold an image under each
                // target's name for its icon to show.
                it.ImageKey = target.Name;
                it.Tag = target;
            }
        }

        private void UpdateTemplatesList(ELSAVIASettings sett)
        {
            string rootFolder = sett.TemplatesPath;
            // The tree drives the template list from here on, through
            // tvTemplateFolders_FolderSelected.
            this.tvTemplateFolders.FillTree(rootFolder);
        }

        #region Properties

        /// <summary>
        /// Read-only; it changes only through the two list selection handlers.
        /// </summary>
        public ELSAVIATargetData Target
        {
            get { return _target; }
        }

        public string ProjectPath
        {
            // Comes straight from the text box, with no trimming or check that the folder exists.
            get { return tbPrjPath.Text; }
            set { tbPrjPath.Text = value; }
        }

        public string ProjectName
        {
            // Returned exactly as typed; an empty box gives an empty string.
            get { return tbPrjName.Text; }
        }

        /// <summary>
        /// Starts false, which matches tcMain opening on tpTargets at index 0.
        /// </summary>
        public bool IsTemplate { get; set; }
        /// <summary>
        /// Null until a template is selected, and not cleared when the user moves back to the
        /// targets tab.
        /// </summary>
        public string TemplateSourcePath { get; set; }

        #endregion

        #region Events

        private void lvTargets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With MultiSelect off, a count other than one means the selection was cleared;
            // _target keeps its last value.
            if (this.lvTargets.SelectedItems.Count != 1)
                return;

            ListViewItem it = lvTargets.SelectedItems[0];
            if (it.Tag == null)
                return;
            // A tag of another type gives null here and clears _target.
            ELSAVIATargetData td = it.Tag as ELSAVIATargetData;
            _target = td;
        }

        private void lvTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvTemplates.SelectedItems.Count != 1)
                return;

            ListViewItem it = lvTemplates.SelectedItems[0];
            if (it.Tag == null)
                return;

            FileInfo fi = it.Tag as FileInfo;
            if (fi == null)
                return;
            // Sub-item 1 is the description and 2 the target name, in the order
            // lvTemplates_RequestUpdateItemData appends them; if that handler returned early,
            // the item has no such sub-items and is ignored here.
            if (it.SubItems.Count < 3)
                return;
            string descr = it.SubItems[1].Text;            
            string targetName = it.SubItems[2].Text;

            ELSAVIATargetManager mng = ELSAVIATargetManager.Instance;

            // A template naming a target not in TargetsDefinitions clears _target rather than
            // keeping the target picked earlier, so the wizard never carries a target that doesn't
            // match the template.
            if (mng.TargetsDefinitions.ContainsKey(targetName))
                _target = mng.TargetsDefinitions[targetName];
            else
                _target = null;

            StringBuilder sb = new StringBuilder();
            // The localized format strings receive the target name and the description; the first
            // key ends in a newline, so the two values show on separate lines if the translation
            // keeps it.
            sb.AppendFormat(Locale.Instance["@_Target : {0}\n"], targetName);
            sb.AppendFormat(Locale.Instance["@_Descrizione : {0}"], descr);
            lbPrjData.Text = sb.ToString();

            // salva i dati
            this.TemplateSourcePath = fi.FullName;

        }

        private void btnSelectPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // The dialog opens at the path already typed, and cancelling leaves the text box
            // unchanged.
            fbd.SelectedPath = tbPrjPath.Text;
            if (fbd.ShowDialog() != DialogResult.OK)
                return;

            tbPrjPath.Text = fbd.SelectedPath;

        }

        private void tvTemplateFolders_FolderSelected(object sender, ELSAVIATreeFolderEventArgs e)
        {
            // Only files that match *.pxp2 are listed from the chosen folder.
            lvTemplates.SetFolder(e.DirectoryInfo,"*.pxp2");

            // Selecting the first file fires lvTemplates_SelectedIndexChanged, which updates
            // _target, the info label and TemplateSourcePath; an empty folder only clears the
            // label and leaves those values as they were.
            if (lvTemplates.Items.Count > 0)
                lvTemplates.Items[0].Selected = true;
            else
                lbPrjData.Text = string.Empty;

        }

        /// <summary>
        /// Called by lvTemplates to fill an item's extra columns from the template file; any
        /// missing tag, missing file or unreadable project data leaves the item with its name only.
        /// </summary>
        private void lvTemplates_RequestUpdateItemData(object sender, ListViewItem it)
        {
            if (it == null)
                return;
            if (it.Tag == null)
                return;
            FileInfo fi = it.Tag as FileInfo;
            if (fi == null)
                return;
            if (fi.Exists == false)
                return;

            ELSAVIAProjectXMLInfoReader r = new ELSAVIAProjectXMLInfoReader();
            // A null result means the project data could not be read, and the item keeps only its
            // name.
            ELSAVIAProjectInfoData data = r.ReadProjectData(fi.FullName);
            if (data == null)
                return;

            // The order matters because lvTemplates_SelectedIndexChanged reads the description at
            // index 1 and the target name at index 2. Only two columns exist, so the target name
            // is stored on the item but has no column to show it.
            it.SubItems.Add(data.Description);
            it.SubItems.Add(data.TargetName);
        }

        private void tcMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any tab other than tpTargets counts as the template path, so IsTemplate follows
            // whichever tab is shown when ApplyData runs.
            if (tcMain.SelectedTab == this.tpTargets)
                IsTemplate = false;
            else
                IsTemplate = true;
        }

        #endregion

        /// <summary>
        /// Copies every choice to the shared wizard data, including TemplateSourcePath even when
        /// IsTemplate is false, so later pages must check FromTemplate before using SourcePath.
        /// </summary>
        public void ApplyData()
        {
            ELSAVIAWizardData wizData = ELSAVIAWizardData.Instance;

            // This may be null if nothing was selected or the template's target is unknown.
            wizData.Target = Target;
            wizData.ProjectName = ProjectName;
            wizData.ProjectPath = ProjectPath;
            wizData.FromTemplate = IsTemplate;
            wizData.SourcePath = TemplateSourcePath;
        }

        /// <summary>
        /// Only the path is taken back from the wizard data; name, target and template choices stay
        /// as shown.
        /// </summary>
        public void UpdateData()
        {
            ELSAVIAWizardData wizData = ELSAVIAWizardData.Instance;

            this.ProjectPath = wizData.ProjectPath;
            this.tbPrjPath.Text = wizData.ProjectPath;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns the three image lists, because they were built with
                // this.components. The child controls are released through base.Dispose.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Created in InitializeComponent; it holds the image lists so that Dispose can release
        /// them.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Both list views set MultiSelect to false, which the selection handlers rely on when they
        /// check for exactly one item. The image list contents come from the class's resources
        /// through ComponentResourceManager.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIAWizardStartPage));
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.tbPrjName = new System.Windows.Forms.TextBox();
            this.lbPrjName = new System.Windows.Forms.Label();
            this.tbPrjPath = new System.Windows.Forms.TextBox();
            this.lbPrjPath = new System.Windows.Forms.Label();
            this.lbSelectTarget = new System.Windows.Forms.Label();
            this.lvTargets = new System.Windows.Forms.ListView();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpTargets = new System.Windows.Forms.TabPage();
            this.tpTemplate = new System.Windows.Forms.TabPage();
            this.lbPrjData = new System.Windows.Forms.Label();
            this.tvTemplateFolders = new LORDEZO.Forms.Controls.ELSAVIATreePath();
            this.imgFolders = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.lvTemplates = new LORDEZO.Forms.Controls.ELSAVIAListViewFiles();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.imgFilesLarge = new System.Windows.Forms.ImageList(this.components);
            this.imgFilesSmall = new System.Windows.Forms.ImageList(this.components);
            this.tcMain.SuspendLayout();
            this.tpTargets.SuspendLayout();
            this.tpTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSelectPath
            // 
            this.btnSelectPath.Location = new System.Drawing.Point(461, 258);
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Size = new System.Drawing.Size(34, 23);
            this.btnSelectPath.TabIndex = 17;
            this.btnSelectPath.Text = "...";
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // tbPrjName
            // 
            this.tbPrjName.Location = new System.Drawing.Point(165, 286);
            this.tbPrjName.Name = "tbPrjName";
            this.tbPrjName.Size = new System.Drawing.Size(172, 20);
            this.tbPrjName.TabIndex = 15;
            // 
            // lbPrjName
            // 
            this.lbPrjName.Location = new System.Drawing.Point(10, 285);
            this.lbPrjName.Name = "lbPrjName";
            this.lbPrjName.Size = new System.Drawing.Size(149, 20);
            this.lbPrjName.TabIndex = 14;
            this.lbPrjName.Text = "@_Nome del progetto";
            this.lbPrjName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPrjPath
            // 
            this.tbPrjPath.Location = new System.Drawing.Point(165, 260);
            this.tbPrjPath.Name = "tbPrjPath";
            this.tbPrjPath.Size = new System.Drawing.Size(290, 20);
            this.tbPrjPath.TabIndex = 13;
            // 
            // lbPrjPath
            // 
            this.lbPrjPath.Location = new System.Drawing.Point(10, 260);
            this.lbPrjPath.Name = "lbPrjPath";
            this.lbPrjPath.Size = new System.Drawing.Size(149, 20);
            this.lbPrjPath.TabIndex = 12;
            this.lbPrjPath.Text = "@_Percorso del progetto";
            // 
            // lbSelectTarget
            // 
            this.lbSelectTarget.Location = new System.Drawing.Point(3, 3);
            this.lbSelectTarget.Name = "lbSelectTarget";
            this.lbSelectTarget.Size = new System.Drawing.Size(485, 20);
            this.lbSelectTarget.TabIndex = 11;
            this.lbSelectTarget.Text = "@_Seleziona il target del progetto";
            // 
            // lvTargets
            // 
            this.lvTargets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvTargets.HideSelection = false;
            this.lvTargets.Location = new System.Drawing.Point(0, 26);
            this.lvTargets.MultiSelect = false;
            this.lvTargets.Name = "lvTargets";
            this.lvTargets.Size = new System.Drawing.Size(495, 197);
            this.lvTargets.TabIndex = 10;
            this.lvTargets.UseCompatibleStateImageBehavior = false;
            this.lvTargets.SelectedIndexChanged += new System.EventHandler(this.lvTargets_SelectedIndexChanged);
            // 
            // tcMain
            // 
            this.tcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcMain.Controls.Add(this.tpTargets);
            this.tcMain.Controls.Add(this.tpTemplate);
            this.tcMain.Location = new System.Drawing.Point(3, 3);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(503, 249);
            this.tcMain.TabIndex = 18;
            this.tcMain.SelectedIndexChanged += new System.EventHandler(this.tcMain_SelectedIndexChanged);
            // 
            // tpTargets
            // 
            this.tpTargets.Controls.Add(this.lbSelectTarget);
            this.tpTargets.Controls.Add(this.lvTargets);
            this.tpTargets.Location = new System.Drawing.Point(4, 22);
            this.tpTargets.Name = "tpTargets";
            this.tpTargets.Padding = new System.Windows.Forms.Padding(3);
            this.tpTargets.Size = new System.Drawing.Size(495, 223);
            this.tpTargets.TabIndex = 0;
            this.tpTargets.Text = "@_Targets";
            this.tpTargets.UseVisualStyleBackColor = true;
            // 
            // tpTemplate
            // 
            this.tpTemplate.Controls.Add(this.lbPrjData);
            this.tpTemplate.Controls.Add(this.tvTemplateFolders);
            this.tpTemplate.Controls.Add(this.label1);
            this.tpTemplate.Controls.Add(this.lvTemplates);
            this.tpTemplate.Location = new System.Drawing.Point(4, 22);
            this.tpTemplate.Name = "tpTemplate";
            this.tpTemplate.Padding = new System.Windows.Forms.Padding(3);
            this.tpTemplate.Size = new System.Drawing.Size(495, 223);
            this.tpTemplate.TabIndex = 1;
            this.tpTemplate.Text = "@_Templates";
            this.tpTemplate.UseVisualStyleBackColor = true;
            // 
            // lbPrjData
            // 
            this.lbPrjData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPrjData.Location = new System.Drawing.Point(184, 164);
            this.lbPrjData.Name = "lbPrjData";
            this.lbPrjData.Size = new System.Drawing.Size(311, 59);
            this.lbPrjData.TabIndex = 15;
            // 
            // tvTemplateFolders
            // 
            this.tvTemplateFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tvTemplateFolders.ImageIndex = 0;
            this.tvTemplateFolders.ImageList = this.imgFolders;
            this.tvTemplateFolders.Location = new System.Drawing.Point(0, 26);
            this.tvTemplateFolders.Name = "tvTemplateFolders";
            this.tvTemplateFolders.SelectedImageIndex = 0;
            this.tvTemplateFolders.Size = new System.Drawing.Size(178, 197);
            this.tvTemplateFolders.TabIndex = 14;
            this.tvTemplateFolders.FolderSelected += new LORDEZO.Forms.Controls.FolderSelected(this.tvTemplateFolders_FolderSelected);
            // 
            // imgFolders
            // 
            this.imgFolders.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgFolders.ImageStream")));
            this.imgFolders.TransparentColor = System.Drawing.Color.Transparent;
            this.imgFolders.Images.SetKeyName(0, "folder_closed.png");
            this.imgFolders.Images.SetKeyName(1, "folder_open.png");
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(485, 20);
            this.label1.TabIndex = 13;
            this.label1.Text = "@_Seleziona il template per il progetto";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvTemplates
            // 
            this.lvTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colDescription});
            this.lvTemplates.HideSelection = false;
            this.lvTemplates.LargeImageList = this.imgFilesLarge;
            this.lvTemplates.Location = new System.Drawing.Point(184, 26);
            this.lvTemplates.MultiSelect = false;
            this.lvTemplates.Name = "lvTemplates";
            this.lvTemplates.Size = new System.Drawing.Size(311, 135);
            this.lvTemplates.SmallImageList = this.imgFilesSmall;
            this.lvTemplates.TabIndex = 12;
            this.lvTemplates.UseCompatibleStateImageBehavior = false;
            this.lvTemplates.RequestUpdateItemData += new LORDEZO.Forms.Controls.RequestUpdateItemData(this.lvTemplates_RequestUpdateItemData);
            this.lvTemplates.SelectedIndexChanged += new System.EventHandler(this.lvTemplates_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Text = "@_Nome";
            this.colName.Width = 150;
            // 
            // colDescription
            // 
            this.colDescription.Text = "@_Descrizione";
            this.colDescription.Width = 250;
            // 
            // imgFilesLarge
            // 
            this.imgFilesLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgFilesLarge.ImageStream")));
            this.imgFilesLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.imgFilesLarge.Images.SetKeyName(0, "prj_template32x32.png");
            // 
            // imgFilesSmall
            // 
            this.imgFilesSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgFilesSmall.ImageStream")));
            this.imgFilesSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.imgFilesSmall.Images.SetKeyName(0, "prj_template16x16.png");
            // 
            // ELSAVIAWizardStartPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.btnSelectPath);
            this.Controls.Add(this.lbPrjName);
            this.Controls.Add(this.tbPrjPath);
            this.Controls.Add(this.lbPrjPath);
            this.Controls.Add(this.tbPrjName);
            this.Name = "ELSAVIAWizardStartPage";
            this.Size = new System.Drawing.Size(509, 318);
            this.tcMain.ResumeLayout(false);
            this.tpTargets.ResumeLayout(false);
            this.tpTemplate.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnSelectPath;
        private System.Windows.Forms.TextBox tbPrjName;
        private System.Windows.Forms.Label lbPrjName;
        private System.Windows.Forms.TextBox tbPrjPath;
        private System.Windows.Forms.Label lbPrjPath;
        private System.Windows.Forms.Label lbSelectTarget;
        private System.Windows.Forms.ListView lvTargets;
        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tpTargets;
        private System.Windows.Forms.TabPage tpTemplate;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// A file list view whose RequestUpdateItemData event is handled by
        /// lvTemplates_RequestUpdateItemData.
        /// </summary>
        private LORDEZO.Forms.Controls.ELSAVIAListViewFiles lvTemplates;
        /// <summary>
        /// A folder tree that raises FolderSelected, which drives the template list.
        /// </summary>
        private LORDEZO.Forms.Controls.ELSAVIATreePath tvTemplateFolders;
        private System.Windows.Forms.ImageList imgFolders;
        private System.Windows.Forms.ImageList imgFilesLarge;
        private System.Windows.Forms.ImageList imgFilesSmall;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colDescription;
        private System.Windows.Forms.Label lbPrjData;        
    }
}
