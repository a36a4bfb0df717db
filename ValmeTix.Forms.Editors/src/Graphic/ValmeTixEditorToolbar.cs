/*
 * Subclasses add buttons that raise EditorCommand with their command number, and the provider's
 * DocumentActivated shows the toolbar only for a ladder editor. Once parented, each toolbar hooks
 * the parent's Layout, which wraps the panel's visible toolbars into rows by TabIndex and
 * stretches other children below them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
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
                // Unhooking the old provider first keeps the toolbar from following two providers;
                // assigning the same one again leaves one subscription.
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
            // The handler captures cmd and sends its enum value as an int, e.g. 120 for Contact.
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
            // A null document or any other editor hides the toolbar.
            Visible = doc is ValmeTixLDEditor;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
                Parent.Layout += Parent_Layout;
        }

        private static bool _layingOut;

        // The toolbars of the panel stand side by side in rows that wrap at its width, and the
        // other controls below them, whatever widths the toolbars take on this platform.
        private static void Parent_Layout(object sender, LayoutEventArgs e)
        {
            Control panel = (Control)sender;
            // Moving and resizing children can raise the panel's Layout again; the static flag
            // makes those nested calls return at once.
            if (_layingOut)
                return;
            _layingOut = true;
            List<Control> strips = new List<Control>();
            foreach (Control c in panel.Controls)
                if (c is ToolStrip && c.Visible)
                    strips.Add(c);
            strips.Sort((a, b) => a.TabIndex.CompareTo(b.TabIndex));
            int x = 0, y = 0, rowHeight = 0;
            foreach (Control c in strips)
            {
                // Because of x > 0, a row's first strip goes at x = 0 even when wider than the
                // panel; widths 120, 150, 100 in 300 land at x 0, 120, then wrap since 370 > 300.
                if (x > 0 && x + c.Width > panel.ClientSize.Width)
                {
                    x = 0;
                    y += rowHeight;
                    rowHeight = 0;
                }
                c.Location = new Point(x, y);
                x += c.Width;
                rowHeight = Math.Max(rowHeight, c.Height);
            }
            y += rowHeight;
            // Hidden toolbars take no room, but every non-toolbar child gets the same full-width
            // bounds below the rows, height clamped at 0.
            foreach (Control c in panel.Controls)
                if (!(c is ToolStrip))
                    c.SetBounds(0, y, panel.ClientSize.Width, Math.Max(0, panel.ClientSize.Height - y));
            _layingOut = false;
        }
    }
}
