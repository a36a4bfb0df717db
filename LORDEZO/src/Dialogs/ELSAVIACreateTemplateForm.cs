/*
 * Dialog built in code that asks for a folder, a template name and a free-text description, and
 * closes with OK only when btnOk_Click accepts them. TemplateFolder reads and writes the folder
 * box as it is, so a caller can preset it. TargetFolder and ProjectName read the same boxes
 * trimmed, and ProjectDescription returns the multiline text untouched.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LORDEZO.Core.Services;
using Velrazo.Core.Globalization;

namespace LORDEZO
{
    /// <summary>
    /// Asks the folder, the name and the description of a template made from the open project.
    /// TemplateFolder is the folder proposed; TargetFolder is the one chosen.
    /// </summary>
    public class ELSAVIACreateTemplateForm : DialogForm
    {
        private readonly TextBox tbFolder = new TextBox();
        private readonly Button btnFolder = new Button();
        private readonly TextBox tbName = new TextBox();
        private readonly TextBox tbDescription = new TextBox();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        public ELSAVIACreateTemplateForm()
        {
            Locale loc = Locale.Instance;
            Text = loc["@_Genera template"];
            ClientSize = new System.Drawing.Size(420, 190);
            AddLabel(loc["@_Cartella"], 10, 10, 95);
            tbFolder.SetBounds(110, 10, 260, 20);
            btnFolder.SetBounds(375, 9, 35, 22);
            btnFolder.Text = "...";
            // The browser starts from whatever folder is in the box, such as one preset through
            // TemplateFolder.
            btnFolder.Click += delegate { BrowseFolder(tbFolder); };
            AddLabel(loc["@_Nome"], 10, 40, 95);
            tbName.SetBounds(110, 40, 300, 20);
            AddLabel(loc["@_Descrizione"], 10, 70, 95);
            tbDescription.SetBounds(110, 70, 300, 75);
            // AcceptsReturn is left false, so Enter in this box presses OK rather than starting a
            // new line.
            tbDescription.Multiline = true;
            btnOk.SetBounds(250, 157, 75, 23);
            btnOk.Text = loc["@_Ok"];
            // OK has no DialogResult set here; btnOk_Click sets it only after the check, so a
            // rejected entry keeps the form open.
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.SetBounds(335, 157, 75, 23);
            btnCancel.Text = loc["@_Annulla"];
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { tbFolder, btnFolder, tbName, tbDescription, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public string TemplateFolder
        {
            // Returns the raw text, which may differ from TargetFolder by surrounding spaces.
            get { return tbFolder.Text; }
            set { tbFolder.Text = value; }
        }

        public string TargetFolder
        {
            get { return tbFolder.Text.Trim(); }
        }

        public string ProjectName
        {
            get { return tbName.Text.Trim(); }
        }

        public string ProjectDescription
        {
            get { return tbDescription.Text; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Checks the trimmed values. A blank folder, a blank name, or a name with a character
            // not allowed in file names (e.g. '/') all give the same message. The description may
            // be empty, and the folder is not checked for existence.
            if (string.IsNullOrEmpty(TargetFolder) || string.IsNullOrEmpty(ProjectName)
                || ProjectName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                ELSAVIAServiceManager.ShowErrorMessage(Locale.Instance["@_Inserire cartella e nome del template"], MessageBoxButtons.OK);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
