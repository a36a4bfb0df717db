using System.ComponentModel;
using System.Windows.Forms;
using Velrazo.Globalization;

namespace Velrazo.Forms
{
    /// <summary>
    /// Context menu of the framework's panels. It translates its own "@_" texts, since a menu
    /// that hangs on a tree node is not reached from its form.
    /// </summary>
    public class PxContextMenuStrip : ContextMenuStrip
    {
        private readonly LocaleMng _localeMng = new LocaleMng();

        public PxContextMenuStrip(IContainer container) : base(container)
        {
            _localeMng.Form = this;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _localeMng.Dispose();
            base.Dispose(disposing);
        }
    }
}
