namespace Velrazo.TreeListView.Editors
{
    /// <summary>
    /// Cell editor for hexadecimal values: hex digits and the 'x' of a 0x prefix.
    /// </summary>
    public class PxTreeListViewHexNumericEditor : PxTreeListViewFilteredTextBox
    {
        protected override bool IsCharAllowed(char c)
        {
            return char.IsDigit(c) || "abcdefABCDEFxX".IndexOf(c) >= 0;
        }
    }
}
