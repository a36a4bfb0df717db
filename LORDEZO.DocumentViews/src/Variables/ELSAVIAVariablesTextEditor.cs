/*
 * Code editor for the variables' text: Code reads and writes the inner editor's text directly, and
 * each delayed text change marks the global project as modified, with no parsing and no update of
 * the variables manager.
 */
using FastColoredTextBoxNS;
using LORDEZO.Core;
using LORDEZO.DocumentViews.POU.ELSAVIA;
using ValmeTix.Forms.Editors.Text;

namespace LORDEZO.DocumentViews.Variables
{
    public class ELSAVIAVariablesTextEditor : ELSAVIAProjectCodeEditor
    {

        #region membri dati


        #endregion

        #region costruttori

        public ELSAVIAVariablesTextEditor()
		{
        }

        #endregion

        #region membri pubblici

        #endregion

        #region proprietà

        /// <summary>
        /// Codice
        /// </summary>
        public string Code
        {
            get { return _textEditor.Text; }
            set
            {
                _textEditor.Text = value;
            }
        }

        #endregion

        #region membri ereditati
        protected override void This_TextChangedDelayed(object sender, TextChangedEventArgs e)
        { 
            ELSAVIAGlobalProject.GlobalProject.Modified = true;
        }

        #endregion
    }
}
