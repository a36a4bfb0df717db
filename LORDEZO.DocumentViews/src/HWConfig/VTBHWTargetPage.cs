using System.Windows.Forms;
using LORDEZO.Core.Controls;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.DocumentViews.HWConfig
{
    /// <summary>
    /// Page of the HW configuration that shows the properties of a CPU item in a grid.
    /// </summary>
    public class VTBHWTargetPage : ELSAVIAPageBase
    {
        private readonly ELSAVIATargetCpuHWGrid _grid = new ELSAVIATargetCpuHWGrid();

        public VTBHWTargetPage()
        {
            Name = "VTBHWTargetPage";
            _grid.Dock = DockStyle.Fill;
            Controls.Add(_grid);
        }

        public ELSAVIATargetHWItem SelectedObject
        {
            get { return _grid.SelectedObject == null ? null : ((ELSAVIAHwPropertiesRecord)_grid.SelectedObject).Obj; }
            set { _grid.SelectedObject = value; }
        }
    }
}
