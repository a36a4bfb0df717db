/*
 * Checks that the objects update dialog finds a project object older than its library copy and
 * replaces it. SaveObject writes an Axis object with ID 12 and the given version to Axis.vco in a
 * folder. The test writes version 2.0 into a library category registered with the objects service
 * and 1.0 into the project folder, loads the latter into the project, then lets the dialog list
 * and update it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Tests.Core;
using Xunit;

namespace LORDEZO.Tests.Dialogs
{
    public class UpdateProjectObjectsFormTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        private static ELSAVIAObject SaveObject(string folder, string version)
        {
            ELSAVIAObject item = new ELSAVIAObject();
            item.ObjectType = "Axis";
            item.ID = 12;
            item.Version = version;
            item.Properties.CreateDefault(false);
            item.Tasks.CreateNew();
            item.CANOpenData = null;
            item.EthercatData = null;
            // Save writes into the folder, so it is created first; CreateDirectory does nothing if
            // it already exists.
            Directory.CreateDirectory(folder);
            item.Save(Path.Combine(folder, "Axis.vco"), "");
            return item;
        }

        [Fact]
        public void NewerLibraryObjectIsCopiedIntoTheProject()
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Objs", "NGQ");
            string category = TempFolder.New(Path.Combine(CoreTestHost.AppDir, "Objects"), "Cat");
            SaveObject(Path.Combine(category, "Motion"), "2.0");
            // Registers the category with the service, so the dialog can compare against the 2.0
            // copy.
            ELSAVIAObjectsService.Instance.UpdateList(new[] { category });
            string prjFile = Path.Combine(project.ProjectPath, "Axis.vco");
            SaveObject(project.ProjectPath, "1.0");
            ELSAVIAObject prjObj = new ELSAVIAObject();
            prjObj.Load(prjFile);
            project.ProjectObjects.Add(prjObj);

            UpdateProjectObjectsForm frm = new UpdateProjectObjectsForm();
            frm.Project = project;
            Assert.Single(frm.Items);
            // One row for Axis; sub-item 2 holds the project's version and sub-item 3 the
            // library's.
            Assert.Equal(new[] { "Axis", "1.0", "2.0" },
                new[] { frm.Items[0].SubItems[0].Text, frm.Items[0].SubItems[2].Text, frm.Items[0].SubItems[3].Text });

            frm.UpdateObjects();

            // After copying, the dialog asks for the project to be reopened and ends with OK, and
            // the file on disk now holds 2.0.
            Assert.True(frm.ReopenProject);
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            ELSAVIAObject updated = new ELSAVIAObject();
            updated.Load(prjFile);
            Assert.Equal("2.0", updated.Version);
        }
    }
}
