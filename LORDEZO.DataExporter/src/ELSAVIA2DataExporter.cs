/*
 * Document-view extension that hosts a DataExporterCtrl for the current project. Init must run
 * first: it checks the host object, builds the control and binds it to the project, and only then
 * raises the initialized event. Load, ExecCommand, UpdateDocument and SaveContent all pass
 * straight through to that control.
 */
using System;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;
using LORDEZO.DataExporter.Resources;
using System.Drawing;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core;
using System.Xml.Serialization;

namespace LORDEZO.DataExporter
{
    public class ELSAVIA2DataExporter: ELSAVIADocumentViewExtensionBase
    {
        private ELSAVIAProjectManager _project;
        private DataExporterCtrl _expCtrl;

        public ELSAVIA2DataExporter()
        {

        }
        public override Icon DocumentIcon
        {
            get
            {
                return LORDEZO_DataExporter.DataExp;
            }
        }
        public override void Init(object obj)
        {
            // The host must pass a ELSAVIAProjectManager; anything else stops initialization before
            // the control is built.
            if (!(obj is ELSAVIAProjectManager)) throw new ApplicationException("Gestore progetto non valido");
            _project = obj as ELSAVIAProjectManager;
            _expCtrl = new DataExporterCtrl();
            _expCtrl.Project = _project;
            // The control, the project binding and the title are all set before RaiseInitialized,
            // so listeners see a view that is ready to use.
            this._control = _expCtrl;
            this.Title = "@_Esportazione dati";
            this.RaiseInitialized();
        }

        public override bool Load(string path)
        {
            return _expCtrl.LoadFile(path);
        }

        public override void ExecCommand(int cmd, object[] pars)
        {
            _expCtrl.ExecCommand(cmd, pars);
        }

        public override void UpdateDocument()
        {
             // Saving always reports success once this command has been sent to the control.
             _expCtrl.ExecCommand(10, null);
        }

        public override bool SaveContent()
        {
            UpdateDocument();
            return true;
        }
    }
}
