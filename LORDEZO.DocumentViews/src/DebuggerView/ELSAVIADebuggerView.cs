using System;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;
using LORDEZO.DebuggerView.Controls;
using LORDEZO.DocumentViews.Resources;

namespace LORDEZO.DocumentViews.DebuggerView
{
    /// <summary>
    /// Document view of the debugger (Debugger.$dbg$): the watched variables of the project's
    /// debugger, which the control reads from the target once it is shown.
    /// </summary>
    public class ELSAVIADebuggerView : ELSAVIADocumentViewExtensionBase
    {
        private ELSAVIAProjectManager _project;
        private DebuggerCtrl _debuggerCtrl;

        public override System.Drawing.Icon DocumentIcon
        {
            get { return LORDEZO_DocumentViews.document; }
        }

        public override void Init(object obj)
        {
            if (!(obj is ELSAVIAProjectManager))
                throw new ApplicationException("Gestore progetto non valido");
            _project = obj as ELSAVIAProjectManager;
            _debuggerCtrl = new DebuggerCtrl();
            _debuggerCtrl.Project = _project;
            _control = _debuggerCtrl;
            Title = "@_Debugger";
            RaiseInitialized();
        }

        public override bool SaveContent()
        {
            UpdateDocument();
            return true;
        }
    }
}
