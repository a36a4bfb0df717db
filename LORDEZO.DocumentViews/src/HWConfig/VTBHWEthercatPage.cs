/*
 * Hosts an EtherCAT configuration control under a title and toolbar and links it to the project's
 * HW manager. LoadCfg gives the control the project's Tau and the stored source file and syncs the
 * enable button with the stored flag. OnApply saves the configuration beside the project file and
 * records the resulting file names. The toolbar toggles the enable flag and imports a
 * configuration. PrjManager must be set before LoadCfg or any button is used, since only OnApply
 * checks it for null.
 */
using PxEtCatConfig;
using System;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Forms.Controls;
using LORDEZO.Core.Controls;
using System.IO;

namespace LORDEZO.DocumentViews.HWConfig
{
    public partial class VTBHWEthercatPage : ELSAVIAPageBase
    {
        MainCtrl _etCatCtrl;
        ELSAVIAProjectManager _prj;
        public VTBHWEthercatPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            SuspendLayout();
            _etCatCtrl = new MainCtrl();
            // Places the control 2 pixels below the toolbar and sizes it to the rest of the page.
            // For example, a 349-high page with the toolbar bottom at 45 gives top 47 and height
            // 302, and the anchors then let it follow resizes.
            _etCatCtrl.Location = new System.Drawing.Point(0, mainToolbar.Bottom + 2);
            _etCatCtrl.Size = new System.Drawing.Size(Width, Height - (mainToolbar.Bottom + 2));
            _etCatCtrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            Controls.Add(_etCatCtrl);
            ResumeLayout();

            _etCatCtrl.ShowSaveMessage = false;
        }

        public ELSAVIAProjectManager PrjManager
        {
            get { return _prj; }
            set { _prj = value; }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            _etCatCtrl.ImportCfg();
            // The project is marked modified after every import, whatever the control did.
            PrjManager.Modified = true;
        }

        public void LoadCfg()
        {
            _etCatCtrl.ExternalTAU = PrjManager.ProjectSettings.Tau;
            string SourceFile = PrjManager.HWManager.EthercatSourceFile;
            _etCatCtrl.LoadXml(SourceFile);
            // SourceFile is set after LoadXml so that OnApply can later copy it back into the HW
            // manager.
            _etCatCtrl.SourceFile = SourceFile;
            btnEnableEthercat.Checked=PrjManager.HWManager.EthercatManager.Enable;
        }
        /// <summary>
        /// Saves under the project file's folder and name with the .pxe extension, for example
        /// C:\p\demo.elsavia becomes C:\p\demo.pxe. The file names the control reports are then stored in
        /// the HW manager. Does nothing while there is no project.
        /// </summary>
        public override void OnApply()
        {
            string esiFile = string.Empty;
            if (PrjManager == null) return;
            esiFile = PrjManager.ProjectFile;
            string path = Path.GetDirectoryName(esiFile);
            string name = Path.GetFileNameWithoutExtension(esiFile);
            esiFile = Path.Combine(path, name) + LORDEZO.Core.HWConfig.VTBHWConfigManager.EthercatFileExt;
            _etCatCtrl.SaveCfg(esiFile);
            PrjManager.HWManager.EthercatSourceFile = _etCatCtrl.SourceFile;
            PrjManager.HWManager.EthercatFile = _etCatCtrl.PxeFile;
        }

        private void btnEnableEthercat_Click(object sender, EventArgs e)
        {
            // Flips the stored enable flag and then copies it to the button, so the button always
            // shows the stored state.
            if (!PrjManager.HWManager.EthercatManager.Enable)
            {
                PrjManager.HWManager.EthercatManager.Enable = true;
            }
            else
            {
                PrjManager.HWManager.EthercatManager.Enable = false;
            }

            btnEnableEthercat.Checked = PrjManager.HWManager.EthercatManager.Enable;
            PrjManager.Modified = true;
        }
    }
}
