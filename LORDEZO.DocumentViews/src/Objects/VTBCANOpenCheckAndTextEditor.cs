/*
 * A cell editor made of a panel holding a check box docked left and a borderless text box filling
 * the rest. When a cell opens, the text takes the cell's value. The check box shows the PDO
 * configuration flag that matches the sub tag's name. On an updating stop, a changed flag is
 * written to the PDO's Pcfg and the list raises PDODataModified; the text is then handed to the
 * base to store.
 */
using System;
using System.Windows.Forms;
using EldeTro.CANOpen;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;

namespace LORDEZO.DocumentViews.Objects
{
    /// <summary>
    /// Cell editor of the PDO list for a value with its configuration flag: a check box for the
    /// flag of the cell's VTBCANOpenPDOSubTag and a text box for the value.
    /// </summary>
    public class VTBCANOpenCheckAndTextEditor : PxTreeListViewCtrlEditorBase
    {
        private CheckBox _check;
        private TextBox _text;

        protected override void Init()
        {
            Panel panel = new Panel();
            _check = new CheckBox();
            _check.Dock = DockStyle.Left;
            _check.Width = 18;
            _text = new TextBox();
            _text.Dock = DockStyle.Fill;
            _text.BorderStyle = BorderStyle.None;
            // The check box is added last, so it docks left first and the text box fills the
            // remaining width.
            panel.Controls.Add(_text);
            panel.Controls.Add(_check);
            _ctrl = panel;
            _text.PreviewKeyDown += new PreviewKeyDownEventHandler(ctrl_PreviewKeyDown);
            // Leave is hooked on the panel, so moving focus between the check box and the text
            // does not count as leaving the editor.
            panel.Leave += new EventHandler(ctrl_LostFocus);
        }

        private static CANOpenPcfgFlag? GetFlag(VTBCANOpenPDOSubTag tag)
        {
            // Only these five names have a flag; any other name gives null, and the cell then
            // works as plain text.
            switch (tag.Name)
            {
                case "COBID": return CANOpenPcfgFlag.Pcfg_COBID;
                case "COMM": return CANOpenPcfgFlag.Pcfg_COMM;
                case "INH_TIME": return CANOpenPcfgFlag.Pcfg_INH_TIME;
                case "EVENT_TIME": return CANOpenPcfgFlag.Pcfg_EVENT_TIME;
                case "RTR": return CANOpenPcfgFlag.Pcfg_RTR;
            }
            return null;
        }

        public override void StartEdit(PxTreeListViewSubitem si)
        {
            base.StartEdit(si);
            // Focus goes to the text box so that typing edits the value straight away.
            _text.Focus();
        }

        protected override void SetControlValue(string s)
        {
            _text.Text = s;
            VTBCANOpenPDOSubTag tag = _currSubitem == null ? null : _currSubitem.SubTag as VTBCANOpenPDOSubTag;
            CANOpenPcfgFlag? flag = tag == null ? null : GetFlag(tag);
            // The check box is unchecked when the cell has no PDO sub tag or its name has no flag.
            _check.Checked = flag.HasValue && tag.PDO.Pcfg.GetFlagState(flag.Value);
        }

        public override void StopEdit(bool update)
        {
            PxTreeListViewSubitem si = _currSubitem;
            if (update && si != null)
            {
                VTBCANOpenPDOSubTag tag = si.SubTag as VTBCANOpenPDOSubTag;
                CANOpenPcfgFlag? flag = tag == null ? null : GetFlag(tag);
                // The flag is written only when it differs from the PDO's state, so an unchanged
                // check box does not raise the modified event.
                if (flag.HasValue && tag.PDO.Pcfg.GetFlagState(flag.Value) != _check.Checked)
                {
                    tag.PDO.Pcfg.SetFlagState(flag.Value, _check.Checked);
                    VTBCANOpenListViewBase view = si.Item.View as VTBCANOpenListViewBase;
                    if (view != null)
                        view.RaisePDODataModified();
                }
                // The base compares and copies the control's Text, which is the value's text here.
                _ctrl.Text = _text.Text;
            }
            base.StopEdit(update);
        }
    }
}
