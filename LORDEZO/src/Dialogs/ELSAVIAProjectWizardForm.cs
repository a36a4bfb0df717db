using System;
using System.Windows.Forms;
using LORDEZO.Core.Project.Wizard;
using LORDEZO.Core.Services;
using Velrazo.Core.Globalization;
using Velrazo.Globalization;

namespace LORDEZO.Forms.Wizard
{
    /// <summary>
    /// New project wizard: hosts the start page (target or template, folder and name) and, on OK,
    /// leaves the choices in the shared wizard data that ELSAVIAProjectManager.Create reads.
    /// </summary>
    public class ELSAVIAProjectWizardForm : DialogForm
    {
        private readonly ELSAVIAWizardStartPage _startPage = new ELSAVIAWizardStartPage();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();
        private readonly LocaleMng _localeMng = new LocaleMng();

        public ELSAVIAProjectWizardForm()
        {
            Locale loc = Locale.Instance;
            Text = loc["@_Nuovo progetto"];
            ClientSize = new System.Drawing.Size(_startPage.Width + 10, _startPage.Height + 45);
            _startPage.Location = new System.Drawing.Point(5, 5);
            btnOk.SetBounds(ClientSize.Width - 170, ClientSize.Height - 33, 75, 23);
            btnOk.Text = loc["@_Ok"];
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.SetBounds(ClientSize.Width - 85, ClientSize.Height - 33, 75, 23);
            btnCancel.Text = loc["@_Annulla"];
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { _startPage, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            // The page's texts are keys: they are translated with the form.
            _localeMng.Form = this;
            _startPage.Init();
        }

        /// <summary>
        /// The wizard data shared with the project manager; values set before the form is shown
        /// (such as the last folder used) appear on the page.
        /// </summary>
        public ELSAVIAWizardData Data
        {
            get { return ELSAVIAWizardData.Instance; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _startPage.UpdateData();
        }

        /// <summary>
        /// Copies the page into the wizard data and checks it; returns the first error found.
        /// </summary>
        public ELSAVIAWizardData.WizardDataError ApplyData()
        {
            _startPage.ApplyData();
            return Data.Check();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            ELSAVIAWizardData.WizardDataError err = ApplyData();
            if (err == ELSAVIAWizardData.WizardDataError.wdeNoError)
            {
                DialogResult = DialogResult.OK;
                return;
            }

            string msg;
            switch (err)
            {
                case ELSAVIAWizardData.WizardDataError.wdeTargetNotValid:
                    msg = "@_Selezionare il target del progetto";
                    break;
                case ELSAVIAWizardData.WizardDataError.wdeProjectNameNotValid:
                    msg = "@_Inserire il nome del progetto";
                    break;
                default:
                    msg = "@_Inserire il percorso del progetto";
                    break;
            }
            ELSAVIAServiceManager.ShowErrorMessage(Locale.Instance[msg], MessageBoxButtons.OK);
        }
    }
}
