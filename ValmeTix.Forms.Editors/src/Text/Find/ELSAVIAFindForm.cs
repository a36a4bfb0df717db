/*
 * Collects a search text and three options and passes them to the provider given at construction
 * on each find-next. Focus goes back to that provider whenever the window is dismissed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velrazo.Core.Globalization;

namespace ValmeTix.Forms.Editors.Text
{
    /// <summary>
    /// Find box of a text editor: each "find next" asks the editor for the next match of tbFind.
    /// Closing only hides it, so the editor shows the same form again with its last options.
    /// </summary>
    public class ELSAVIAFindForm : Form
    {
        private readonly IVTBFindDocumentProvider _document;
        public TextBox tbFind;
        private CheckBox cbMatchCase;
        private CheckBox cbRegex;
        private CheckBox cbWholeWord;
        private Button btFindNext;
        private Button btClose;

        public ELSAVIAFindForm(IVTBFindDocumentProvider document)
        {
            _document = document;
            InitializeComponent();
        }

        /// <summary>
        /// Enter triggers find next and Esc triggers close. Control texts are looked up in Locale
        /// by key.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbFind = new TextBox();
            this.cbMatchCase = new CheckBox();
            this.cbRegex = new CheckBox();
            this.cbWholeWord = new CheckBox();
            this.btFindNext = new Button();
            this.btClose = new Button();
            this.SuspendLayout();
            this.tbFind.Location = new Point(8, 8);
            this.tbFind.Size = new Size(260, 20);
            this.cbMatchCase.Location = new Point(8, 34);
            this.cbMatchCase.Size = new Size(260, 20);
            this.cbMatchCase.Text = Locale.Instance["@_Maiuscole/minuscole"];
            this.cbRegex.Location = new Point(8, 56);
            this.cbRegex.Size = new Size(260, 20);
            this.cbRegex.Text = Locale.Instance["@_Espressione regolare"];
            this.cbWholeWord.Location = new Point(8, 78);
            this.cbWholeWord.Size = new Size(260, 20);
            this.cbWholeWord.Text = Locale.Instance["@_Parola intera"];
            this.btFindNext.Location = new Point(276, 6);
            this.btFindNext.Size = new Size(110, 23);
            this.btFindNext.Text = Locale.Instance["@_Trova successivo"];
            this.btFindNext.Click += new EventHandler(this.btFindNext_Click);
            this.btClose.Location = new Point(276, 34);
            this.btClose.Size = new Size(110, 23);
            this.btClose.Text = Locale.Instance["@_Chiudi"];
            this.btClose.Click += new EventHandler(this.btClose_Click);
            this.AcceptButton = this.btFindNext;
            this.CancelButton = this.btClose;
            this.ClientSize = new Size(394, 104);
            this.Controls.Add(this.tbFind);
            this.Controls.Add(this.cbMatchCase);
            this.Controls.Add(this.cbRegex);
            this.Controls.Add(this.cbWholeWord);
            this.Controls.Add(this.btFindNext);
            this.Controls.Add(this.btClose);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Text = Locale.Instance["@_Trova"];
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btFindNext_Click(object sender, EventArgs e)
        {
            _document.FindNext(tbFind.Text, cbMatchCase.Checked, cbRegex.Checked, cbWholeWord.Checked);
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Hide();
            _document.Activate();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a user close, such as the title-bar button or Alt+F4, becomes a hide. Other
            // reasons, such as application shutdown, close the form normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                _document.Activate();
            }
            base.OnFormClosing(e);
        }
    }
}
