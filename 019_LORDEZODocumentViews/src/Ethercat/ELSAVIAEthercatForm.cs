using System;
using System.IO;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using PxEtCatConfig;

namespace LORDEZO.Forms.Ethercat
{
    /// <summary>
    /// EtherCAT configuration of the project inside the IDE: the configurator control on the
    /// project's EtherCAT source file; the control saves its files and closing asks it first.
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
            Controls.Add(_mainCtrl);
        }

        public ELSAVIAProjectManager Project { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Project == null)
                return;
            string source = Project.HWManager.EthercatManager.SourceFilename;
            if (string.IsNullOrEmpty(source))
                return;
            _mainCtrl.SourceFile = source;
            _mainCtrl.PxeFile = Path.ChangeExtension(source, ".pxe");
            if (File.Exists(source))
                _mainCtrl.LoadXml(source);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_mainCtrl.RequestClosing())
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
