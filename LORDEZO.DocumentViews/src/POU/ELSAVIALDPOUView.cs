using System;
using LORDEZO.Core;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;
using ValmeTix.Data.Graphic.LD;
using ValmeTix.Forms.Editors.Graphic.LD;

namespace LORDEZO.DocumentViews.POU
{
    /// <summary>
    /// Document view of a ladder POU (Project.Name.$ld$): the ladder editor on the POU's own model,
    /// so every change is already in the POU; the LD toolbars' commands reach the editor through
    /// ExecCommand.
    /// </summary>
    public class ELSAVIALDPOUView : ELSAVIADocumentViewExtensionBase
    {
        private ELSAVIAProjectManager _project;
        private ValmeTixLDEditor _editor;

        public override void Init(object obj)
        {
            if (!(obj is ELSAVIAProjectManager))
                throw new ApplicationException("Gestore progetto non valido");
            _project = obj as ELSAVIAProjectManager;
            _editor = new ValmeTixLDEditor();
            _editor.ModelChanged += Editor_ModelChanged;
            _project.ProjectPOURenamed += Project_POURenamed;
            _control = _editor;
            RaiseInitialized();
        }

        /// <summary>
        /// Loads the ladder POU named by the document name, Project.Name.$ld$.
        /// </summary>
        public override bool Load(string path)
        {
            base.Load(path);
            ValmeTixLDPOU pou = _project.POUDocuments.Find(ELSAVIAPOUView.POUName(path)) as ValmeTixLDPOU;
            if (pou == null || !_editor.SetPOU(pou))
                return false;
            Title = pou.Name;
            // The host closes the view when this POU is removed from the project.
            _document = pou;
            _editor.DebugMode = _project.DebuggerActive;
            return true;
        }

        /// <summary>
        /// 11 switches debug mode (1 on); after a replace in the project the names are drawn
        /// again; the rest are the editor's commands.
        /// </summary>
        public override void ExecCommand(int cmd, object[] pars)
        {
            if (cmd == (int)ELSAVIAExtensionCommand.ecDebug)
            {
                _editor.DebugMode = (int)pars[0] != 0;
                return;
            }
            if (cmd == (int)ELSAVIAExtensionCommand.ecReplaceTerminated)
            {
                _editor.Invalidate();
                return;
            }
            _editor.MenageCommand(cmd, pars);
        }

        /// <summary>
        /// Graphic references carry the network and the cell.
        /// </summary>
        public override void SelectCode(ELSAVIAReference reference)
        {
            if (reference == null || reference.DocReference == null || !reference.DocReference.IsGraphic)
                return;
            _editor.SelectLocation(reference.DocReference.NetworkId, reference.DocReference.Row, reference.DocReference.Column);
        }

        public override bool SaveContent()
        {
            return true;
        }

        /// <summary>
        /// A renamed POU keeps its view: the document name and the tab follow the new name.
        /// </summary>
        private void Project_POURenamed(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            if (e.POUObject != _document)
                return;
            FileName = ELSAVIAPathObjectSplitter.ProjectRef + e.NewPOUName + ".$ld$";
            Title = e.NewPOUName;
            RaiseModified(true);
        }

        private void Editor_ModelChanged(object sender, EventArgs e)
        {
            _project.Modified = true;
            RaiseModified(true);
        }
    }
}
