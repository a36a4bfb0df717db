/*
 * Plugs the structures editor into the document view framework. Init takes a project manager,
 * builds the form around its structures manager and exposes the form as the view's control.
 * Commands are passed on to the form, and command 11 also switches the form's enabled state from
 * its first parameter.
 */
using System;
using System.Windows.Forms;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;

namespace LORDEZO.DocumentViews.Structures
{
    /// <summary>
    /// Document view that hosts ELSAVIAStructuresForm for a project's structures.
    /// </summary>
    public class ELSAVIAStructuresView: ELSAVIADocumentViewExtensionBase
    {
        private ELSAVIAProjectManager _project;
        private ELSAVIAStructuresForm _mainForm;

        public ELSAVIAStructuresView()
        {
        }

        public override System.Drawing.Icon DocumentIcon
        {
            get
            {
                return LORDEZO.DocumentViews.Resources.LORDEZO_DocumentViews.structure;
            }
        }

        /// <summary>
        /// Accepts only a ELSAVIAProjectManager. The list is filled before Initialized is raised.
        /// </summary>
        public override void Init(object obj)
        {
            // Any other object, null included, throws before any field is set.
            if (!(obj is ELSAVIAProjectManager)) throw new ApplicationException("Gestore progetto non valido");
            _project = obj as ELSAVIAProjectManager;
            _mainForm = new ELSAVIAStructuresForm();
            _mainForm.Manager = _project.StructuresManager;
            _control = _mainForm;
            this.Title = "@_Strutture";
            this.RaiseInitialized();
        }

        public override bool Load(string path)
        {
            return base.Load(path);
        }

        public override void ExecCommand(int cmd, object[] pars)
        {
            switch ( cmd ) {
                case 11:
                    // pars must hold an int as its first element: 0 enables the form and any other
                    // value disables it. The command is still forwarded below.
                    _mainForm.Enabled = (int)pars[0] == 0;
                    break;
            }
            _mainForm.ExecCommand(cmd, pars);
        }

        public override bool SaveContent()
        {
            // Always reports success once UpdateDocument has run.
            UpdateDocument();
            return true;
        }
    }
}
