/*
 * Drives the new-project wizard as a user would, then builds the project from its data. ApplyData
 * refuses the page while no target row is selected and accepts it once NGM-EVO is selected. The
 * filled Data then goes to Create, which writes the project and hardware files in a folder named
 * after the project.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Wizard;
using LORDEZO.Forms.Wizard;
using LORDEZO.Tests.Core;
using Xunit;

namespace LORDEZO.Tests.Dialogs
{
    public class ELSAVIAProjectWizardFormTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        [Fact]
        public void TargetAndNameChosenOnThePageCreateTheProject()
        {
            CoreTestHost.Start();
            string folder = CoreTestHost.NewTempFolder();
            ELSAVIAProjectWizardForm frm = new ELSAVIAProjectWizardForm();
            // Set before Show; the check after ApplyData shows the page keeps it.
            frm.Data.ProjectPath = folder;
            frm.Show();

            ListView targets = (ListView)frm.Controls.Find("lvTargets", true)[0];
            ((TextBox)frm.Controls.Find("tbPrjName", true)[0]).Text = "Plant";
            Assert.Equal(ELSAVIAWizardData.WizardDataError.wdeTargetNotValid, frm.ApplyData());
            foreach (ListViewItem it in targets.Items)
                it.Selected = it.Text == "NGM-EVO";
            // Lets the selection messages of the ListView reach the form before ApplyData reads
            // them.
            Application.DoEvents();
            Assert.Equal(ELSAVIAWizardData.WizardDataError.wdeNoError, frm.ApplyData());
            Assert.Equal(folder, frm.Data.ProjectPath);
            frm.Close();

            ELSAVIAProjectManager project = new ELSAVIAProjectManager();
            ELSAVIAGlobalProject.GlobalProject = project;
            Assert.True(project.Create(frm.Data));
            Assert.True(File.Exists(Path.Combine(folder, "Plant", "Plant.pxp2")));
            Assert.True(File.Exists(Path.Combine(folder, "Plant", "Plant.hwcfg")));
            Assert.Equal("NGM-EVO", project.CurrentTarget.Name);
        }
    }
}
