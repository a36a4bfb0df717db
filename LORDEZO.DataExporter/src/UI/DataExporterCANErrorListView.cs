using System.Drawing;
using System.Windows.Forms;
using LORDEZO.Core;

namespace LORDEZO.DataExporter.UI
{
    /// <summary>
    /// CAN Error List view inside export page to show a list of CAN Errors
    /// </summary>
    public class DataExporterCANErrorListView : ListView
    {
        /// <summary>
        /// Column for Title 'Codice'
        /// </summary>
        private ColumnHeader colName = new ColumnHeader();
        /// <summary>
        /// Column for Title 'Testo'
        /// </summary>
        private ColumnHeader colValue = new ColumnHeader();

        /// <summary>
        /// Creates a new DataExporterCANErrorListView
        /// </summary>
        public DataExporterCANErrorListView() :
            base()
        {
            View = View.Details;
            FullRowSelect = true;
            GridLines = true;
            colName.Text = "Codice";
            colName.Width = 120;
            colValue.Text = "Testo";
            colValue.Width = 220;
            Columns.Add(colName);
            Columns.Add(colValue);
        }

        /// <summary>
        /// Updates the inner data
        /// </summary>
        /// <param name="sett">CAN errors to show</param>
        public void UpdateData(CANErrors sett)
        {
            // Clearing comes first so a null argument leaves an empty list rather than stale rows.
            Items.Clear();
            if (sett == null) return;
            foreach (CANError error in sett)
            {
                ListViewItem item = Items.Add(error.Code.ToString());
                // The Tag holds the CANError itself, so SelectedData and UpdateSelectedData read
                // the live object, not a copy of its text.
                item.Tag = error;
                item.SubItems.Add(error.Text);
                if (error.Changed)
                {
                    item.BackColor = Color.Yellow;
                }
            }
        }

        /// <summary>
        /// Selected Data
        /// </summary>
        public CANError SelectedData
        {
            get
            {
                SelectedListViewItemCollection coll = SelectedItems;
                if (coll == null) return null;
                // Returns null both when nothing is selected and when several rows are selected.
                if (coll.Count != 1) return null;
                return coll[0].Tag as CANError;
            }
        }

        /// <summary>
        /// Updates Selected data fromobject
        /// </summary>
        public void UpdateSelectedData()
        {
            SelectedListViewItemCollection coll = SelectedItems;
            if (coll == null) return;
            if (coll.Count != 1) return;
            ListViewItem item = coll[0];
            CANError error = item.Tag as CANError;
            if (error == null) return;
            // Index 1 is the Testo column, the one subitem UpdateData added after the code text.
            item.SubItems[1].Text = error.Text;
            // The highlight is only ever set here, never cleared, so a yellow row stays yellow
            // until UpdateData rebuilds the list.
            if (error.Changed)
            {
                item.BackColor = Color.Yellow;
            }
        }
    }
}
