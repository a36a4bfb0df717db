using System.Windows.Forms;

namespace Velrazo.TreeListView.Editors
{
    /// <summary>
    /// Text cell editor that takes letters, digits, '_' and the extra characters given to it;
    /// other typed characters are dropped.
    /// </summary>
    public class PxTreeListViewFilteredTextBox : PxTreeListViewCtrlEditorBase
    {
        private string _allowedChars;

        public PxTreeListViewFilteredTextBox()
            : this("")
        {
        }

        public PxTreeListViewFilteredTextBox(string allowedChars)
        {
            _allowedChars = allowedChars;
        }

        protected override void Init()
        {
            base.Init();
            _ctrl.KeyPress += new KeyPressEventHandler(ctrl_KeyPress);
        }

        protected virtual bool IsCharAllowed(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || (_allowedChars ?? "").IndexOf(c) >= 0;
        }

        private void ctrl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !IsCharAllowed(e.KeyChar))
                e.Handled = true;
        }
    }
}
