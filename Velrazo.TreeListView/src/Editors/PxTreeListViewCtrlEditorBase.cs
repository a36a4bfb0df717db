/*
 * Edits one subitem in place by placing a control, a multiline TextBox by default, over the
 * subitem's rectangle inside the owning view. StartEdit loads the subitem text into the control,
 * adds the control to the view and registers itself as the view's CurrEditor. StopEdit hides and
 * removes the control, writes changed text back and raises the view's end-edit event. Return
 * commits, Escape cancels, and losing focus commits, while subclasses swap the control or value
 * transfer through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Velrazo.TreeListView.Editors
{
    public class PxTreeListViewCtrlEditorBase : IPxTreeListViewSubitemEditor
    {
        protected Control _ctrl;
        protected bool _isEditing;
        protected PxTreeListViewSubitem _currSubitem;
        protected IPxTreeListViewSubitemEditorProvider _provider;

        /// <summary>
        /// Init is virtual and runs here, so a subclass override executes before the subclass
        /// constructor body.
        /// </summary>
        public PxTreeListViewCtrlEditorBase()
        {
            Init();
        }

        /// <summary>
        /// An override that skips this base code must wire its own LostFocus and PreviewKeyDown
        /// handlers, or editing will not end on Return, Escape or focus loss.
        /// </summary>
        protected virtual void Init()
        {
            _ctrl = new TextBox();
            (_ctrl as TextBox).Multiline = true;

            _ctrl.LostFocus += new EventHandler(ctrl_LostFocus);
            _ctrl.PreviewKeyDown += new PreviewKeyDownEventHandler(ctrl_PreviewKeyDown);
        }

        protected virtual void ctrl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Detaching LostFocus keeps the Hide inside StopEdit from firing ctrl_LostFocus
                // and re-entering StopEdit; it is reattached for the next edit.
                _ctrl.LostFocus -= new EventHandler(ctrl_LostFocus);
                this.StopEdit(true);
                _ctrl.LostFocus += new EventHandler(ctrl_LostFocus);
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                _ctrl.LostFocus -= new EventHandler(ctrl_LostFocus);
                this.StopEdit(false);
                _ctrl.LostFocus += new EventHandler(ctrl_LostFocus);
                return;
            }
        }

        protected virtual void ctrl_LostFocus(object sender, EventArgs e)
        {
            this.StopEdit(true);
        }

        #region IPxTreeListViewSubitemEditor Members

        public bool IsEditing
        {
            get { return _isEditing; }
        }

        public PxTreeListViewSubitem CurrSubitem
        {
            get { return _currSubitem; }
            set { _currSubitem = value; }
        }

        public IPxTreeListViewSubitemEditorProvider Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        /// <summary>
        /// A null subitem is ignored, and UpdateData runs before SetControlValue so a subclass can
        /// load its data before the value is set.
        /// </summary>
        public virtual void StartEdit(PxTreeListViewSubitem si)
        {
            if (si == null)
            {
                return;
            }

            if (_ctrl == null)
            {
                Init();
            }

            this.CurrSubitem = si;

            UpdateData();
            this.SetControlValue(si.Text);
            Rectangle rc = si.Item.View.GetSubitemRect(si);
            SetCtrlLocationAndSize(rc);

            // The control becomes a child of the view, so it appears over the subitem rectangle
            // computed above.
            si.Item.View.Controls.Add(_ctrl);
            _ctrl.Show();
            _ctrl.Focus();

            si.Item.View.CurrEditor = this;
            _isEditing = true;
        }

        public virtual void StopEdit(bool update)
        {
            _ctrl.Hide();

            if (_currSubitem == null)
            {
                return;
            }

            // Only a commit with changed text writes back and raises the event; for example, old
            // "abc" and typed "abc" end with no event.
            if (update && !(_currSubitem.Text == _ctrl.Text))
            {
                int itemindex = _currSubitem.Item.View.Items.FindIndex(_currSubitem.Item);
                int subIndex = _currSubitem.Item.SubItems.FindIndex(_currSubitem);

                PxTreeListViewEventArgs ea = new PxTreeListViewEventArgs(itemindex, subIndex);
                ea.OldText = _currSubitem.Text;
                ea.NewText = _ctrl.Text;
                ea.Tag = GetControlTag(_currSubitem);

                // This runs after OldText was captured, so the event carries the previous text
                // while the subitem already holds the new one.
                GetControlValue(_currSubitem);

                // Detached so end-edit handlers that move focus cannot re-enter StopEdit.
                _ctrl.LostFocus -= new EventHandler(ctrl_LostFocus);

                _currSubitem.Item.View.RaiseSubItemEndEdit(ea);

                _ctrl.LostFocus += new EventHandler(ctrl_LostFocus);
            }

            // Cleanup runs for both commit and cancel: the control leaves the view, the view
            // forgets its editor and regains focus.
            _currSubitem.Item.View.Controls.Remove(_ctrl);
            _currSubitem.Item.View.CurrEditor = null;
            _currSubitem.Item.View.Focus();
            _currSubitem = null;

            _isEditing = false;
        }

        public virtual void UpdateData()
        {
            //no data...
        }

        #endregion

        protected virtual void SetCtrlLocationAndSize(Rectangle rc)
        {
            if (_ctrl == null)
            {
                return;
            }

            _ctrl.Location = rc.Location;
            _ctrl.Size = rc.Size;
        }

        protected virtual void GetControlValue(PxTreeListViewSubitem si)
        {
            if (si == null)
            {
                return;
            }

            si.Text = _ctrl.Text;
        }

        /// <summary>
        /// Returns something that is passed off to the parent control to use
        /// </summary>
        protected virtual object GetControlTag(PxTreeListViewSubitem si)
        {
            return null;
        }

        protected virtual void SetControlValue(string s)
        {
            _ctrl.Text = s;
        }
    }
}
