namespace Velrazo.TreeListView.Editors
{
    /// <summary>
    /// Cell editor for decimal integers: digits and the minus sign.
    /// </summary>
    public class PxTreeListViewNumericEditor : PxTreeListViewFilteredTextBox
    {
        protected override bool IsCharAllowed(char c)
        {
            return char.IsDigit(c) || c == '-';
        }
    }
}
