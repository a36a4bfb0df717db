/*
 * Shows a collection of CAN object parameters as editable rows with five columns: object, index,
 * subindex, size and value. Assigning Parameters rebuilds the rows, and each row keeps its
 * parameter in Tag. The begin-edit handler locks index, subindex and size for objects that
 * ParametersObjectsDictionary marks read-only. The end-edit handler writes the new text back into
 * the parameter and raises RaisePDODataModified. GetData feeds the object combo from the
 * dictionary, and DrawSubItem marks that column with a drop-down arrow. UpdateColumns must run
 * before UpdateColumnsText, because it creates the column fields that UpdateColumnsText labels.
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
    public class VTBCANOpenParametersListView : VTBCANOpenListViewBase
    {
        private PxTreeListViewColumn colCanObject;
        private PxTreeListViewColumn colIndex;
        private PxTreeListViewColumn colSubIndex;
        private PxTreeListViewColumn colDimension;
        private PxTreeListViewColumn colValue;

        /// <summary>
        /// Replace it only through Parameters so the rows are rebuilt to match.
        /// </summary>
        protected ELSAVIAObjectCANOpenParametersCollection _parameters;

        #region Costruttore

        public VTBCANOpenParametersListView()
        {
            // Registers the hex editor used for the value column, so UpdateData can assign it by
            // type.
            RegisterEditor(new VTBCANOpenHexEditor());

            SubItemBeginEdit += This_SubItemBeginEdit;
            SubItemEndEdit += This_SubItemEndEdit;
            DrawSubItem += This_DrawSubItem;
        }

        #endregion Costruttore

        #region Proprietà

        [System.ComponentModel.Browsable(false)]
        public ELSAVIAObjectCANOpenParametersCollection Parameters
        {
            get { return _parameters; }
            set
            {
                // Rows reference the collection's own parameter objects, so later edits change the
                // collection directly.
                _parameters = value; 
                UpdateData();
            }
        }

        /// <summary>
        /// Gives the object combo its choices and the read-only test for index, subindex and size;
        /// while it is null those three cells stay locked and the combo gets no list.
        /// </summary>
        public VTBCANOpenDeviceObjectsCollection ParametersObjectsDictionary { get; set; }
        #endregion Proprietà

        #region Metodi
        public override void UpdateColumns()
        {
            Columns.Clear();

            colCanObject = new PxTreeListViewColumn();
            colCanObject.Width = 230;
            colIndex = new PxTreeListViewColumn();
            colIndex.Width = 70;
            colSubIndex = new PxTreeListViewColumn();
            colSubIndex.Width = 70;
            colDimension = new PxTreeListViewColumn();
            colDimension.Width = 70;
            colValue = new PxTreeListViewColumn();
            colValue.Width = 70;

            // Column order sets subitem positions 0 to 4, which UpdateData and the switch in
            // This_SubItemEndEdit rely on.
            Columns.AddRange(new PxTreeListViewColumn[] { colCanObject, colIndex, colSubIndex, colDimension, colValue });

            UpdateColumnsText();
        }


        public override void UpdateColumnsText()
        {
            // Throws if UpdateColumns has not yet created the column fields.
            Velrazo.Core.Globalization.Locale locale = Locale.Instance;
            colCanObject.Text = locale["@_Oggetto"];
            colIndex.Text = locale["@_Index"];
            colSubIndex.Text = locale["@_Subindex"];
            colDimension.Text = locale["@_Dimensione"];
            colValue.Text = locale["@_Valore"];
            Refresh();
        }

        private void UpdateData()
        {
            Items.Clear();
            // A null collection leaves the view empty; an empty collection gives the same result
            // through the loop.
            if(Parameters == null)            
                return;            

            foreach(EldeTro.CANOpen.ELSAVIAObjectCANOpenParameter p in Parameters)
            {
                PxTreeListViewItem item = new PxTreeListViewItem(p.Name);
                item.Tag = p;
                Items.Add(item);

                // Subitem 0 is the row's own text, the parameter name, so the object combo edits
                // the name itself.
                item.SubItems[0].Editor = typeof(PxTreeListViewComboEditor);
                item.SubItems.Add(p.Index).Editor = typeof(PxTreeListViewHexNumericEditor);
                item.SubItems.Add(p.Subindex).Editor = typeof(PxTreeListViewHexNumericEditor);
                // Size is shown in decimal; index, subindex and value keep the text they are
                // stored with.
                item.SubItems.Add(VTBCANOpenDataConverter.DataToString(p.Dimension, "D")).Editor = typeof(PxTreeListViewNumericEditor);
                item.SubItems.Add(p.Value).Editor = typeof(VTBCANOpenHexEditor);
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

            // Only the object column at subitem 0 gets a list; any other cell gets null.
            if (idx == 0 && ParametersObjectsDictionary != null)            
                ret = ParametersObjectsDictionary.ToArray();

            return ret;
        }
        

        private void This_SubItemBeginEdit(object sender, PxTreeListViewEventArgs e)
        {
            // The edit is refused unless control reaches the final line, so each early return
            // keeps the cell read-only.
            e.Cancel = true;

            PxTreeListViewItem item = Items[e.IdItem];
            if (item.Tag == null)
                return;

            // Only index, subindex and size (1 to 3) are gated by the dictionary; object (0) and
            // value (4) are editable on any tagged row.
            if (e.IdSubItem > 0 && e.IdSubItem < 4)
            {
                EldeTro.CANOpen.ELSAVIAObjectCANOpenParameter o = item.Tag as EldeTro.CANOpen.ELSAVIAObjectCANOpenParameter;
                if (o == null)
                    return;                

                if (ParametersObjectsDictionary == null)
                    return;

                if (ParametersObjectsDictionary.IsReadOnly(o.Name))
                    return;
            }
            e.Cancel = false;
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            PxTreeListViewItem item = Items[e.IdItem];
            if (item.Tag == null)
                return;

            ELSAVIAObjectCANOpenParameter p = item.Tag as ELSAVIAObjectCANOpenParameter;

            switch (e.IdSubItem)
            {
                case 0:
                    // e.Tag carries the device object picked in the combo; if it is absent,
                    // neither the name nor the other cells change.
                    if (e.Tag != null)
                    {
                        VTBCANOpenDeviceObject d = e.Tag as VTBCANOpenDeviceObject;
                        if (d != null)
                        {
                            p.Name = e.NewText;
                            // For a catalogue object the index, subindex and byte size are copied
                            // into the parameter and its cells; for a custom object they are left
                            // for the user to enter.
                            if (!d.IsCustom)
                            {
                                p.Index = d.Index;
                                item.SubItems[1].Text = d.Index;
                                p.Subindex = d.Subindex;
                                item.SubItems[2].Text = d.Subindex;
                                p.Dimension = d.ByteDimension;
                                item.SubItems[3].Text = VTBCANOpenDataConverter.DataToString(p.Dimension);
                            }

                            Refresh();
                            RaisePDODataModified();
                        }
                    }
                    break;

                case 1: p.Index = e.NewText; RaisePDODataModified();      break;
                case 2: p.Subindex = e.NewText; RaisePDODataModified();   break;
                // Size is parsed as base 10, matching the decimal text shown in its column.
                case 3: p.Dimension = VTBCANOpenDataConverter.StringToData(e.NewText, 10); RaisePDODataModified();   break;
                // The value text from the hex editor is stored exactly as entered.
                case 4: p.Value = e.NewText; RaisePDODataModified();    break;
            }
            
        }

        private void This_DrawSubItem(object sender, PxTreeListViewOwnerDrawEventArgs e)
        {
            if (e.IdSubItem != 0)
                return;

            System.Windows.Forms.VisualStyles.ComboBoxState state = System.Windows.Forms.VisualStyles.ComboBoxState.Normal;
            // Places a square of side Height-1 at the cell's right end, 3 px from the edge;
            // Right=250, Top=0, Height=20 gives x=227, y=1, 19×19.
            System.Drawing.Rectangle dropDownRect = new System.Drawing.Rectangle(e.Rect.Right - (e.Rect.Height) - 3, e.Rect.Top + 1, e.Rect.Height - 1, e.Rect.Height - 1);
            VTBCANOpenListViewBase.DrawDropDownButton(e.Graphics, dropDownRect, state);
        }

        #endregion Allenamento
    }
}
