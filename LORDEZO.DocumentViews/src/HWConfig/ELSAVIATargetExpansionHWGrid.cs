/*
 * Gives expansion items their own grid and record type. The base grid's UpdateDataObject calls
 * CreateRecord for each item shown, and expansion record edits go straight to the base record's
 * handling.
 */
using LORDEZO.DocumentViews.Commons;

namespace LORDEZO.DocumentViews.HWConfig
{
    public class ELSAVIATargetExpansionHWGrid : ELSAVIATargetHWGrid
    {
        public ELSAVIATargetExpansionHWGrid()
            : base()
        {
        }

        protected override ELSAVIAHwPropertiesRecord CreateRecord()
        {
            return new ELSAVIAHwExpansionPropertiesRecord();
        }
    }

    public class ELSAVIAHwExpansionPropertiesRecord : ELSAVIAHwPropertiesRecord
    {
        public ELSAVIAHwExpansionPropertiesRecord()
            : base()
        { }

        protected override void OnSetValue(PxPropertySpecEventArgs e)
        {
            base.OnSetValue(e);
        }
    }
}
