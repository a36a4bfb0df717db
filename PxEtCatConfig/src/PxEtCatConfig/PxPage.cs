/*
 * Base editor page. Setting Data stores the object and pushes it into the controls, and
 * ApplyChanges pulls edits back into it. Subclasses override both hooks; the defaults do nothing
 * and report success.
 */
namespace PxEtCatConfig
{
    using System.Windows.Forms;

    public partial class PxPage : System.Windows.Forms.UserControl
    {
        protected object _data;

        public PxPage()
        {
            this.InitializeComponent();
        }

        public virtual object Data
        {
            get { return _data; }
            set
            {
                _data = value;
                this.UpdateDataToPageControls();
            }
        }

        public virtual bool ApplyChanges()
        {
            return this.UpdatePageControlsToData();
        }

        protected virtual void UpdateDataToPageControls()
        { }

        protected virtual bool UpdatePageControlsToData()
        {
            return true;
        }
    }
}
