/*
 * Hosts a project-objects editor control as a document view. Init stores the project manager and
 * creates the control, and either Load overload then binds that project to the control, so Init
 * must run before Load. An object reference passed to Load also sets the view's file name and the
 * selected object. Commands and code selections from the host are passed straight to the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Core.Plugins;
using LORDEZO.DocumentViews.Resources;
using LORDEZO.Core;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.DocumentViews.Objects
{
    public class ELSAVIAProjectObjectsView : ELSAVIADocumentViewExtensionBase
    {
        private ELSAVIAProjectManager _project = null;
        private ELSAVIAProjectObjectsCtrl _editor = null;

        #region Funzioni Pubbliche

        public ELSAVIAProjectObjectsView()
        { }
        #endregion

        #region proprietà

        public override Icon DocumentIcon
        {
            get
            {
                return LORDEZO_DocumentViews.ObjectsInstance;
            }
        }


        #endregion

        #region metodi

        public override void Init(object obj)
        {
            // Init accepts only a ELSAVIAProjectManager. The editor is created here, but the project
            // is bound to it only in Load.
            if (!(obj is ELSAVIAProjectManager))
                throw (new ApplicationException("Gestore progetto non valido"));

            _project = obj as ELSAVIAProjectManager;

            _editor = new ELSAVIAProjectObjectsCtrl();
            // The same control instance is kept both in the inherited _control field and in
            // _editor, which the other methods use.
            _control = _editor;

            Title = "@_Oggetti";

            RaiseInitialized();
        }

        public override bool Load(object obj)
        {
            // A string argument is routed to the path overload, which binds the project without
            // selecting any object.
            if (obj is string)
                return Load(obj.ToString());

            // Returns false when Init has not stored a project.
            if (_project == null)
                return false;

            _editor.Project = _project;

            ELSAVIAReferenceToObject vrto = obj as ELSAVIAReferenceToObject;
            // Without a ELSAVIAReferenceToObject, the load just shows the list.
            if (vrto == null)
                return true;

            base.FileName = vrto.Filename;

            // The object to select is expected in the reference's Tag; a Tag of any other type
            // gives null here.
            ELSAVIAObject to = vrto.Tag as ELSAVIAObject;
            if (obj != null)
            {
                _editor.SelectedObject = to;
            }

            return true;
        }

        public override bool Load(string path)
        {
            base.Load(path);

            if (_project == null)
                return false;

            _editor.Project = _project;

            return true;
        }

        public override void ExecCommand(int cmd, object[] pars)
        {
            // Only the command number reaches the editor; pars is ignored.
            _editor.MenageCommand(cmd);
        }

        public override void SelectCode(ELSAVIAReference reference)
        {
            _editor.SelectCode(reference);
        }
        #endregion

        public override bool SaveContent()
        {
            // Saving only calls the inherited UpdateDocument and then always reports success.
            UpdateDocument();
            return true;
        }
    }
}
