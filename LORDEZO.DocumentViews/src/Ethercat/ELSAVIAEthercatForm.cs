/*
 * Hosts the EtherCAT configurator control across the form, with a top strip of Import, Save and
 * Exit buttons that call straight into it. Project must be set before the form is shown, because
 * OnLoad reads the EtherCAT source file name and the tau setting from it. OnLoad then derives the
 * .pxe path beside the source. The project's EtherCAT file name changes only through a close that
 * the control allows.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using PxEtCatConfig;

namespace LORDEZO.Forms.Ethercat
{
    /// <summary>
    /// EtherCAT configuration of the project inside the IDE: the configurator control on the
    /// project's EtherCAT source file, with the configurator's Import and Save; Save writes the
    /// project's .pxe beside it, and closing asks the control first, then loads the .pxe again.
    /// </summary>
    public class ELSAVIAEthercatForm : Form
    {
        private readonly MainCtrl _mainCtrl = new MainCtrl();

        public ELSAVIAEthercatForm()
        {
            Text = "EtherCAT";
            Size = new System.Drawing.Size(1000, 700);
            StartPosition = FormStartPosition.CenterParent;
            _mainCtrl.Dock = DockStyle.Fill;
            _mainCtrl.Provider = new LORDEZO.DocumentViews.Objects.UIEthercaPropEditor();
            Controls.Add(_mainCtrl);

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Top;
            buttons.Height = 34;
            Button import = new Button();
            import.Text = "Import";
            import.Click += (s, e) => _mainCtrl.ImportCfg();
            Button save = new Button();
            save.Text = "Save";
            save.Click += (s, e) => _mainCtrl.SaveCfg(null);
            Button exit = new Button();
            exit.Text = "Exit";
            exit.Click += (s, e) => Close();
            buttons.Controls.AddRange(new Control[] { import, save, exit });
            Controls.Add(buttons);
        }

        public ELSAVIAProjectManager Project { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Without a project or a source file name, the control is left without paths or data.
            if (Project == null)
                return;
            string source = Project.HWManager.EthercatManager.SourceFilename;
            if (string.IsNullOrEmpty(source))
                return;
            // Both file paths are set even when the source does not exist on disk; only the XML
            // load depends on the file being present.
            _mainCtrl.ExternalTAU = Project.ProjectSettings.Tau;
            _mainCtrl.SourceFile = source;
            // A source of C:\p\cfg.xml gives C:\p\cfg.pxe.
            _mainCtrl.PxeFile = Path.ChangeExtension(source, ".pxe");
            if (File.Exists(source))
                _mainCtrl.LoadXml(source);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A false answer cancels the close. Otherwise the project is switched to the .pxe only
            // if that file exists, so a session that never wrote one leaves the project's file
            // name unchanged.
            if (!_mainCtrl.RequestClosing())
                e.Cancel = true;
            else if (Project != null && File.Exists(_mainCtrl.PxeFile))
                Project.HWManager.EthercatManager.Filename = _mainCtrl.PxeFile;
            base.OnFormClosing(e);
        }
    }
}
