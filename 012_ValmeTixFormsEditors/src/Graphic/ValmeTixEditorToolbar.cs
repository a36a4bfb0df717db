using System.Windows.Forms;
using ValmeTix.Forms.Editors.Graphic.LD;

namespace ValmeTix.Forms.Editors.Graphic
{
    /// <summary>
    /// Toolbar of the graphic editors: shown while the active document is a ladder editor, each
    /// button raises EditorCommand with its command number.
    /// </summary>
    public class ValmeTixEditorToolbar : ToolStrip
    {
        private IValmeTixToolbarProvider _provider;

        public event EditorCommand EditorCommand;

        public IValmeTixToolbarProvider Provider
        {
            get { return _provider; }
            set
            {
                if (_provider != null)
                    _provider.DocumentActivated -= Provider_DocumentActivated;
                _provider = value;
                if (_provider != null)
                    _provider.DocumentActivated += Provider_DocumentActivated;
            }
        }

        protected void AddCommand(string text, string toolTip, ValmeTixGraphCommand cmd)
        {
            ToolStripButton b = new ToolStripButton(text);
            b.DisplayStyle = ToolStripItemDisplayStyle.Text;
            b.ToolTipText = toolTip;
            b.Click += (s, e) => RaiseEditorCommand((int)cmd);
            Items.Add(b);
        }

        protected void RaiseEditorCommand(int cmd)
        {
            if (EditorCommand != null)
                EditorCommand(this, new ValmeTixEditorEventArgs(cmd));
        }

        private void Provider_DocumentActivated(object sender, object doc)
        {
            Visible = doc is ValmeTixLDEditor;
            if (!Visible || Parent == null)
                return;
            // Placed after a visible toolbar of the same row that would cover it.
            foreach (Control c in Parent.Controls)
            {
                if (c != this && c is ToolStrip && c.Visible && c.Top == Top && c.Left <= Left && c.Right > Left)
                    Left = c.Right;
            }
        }
    }
}
