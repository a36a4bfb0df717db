/*
 * Shows a project page's code in a text editor and copies it back. Init must run first, since it
 * sets the project and editor that every later call uses. Load looks the page up and fills the
 * editor. After that, a delayed text change that leaves the text different from the page's Code
 * marks the project modified. UpdateDocument or SaveContent writes the editor text into the page.
 */
using System;
using System.IO;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;
using LORDEZO.DocumentViews.POU.ELSAVIA;
using LORDEZO.DocumentViews.Resources;

namespace LORDEZO.DocumentViews.Pages
{
    /// <summary>
    /// Document view of a project page (Name.$page$): its code in an ELSAVIA text editor; the
    /// host's document refresh writes the text back to the page.
    /// </summary>
    public class ELSAVIAPageView : ELSAVIADocumentViewExtensionBase
    {
        private ELSAVIAProjectManager _project;
        private ELSAVIAProjectCodeEditor _editor;
        /// <summary>
        /// Null until Load finds a page, and reset to null by a failed Load; while null,
        /// UpdateDocument and the change handler do nothing.
        /// </summary>
        private ELSAVIAPageSourceDocument _page;

        public override System.Drawing.Icon DocumentIcon
        {
            get { return LORDEZO_DocumentViews.page; }
        }

        public override void Init(object obj)
        {
            if (!(obj is ELSAVIAProjectManager))
                throw new ApplicationException("Gestore progetto non valido");
            _project = obj as ELSAVIAProjectManager;
            _editor = new ELSAVIAProjectCodeEditor();
            // Read without a null check, so the project's CodeGenerator must exist when Init runs.
            _editor.DescriptionFile = _project.CodeGenerator.SyntaxXml;
            // Comparing with the page's Code keeps the delayed event after Load, which sets that
            // same text, from marking the project modified; the flag is set here but never
            // cleared.
            _editor.TextEditor.TextChangedDelayed += (s, e) => { if (_page != null && _editor.TextEditor.Text != _page.Code) _project.Modified = true; };
            _control = _editor;
            RaiseInitialized();
        }

        /// <summary>
        /// Loads the page named by the document name, without its extension.
        /// </summary>
        public override bool Load(string path)
        {
            base.Load(path);
            _page = _project.PagesManager.FindPage(Path.GetFileNameWithoutExtension(path)) as ELSAVIAPageSourceDocument;
            if (_page == null)
                return false;
            Title = _page.NameAndDescription;
            _editor.TextEditor.Text = _page.Code;
            return true;
        }

        public override void ExecCommand(int cmd, object[] pars)
        {
            // Every other command is ignored; pars[0] must be an int, non-zero to make the text
            // read-only.
            if (cmd == (int)ELSAVIAExtensionCommand.ecDebug)
                _editor.ReadOnly = (int)pars[0] != 0;
        }

        public override void UpdateDocument()
        {
            if (_page != null)
                _page.Code = _editor.TextEditor.Text;
        }

        public override bool SaveContent()
        {
            UpdateDocument();
            return true;
        }
    }
}
