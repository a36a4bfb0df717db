/*
 * A property page with one grid filling it; SelectedObject gives the expansion to the grid and
 * reads it back from the record the grid holds.
 */
using System.Windows.Forms;
using LORDEZO.Core.Controls;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.DocumentViews.HWConfig
{
    /// <summary>
    /// Page of the HW configuration that shows the properties of an expansion module in a grid.
    /// </summary>
    public class VTBHWExpansionPage : ELSAVIAPageBase
    {
        private readonly ELSAVIATargetExpansionHWGrid _grid = new ELSAVIATargetExpansionHWGrid();

        public VTBHWExpansionPage()
        {
            Name = "VTBHWExpansionPage";
            _grid.Dock = DockStyle.Fill;
            Controls.Add(_grid);
        }

        public ELSAVIAProjectManager Project { get; set; }

        public TreeView ObjectsTreeView { get; set; }

        public TreeNode ExpansionsNode { get; set; }

        public ELSAVIATargetHWExpansion SelectedObject
        {
            // The grid's selection is an ELSAVIAHwPropertiesRecord; its Obj is returned only when
            // it is an expansion, otherwise null.
            get { return _grid.SelectedObject == null ? null : ((ELSAVIAHwPropertiesRecord)_grid.SelectedObject).Obj as ELSAVIATargetHWExpansion; }
            set { _grid.SelectedObject = value; }
        }
    }
}
