using System.Windows.Forms;

namespace LORDEZO
{
    /// <summary>
    /// What the dialogs share: a fixed border centred on the owner, with no
    /// minimize, maximize or taskbar button, labels beside their fields and a folder browser.
    /// </summary>
    public class DialogForm : Form
    {
        public DialogForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }

        /// <summary>A label at left, 3 pixels below the field that starts at top.</summary>
        protected void AddLabel(string text, int left, int top, int width)
        {
            Label lb = new Label();
            lb.SetBounds(left, top + 3, width, 20);
            lb.Text = text;
            Controls.Add(lb);
        }

        /// <summary>Lets the user choose a folder, starting from the one in the box.</summary>
        protected static void BrowseFolder(TextBox tbFolder)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = tbFolder.Text;
            if (fbd.ShowDialog() == DialogResult.OK)
                tbFolder.Text = fbd.SelectedPath;
        }
    }
}
