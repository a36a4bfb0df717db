/*
 * A fixed-size modal dialog with one text box and Ok and Cancel buttons. The caller presets the
 * snippet's template name and reads it back through TemplateName, and Show reports whether Ok
 * closed the dialog.
 */
using System;
using System.Windows.Forms;
using Velrazo.Core.Globalization;

namespace LORDEZO.Core.CodeCompletion
{
    /// <summary>
    /// Asks the name that replaces a snippet's template name.
    /// </summary>
    public class ELSAVIACodeCompletionNameForm : Form, ICodeCompletionNameForm
    {
        private TextBox txtName = new TextBox();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public ELSAVIACodeCompletionNameForm()
        {
            Locale loc = Locale.Instance;
            Text = loc["@_Nome"];
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 70);
            txtName.SetBounds(10, 10, 280, 20);
            btnOk.SetBounds(130, 40, 75, 23);
            btnOk.Text = loc["@_Ok"];
            // Giving the button a DialogResult makes a click close the modal dialog with that
            // result, with no click handler.
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(215, 40, 75, 23);
            btnCancel.Text = loc["@_Annulla"];
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { txtName, btnOk, btnCancel });
            // Enter presses Ok and Escape presses Cancel, so the name can be confirmed from the
            // keyboard.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public string TemplateName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        /// <summary>
        /// Shows the dialog; true when the name is confirmed.
        /// </summary>
        public new bool Show()
        {
            // This Show hides Form.Show, which is non-modal, so a call through a Form reference
            // runs the base method instead.
            return ShowDialog() == DialogResult.OK;
        }
    }
}
