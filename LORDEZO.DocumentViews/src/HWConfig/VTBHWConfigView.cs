/*
 * Wraps the hardware configuration control as a document view for one project. Init takes the
 * project manager, builds the form and exposes it as the view's control. Load and Save pass work
 * to the form, while bookmarks, code selection, find and document updates do nothing. Command 11
 * enables or disables the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;
using LORDEZO.DocumentViews.Resources;

namespace LORDEZO.DocumentViews.HWConfig
{
    public class VTBHWConfigView : ELSAVIADocumentViewExtensionBase
    {
        ELSAVIAProjectManager _project;
        VTBHWConfigForm _mainForm;

        public VTBHWConfigView()
            : base()
        {

        }
        
        public override Icon DocumentIcon
        {
            get
            {
                return LORDEZO_DocumentViews.hwcfg;
            }
        }

        /// <summary>
        /// Only a ELSAVIAProjectManager is accepted; any other object, or null, throws. The form is
        /// created here, so Init must run before Load, Save or ExecCommand.
        /// </summary>
        public override void Init(object obj)
        {
            if (!(obj is ELSAVIAProjectManager))
                throw new ApplicationException("Gestore progetto non valido");
            ELSAVIAProjectManager man = obj as ELSAVIAProjectManager;
            if (man == null)
                throw new ApplicationException("Gestore progetto non valido");

            _project = man;
            _mainForm = new VTBHWConfigForm();
            _mainForm.Project = _project;
            // ExecCommand later enables or disables this same control.
            _control = _mainForm;
            Title = "@_Configurazione HW";
            RaiseInitialized();            
        }
        
        public override bool Load(string path)
        {
            base.Load(path);
            // The project's HW file name is passed, but the form ignores the path and rebuilds
            // from the project data already loaded.
            _mainForm.Load(_project.HWFileName);
            return true;
        }

        public override void Save(string path)
        {
            // The path is not used; the form writes only the EtherCAT changes.
            _mainForm.SaveData();
        }

        public override void ToogleBookmarkAtCurrentPos(object typ)
        {
        }

        public override void UpdateDocument()
        {
            // do nothing at the moment
        }

        public override void ExecCommand(int cmd, object[] pars)
        {
            if (cmd == 11)
            {
                // The first parameter must be an int: 0 enables the control and any other value,
                // such as 1, disables it. The base handling still runs for every command, 11
                // included.
                _control.Enabled = ((int)pars[0] == 0);
            }
            base.ExecCommand(cmd, pars);
        }

        public override void SelectCode(ELSAVIAReference reference)
        {
        }

        protected override void UpdateFindManager()
        {
        }

        public override bool SaveContent()
        {
            // Always reports success, since UpdateDocument does nothing.
            UpdateDocument();
            return true;
        }
    }
}
