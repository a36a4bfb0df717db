// Stand-in for the DockPanelSuite theme packages (VS2005Theme, ThemeVS2012Light, ThemeVS2013Blue),
// which no package registry serves. DockPanelSuite 3.1.1 shows nothing without a theme: this one
// takes the library's own default window, splitter and indicator factories and adds a plain
// pane caption (title and close box) and a plain tab strip (with a close box for documents),
// painted in the colours each theme is given. Auto-hidden panels get no tabs of their own: they
// are shown docked.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public abstract class PlainThemeBase : ThemeBase
    {
        protected PlainThemeBase(Color back, Color activeCaption, Color activeText, Color tabBack)
        {
            Skin = new DockPanelSkin();
            BackColor = back;
            ActiveCaption = activeCaption;
            ActiveText = activeText;
            TabBack = tabBack;

            Type defaultTheme = typeof(DockPanel).Assembly.GetType("WeifenLuo.WinFormsUI.Docking.DefaultTheme");
            ThemeBase source = (ThemeBase)Activator.CreateInstance(defaultTheme, true);
            foreach (System.Reflection.PropertyInfo p in typeof(DockPanelExtender).GetProperties())
            {
                p.SetValue(Extender, p.GetValue(source.Extender, null), null);
            }
            Extender.DockPaneCaptionFactory = new CaptionFactory(this);
            Extender.DockPaneStripFactory = new StripFactory(this);
            Extender.AutoHideStripFactory = new AutoHideStripFactory(source.Extender.AutoHideStripFactory);
        }

        internal Color BackColor { get; private set; }
        internal Color ActiveCaption { get; private set; }
        internal Color ActiveText { get; private set; }
        internal Color TabBack { get; private set; }

        private class CaptionFactory : DockPanelExtender.IDockPaneCaptionFactory
        {
            private readonly PlainThemeBase _theme;
            public CaptionFactory(PlainThemeBase theme) { _theme = theme; }
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new PlainCaption(pane, _theme); }
        }

        private class StripFactory : DockPanelExtender.IDockPaneStripFactory
        {
            private readonly PlainThemeBase _theme;
            public StripFactory(PlainThemeBase theme) { _theme = theme; }
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new PlainStrip(pane, _theme); }
        }

        /// <summary>
        /// The auto-hide strip covers the whole dock panel and leans on a window region to let the
        /// docked windows show through; under Mono that region does not clip, so it goes to the
        /// back, where only its margins are left uncovered.
        /// </summary>
        private class AutoHideStripFactory : DockPanelExtender.IAutoHideStripFactory
        {
            private readonly DockPanelExtender.IAutoHideStripFactory _inner;
            public AutoHideStripFactory(DockPanelExtender.IAutoHideStripFactory inner) { _inner = inner; }
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
            {
                AutoHideStripBase strip = _inner.CreateAutoHideStrip(panel);
                panel.Layout += delegate { strip.SendToBack(); };
                // Without tabs an auto-hidden window could not be brought out: it is docked instead.
                panel.ContentAdded += delegate(object sender, DockContentEventArgs e)
                {
                    DockContentHandler handler = e.Content.DockHandler;
                    handler.DockStateChanged += delegate
                    {
                        // The new state cannot be set while the library is still applying this one.
                        if (handler.DockState >= DockState.DockTopAutoHide && handler.DockState <= DockState.DockRightAutoHide)
                            panel.BeginInvoke((MethodInvoker)delegate
                            {
                                if (handler.DockState >= DockState.DockTopAutoHide && handler.DockState <= DockState.DockRightAutoHide)
                                    handler.DockState += DockState.DockTop - DockState.DockTopAutoHide;
                            });
                    };
                };
                return strip;
            }
        }

        private class PlainCaption : DockPaneCaptionBase
        {
            private readonly PlainThemeBase _theme;

            public PlainCaption(DockPane pane, PlainThemeBase theme) : base(pane)
            {
                _theme = theme;
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            }

            private Rectangle CloseBox
            {
                get { int h = Height - 4; return new Rectangle(Width - h - 2, 2, h, h); }
            }

            protected override int MeasureHeight()
            {
                return Font.Height + 6;
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                bool active = DockPane.IsActivated;
                Color back = active ? _theme.ActiveCaption : _theme.TabBack;
                Color fore = active ? _theme.ActiveText : SystemColors.ControlText;
                using (SolidBrush b = new SolidBrush(back))
                {
                    e.Graphics.FillRectangle(b, ClientRectangle);
                }
                Rectangle text = new Rectangle(4, 0, Math.Max(0, CloseBox.Left - 6), Height);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, text, fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                TextRenderer.DrawText(e.Graphics, "x", Font, CloseBox, fore,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && CloseBox.Contains(e.Location))
                {
                    DockPane.CloseActiveContent();
                    return;
                }
                base.OnMouseUp(e);
            }
        }

        private class PlainStrip : DockPaneStripBase
        {
            private readonly PlainThemeBase _theme;

            public PlainStrip(DockPane pane, PlainThemeBase theme) : base(pane)
            {
                _theme = theme;
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            }

            private bool IsDocument
            {
                get { return Appearance == DockPane.AppearanceStyle.Document; }
            }

            // The document strip carries the close box that a tool window has in its caption.
            private Rectangle CloseBox
            {
                get { int h = Height - 4; return IsDocument ? new Rectangle(Width - h - 2, 2, h, h) : Rectangle.Empty; }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                // The library closes a tab on the middle button's press; under Mono the release then
                // goes to a window that is gone and the button stays held, so the release closes it.
                if (e.Button != MouseButtons.Middle)
                    base.OnMouseDown(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Middle && HitTest(e.Location) >= 0)
                {
                    TryCloseTab(HitTest(e.Location));
                    return;
                }
                if (e.Button == MouseButtons.Left && CloseBox.Contains(e.Location))
                {
                    DockPane.CloseActiveContent();
                    return;
                }
                base.OnMouseUp(e);
            }

            protected override int MeasureHeight()
            {
                // A tool window with a single content shows no tabs, as the caption names it.
                if (!IsDocument && Tabs.Count <= 1)
                {
                    return 0;
                }
                return Font.Height + 8;
            }

            protected override void EnsureTabVisible(IDockContent content)
            {
                Invalidate();
                // Called when the pane shows another content (a tab click, Show, Activate). On
                // Windows the focus that follows makes the panel refresh its active document and
                // raise ActiveDocumentChanged; under Mono the library tracks no focus, so the
                // refresh is asked for here (resuming the focus tracking refreshes the panel).
                DockPane.DockPanel.SuspendLayout(false);
                DockPane.DockPanel.ResumeLayout(false, false);
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int x = 2;
                for (int i = 0; i < Tabs.Count; i++)
                {
                    int w = TextRenderer.MeasureText(Tabs[i].Content.DockHandler.TabText ?? string.Empty, Font).Width + 16;
                    if (Tabs[i] == tab)
                    {
                        return new Rectangle(x, 2, w, Height - 2);
                    }
                    x += w;
                }
                return Rectangle.Empty;
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (GetTabBounds(Tabs[i]).Contains(point))
                    {
                        return i;
                    }
                }
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                Rectangle tab = RectangleToScreen(GetTabBounds(Tabs[index]));
                Rectangle pane = DockPane.RectangleToScreen(DockPane.ClientRectangle);
                path.AddRectangle(tab);
                path.AddRectangle(pane);
                return path;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                using (SolidBrush b = new SolidBrush(_theme.BackColor))
                {
                    e.Graphics.FillRectangle(b, ClientRectangle);
                }
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Rectangle r = GetTabBounds(Tabs[i]);
                    bool active = DockPane.ActiveContent == Tabs[i].Content;
                    Color back = active ? (DockPane.IsActivated ? _theme.ActiveCaption : SystemColors.Window) : _theme.TabBack;
                    Color fore = active && DockPane.IsActivated ? _theme.ActiveText : SystemColors.ControlText;
                    using (SolidBrush b = new SolidBrush(back))
                    {
                        e.Graphics.FillRectangle(b, r);
                    }
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                    TextRenderer.DrawText(e.Graphics, Tabs[i].Content.DockHandler.TabText, Font, r, fore,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                }
                if (IsDocument)
                {
                    TextRenderer.DrawText(e.Graphics, "x", Font, CloseBox, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }

    public class VS2005Theme : PlainThemeBase
    {
        public VS2005Theme()
            : base(SystemColors.Control, SystemColors.ActiveCaption, SystemColors.ActiveCaptionText, SystemColors.ControlLight)
        {
        }
    }
}

namespace WeifenLuo.WinFormsUI.Docking.ThemeVS2012Light
{
    public class VS2012LightTheme : PlainThemeBase
    {
        public VS2012LightTheme()
            : base(Color.FromArgb(238, 238, 242), Color.FromArgb(0, 122, 204), Color.White, Color.FromArgb(204, 206, 219))
        {
        }
    }
}

namespace WeifenLuo.WinFormsUI.Docking.ThemeVS2013Blue
{
    public class VS2013BlueTheme : PlainThemeBase
    {
        public VS2013BlueTheme()
            : base(Color.FromArgb(41, 57, 85), Color.FromArgb(255, 242, 157), Color.Black, Color.FromArgb(77, 96, 130))
        {
        }
    }
}
