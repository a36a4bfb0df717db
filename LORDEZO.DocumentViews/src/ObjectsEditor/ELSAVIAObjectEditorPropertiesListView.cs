/*
 * Edits a collection of object properties, keyed by code id, in a nine-column tree list view where
 * each row's Tag holds its property. Assigning Properties rebuilds the rows and makes the view its
 * own subitem editor provider. GetData supplies the choice lists for the visible and converter
 * cells, which AddPropertyToList gives the boolean and combo editors, and This_DrawSubItem paints
 * a drop-down button in those same two cells. CreateNewProperty and RemoveCurrentProperty change
 * the keyed collection and the rows together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Velrazo.Core.Globalization;
using Velrazo.TreeListView.Editors;
using Velrazo.TreeListView;

using LORDEZO.Core.Services.Objects;

namespace LORDEZO.DocumentViews.ObjectsEditor
{
    class ELSAVIAObjectEditorPropertiesListView : PxTreeListView, IPxTreeListViewSubitemEditorProvider
    {
        // *******************************************************************
        // Data fields
        // *******************************************************************
        private PxTreeListViewColumn colId;
        private PxTreeListViewColumn colSection;
        private PxTreeListViewColumn colName;
        private PxTreeListViewColumn colDescr;
        private PxTreeListViewColumn colDefValue;
        private PxTreeListViewColumn colEnabCANOpenValue;
        private PxTreeListViewColumn colEnabEthercatValue;
        private PxTreeListViewColumn colVisible;
        private PxTreeListViewColumn colConverter;
        /// <summary>
        /// Object properties collection hase the source of the property grid view.
        /// </summary>
        protected ELSAVIAObjectPropertiesCollection _properties;

        // *******************************************************************
        // Construction
        // *******************************************************************
        public ELSAVIAObjectEditorPropertiesListView()
        {
            // The editor types assigned to subitems 5 and 6 in AddPropertyToList are the ones
            // registered here.
            this.RegisterEditor(new PxTreeListViewComboEditor());
            this.RegisterEditor(new PxTreeListViewBooleanEditor());
            UpdateColumns();
            this.DrawSubItem += new DrawSubItem(this.This_DrawSubItem);
        }

        // *******************************************************************
        // Properties
        // *******************************************************************
        public ELSAVIAObjectPropertiesCollection Properties
        {
            get { return _properties; }
            set 
            { 
                _properties = value;
                UpdateProperties();
            }
        }

        public void UpdateColumns()
        {
            this.Columns.Clear();

            colId = new PxTreeListViewColumn();
            colId.Width = 80;

            colSection = new PxTreeListViewColumn();
            colSection.Width = 180;

            colName = new PxTreeListViewColumn();
            colName.Width = 180;

            colDescr = new PxTreeListViewColumn();
            colDescr.Width = 180;

            colDefValue = new PxTreeListViewColumn();
            colDefValue.Width = 100;

            colEnabCANOpenValue = new PxTreeListViewColumn();
            colEnabCANOpenValue.Width = 30;

            colEnabEthercatValue = new PxTreeListViewColumn();
            colEnabEthercatValue.Width = 30;

            colVisible = new PxTreeListViewColumn();
            colVisible.Width = 80;

            colConverter = new PxTreeListViewColumn();
            colConverter.Width = 120;

            // Visible and Converter are placed ahead of the two short columns. This order must
            // match the subitem order in AddPropertyToList and the indexes 5 and 6 used by GetData
            // and This_DrawSubItem.
            this.Columns.AddRange(new PxTreeListViewColumn[]{colId,colSection,colName,colDescr,colDefValue,colVisible,colConverter
            ,colEnabCANOpenValue,colEnabEthercatValue});

            UpdateColumnsText();
        }
        public void UpdateColumnsText()
        {
            Locale l = Locale.Instance;
            
            colId.Text = l["@_Id"];
            colSection.Text = l["@_Sezione"];
            colName.Text = l["@_Nome"];
            colDescr.Text = l["@_Descrizione"];
            colDefValue.Text = l["@_Valore default"];
            colVisible.Text = l["@_Visibile"];
            colConverter.Text = l["@_Convertitore"];
            // These two headers are fixed abbreviations and are not looked up in the locale.
            colEnabCANOpenValue.Text = "ECV";
            colEnabEthercatValue.Text = "EEV";

            this.Refresh();
        }

        #region IPxTreeListViewSubitemEditorProvider Members
        public object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            List<object> l = new List<object>();

            object[] ret = null;
            // A subitem not attached to an item, or not found among its item's subitems, yields
            // null instead of a list.
            if (si.Item == null)
                return ret;

            int i = si.Item.SubItems.IndexOf(si);
            if (i < 0)
                return ret;

            // Index 5 is the visible cell and index 6 the converter cell. Every other index gets
            // an empty array, so only those two cells offer choices.
            switch (i)
            {
                case 5:
                    l.Add("False");
                    l.Add("True");
                    break;
                
                case 6:
                    l.Add("");
                    l.Add("BOOL");
                    l.Add("VARIABLE");
                    l.Add("VARIABLE_BIT");
                    l.Add("VARIABLE_VCB");
                    l.Add("FUNCTION");
                    l.Add("OBJECT");
                    break;
            }

            ret = l.ToArray();
            return ret;
        }
        #endregion

        protected void UpdateProperties()
        {
            // Set the listview as editor provider.
            this.EditorProvider = this;

            if (this.Properties == null)
                return;

            this.Items.Clear();
            
            foreach (ELSAVIAObjectProperty p in this.Properties.Values)
            {
                AddPropertyToList(p);
            }
            this.CollapseAll();
        }

        /// <summary>
        /// Create new property
        /// </summary>
        public void CreateNewProperty()
        {
            int i = 1;
            string name = string.Empty;

            // Tries p1 through p99 and stops at the first code id not yet in the collection; for
            // example, with p1 and p2 present, the new property gets p3.
            for (; i < 100; i++)
            {
                name = "p" + i.ToString();
                if (!_properties.ContainsKey(name))
                    break;
            }
            if (string.IsNullOrEmpty(name))
                return;

            ELSAVIAObjectProperty p = new ELSAVIAObjectProperty();
            p.CodeId = name;
            p.Section = "";
            p.Name = "?";
            p.Description = "?";
            p.Value = "";
            p.IsVisible = true;
            p.TypeConverter = "";
            _properties.Add(p.CodeId, p);

            AddPropertyToList(p);
        }
        /// <summary>
        /// Remove current property
        /// </summary>
        public bool RemoveCurrentProperty()
        {
            if (this.SelectedItems.Count <= 0)
                return false;

            bool res = false;
            int j = -1;
            PxTreeListViewSelectedItems iitems = this.SelectedItems;
            if (iitems.Count > 0)
            {
                // The index of the first selected row is kept so that, after removal, selection
                // can move to the row that now occupies that position.
                j = this.Items.IndexOf(iitems[0]);
                if (j < 0)
                    j = 0;
            }

            foreach (PxTreeListViewItem item in this.SelectedItems)
            {
                if (item.Tag != null)
                {
                    ELSAVIAObjectProperty p = item.Tag as ELSAVIAObjectProperty;
                    if (p == null)
                        return false;
                    // A row without a property Tag, or whose code id is not in the collection,
                    // makes the method return false at once. This skips the reselection below,
                    // even if earlier rows were already removed.
                    if (!_properties.ContainsKey(p.CodeId))
                        return false;
                    // Default properties are never removed; they are skipped and their rows stay.
                    if (p.IsDefault)
                        continue;

                    _properties.Remove(p.CodeId);
                    this.Items.Remove(item);
                    res = true;
                }
            }
            // For example, with five rows and the last one (index 4) removed, j is 4 and only four
            // rows remain, so the new last row at index 3 is selected.
            if (j < this.Items.Count)
            {
                this.SelectItem(j);
            }
            else if (this.Items.Count > 0)
            {
                this.SelectItem(this.Items.Count - 1);
            }
            
            this.Select();

            return res;
        }

        /// <summary>
        /// Add new property to list.
        /// </summary>
        public void AddPropertyToList(ELSAVIAObjectProperty p)
        {
            if (p == null)
                return;

            PxTreeListViewItem i = new PxTreeListViewItem(p.CodeId);
            i.Tag = p;
            // The item is added to the view before its subitems are filled, and its first cell
            // shows the code id.
            this.Items.Add(i);

            i.SubItems.Add(p.Section);
            i.SubItems.Add(p.Name);
            i.SubItems.Add(p.Description);
            i.SubItems.Add((p.Value).ToString());

            // Cells 5 and 6 get the boolean and combo editor types; GetData supplies their choice
            // lists by these same indexes.
            i.SubItems.Add(p.IsVisible.ToString()).Editor = typeof(PxTreeListViewBooleanEditor);
            i.SubItems.Add(p.TypeConverter.ToString()).Editor = typeof(PxTreeListViewComboEditor);
            i.SubItems.Add(p.EnableCANOpenConfigValue);
            i.SubItems.Add(p.EnableEthercatConfigValue);

            // Each added row becomes the selected row, so during UpdateProperties the selection
            // moves to each new row in turn.
            int j = this.Items.IndexOf(i);
            if (j < 0)
                j = 0;

            this.SelectItem(j);
        }

        private void This_DrawSubItem(object sender, PxTreeListViewOwnerDrawEventArgs e)
        {
            if (e.IdSubItem < 5 || e.IdSubItem > 6)
                return;

            System.Windows.Forms.VisualStyles.ComboBoxState state = System.Windows.Forms.VisualStyles.ComboBoxState.Normal;
            // The button is a square of side Height minus 1, set near the cell's right edge. For a
            // cell with Right 300, Top 40 and Height 20, rect sits at (277, 41) with size 19 by 19
            // and ends at x 296.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(e.Rect.Right - e.Rect.Height - 3, e.Rect.Top+1, e.Rect.Height-1, e.Rect.Height-1);
            LORDEZO.DocumentViews.Objects.VTBCANOpenListViewBase.DrawDropDownButton(e.Graphics, rect, state);
        }
    }
}
