using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Tests.Core;
using Velrazo.Core;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace LORDEZO.Tests.MainWindow
{
    public class MainFormTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        /// <summary>
        /// A project named on the command line is opened when the main window loads (OnLoad,
        /// LoadProject), and the window's title names it.
        /// </summary>
        [Fact]
        public void ProjectOfTheCommandLineIsOpenedWhenTheWindowLoads()
        {
            string dir = Path.Combine(CoreTestHost.NewTempFolder(), "Demo");
            string projectFile = Path.Combine(CopyDemo(dir), "Demo.pxp2");
            RunMainForm(projectFile, form =>
            {
                ELSAVIAProjectManager project = (ELSAVIAProjectManager)typeof(MainForm).GetField("_project", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.True(project.Opened);
                Assert.Equal(projectFile, project.ProjectFile);
                Assert.Equal("NGQ", project.CurrentTarget.Name);
                Assert.EndsWith(" - " + projectFile, form.Text);
                // The toolbars stand side by side and above the documents, none covering another.
                ToolStripContainer container = (ToolStripContainer)typeof(MainForm).GetField("toolStripContainer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                foreach (Control a in container.ContentPanel.Controls)
                    foreach (Control b in container.ContentPanel.Controls)
                        if (a != b && a is ToolStrip && a.Visible && b.Visible)
                            Assert.False(a.Bounds.IntersectsWith(b.Bounds), a.Name + " covers " + b.Name);

                form.Close();
                Assert.False(project.Opened);
            });
        }

        /// <summary>
        /// With two POUs open, showing one's tab (what a tab click or a jump from a panel does to the
        /// documents pane) makes it the document that the Edit commands act on, and raises
        /// DocumentActivated for it, which the LD toolbars follow.
        /// </summary>
        [Fact]
        public void DocumentShownInThePaneIsTheOneTheCommandsActOn()
        {
            RunMainForm(Path.Combine(CopyDemo(CoreTestHost.NewTempFolder()), "Demo.pxp2"), form =>
            {
                foreach (string pou in new[] { "Counter", "Main_Cycle" })
                {
                    ELSAVIAReference reference = new ELSAVIAReference();
                    reference.ReferenceObjectType = ReferenceObjectType.rotPOU;
                    reference.FileName = "Project." + pou + ".$elsavia$";
                    form.SelectFileReference(reference);
                }
                object activated = null;
                form.DocumentActivated += (sender, doc) => activated = doc;
                DockPanel panel = (DockPanel)typeof(MainForm).GetField("mainDockPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                foreach (ELSAVIAExtensionForm document in panel.DocumentsToArray())
                {
                    document.Pane.ActiveContent = document;

                    IVTBDocumentViewExtension current = (IVTBDocumentViewExtension)typeof(MainForm).GetMethod("GetCurrentDocument", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                    Assert.Same(document.Extension, current);
                    Assert.Same(document.Extension.Control, activated);
                }
                form.Close();
            });
        }

        /// <summary>
        /// The Demo project copied into the folder.
        /// </summary>
        static string CopyDemo(string dir)
        {
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(CoreTestHost.AppDir, "LORDEZO.Forms", "Data", "Demo")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            return dir;
        }

        /// <summary>
        /// The main window started with the project on its command line, without the splash.
        /// </summary>
        static void RunMainForm(string projectFile, Action<MainForm> check)
        {
            CoreTestHost.Start();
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
                    check(form);
                }
            }
            finally
            {
                settings.ShowSplash = showSplash;
                settings.Output = CoreTestHost.Output;
                ELSAVIAGlobalProject.GlobalProject = globalProject;
            }
        }

        /// <summary>
        /// LORDEZO.exe &lt;prj&gt; -c -sk opens the command-line window, which compiles the project and
        /// closes. The parser is given the state that ParseCmdLine leaves for that command line.
        /// </summary>
        [Fact]
        public void CommandLineWindowCompilesTheProjectAndCloses()
        {
            CoreTestHost.Start();
            string dir = CopyDemo(CoreTestHost.NewTempFolder());
            PxCommandLineParser switches = new PxCommandLineParser("LORDEZO.exe " + Path.Combine(dir, "Demo.pxp2") + " -c -sk");
            switches.AddSwitch("Compile", "-c", "");
            switches.AddSwitch("SkipKeyOnError", "-sk", "");
            switches.AddSwitch("Upload", "-u", "");
            switches.Parse();
            ELSAVIACommandLineParser parser = new ELSAVIACommandLineParser();
            typeof(ELSAVIACommandLineParser).GetField("parser", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(parser, switches);
            typeof(ELSAVIACommandLineParser).GetField("_prjFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(parser, switches.Parameters[0]);
            ELSAVIAProjectManager globalProject = ELSAVIAGlobalProject.GlobalProject;
            try
            {
                MainCliForm form = new MainCliForm(parser);
                form.Show();
                DateTime end = DateTime.Now.AddSeconds(60);
                while (!form.IsDisposed && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }

                Assert.True(form.IsDisposed);
                Assert.True(new FileInfo(Path.Combine(dir, "Demo.bin")).Length > 0);
            }
            finally
            {
                ELSAVIAServiceManager.SettingsService.Output = CoreTestHost.Output;
                ELSAVIAGlobalProject.GlobalProject = globalProject;
            }
        }
    }
}
