/*
 * Dialog built in code that collects a name, a numeric ID and a version, and closes with OK only
 * after btnOk_Click accepts the name. The properties read the controls live, trimming the name and
 * the version. The ID is the NumericUpDown passed through
 * PxEtCatConfig.Editors.PxPageLayout.Number and turned into a string.
 */
using System;
using System.Windows.Forms;
using LORDEZO.Core.Services;
using Velrazo.Core.Globalization;

namespace LORDEZO
{
    /// <summary>
    /// Asks the type name, the numeric ID and the version of a new object type.
    /// </summary>
    public class AddNewObjectForm : DialogForm
    {
        private readonly TextBox tbName = new TextBox();
        private readonly NumericUpDown nudID = new NumericUpDown();
        private readonly TextBox tbVersion = new TextBox();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        public AddNewObjectForm()
        {
            Locale loc = Locale.Instance;
            Text = loc["@_Nuovo oggetto"];
            ClientSize = new System.Drawing.Size(300, 130);
            AddLabel(loc["@_Nome"], 10, 10, 85);
            tbName.SetBounds(100, 10, 190, 20);
            AddLabel(loc["@_ID"], 10, 40, 85);
            nudID.SetBounds(100, 40, 100, 20);
            // The ID runs from 0, the control's default minimum, up to int.MaxValue.
            nudID.Maximum = int.MaxValue;
            AddLabel(loc["@_Versione"], 10, 70, 85);
            tbVersion.SetBounds(100, 70, 100, 20);
            // The version starts at "1.0" and is not checked when OK is pressed.
            tbVersion.Text = "1.0";
            btnOk.SetBounds(130, 100, 75, 23);
            btnOk.Text = loc["@_Ok"];
            // OK has no DialogResult of its own. btnOk_Click sets it, so an invalid name keeps the
            // form open.
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.SetBounds(215, 100, 75, 23);
            btnCancel.Text = loc["@_Annulla"];
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { tbName, nudID, tbVersion, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>The object type; it also names the .vco file.</summary>
        public string NewObjectName
        {
            get { return tbName.Text.Trim(); }
        }

        public string NewObjectID
        {
            get { return PxEtCatConfig.Editors.PxPageLayout.Number(nudID).ToString(); }
        }

        public string NewObjectVersion
        {
            get { return tbVersion.Text.Trim(); }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // An empty name, or one holding a character not allowed in file names such as '/',
            // shows an error and keeps the form open.
            if (string.IsNullOrEmpty(NewObjectName) || NewObjectName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                ELSAVIAServiceManager.ShowErrorMessage(Locale.Instance["@_Nome oggetto non valido"], MessageBoxButtons.OK);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
