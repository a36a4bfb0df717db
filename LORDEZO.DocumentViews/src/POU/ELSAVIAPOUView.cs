using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Bookmarks;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;
using ValmeTix.Data;
using ValmeTix.Data.Text.ELSAVIA;
using ValmeTix.Forms.Editors.Text;
using ValmeTix.Forms.Editors.Text.ELSAVIA;

namespace LORDEZO.DocumentViews.POU
{
    /// <summary>
    /// Document view of a text POU (Project.Name.$elsavia$): its source in an ELSAVIA code editor,
    /// with autocomplete and function help from the project's code-completion database. The text
    /// goes back into the POU when the host updates or saves the document.
    /// </summary>
    public class ELSAVIAPOUView : ELSAVIADocumentViewExtensionBase, IAutocompleteProvider, IHelpTooltipProvider
    {
        private ELSAVIAProjectManager _project;
        private PxELSAVIATextCodeEditor _editor;
        private PxELSAVIATextEditor _textEditor;
        private bool _menuEnabled = true;
        private bool _helpEnabled = true;

        public override string TextSelection
        {
            get { return _textEditor.Selection.Text; }
        }

        public override void Init(object obj)
        {
            if (!(obj is ELSAVIAProjectManager))
                throw new ApplicationException("Gestore progetto non valido");
            _project = obj as ELSAVIAProjectManager;
            _editor = new PxELSAVIATextCodeEditor();
            _textEditor = (PxELSAVIATextEditor)_editor.EditorControl;
            if (_project.CodeGenerator != null)
                _editor.DescriptionFile = _project.CodeGenerator.SyntaxXml;
            _editor.AutocompleteProvider = this;
            _editor.HelpTooltipProvider = this;
            _editor.TextChangedDelayed += Editor_TextChangedDelayed;
            _project.ProjectPOURenamed += Project_POURenamed;
            _control = _editor;
            RaiseInitialized();
        }

        /// <summary>
        /// Loads the text POU named by the document name, Project.Name.$elsavia$.
        /// </summary>
        public override bool Load(string path)
        {
            base.Load(path);
            PxVTBPOU pou = _project.POUDocuments.Find(POUName(path)) as PxVTBPOU;
            if (pou == null)
                return false;
            Title = pou.Name;
            _editor.SetPOU(pou);
            // The host closes the view when this POU is removed from the project.
            _document = pou;
            ExecCommand((int)ELSAVIAExtensionCommand.ecDebug, new object[] { _project.DebuggerActive ? 1 : 0 });
            return true;
        }

        /// <summary>
        /// The POU's name in a document name: "Project.Main.$elsavia$" gives "Main".
        /// </summary>
        internal static string POUName(string path)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (name.StartsWith(ELSAVIAPathObjectSplitter.ProjectRef))
                name = name.Substring(ELSAVIAPathObjectSplitter.ProjectRef.Length);
            return name;
        }

        public override void ExecCommand(int cmd, object[] pars)
        {
            switch ((ELSAVIAExtensionCommand)cmd)
            {
                case ELSAVIAExtensionCommand.ecUndo: _textEditor.Undo(); break;
                case ELSAVIAExtensionCommand.ecRedo: _textEditor.Redo(); break;
                case ELSAVIAExtensionCommand.ecCut: _textEditor.Cut(); break;
                case ELSAVIAExtensionCommand.ecCopy: _textEditor.Copy(); break;
                case ELSAVIAExtensionCommand.ecPaste: _textEditor.Paste(); break;
                case ELSAVIAExtensionCommand.ecDelete: _textEditor.ClearSelected(); break;
                case ELSAVIAExtensionCommand.ecSelectAll: _textEditor.SelectAll(); break;
                case ELSAVIAExtensionCommand.ecFind: _textEditor.ShowFindDialog(null); break;
                case ELSAVIAExtensionCommand.ecGoto: GotoLine(pars); break;
                case ELSAVIAExtensionCommand.ecSave: UpdateDocument(); break;
                case ELSAVIAExtensionCommand.ecDebug:
                    // 1 while the debugger runs: the text is read-only.
                    _editor.DebugMode = (int)pars[0] != 0;
                    _textEditor.ReadOnly = _editor.DebugMode;
                    break;
                case ELSAVIAExtensionCommand.ecCommentSelection:
                    _textEditor.CommentSelection((int)pars[0] != 0);
                    break;
                case ELSAVIAExtensionCommand.ecReplaceTerminated: _editor.UpdateCode(); break;
                case ELSAVIAExtensionCommand.ecObjectBrowserData:
                    // The name chosen in the project objects browser goes in at the caret.
                    if (pars != null && pars.Length > 0 && pars[0] != null)
                        _textEditor.InsertText(pars[0].ToString());
                    break;
            }
        }

