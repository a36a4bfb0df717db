using System;
using System.Collections;
using System.Windows.Forms;

namespace LORDEZO.DataExporter.UI
{
    /// <summary>
    /// Page of the data exporter for one section of the data, held in Tag. The plain page lists
    /// the records of its section; derived pages show their own control.
    /// </summary>
    public class DataExporterTabPageBase : TabPage
    {
        private readonly ListBox _list;

        public DataExporterTabPageBase()
        {
            if (GetType() != typeof(DataExporterTabPageBase))
                return;
            _list = new ListBox();
            _list.Dock = DockStyle.Fill;
            _list.SelectedIndexChanged += List_SelectedIndexChanged;
            Controls.Add(_list);
        }

        public event ItemSelected ItemSelected;

        protected void RaiseItemSelected(object data)
        {
            if (ItemSelected != null)
                ItemSelected(this, data);
        }

        public virtual void UpdateData()
        {
            if (_list == null)
                return;
            Text = Tag == null ? string.Empty : Tag.ToString();
            _list.Items.Clear();
            IList items = Tag as IList;
            if (items == null)
                return;
            foreach (object o in items)
                _list.Items.Add(o);
        }

        public virtual void ImportRecords()
        {
        }

        /// <summary>
        /// Adds a new record of the section's record type and selects it.
        /// </summary>
        public virtual void AddRecord()
        {
            IList items = Tag as IList;
            if (items == null || _list == null)
                return;
            Type itemType = items.GetType().BaseType.GetGenericArguments()[0];
            object rec = Activator.CreateInstance(itemType);
            items.Add(rec);
            UpdateData();
            _list.SelectedItem = rec;
        }

        public virtual void DelRecord()
        {
            IList items = Tag as IList;
            if (items == null || _list == null || _list.SelectedItem == null)
                return;
            items.Remove(_list.SelectedItem);
            UpdateData();
            RaiseItemSelected(null);
        }

        /// <summary>
        /// Shows a record again after its properties were edited.
        /// </summary>
        public virtual void UpdateRecord(object data)
        {
            if (_list == null)
                return;
            int idx = _list.Items.IndexOf(data);
            if (idx >= 0)
                _list.Items[idx] = data;
        }

        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseItemSelected(_list.SelectedItem);
        }
    }
}
