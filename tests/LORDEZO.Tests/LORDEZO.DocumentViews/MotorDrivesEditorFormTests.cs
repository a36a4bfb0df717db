/*
 * Checks that the motor drives editor form lists an axis object's drive parameters in a
 * five-column list, with parameter names taken from a drive data file on disk. The test writes
 * that XML file into a temporary folder, attaches an object holding one of its parameters to a new
 * project, and then reads the list found inside the form. It also checks that emptying the numeric
 * value cell restores the old value.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Forms.MotorDrives;
using LORDEZO.Tests.Core;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;
using Xunit;

namespace LORDEZO.Tests.DocumentViews.MotorDrives
{
    public class MotorDrivesEditorFormTests : IDisposable
    {
        /// <summary>
        /// Runs after each test and deletes every folder made through TempFolder.New, including the
        /// one that holds the data file.
        /// </summary>
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        [Fact]
        public void DriveObject_ShowsItsParametersInColumns_WithTheDefinitionNames()
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Drv", "NGQ");
            // A full path: the definitions are looked up under Devices\Drives, and a full path
            // stands as it is.
            string dataFile = Path.Combine(TempFolder.New(Path.GetTempPath(), "drv_"), "Servo.drv");
            // The file defines two parameters, but only Acceleration is attached to the object, so
            // the list has one row while the name choices hold both.
            File.WriteAllText(dataFile, "<Drive><Parameters>"
                + "<Parameter Name=\"Acceleration\" Index=\"2010\" Value=\"500\" MinValue=\"0\" MaxValue=\"10000\" />"
                + "<Parameter Name=\"Deceleration\" Index=\"2012\" Value=\"400\" MinValue=\"0\" MaxValue=\"10000\" />"
                + "</Parameters></Drive>");
            ELSAVIAObject axis = new ELSAVIAObject();
            axis.Name = "Axis1";
            axis.DriveDataManager.DataFile = dataFile;
            axis.DriveDataManager.Parameters = new ELSAVIAObjectDriveParametersCollection();
            // The index 0x2010 is shown as the text "2010" in the row, and MinValue is left unset
            // yet the row expects 0 in its fourth column.
            axis.DriveDataManager.Parameters.Add(new ELSAVIAObjectDriveParameter { Name = "Acceleration", Index = 0x2010, Value = 500, MaxValue = 10000 });
            axis.DriveDataManager.Monitors = new ELSAVIAObjectDriveMonitorsCollection();
            project.ProjectObjects.Add(axis);

            using (ELSAVIAMotorDrivesEditorForm form = new ELSAVIAMotorDrivesEditorForm())
            {
                // Single throws unless the form has exactly one SplitContainer and its Panel1
                // holds exactly one parameters list.
                ELSAVIAMotorDriveParametersListView parameters = form.Controls.OfType<SplitContainer>().Single().Panel1.Controls.OfType<ELSAVIAMotorDriveParametersListView>().Single();
                Assert.Equal(5, parameters.Columns.Count);
                Assert.Equal(new[] { "Acceleration", "2010", "500", "0", "10000" }, parameters.Items[0].SubItems.Cast<PxTreeListViewSubitem>().Select(si => si.Text).ToArray());
                // The drop-down data for the name cell comes from the data file, so it lists both
                // definitions in file order.
                Assert.Equal(new object[] { "Acceleration", "Deceleration" }, parameters.GetData(parameters, parameters.Items[0].SubItems[0]));

                // The value is decimal: its cell takes digits only, and text that is no number
                // puts the old value back.
                Assert.Equal(typeof(PxTreeListViewNumericEditor), parameters.Items[0].SubItems[2].Editor);
                // The cell is cleared before the end-edit event is raised with NewText empty,
                // which is the state a user leaves after deleting the text.
                parameters.Items[0].SubItems[2].Text = "";
                parameters.RaiseSubItemEndEdit(new PxTreeListViewEventArgs(0, 2) { OldText = "500", NewText = "" });
                Assert.Equal("500", parameters.Items[0].SubItems[2].Text);
                // The Tag holds the parameter object itself, so this checks that the model value
                // also stayed at 500 and not only the cell text.
                Assert.Equal(500, ((ELSAVIAObjectDriveParameter)parameters.Items[0].Tag).Value);
            }
        }
    }
}