        /// <summary>
        /// Writes the text back into the POU and lists its functions again, waiting for the parse
        /// as the project manager does, since the dictionary drops a request while one runs; the
        /// Funzioni panel is refreshed when the parse ends.
        /// </summary>
        public override void UpdateDocument()
        {
            if (_editor != null && _editor.Pou != null)
            {
                _editor.MenageCommand(1, null);
                _project.Functions.UpdateFunctionsList(_editor.Pou.Name, new List<string>(_editor.Pou.SourceCode.Split('\n')), _project.CodeGenerator);
                while (!_project.Functions.ParseTerminated) Thread.Sleep(10);
            }
        }

        public override bool SaveContent()
        {
            UpdateDocument();
            return true;
        }

        /// <summary>
        /// A renamed POU keeps its view: the document name and the tab follow the new name.
        /// </summary>
        private void Project_POURenamed(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            if (e.POUObject != _document)
                return;
            FileName = ELSAVIAPathObjectSplitter.ProjectRef + e.NewPOUName + ".$elsavia$";
            Title = e.NewPOUName;
            RaiseModified(true);
        }

        /// <summary>
        /// Text references carry the line (from 0) in Row.
        /// </summary>
        public override void SelectCode(ELSAVIAReference reference)
        {
            if (reference == null || reference.DocReference == null || reference.DocReference.IsGraphic)
                return;
            if (reference.DocReference.Row >= 0)
                _textEditor.GotoLine(reference.DocReference.Row + 1);
        }

        public override void ToogleBookmarkAtCurrentPos(object typ)
        {
            BookmarksManager.ToogleBookmark(_textEditor, FileName, _textEditor.Selection.Start.iLine, (BookmarkType)typ);
            _textEditor.Invalidate();
        }

        public override void ShowFindDialog()
        {
            _textEditor.ShowFindDialog(null);
        }

        /// <summary>
        /// The line is the first parameter; without one it is asked for.
        /// </summary>
        private void GotoLine(object[] pars)
        {
            if (pars != null && pars.Length > 0 && pars[0] is int)
            {
                _textEditor.GotoLine((int)pars[0]);
                return;
            }
            using (Form form = new Form { Text = "Vai alla riga", FormBorderStyle = FormBorderStyle.FixedToolWindow, ClientSize = new Size(220, 34), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                NumericUpDown nLine = new NumericUpDown { Location = new Point(6, 6), Width = 120, Minimum = 1, Maximum = Math.Max(1, _textEditor.LinesCount), Value = _textEditor.Selection.Start.iLine + 1 };
                // Under Mono a typed line reaches Value only on Return or the arrows: leaving the field takes it.
                nLine.Leave += delegate { PxEtCatConfig.Editors.PxPageLayout.Number(nLine); };
                Button btOk = new Button { Text = "OK", Location = new Point(134, 5), Width = 80, DialogResult = DialogResult.OK };
                form.AcceptButton = btOk;
                form.Controls.Add(nLine);
                form.Controls.Add(btOk);
                if (form.ShowDialog(_editor.FindForm()) == DialogResult.OK)
                    _textEditor.GotoLine((int)nLine.Value);
            }
        }

        private void Editor_TextChangedDelayed(object sender, FastColoredTextBoxNS.TextChangedEventArgs e)
        {
            if (_editor.Pou == null || _textEditor.Text == _editor.Pou.SourceCode)
                return;
            _project.Modified = true;
            RaiseModified(true);
        }

        #region IAutocompleteProvider, IHelpTooltipProvider

        public bool MenuEnabled
        {
            get { return _menuEnabled; }
            set { _menuEnabled = value; }
        }

        public ImageList CodeCompletionImageList
        {
            get { return LORDEZO.Core.Services.ELSAVIAServiceManager.SettingsService.CodeCompletionImageList; }
        }

        public string GetAutocompleteFunction(string text)
        {
            return _project.CodeCompletionDatabase.FindFunctionHelp(text);
        }

        /// <summary>
        /// The project's variables, functions, objects and keywords that match the text.
        /// </summary>
        public AutocompleteItemsCollection GetAutocompleteItems(string text)
        {
            return _project.CodeCompletionDatabase.GetAutocompleteItems(text);
        }

        public bool HelpEnabled
        {
            get { return _helpEnabled; }
            set { _helpEnabled = value; }
        }

        public string GetFunctionHelpText(string txt)
        {
            return _project.CodeCompletionDatabase.FindFunctionHelp(txt);
        }

        #endregion
    }
}
