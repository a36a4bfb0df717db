/*
 * A renderer draws one subitem into a rectangle on a Graphics surface.
 */
using System.Drawing;

namespace Velrazo.TreeListView.Renderers
{
    public interface IPxTreeListViewSubitemRenderer
    {
        void Draw(Graphics gr, Rectangle rc, PxTreeListViewSubitem si);
    }
}
