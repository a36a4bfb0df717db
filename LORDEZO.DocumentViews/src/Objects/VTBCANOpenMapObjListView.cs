/*
 * Shows the mapped entries of a CAN PDO as editable rows with five columns: name, object, index,
 * subindex and size. Assigning PDO rebuilds the rows, and each row keeps its data entry in Tag.
 * The edit handlers then use Tag both to decide whether a cell may be edited and to write the new
 * text back into that entry, raising RaisePDODataModified after each change. GetData fills the
 * object column's combo list from PDOObjectsDictionary, and DrawSubItem paints a drop-down arrow
 * on that column. UpdateColumns creates the column fields that UpdateColumnsText labels, so it has
 * to run first.
 */
using System;
using System.Collections.Generic;

using Velrazo.Core.Globalization;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;

using EldeTro.CANOpen;
using EldeTro.CANOpen.DeviceInfo;
using EldeTro.Utils;

namespace LORDEZO.DocumentViews.Objects
{
    public class VTBCANOpenMapObjListView : VTBCANOpenListViewBase
    {
        private PxTreeListViewColumn colName;
        private PxTreeListViewColumn colCanObject;
        private PxTreeListViewColumn colIndex;
        private PxTreeListViewColumn colSubIndex;
        private PxTreeListViewColumn colDimension;

        /// <summary>
        /// Holds the PDO whose Nmap entries become rows; replace it only through PDO so the rows
        /// are rebuilt.
        /// </summary>
        protected ELSAVIAObjectCANOpenPDO _pdo;

        #region Costruttore

        public VTBCANOpenMapObjListView()
        {
            SubItemBeginEdit += This_SubItemBeginEdit;
            SubItemEndEdit += This_SubItemEndEdit;
            DrawSubItem += This_DrawSubItem;
        }

        #endregion Costruttore

        #region Proprietà

        [System.ComponentModel.Browsable(false)]
        public ELSAVIAObjectCANOpenPDO PDO
        {
            get { return _pdo; }
            set
            {
                // The rows hold references to the entries of the new Nmap, so edits made in the
                // view change the PDO directly.
                _pdo = value;
                UpdateData();
            }
        }

        /// <summary>
        /// Supplies the choices for the object combo and the read-only lookup that locks index,
        /// subindex and size; while it is null those cells cannot be edited and the combo has no
        /// list.
        /// </summary>
        public VTBCANOpenDeviceObjectsCollection PDOObjectsDictionary { get; set; }
        #endregion Proprietà

        #region Metodi
        public override void UpdateColumns()
        {
            Columns.Clear();

            colName = new PxTreeListViewColumn();
            colName.Width = 130;
            colCanObject = new PxTreeListViewColumn();
            colCanObject.Width = 230;
            colIndex = new PxTreeListViewColumn();
            colIndex.Width = 70;
            colSubIndex = new PxTreeListViewColumn();
            colSubIndex.Width = 70;
            colDimension = new PxTreeListViewColumn();
            colDimension.Width = 70;

            // The order here fixes the subitem positions 0 to 4 that UpdateData fills and that the
            // edit handlers switch on, so these three places must stay in step.
            Columns.AddRange(new PxTreeListViewColumn[] { colName, colCanObject, colIndex, colSubIndex, colDimension });

            UpdateColumnsText();
        }


        public override void UpdateColumnsText()
        {
            // The column fields are null until UpdateColumns has run, so calling this earlier
            // throws.
            Velrazo.Core.Globalization.Locale locale = Locale.Instance;
            colCanObject.Text = locale["@_Oggetto"];
            colName.Text = locale["@_Nome"];
            colIndex.Text = locale["@_Index"];
            colSubIndex.Text = locale["@_Subindex"];
            colDimension.Text = locale["@_Dimensione"];
            Refresh();
        }

        private void UpdateData()
        {
            Items.Clear();

            // A null PDO, a null Nmap or an empty Nmap each leave the view empty, because Items is
            // cleared first.
            if (PDO == null)
                return;

            if (PDO.Nmap == null)
                return;

            if (PDO.Nmap.Count <= 0)
                return;
            
            foreach (ELSAVIAObjectCANOpenData d in PDO.Nmap)
            {
                PxTreeListViewItem item = new PxTreeListViewItem(d.Name);
                item.Tag = d;
                Items.Add(item);

                item.SubItems.Add(d.ObjectName).Editor = typeof(PxTreeListViewComboEditor);
                item.SubItems.Add(d.Index).Editor = typeof(PxTreeListViewHexNumericEditor);
                item.SubItems.Add(d.Subindex).Editor = typeof(PxTreeListViewHexNumericEditor);
                // Size is shown in decimal ("D") to match the base-10 parsing in
                // This_SubItemEndEdit case 4.
                item.SubItems.Add(VTBCANOpenDataConverter.DataToString(d.Dimension, "D")).Editor = typeof(PxTreeListViewNumericEditor);
            }            

        }

