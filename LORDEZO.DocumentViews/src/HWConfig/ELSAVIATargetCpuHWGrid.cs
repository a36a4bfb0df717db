using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Target;
using LORDEZO.DocumentViews.Commons;

namespace LORDEZO.DocumentViews.HWConfig
{
    /// <summary>
    /// Same grid, but it builds CPU records, whose edits go through the project's HW manager.
    /// </summary>
    public class ELSAVIATargetCpuHWGrid : ELSAVIATargetHWGrid
    {
        public ELSAVIATargetCpuHWGrid()
            : base()
        {
        }

        protected override ELSAVIAHwPropertiesRecord CreateRecord()
        {
            return new ELSAVIAHwCpuPropertiesRecord();
        }
    }

    public class ELSAVIAHwCpuPropertiesRecord : ELSAVIAHwPropertiesRecord
    {
        public ELSAVIAHwCpuPropertiesRecord() : base() { }

        /// <summary>
        /// Edits of properties without a ELSAVIATargetHWItem tag are ignored. A non-null result from
        /// SetNamedData replaces the entered value in both the record and the item. A null result
        /// keeps the entered text, so e.Value must be non-null then. The project is always marked
        /// modified.
        /// </summary>
        protected override void OnSetValue(PxPropertySpecEventArgs e)
        {
            ELSAVIATargetHWItem item = e.Property.Tag as ELSAVIATargetHWItem;
            if (item == null) return;
            ELSAVIAProjectManager prj = ELSAVIAGlobalProject.GlobalProject;
            string result = prj.HWManager.SetNamedData(item.Name, e.Value);

            if(result==null)
            {
                this[item.Name] = e.Value.ToString();
                item.Value = e.Value.ToString();
            }
            else
            {
                this[item.Name] = result;
                item.Value = result;
            }
            prj.Modified = true;
        }
    }
}
