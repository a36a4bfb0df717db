using System.Drawing;
using System.Windows.Forms;

namespace Velrazo.TreeListView.Renderers
{
    /// <summary>
    /// Default cell renderer: the subitem's text on one line, centred vertically, cut with an
    /// ellipsis, in the highlight text colour when the item is selected.
    /// </summary>
    public class PxTreeListViewSubitemRendererBase : IPxTreeListViewSubitemRenderer
    {
        public virtual void Draw(Graphics gr, Rectangle rc, PxTreeListViewSubitem si)
        {
            if (si == null || si.Item == null || si.Item.View == null)
                return;

            PxTreeListView view = si.Item.View;
            Color color = si.Item.State == ItemState.isSelected ? SystemColors.HighlightText : view.ForeColor;
            TextRenderer.DrawText(gr, si.Text, view.Font, rc, color,
                TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }
}
