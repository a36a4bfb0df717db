using System.Windows.Forms;

namespace Velrazo.TreeListView.Editors
{
    /// <summary>
    /// Cell editor for a true/false value: a fixed list, the provider's values or else
    /// True and False.
    /// </summary>
    public class PxTreeListViewBooleanEditor : PxTreeListViewComboEditor
    {
        protected override void Init()
        {
            base.Init();
            ((ComboBox)_ctrl).DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public override void UpdateData()
        {
            base.UpdateData();
            ComboBox cb = (ComboBox)_ctrl;
            if (cb.Items.Count == 0)
                cb.Items.AddRange(new object[] { true.ToString(), false.ToString() });
        }
    }
}
