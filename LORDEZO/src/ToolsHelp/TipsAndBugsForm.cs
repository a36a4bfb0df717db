/*
 * Collects a title, a multi-line description and an attachment path, and exposes them through
 * three read-only properties that return the current text box contents. btnOk closes the dialog
 * with DialogResult.OK, as set in InitializeComponent.
 */
using System;
using System.Windows.Forms;

namespace LORDEZO
{
    /// <summary>
    /// Help > Send a suggestion / Report a problem: the title, the description and an optional
    /// file to attach to the mail.
    /// </summary>
    public class TipsAndBugsForm : DialogForm
    {
        private Velrazo.Globalization.LocaleMng localeMng;
        private Label lbTitle;
        private TextBox tbTitle;
        private Label lbDescription;
        private TextBox tbDescription;
        private Label lbFile;
        private TextBox tbFile;
        private Button btnBrowse;
        private Button btnOk;
        private Button btnCancel;

        public TipsAndBugsForm()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return tbTitle.Text; }
        }

        public string Description
        {
            get { return tbDescription.Text; }
        }

        /// <summary>
        /// Returns whatever is in the box, whether typed or picked, and may be empty. Nothing here
        /// checks that the file exists.
        /// </summary>
        public string File
        {
            get { return tbFile.Text; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The path is replaced only when the user confirms the file dialog. Cancelling
                // keeps the previous text.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    tbFile.Text = dlg.FileName;
            }
        }

        private void InitializeComponent()
        {
            this.localeMng = new Velrazo.Globalization.LocaleMng();
            this.lbTitle = new System.Windows.Forms.Label();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.lbDescription = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.lbFile = new System.Windows.Forms.Label();
            this.tbFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.Location = new System.Drawing.Point(12, 15);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(80, 20);
            this.lbTitle.Text = "@_Titolo";
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(98, 12);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(374, 20);
            this.tbTitle.TabIndex = 0;
            // 
            // lbDescription
            // 
            this.lbDescription.Location = new System.Drawing.Point(12, 41);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(80, 20);
            this.lbDescription.Text = "@_Descrizione";
            // 
            // tbDescription
            // 
            this.tbDescription.AcceptsReturn = true;
            this.tbDescription.Location = new System.Drawing.Point(98, 38);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbDescription.Size = new System.Drawing.Size(374, 160);
            this.tbDescription.TabIndex = 1;
            // 
            // lbFile
            // 
            this.lbFile.Location = new System.Drawing.Point(12, 207);
            this.lbFile.Name = "lbFile";
            this.lbFile.Size = new System.Drawing.Size(80, 20);
            this.lbFile.Text = "@_Allegato";
            // 
            // tbFile
            // 
            this.tbFile.Location = new System.Drawing.Point(98, 204);
            this.tbFile.Name = "tbFile";
            this.tbFile.Size = new System.Drawing.Size(338, 20);
            this.tbFile.TabIndex = 2;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(442, 203);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(30, 22);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(316, 236);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "@_Invia";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 236);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "@_Annulla";
            // 
            // localeMng
            // 
            this.localeMng.Form = this;
            // 
            // TipsAndBugsForm
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 271);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.lbDescription);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.lbFile);
            this.Controls.Add(this.tbFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "TipsAndBugsForm";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
