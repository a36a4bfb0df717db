// Stand-in for the tool strip extender and renderers of the DockPanelSuite theme packages
// (VSToolStripExtender, VS2012ToolStripRenderer, Vs2013ToolStripRenderer), which no package
// registry serves: DockPanelSuite 3.1.1's VisualStudioToolStripExtender and
// VisualStudioToolStripRenderer under the names the callers use.
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class VSToolStripExtender : VisualStudioToolStripExtender
    {
        public void SetStyle(ToolStrip strip, VsVersion version)
        {
            SetStyle(strip, version, null);
        }
    }

    public class VS2012ToolStripRenderer : VisualStudioToolStripRenderer
    {
        public VS2012ToolStripRenderer() : base(new DockPanelColorPalette(new PlainPaletteFactory())) { }
    }

    public class Vs2013ToolStripRenderer : VisualStudioToolStripRenderer
    {
        public Vs2013ToolStripRenderer() : base(new DockPanelColorPalette(new PlainPaletteFactory())) { }
    }

    /// <summary>
    /// Leaves the palette at its defaults.
    /// </summary>
    internal class PlainPaletteFactory : IPaletteFactory
    {
        public void Initialize(DockPanelColorPalette palette) { }
    }
}
