using System.ComponentModel;
using System.Windows.Forms;

namespace Velrazo.Forms
{
    /// <summary>
    /// Context menu of the framework's panels.
    /// </summary>
    public class PxContextMenuStrip : ContextMenuStrip
    {
        public PxContextMenuStrip()
        {
        }

        public PxContextMenuStrip(IContainer container) : base(container)
        {
        }
    }
}
