/*
 * Lists the global project's objects that have drive data and shows the selected object's
 * parameters and monitors in two list views, one above the other. Selecting an object loads the
 * drive definitions file it names into the shared definitions service. It then points both views
 * at that file and at the object's data. The constructor selects the first object, so the views
 * are filled as soon as the form opens.
 */
using System;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.Forms.MotorDrives
{
    /// <summary>
    /// Drive data of the project's objects: the objects with drive data on the left, the
    /// parameters and monitors of the selected one on the right.
    /// </summary>
    public class ELSAVIAMotorDrivesEditorForm : Form
    {
        private readonly ListBox _objects = new ListBox();
        private readonly ELSAVIAMotorDriveParametersListView _parameters = new ELSAVIAMotorDriveParametersListView();
        private readonly ELSAVIAMotorDriveMonitorsListView _monitors = new ELSAVIAMotorDriveMonitorsListView();

        public ELSAVIAMotorDrivesEditorForm()
        {
            Text = "Drive";
            Size = new System.Drawing.Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            _objects.Dock = DockStyle.Left;
            _objects.Width = 180;
            // The items are ELSAVIAObject instances shown by their Name.
            _objects.DisplayMember = "Name";
            _objects.SelectedIndexChanged += Objects_SelectedIndexChanged;
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            _parameters.Dock = DockStyle.Fill;
            _monitors.Dock = DockStyle.Fill;
            _parameters.UpdateColumns();
            _monitors.UpdateColumns();
            split.Panel1.Controls.Add(_parameters);
            split.Panel2.Controls.Add(_monitors);
            // The split is added before the list. Docking is laid out from the last-added control
            // backwards, so the list takes the left edge first and the split fills what remains.
            Controls.Add(split);
            Controls.Add(_objects);

            // Without a global project the list stays empty, nothing is selected and both views
            // keep no data.
            if (ELSAVIAGlobalProject.GlobalProject != null)
            {
                foreach (ELSAVIAObject o in ELSAVIAGlobalProject.GlobalProject.ProjectObjects)
                {
                    if (o.HasDriveData)
                        _objects.Items.Add(o);
                }
            }
            // Setting SelectedIndex raises SelectedIndexChanged, which loads the first object's
            // data here.
            if (_objects.Items.Count > 0)
                _objects.SelectedIndex = 0;
        }

        private void Objects_SelectedIndexChanged(object sender, EventArgs e)
        {
            ELSAVIAObject obj = _objects.SelectedItem as ELSAVIAObject;
            // The drive's definitions (Devices\Drives\<DataFile>) give the names offered in the lists.
            if (obj != null && !string.IsNullOrEmpty(obj.DriveDataManager.DataFile))
                ELSAVIAServiceManager.DriveDefinitionsService.LoadFromFile(obj.DriveDataManager.DataFile);
            // With no selection both views get null for the file and the data, which clears them.
            _parameters.DriveDefinitionFile = _monitors.DriveDefinitionFile = obj == null ? null : obj.DriveDataManager.DataFile;
            _parameters.Data = obj == null ? null : obj.DriveDataManager.Parameters;
            _monitors.Data = obj == null ? null : obj.DriveDataManager.Monitors;
        }
    }
}