        #endregion Metodi

        #region Allenamento
        public override object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            object[] ret = null;

            if (si.Item == null)
                return ret;

            int idx = si.Item.SubItems.IndexOf(si);
            if (idx < 0)
                return ret;

            // Only subitem 1, the object column, gets a list; every other cell gets null.
            if (idx == 1 && PDOObjectsDictionary != null)
                ret = PDOObjectsDictionary.ToArray();

            return ret;
        }

        private void This_SubItemBeginEdit(object sender, PxTreeListViewEventArgs e)
        {
            // Editing starts cancelled and is allowed only by reaching the end, so every early
            // return refuses the edit.
            e.Cancel = true;

            PxTreeListViewItem item = Items[e.IdItem];
            if (item.Tag == null)
                return;

            // Name (0) and object (1) are editable on any tagged row; index, subindex and size
            // need an entry whose object the dictionary does not mark read-only.
            if (e.IdSubItem > 1)
            {
                ELSAVIAObjectCANOpenData d = item.Tag as ELSAVIAObjectCANOpenData;
                if (d == null)
                    return;

                if (PDOObjectsDictionary == null)
                    return;

                if (PDOObjectsDictionary.IsReadOnly(d.ObjectName))
                    return;
            }
            e.Cancel = false;
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            PxTreeListViewItem item = Items[e.IdItem];
            if (item.Tag == null)
                return;

            ELSAVIAObjectCANOpenData d = item.Tag as ELSAVIAObjectCANOpenData;
            if (d == null)
                return;

            switch (e.IdSubItem)
            {
                case 0:
                    try
                    {
                        // An exception from the Name setter is swallowed, and the change is still
                        // reported below.
                        d.Name = e.NewText;
                    }
                    catch
                    {
                    }
                    RaisePDODataModified();
                    break;

                case 1:
                    // The combo editor passes the chosen dictionary object in e.Tag; without one
                    // only nothing changes, not even the name.
                    if (e.Tag != null)
                    {
                        VTBCANOpenDeviceObject o = e.Tag as VTBCANOpenDeviceObject;
                        if (o != null)
                        {
                            d.ObjectName = e.NewText;
                            // A catalogue object overwrites index, subindex and size in both the
                            // entry and the cells; a custom object keeps the current values for
                            // the user to type.
                            if (!o.IsCustom)
                            {                                
                                d.Index = o.Index;
                                item.SubItems[2].Text = o.Index;
                                d.Subindex = o.Subindex;
                                item.SubItems[3].Text = o.Subindex;
                                d.Dimension = o.ByteDimension;
                                item.SubItems[4].Text = VTBCANOpenDataConverter.DataToString(d.Dimension, "D");
                            }

                            Refresh();
                            RaisePDODataModified();
                        }
                    }
                    break;

                case 2: d.Index = e.NewText; RaisePDODataModified(); break;
                case 3: d.Subindex = e.NewText; RaisePDODataModified(); break;
                case 4: d.Dimension = VTBCANOpenDataConverter.StringToData(e.NewText, 10); RaisePDODataModified(); break;
            }

        }        

        private void This_DrawSubItem(object sender, PxTreeListViewOwnerDrawEventArgs e)
        {
            if (e.IdSubItem != 1)
                return;

            System.Windows.Forms.VisualStyles.ComboBoxState state = System.Windows.Forms.VisualStyles.ComboBoxState.Normal;
            // The result is a square button of side Height-1, 1 px below the top and 3 px in from
            // the right edge; for example Right=300, Top=20, Height=18 gives x=279, y=21, 17×17.
            System.Drawing.Rectangle dropDownRect = new System.Drawing.Rectangle(e.Rect.Right - (e.Rect.Height) - 3, e.Rect.Top + 1, e.Rect.Height - 1, e.Rect.Height - 1);
            VTBCANOpenListViewBase.DrawDropDownButton(e.Graphics, dropDownRect, state);

        }
        #endregion Allenamento
    }
}
