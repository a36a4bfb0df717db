/*
 * Tab page that shows one DataExporterCANCtrl filling its whole area, created in the constructor.
 */
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.DataExporter.CAN.UI;

namespace LORDEZO.DataExporter.UI
{
    public class DataExporterCANDAtaPage : DataExporterTabPageBase
    {
        private DataExporterCANCtrl _ctrl;
        public DataExporterCANDAtaPage() :
            base()
        {
            _ctrl = new DataExporterCANCtrl();
            // Fill docking makes the control resize with the page.
            _ctrl.Dock = DockStyle.Fill;
            this.Controls.Add(_ctrl);
        }
    }
}
