/*
 * Dialog where the user types a file path or browses for one. OK is enabled only while the box
 * holds non-blank text, and FileName returns the box's text untrimmed.
 */
using System;
using System.Windows.Forms;
using LORDEZO.Core.Plugins;
using Velrazo.Core.Globalization;

namespace LORDEZO.Forms.Dialogs
{
    /// <summary>
    /// Scelta di un file esterno da aggiungere al progetto. FileName is the full path of the chosen
    /// file once the form closes with OK.
    /// </summary>
    public class ELSAVIAAddExtFileForm : Form
    {
        private TextBox tbFile;
        private Button btnBrowse;
        private Button btnOk;
        private Button btnCancel;

        public ELSAVIAAddExtFileForm()
        {
            InitializeComponent();
        }

        public PluginsManager PIManager { get; set; }

        /// <summary>
        /// Cartella del progetto, da cui parte la scelta del file
        /// </summary>
        public string ProjectPath { get; set; }

        public string FileName
        {
            get { return tbFile.Text; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // The browser opens in ProjectPath. The chosen path replaces the box's text, which
            // fires TextChanged and so enables OK; cancelling leaves the text as it was.
            dlg.InitialDirectory = ProjectPath;
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            tbFile.Text = dlg.FileName;
        }

        private void tbFile_TextChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = tbFile.Text.Trim().Length > 0;
        }

        private void InitializeComponent()
        {
            Locale loc = Locale.Instance;
            this.tbFile = new TextBox();
            this.btnBrowse = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.tbFile.Location = new System.Drawing.Point(12, 12);
            this.tbFile.Size = new System.Drawing.Size(330, 20);
            this.tbFile.TextChanged += new EventHandler(this.tbFile_TextChanged);
            this.btnBrowse.Location = new System.Drawing.Point(348, 10);
            this.btnBrowse.Size = new System.Drawing.Size(30, 23);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(222, 44);
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Text = loc["@_OK"];
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(303, 44);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = loc["@_Annulla"];
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(390, 79);
            this.Controls.Add(this.tbFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = loc["@_Aggiungi file"];
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
