using Velrazo.TreeListView.Editors;

namespace LORDEZO.DocumentViews.Objects
{
    /// <summary>
    /// Cell editor for a CANopen parameter value, decimal or hexadecimal with its 0x prefix.
    /// </summary>
    public class VTBCANOpenHexEditor : PxTreeListViewHexNumericEditor
    {
        protected override bool IsCharAllowed(char c)
        {
            return c == '-' || base.IsCharAllowed(c);
        }
    }
}
