/*
 * A fixed-size About dialog that shows the running application's product name and version above an
 * OK button.
 */
namespace PxEtCatConfig
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The information window of the configurator: its name and version.
    /// </summary>
    public class FrmInfo : Form
    {
        public FrmInfo()
        {
            this.Text = "Info";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(320, 110);

            var lblInfo = new Label();
            // ProductName and ProductVersion come from the attributes of the application's entry
            // assembly.
            lblInfo.Text = Application.ProductName + "\r\nEtherCAT configurator\r\nVersion " + Application.ProductVersion;
            lblInfo.Location = new Point(12, 12);
            lblInfo.Size = new Size(296, 56);

            var btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(233, 75);

            this.Controls.Add(lblInfo);
            this.Controls.Add(btnOk);
            // OK carries DialogResult.OK, so clicking it or pressing Enter closes the dialog when
            // it is shown with ShowDialog.
            this.AcceptButton = btnOk;
        }
    }
}
