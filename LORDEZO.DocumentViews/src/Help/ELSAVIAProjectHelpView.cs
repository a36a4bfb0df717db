/*
 * Provides a document view that shows project help through a help control. Init accepts only a
 * project manager, builds the control, attaches an HTML help manager rooted at the settings help
 * folder, and then signals initialization. Load and SelectCode rely on the state that Init sets
 * up, so Init has to run first. SelectCode reads a reference's document name, splits it into a
 * file and an optional link value, and navigates the control to them.
 */
using System;
using System.Windows.Forms;

using LORDEZO.Core.Plugins;
using LORDEZO.Core.Services;
using LORDEZO.Core.Project;
using LORDEZO.Core;

using Velrazo.Forms;
using Velrazo.Core;
using Velrazo.Help.Data.Html;
using Velrazo.Help.Data;

using LORDEZO.DocumentViews.Resources;

namespace LORDEZO.DocumentViews.Help
{
    public class ELSAVIAProjectHelpView : ELSAVIADocumentViewExtensionBase
    {
        private ELSAVIAProjectManager _project;
        private ELSAVIAProjectHelpCtrl _helpCtrl;
        private PxHtmlHelpManager _helpManager;

        public ELSAVIAProjectHelpView()
            : base()
        {
        }

        public override System.Drawing.Icon DocumentIcon
        {
            get
            {
                return LORDEZO_DocumentViews.help;
            }
        }

        public override void Init(object obj)
        {
            // Any argument that is not a project manager stops initialization before any field is
            // set.
            if (!(obj is ELSAVIAProjectManager))
                throw new ApplicationException("Gestore progetto non valido");

            _project = obj as ELSAVIAProjectManager;
            _helpCtrl = new ELSAVIAProjectHelpCtrl();
            _control = _helpCtrl;
            Title = "@_Aiuto";

            //creazione help manager
            _helpManager = new PxHtmlHelpManager();
            // The help manager is created and given to the control before RaiseInitialized is
            // called.
            _helpManager.Initialize(ELSAVIAServiceManager.SettingsService.HelpFolder, false);
            _helpCtrl.HelpManager = _helpManager;

            base.RaiseInitialized();
        }

        public override bool Load(object obj)
        {
            //carica documento?
            if (obj is string)
                return Load(obj.ToString());

            if (_project == null)
                return false;

            return true;
        }

        public override bool Load(string path)
        {
            base.Load(path);
            return true;
        }

        public override void ExecCommand(int cmd, object[] pars)
        {
        }

        public override void SelectCode(Core.ELSAVIAReference reference)
        {
            string file = reference.DocName;
            if (string.IsNullOrEmpty(file))
                return;
            //cerco se ho il link
            string[] fileLink = file.Split(new char[] { '?' });
            if (fileLink.Length > 1)
            {
                string strFile = fileLink[0];
                string[] link = fileLink[1].Split(new char[] { '=' });
                if (link.Length == 2)
                    _helpCtrl.Navigate(strFile, link[1]);
                else
                    _helpCtrl.Navigate(strFile);
            }
            else
                _helpCtrl.Navigate(reference.DocName);
        }

        public override bool SaveContent()
        {
            UpdateDocument();
            return true;
        }
    }
}
