using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Tests.Core;
using Xunit;

namespace LORDEZO.Tests.MainWindow
{
    public class MainFormTests
    {
        /// <summary>
        /// A project named on the command line is opened when the main window loads (OnLoad,
        /// LoadProject), and the window's title names it.
        /// </summary>
        [Fact]
        public void ProjectOfTheCommandLineIsOpenedWhenTheWindowLoads()
        {
            CoreTestHost.Start();
            string dir = Path.Combine(CoreTestHost.NewTempFolder(), "Demo");
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(CoreTestHost.AppDir, "020_LORDEZOForms", "Data", "Demo")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            string projectFile = Path.Combine(dir, "Demo.pxp2");

            ELSAVIACommandLineParser parser = new ELSAVIACommandLineParser();
            typeof(ELSAVIACommandLineParser).GetField("_prjFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(parser, projectFile);

            ELSAVIASettings settings = ELSAVIAServiceManager.SettingsService;
            bool showSplash = settings.ShowSplash;
            ELSAVIAProjectManager globalProject = ELSAVIAGlobalProject.GlobalProject;
            settings.ShowSplash = false;
            try
            {
                using (MainForm form = new MainForm(parser))
                {
                    form.Show();
                    Application.DoEvents();

                    ELSAVIAProjectManager project = (ELSAVIAProjectManager)typeof(MainForm).GetField("_project", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    Assert.True(project.Opened);
                    Assert.Equal(projectFile, project.ProjectFile);
                    Assert.Equal("NGQ", project.CurrentTarget.Name);
                    Assert.EndsWith(" - " + projectFile, form.Text);

                    form.Close();
                    Assert.False(project.Opened);
                }
            }
            finally
            {
                settings.ShowSplash = showSplash;
                settings.Output = CoreTestHost.Output;
                ELSAVIAGlobalProject.GlobalProject = globalProject;
            }
        }
    }
}
