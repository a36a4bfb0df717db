using System;
using System.Windows.Forms;

namespace Velrazo.TreeListView.Editors
{
    /// <summary>
    /// Cell editor with a combo box: the list comes from the view's editor provider, the text can
    /// also be typed, and the chosen list object is handed to the end-edit event as its Tag.
    /// </summary>
    public class PxTreeListViewComboEditor : PxTreeListViewCtrlEditorBase
    {
        protected override void Init()
        {
            ComboBox cb = new ComboBox();
            cb.DropDownStyle = ComboBoxStyle.DropDown;
            _ctrl = cb;

            _ctrl.LostFocus += new EventHandler(ctrl_LostFocus);
            _ctrl.PreviewKeyDown += new PreviewKeyDownEventHandler(ctrl_PreviewKeyDown);
        }

        public override void UpdateData()
        {
            ComboBox cb = (ComboBox)_ctrl;
            cb.Items.Clear();
            if (_provider == null)
                return;

            object[] data = _provider.GetData(this, _currSubitem);
            if (data != null)
                cb.Items.AddRange(data);
        }

        protected override object GetControlTag(PxTreeListViewSubitem si)
        {
            return ((ComboBox)_ctrl).SelectedItem;
        }
    }
}
