using System;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;

namespace LORDEZO.DocumentViews.Objects
{
    /// <summary>
    /// Base of the CANopen lists (PDOs, mapped objects, parameters): editable cells with combo,
    /// hexadecimal and numeric editors whose data come from GetData, and a PDODataModified event
    /// raised after each change of the node's data.
    /// </summary>
    public class VTBCANOpenListViewBase : PxTreeListView, IPxTreeListViewSubitemEditorProvider
    {
        public VTBCANOpenListViewBase()
        {
            RegisterEditor(new PxTreeListViewComboEditor());
            RegisterEditor(new PxTreeListViewHexNumericEditor());
            RegisterEditor(new PxTreeListViewNumericEditor());
            EditorProvider = this;
            AllowSubitemEdit = true;
            AllowColumnRisize = true;
            OwnerDraw = true;
            UpdateColumns();
        }

        public event EventHandler PDODataModified;

        public void RaisePDODataModified()
        {
            if (PDODataModified != null)
                PDODataModified(this, EventArgs.Empty);
        }

        public virtual void UpdateColumns()
        {
        }

        public virtual void UpdateColumnsText()
        {
        }

        public virtual object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            return null;
        }

        /// <summary>
        /// Draws the drop-down button of a combo cell; without visual styles (Mono) the renderer
        /// throws, so the classic combo button is drawn instead.
        /// </summary>
        internal static void DrawDropDownButton(System.Drawing.Graphics g, System.Drawing.Rectangle rect, System.Windows.Forms.VisualStyles.ComboBoxState state)
        {
            if (System.Windows.Forms.ComboBoxRenderer.IsSupported)
                System.Windows.Forms.ComboBoxRenderer.DrawDropDownButton(g, rect, state);
            else
                System.Windows.Forms.ControlPaint.DrawComboButton(g, rect, System.Windows.Forms.ButtonState.Normal);
        }
    }
}
