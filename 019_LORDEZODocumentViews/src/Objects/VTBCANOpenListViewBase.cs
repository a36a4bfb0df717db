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
    }
}
