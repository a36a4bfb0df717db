using System.Windows.Forms;
using LORDEZO.DocumentViews.Commons;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.DocumentViews.HWConfig
{
    /// <summary>
    /// Shows a ELSAVIATargetHWItem through a record from CreateRecord rather than the item itself, with
    /// categories.
    /// </summary>
    public class ELSAVIATargetHWGrid : PropertyGrid
    {
        protected ELSAVIAHwPropertiesRecord _record;

        public ELSAVIATargetHWGrid()
            : base()
        {
            PropertySort = PropertySort.Categorized;
        }

        /// <summary>
        /// Declared with new, so only calls made through this type wrap the item. Through a
        /// PropertyGrid reference the raw object would be shown.
        /// </summary>
        public new object SelectedObject
        {
            get { return base.SelectedObject; }
            set
            {
                UpdateDataObject(value);
                this.Refresh();
            }
        }

        protected virtual void UpdateDataObject(object obj)
        {
            ELSAVIATargetHWItem item = obj as ELSAVIATargetHWItem;
            // Anything that is not a ELSAVIATargetHWItem, null included, empties the grid.
            if (item == null)
            {
                _record = null;
                base.SelectedObject = null;
                return;
            }
            // The grid drops the previous record before the new one is filled, and a fresh record
            // is built for each selection.
            base.SelectedObject = null;
            _record = CreateRecord();
            _record.SetObject(item);
            base.SelectedObject = _record;
            this.Refresh();
        }

        /// <summary>
        /// Subclasses override this to pick the record type for their hardware kind.
        /// </summary>
        protected virtual ELSAVIAHwPropertiesRecord CreateRecord()
        {
            return new ELSAVIAHwPropertiesRecord();
        }
    }
}
