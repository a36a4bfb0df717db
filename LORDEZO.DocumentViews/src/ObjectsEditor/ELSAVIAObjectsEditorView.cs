/*
 * Document view that hosts an objects editor control for one project object. Init must run first:
 * it requires a project manager, creates the editor, sets its extension flags and project, and
 * hooks its Modifing event. Load then attaches an object and names the view after its file. The
 * Modifing event keeps the title mark and the host's modified state in step.
 */
using System;
using LORDEZO.Core.Plugins;
using System.Drawing;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Forms;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core;

namespace LORDEZO.DocumentViews.ObjectsEditor
{
    public class ELSAVIAObjectsEditorView : ELSAVIADocumentViewExtensionBase
    {
        private ELSAVIAProjectManager _project;
        private ELSAVIAObjectsEditorCtrl _editor;

        public ELSAVIAObjectsEditorView()
        {
        }

        public override Icon DocumentIcon
        {
            get { return LORDEZO.DocumentViews.Resources.LORDEZO_DocumentViews.objects; }
        }

        public override void Init(object obj)
        {
            if (!(obj is ELSAVIAProjectManager))
            {
                throw new ApplicationException("Gestore progetto non valido");
            }
            _project = obj as ELSAVIAProjectManager;
            _editor = new ELSAVIAObjectsEditorCtrl();
            int flags = ELSAVIAServiceManager.SettingsService.ExtensionsFlags;
            // Bit 32 is added to the settings flags only when the current target has static
            // variables.
            if (_project.CurrentTarget != null && _project.CurrentTarget.HasStaticVariables)
                flags |= 32;
            _editor.ShowExtensionsFlags = flags;
            _editor.Project = _project;
            _control = _editor;
            _editor.Modifing += new Modifing(_editor_Modifing);
            this.Title = "@_Editor Oggetti";
            this.RaiseInitialized();
        }

        void _editor_Modifing(object sender, bool modify)
        {
            UpdateTitle(modify);
            RaiseModified(modify);
        }

        public override bool Load(object obj)
        {
            ELSAVIAObject tobj = obj as ELSAVIAObject;
            // Anything other than an ELSAVIAObject, including null, is rejected without touching
            // the editor.
            if (tobj == null)
            {
                return false;
            }
            _editor.ELSAVIAObject = tobj;            
            _editor.View = this;
            this.FileName = tobj.FileName;
            UpdateTitle(false);
            return true;
        }

        public override void Save(string obj)
        {
            // The string argument is not used; the editor saves its own current object, which is
            // then reported as saved.
            _editor.Save();
            RaiseSaved(_editor.ELSAVIAObject);
        }

        public override void ExecCommand(int cmd, object[] pars)
        {
        }

        private void UpdateTitle(bool modify)
        {
            // For example, FileName "a.obj" gives the title "a.obj*" while modified and plain
            // "a.obj" otherwise.
            string tit = FileName;
            if (modify)
            {
                tit += "*";
            }
            Title = tit;
        }

        public override bool SaveContent()
        {
            UpdateDocument();
            return true;
        }
    }
}
