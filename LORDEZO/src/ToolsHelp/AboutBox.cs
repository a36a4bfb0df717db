/*
 * Fills the labels from the Application product, version and company values. The OK button is both
 * the accept and the cancel button, so Enter or Escape closes the box.
 */
using System;
using System.Windows.Forms;

namespace LORDEZO
{
    /// <summary>
    /// Help > About: the product's name, version and maker.
    /// </summary>
    public class AboutBox : DialogForm
    {
        private Velrazo.Globalization.LocaleMng localeMng;
        private Label lbProduct;
        private Label lbVersion;
        private Label lbCompany;
        private Button btnOk;

        public AboutBox()
        {
            InitializeComponent();

            lbProduct.Text = Application.ProductName;
            lbVersion.Text = Velrazo.Core.Globalization.Locale.Instance["@_Versione"] + " " + Application.ProductVersion;
            lbCompany.Text = Application.CompanyName;
        }

        private void InitializeComponent()
        {
            this.localeMng = new Velrazo.Globalization.LocaleMng();
            this.lbProduct = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lbCompany = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbProduct
            // 
            this.lbProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lbProduct.Location = new System.Drawing.Point(12, 12);
            this.lbProduct.Name = "lbProduct";
            this.lbProduct.Size = new System.Drawing.Size(330, 24);
            // 
            // lbVersion
            // 
            this.lbVersion.Location = new System.Drawing.Point(12, 44);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(330, 20);
            // 
            // lbCompany
            // 
            this.lbCompany.Location = new System.Drawing.Point(12, 68);
            this.lbCompany.Name = "lbCompany";
            this.lbCompany.Size = new System.Drawing.Size(330, 20);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(267, 100);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "@_OK";
            // 
            // localeMng
            // 
            this.localeMng.Form = this;
            // 
            // AboutBox
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(354, 135);
            this.Controls.Add(this.lbProduct);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.lbCompany);
            this.Controls.Add(this.btnOk);
            this.Name = "AboutBox";
            this.ShowIcon = false;
            this.Text = "@_Informazioni su";
            this.ResumeLayout(false);
        }
    }
}
