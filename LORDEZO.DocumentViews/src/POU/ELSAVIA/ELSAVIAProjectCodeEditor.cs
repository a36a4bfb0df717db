using FastColoredTextBoxNS;
using ValmeTix.Forms.Editors.Text.ELSAVIA;

namespace LORDEZO.DocumentViews.POU.ELSAVIA
{
    /// <summary>
    /// ELSAVIA text code editor for project code; derived editors react to text changes through
    /// This_TextChangedDelayed.
    /// </summary>
    public class ELSAVIAProjectCodeEditor : PxELSAVIATextCodeEditor
    {
        public ELSAVIAProjectCodeEditor()
        {
            TextChangedDelayed += This_TextChangedDelayed;
        }

        public PxELSAVIATextEditor TextEditor
        {
            get { return (PxELSAVIATextEditor)_textEditor; }
        }

        protected virtual void This_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
        }
    }
}
