using System;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;
using LORDEZO.DocumentViews.Resources;

namespace LORDEZO.DocumentViews.PrjSettings
{
    /// <summary>
    /// Document view of the project settings (Project.$settings$); the host's document refresh
    /// writes the edited values into the project.
    /// </summary>
    public class ELSAVIAProjectSettingsView : ELSAVIADocumentViewExtensionBase
    {
        private ELSAVIAProjectManager _project;
        private ELSAVIAProjectSettingsCtrl _settingsCtrl;

        public override System.Drawing.Icon DocumentIcon
        {
            get { return LORDEZO_DocumentViews.settings; }
        }

        public override void Init(object obj)
        {
            if (!(obj is ELSAVIAProjectManager))
                throw new ApplicationException("Gestore progetto non valido");
            _project = obj as ELSAVIAProjectManager;
            _settingsCtrl = new ELSAVIAProjectSettingsCtrl();
            _settingsCtrl.Project = _project;
            _control = _settingsCtrl;
            Title = "@_Impostazioni progetto";
            RaiseInitialized();
        }

        /// <summary>
        /// ecDebug with a non-zero value (debugging) disables the settings.
        /// </summary>
        public override void ExecCommand(int cmd, object[] pars)
        {
            if (cmd == (int)ELSAVIAExtensionCommand.ecDebug)
                _settingsCtrl.Enabled = (int)pars[0] == 0;
        }

        public override void UpdateDocument()
        {
            _settingsCtrl.Save();
        }

        public override bool SaveContent()
        {
            UpdateDocument();
            return true;
        }
    }
}
