using System.Drawing;
using System.Windows.Forms;
using LORDEZO.Core;

namespace LORDEZO.DataExporter.UI
{
    /// <summary>
    /// CAN Node List view inside export page to show a list of CAN Node
    /// </summary>
    public class DataExporterCANNodeListView : ListView
    {
        /// <summary>
        /// Column for Title 'Id'
        /// </summary>
        private ColumnHeader colName = new ColumnHeader();
        /// <summary>
        /// Column for Title 'Testo'
        /// </summary>
        private ColumnHeader colValue = new ColumnHeader();

        /// <summary>
        /// Creates a new DataExporterCANNodeListView
        /// </summary>
        public DataExporterCANNodeListView() :
            base()
        {
            View = View.Details;
            FullRowSelect = true;
            GridLines = true;
            colName.Text = "Id";
            colName.Width = 120;
            colValue.Text = "Testo";
            colValue.Width = 220;
            Columns.Add(colName);
            Columns.Add(colValue);
        }

        /// <summary>
        /// Updates the inner data
        /// </summary>
        /// <param name="sett">CAN nodes to show</param>
        public void UpdateData(CANNodes sett)
        {
            // Clearing comes first so a null argument leaves an empty list rather than stale rows.
            Items.Clear();
            if (sett == null) return;
            foreach (CANNode node in sett)
            {
                ListViewItem item = Items.Add(node.Id.ToString());
                // The Tag holds the CANNode itself, so SelectedData and UpdateSelectedData read
                // the live object, not a copy of its text.
                item.Tag = node;
                item.SubItems.Add(node.Text);
                if (node.Changed)
                {
                    item.BackColor = Color.Yellow;
                }
            }
        }

        /// <summary>
        /// Selected Data
        /// </summary>
        public CANNode SelectedData
        {
            get
            {
                SelectedListViewItemCollection coll = SelectedItems;
                if (coll == null) return null;
                // Returns null both when nothing is selected and when several rows are selected.
                if (coll.Count != 1) return null;
                return coll[0].Tag as CANNode;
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
            CANNode node = item.Tag as CANNode;
            if (node == null) return;
            // Index 1 is the Testo column, the one subitem UpdateData added after the Id text.
            item.SubItems[1].Text = node.Text;
            // The highlight is only ever set here, never cleared, so a yellow row stays yellow
            // until UpdateData rebuilds the list.
            if (node.Changed)
            {
                item.BackColor = Color.Yellow;
            }
        }
    }
}
