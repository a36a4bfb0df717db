/*
 * Hosts two settings pages in tabs. OK has each page write its edits, then saves the settings
 * service and closes with DialogResult.OK. Cancel closes through its DialogResult without writing
 * anything.
 */
using System;
using System.Windows.Forms;

using LORDEZO.Core.Services;
using LORDEZO.SettingsPages;
using ValmeTix.Forms.Editors;

namespace LORDEZO
{
    /// <summary>
    /// Tools > Options: the project page and the editors page. OK writes both back and saves
    /// ELSAVIASettings.xml; Cancel drops every edit.
    /// </summary>
    public class SettingsForm : Form
    {
        private Velrazo.Globalization.LocaleMng localeMng;
        private TabControl tcPages;
        private TabPage tpProject;
        private TabPage tpEditors;
        private ProjectPage projectPage;
        private ValmeTixSettingsCtrl editorsPage;
        private Button btnOk;
        private Button btnCancel;

        public SettingsForm()
        {
            InitializeComponent();

            // The project page gets the tab's caption as its Title before Init is called.
            projectPage.Title = tpProject.Text;
            projectPage.Init();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both pages write their values before SettingsService.Save, so the saved settings
            // include this dialog's edits.
            projectPage.SaveData();
            editorsPage.Save();
            ELSAVIAServiceManager.SettingsService.Save();

            // Setting DialogResult closes the modal form. It is reached only if all three saves
            // return, so an exception in any of them leaves the dialog open.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.localeMng = new Velrazo.Globalization.LocaleMng();
            this.tcPages = new System.Windows.Forms.TabControl();
            this.tpProject = new System.Windows.Forms.TabPage();
            this.tpEditors = new System.Windows.Forms.TabPage();
            this.projectPage = new LORDEZO.SettingsPages.ProjectPage();
            this.editorsPage = new ValmeTix.Forms.Editors.ValmeTixSettingsCtrl();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tcPages.SuspendLayout();
            this.tpProject.SuspendLayout();
            this.tpEditors.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcPages
            // 
            this.tcPages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPages.Controls.Add(this.tpProject);
            this.tcPages.Controls.Add(this.tpEditors);
            this.tcPages.Location = new System.Drawing.Point(12, 12);
            this.tcPages.Name = "tcPages";
            this.tcPages.SelectedIndex = 0;
            this.tcPages.Size = new System.Drawing.Size(570, 400);
            this.tcPages.TabIndex = 0;
            // 
            // tpProject
            // 
            this.tpProject.Controls.Add(this.projectPage);
            this.tpProject.Name = "tpProject";
            this.tpProject.Text = "@_Progetto";
            // 
            // projectPage
            // 
            this.projectPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectPage.Name = "projectPage";
            // 
            // tpEditors
            // 
            this.tpEditors.Controls.Add(this.editorsPage);
            this.tpEditors.Name = "tpEditors";
            this.tpEditors.Text = "@_Editor";
            // 
            // editorsPage
            // 
            this.editorsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editorsPage.Name = "editorsPage";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(426, 420);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "@_OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(507, 420);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "@_Annulla";
            // 
            // localeMng
            // 
            this.localeMng.Form = this;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(594, 455);
            this.Controls.Add(this.tcPages);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "@_Opzioni";
            this.tpEditors.ResumeLayout(false);
            this.tpProject.ResumeLayout(false);
            this.tcPages.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
