using System;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using LORDEZO.Debugger;
using ValmeTix.Editors;
using ValmeTix.Forms.Editors.Text;
using ValmeTix.Forms.Editors.Text.ELSAVIA;

namespace LORDEZO.DocumentViews.POU.ELSAVIA
{
    /// <summary>
    /// Control that hosts an ELSAVIA text editor for project code; derived editors react to text
    /// changes through This_TextChangedDelayed.
    /// </summary>
    public class ELSAVIAProjectCodeEditor : UserControl
    {
        protected PxELSAVIATextEditor _textEditor;

        public ELSAVIAProjectCodeEditor()
        {
            _textEditor = new PxELSAVIATextEditor();
            _textEditor.Dock = DockStyle.Fill;
            _textEditor.TextChangedDelayed += This_TextChangedDelayed;
            Controls.Add(_textEditor);
        }

        public PxELSAVIATextEditor TextEditor
        {
            get { return _textEditor; }
        }

        public IAutocompleteProvider AutocompleteProvider
        {
            get { return _textEditor.AutocompleteProvider; }
            set { _textEditor.AutocompleteProvider = value; }
        }

        public IVTBDebugger Debugger
        {
            get { return _textEditor.Debugger; }
            set { _textEditor.Debugger = value; }
        }

        public bool DebugMode
        {
            get { return _textEditor.DebugMode; }
            set { _textEditor.DebugMode = value; }
        }

        public string DescriptionFile
        {
            get { return _textEditor.DescriptionFile; }
            set { _textEditor.DescriptionFile = value; }
        }

        public IValmeTixDataProvider Provider
        {
            get { return _textEditor.Provider; }
            set { _textEditor.Provider = value; }
        }

        public bool ReadOnly
        {
            get { return _textEditor.ReadOnly; }
            set { _textEditor.ReadOnly = value; }
        }

        protected virtual void This_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
        }
    }
}
