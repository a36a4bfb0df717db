/*
 * Shows the exporter's CAN data in two lists split one above the other, nodes in the upper panel
 * and errors in the lower. The data is read from the Tag of the control's parent each time the
 * control becomes visible, so the lists follow whatever the page holds at that moment.
 */
using System;
using System.Windows.Forms;
using LORDEZO.DataExporter.UI;

namespace LORDEZO.DataExporter.CAN.UI
{
    /// <summary>
    /// CAN data of the exporter: the nodes above, the errors below; it shows the
    /// DataExporterCANData held in its page's Tag.
    /// </summary>
    public class DataExporterCANCtrl : UserControl
    {
        private readonly DataExporterCANNodeListView _nodes = new DataExporterCANNodeListView();
        private readonly DataExporterCANErrorListView _errors = new DataExporterCANErrorListView();

        public DataExporterCANCtrl()
        {
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            _nodes.Dock = DockStyle.Fill;
            _errors.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(_nodes);
            split.Panel2.Controls.Add(_errors);
            Controls.Add(split);
        }

        public void UpdateData()
        {
            // With no parent, or a parent Tag that is not DataExporterCANData, both lists get
            // null.
            DataExporterCANData data = Parent == null ? null : Parent.Tag as DataExporterCANData;
            _nodes.UpdateData(data == null ? null : data.CANNodes);
            _errors.UpdateData(data == null ? null : data.CANErrors);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                UpdateData();
        }
    }
}
