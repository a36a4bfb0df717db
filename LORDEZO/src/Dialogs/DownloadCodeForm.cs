/*
 * Dialog that collects a target, an address, a password and a destination folder, then runs an
 * ELSAVIAProjectDownloader inside a LongOperationForm. It closes with OK only when that operation
 * returns 0. The target list comes from the target manager's definitions, and when a project is
 * open its target and address are preselected. The downloader receives the OpenProject choice as
 * well, and the caller reads ProjectFile and OpenProject after OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Communications;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Target;
using LORDEZO.Forms.Dialogs;
using Velrazo.Core.Globalization;

namespace LORDEZO
{
    /// <summary>
    /// Reads the project code stored in a controller (ELSAVIAProjectDownloader, run by the
    /// long-operation form) into a folder. ProjectFile is the project found there; OpenProject
    /// asks the caller to open it.
    /// </summary>
    public class DownloadCodeForm : DialogForm
    {
        private readonly ComboBox cbTarget = new ComboBox();
        private readonly TextBox tbIpAddress = new TextBox();
        private readonly TextBox tbPassword = new TextBox();
        private readonly TextBox tbFolder = new TextBox();
        private readonly Button btnFolder = new Button();
        private readonly CheckBox cbOpenProject = new CheckBox();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        public DownloadCodeForm()
        {
            Locale loc = Locale.Instance;
            Text = loc["@_Scarica progetto"];
            ClientSize = new System.Drawing.Size(400, 190);
            AddLabel(loc["@_Target"], 10, 10, 105);
            cbTarget.SetBounds(120, 10, 270, 21);
            cbTarget.DropDownStyle = ComboBoxStyle.DropDownList;
            AddLabel(loc["@_Indirizzo IP"], 10, 38, 105);
            tbIpAddress.SetBounds(120, 38, 150, 20);
            AddLabel(loc["@_Password"], 10, 66, 105);
            tbPassword.SetBounds(120, 66, 150, 20);
            tbPassword.UseSystemPasswordChar = true;
            AddLabel(loc["@_Cartella"], 10, 94, 105);
            tbFolder.SetBounds(120, 94, 230, 20);
            btnFolder.SetBounds(355, 93, 35, 22);
            btnFolder.Text = "...";
            btnFolder.Click += delegate { BrowseFolder(tbFolder); };
            cbOpenProject.SetBounds(120, 122, 270, 24);
            cbOpenProject.Text = loc["@_Apri il progetto"];
            // Opening the downloaded project is proposed by default.
            cbOpenProject.Checked = true;
            btnOk.SetBounds(230, 157, 75, 23);
            btnOk.Text = loc["@_Scarica"];
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.SetBounds(315, 157, 75, 23);
            btnCancel.Text = loc["@_Annulla"];
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { cbTarget, tbIpAddress, tbPassword, tbFolder, btnFolder, cbOpenProject, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            // The combo holds target names only; btnOk_Click looks the chosen name up again in
            // TargetsDefinitions.
            foreach (ELSAVIATargetData target in ELSAVIATargetManager.Instance.TargetsDefinitions.Values)
                cbTarget.Items.Add(target.Name);

            // The open project gives the target and the address.
            ELSAVIAProjectManager prj = ELSAVIAGlobalProject.GlobalProject;
            if (prj != null && prj.Opened)
            {
                // If the project's target name is not in the list, nothing gets selected and the
                // fallback below picks the first target.
                cbTarget.SelectedItem = prj.TargetName;
                tbIpAddress.Text = prj.ProjectSettings.IpAddress;
            }
            // With no project open, or its target not listed, the first target is chosen. An empty
            // list leaves nothing selected, so TargetName is null.
            if (cbTarget.SelectedIndex < 0 && cbTarget.Items.Count > 0)
                cbTarget.SelectedIndex = 0;
        }

        public string TargetName
        {
            get { return cbTarget.SelectedItem as string; }
        }

        public string IpAddress
        {
            get { return tbIpAddress.Text.Trim(); }
        }

        public string Password
        {
            get { return tbPassword.Text; }
        }

        public string DestinationFolder
        {
            get { return tbFolder.Text.Trim(); }
        }

        public bool OpenProject
        {
            get { return cbOpenProject.Checked; }
        }

        /// <summary>The project file read from the controller; empty until a download succeeds.</summary>
        public string ProjectFile { get; private set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A missing target, a blank address or a blank folder shows an error and keeps the
            // form open. The password may be empty.
            if (TargetName == null || IpAddress.Length == 0 || DestinationFolder.Length == 0)
            {
                ELSAVIAServiceManager.ShowErrorMessage(Locale.Instance["@_Controllare i parametri di connessione"], MessageBoxButtons.OK);
                return;
            }
            // The folder is created before the operation starts; CreateDirectory does nothing if
            // it already exists.
            Directory.CreateDirectory(DestinationFolder);

            ELSAVIAProjectDownloader operation = new ELSAVIAProjectDownloader();
            operation.Target = ELSAVIATargetManager.Instance.TargetsDefinitions[TargetName];
            operation.IpAddress = IpAddress;
            operation.Password = Password;
            operation.OpenProject = OpenProject;
            // The archive is written in the chosen folder and extracted beside itself.
            operation.DestinationPath = Path.Combine(DestinationFolder, TargetName + "_code.zip");

            LongOperationForm frm = new LongOperationForm();
            frm.Title = "@_Scarica progetto";
            // Start shows the progress form modally and returns the operation's result. Any value
            // other than 0 leaves this dialog open with ProjectFile unset, e.g. -1 after an
            // exception in the operation.
            if (frm.Start(operation) != 0)
                return;

            // The downloader is read only after Start returns, when Execute on the worker thread
            // has already finished.
            ProjectFile = operation.ProjectFile;
            DialogResult = DialogResult.OK;
        }
    }
}
