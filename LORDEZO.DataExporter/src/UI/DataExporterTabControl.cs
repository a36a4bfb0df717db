/*
 * Builds one tab page per section of a DataExporterDB, stores each section in the page's Tag, and
 * routes record commands and selections between the host and the selected page. Assigning DB
 * rebuilds all pages. Selection events from any page are raised again with this control as the
 * sender.
 */
using System.Reflection;
using System.Windows.Forms;

namespace LORDEZO.DataExporter.UI
{
    /// <summary>
    /// The pages of the data exporter, one for each section of its DB: settings, parameters, IOs,
    /// alarms, messages and CAN data. Record commands go to the selected page.
    /// </summary>
    public class DataExporterTabControl : TabControl
    {
        private DataExporterDB _db;

        public event ItemSelected ItemSelected;

        public DataExporterDB DB
        {
            get { return _db; }
            set
            {
                _db = value;
                // Pages are cleared before the null check, so assigning null leaves no pages.
                TabPages.Clear();
                if (_db == null)
                    return;
                AddPage(new DataExporterTabPageBase(), _db.Settings);
                AddPage(new DataExporterTabPageBase(), _db.Parameters);
                AddPage(new DataExporterTabPageBase(), _db.IODatas);
                AddPage(new DataExporterAlarmsPage(), _db.AlarmsData);
                AddPage(new DataExporterTabPageBase(), _db.MessagesData);
                AddPage(new DataExporterCANDAtaPage(), _db.CANData);
            }
        }

        private void AddPage(DataExporterTabPageBase page, object data)
        {
            // Tag is set before UpdateData because pages read their data from Tag.
            page.Tag = data;
            page.Text = data.ToString();
            page.ItemSelected += Page_ItemSelected;
            TabPages.Add(page);
            page.UpdateData();
        }

        private DataExporterTabPageBase CurrentPage
        {
            get { return SelectedTab as DataExporterTabPageBase; }
        }

        public void ImportRecords()
        {
            // Commands do nothing when no tab is selected or the selected tab is not a
            // DataExporterTabPageBase.
            if (CurrentPage != null)
                CurrentPage.ImportRecords();
        }

        public void AddRecord()
        {
            if (CurrentPage != null)
                CurrentPage.AddRecord();
        }

        public void DelRecord()
        {
            if (CurrentPage != null)
                CurrentPage.DelRecord();
        }

        /// <summary>
        /// Marks an edited record as changed (its Changed flag) and shows it again.
        /// </summary>
        public void UpdateRecord(object data)
        {
            if (data == null)
                return;
            // The field is found by reflection, so any record type with a public bool field named
            // Changed, such as Setting, is marked; records of other types are only shown again.
            FieldInfo changed = data.GetType().GetField("Changed");
            if (changed != null && changed.FieldType == typeof(bool))
                changed.SetValue(data, true);
            if (CurrentPage != null)
                CurrentPage.UpdateRecord(data);
        }

        private void Page_ItemSelected(object sender, object data)
        {
            if (ItemSelected != null)
                ItemSelected(this, data);
        }
    }
}
