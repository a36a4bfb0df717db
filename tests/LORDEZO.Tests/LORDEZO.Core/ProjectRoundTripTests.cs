/*
 * Checks that a project built by CoreTestHost.CreateProject for the NGQ target survives a save and
 * a reload. The first test adds a program and a global variable, saves, and loads into a new
 * manager. It checks the source, the task-section entry, the variable fields and the .hwcfg file,
 * then how Save As treats the .pxe file. The second test checks that Backup writes copies into the
 * backup folder without moving the open project. The third feeds a rename event straight to the
 * objects manager's private watcher handler and checks the listed file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using LORDEZO.Core;
using LORDEZO.Core.Objects;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Target;
using ValmeTix.Data;
using Xunit;

namespace LORDEZO.Tests.Core
{
    public class ProjectRoundTripTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        [Fact]
        public void CreateSaveLoad_KeepsPouAndGlobalVariables()
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("RoundTrip", "NGQ");
            Assert.True(project.Opened);
            Assert.Equal("NGQ", project.CurrentTarget.Name);

            CoreTestHost.AddPou(project, "Counter", "speed = speed + 1\n");
            ELSAVIAInternalVariable speed = new ELSAVIAInternalVariable(project.VariablesManager.DefineVariables);
            speed.Name = "speed";
            speed.VarType = "int";
            speed.VarDescription = "motor speed";
            project.VariablesManager.AddVariable(speed, -1);

            string file = project.ProjectFile;
            Assert.True(project.Save(file, false));

            ELSAVIAProjectManager loaded = new ELSAVIAProjectManager();
            // A fresh manager is made the global project, so the checks below see only what Load
            // read back from disk.
            ELSAVIAGlobalProject.GlobalProject = loaded;
            loaded.Load(file);

            Assert.True(loaded.Opened);
            Assert.Equal("NGQ", loaded.CurrentTarget.Name);
            ValmeTixPOU back = loaded.POUDocuments.Find("Counter");
            Assert.NotNull(back);
            Assert.Equal("speed = speed + 1\n", back.SourceCode);
            Assert.Contains("Counter", ((ELSAVIATargetTaskSection)loaded.CurrentTarget.Tasks["Main"].Sections["Cycle"]).ProgramObjects);
            ELSAVIAInternalVariable v = loaded.VariablesManager.Variables.Cast<ELSAVIAInternalVariable>().Single(x => x.Name == "speed");
            Assert.Equal("int", v.VarType);
            Assert.Equal("motor speed", v.VarDescription);
            // VarDim is never set in this test, so the 2 is the value the code derives for an
            // "int" variable.
            Assert.Equal(2, v.VarDim);
            Assert.True(File.Exists(Path.ChangeExtension(file, ".hwcfg")));

            // Save As copies the .pxe over one of the new name, and onto its own name leaves it.
            File.WriteAllText(Path.ChangeExtension(file, ".pxe"), "RoundTrip");
            string other = TempFolder.New(Path.GetTempPath(), "saveas_");
            File.WriteAllText(Path.Combine(other, "Copy.pxe"), "old");
            // Copy.pxe starts as "old", and after Save As to Copy.pxp2 it holds "RoundTrip", the
            // content of the project's own .pxe.
            Assert.True(loaded.Save(Path.Combine(other, "Copy.pxp2"), true));
            Assert.Equal("RoundTrip", File.ReadAllText(Path.Combine(other, "Copy.pxe")));
            // The second Save As targets the project's current file, and Copy.pxe still reads
            // "RoundTrip" afterwards.
            Assert.True(loaded.Save(loaded.ProjectFile, true));
            Assert.Equal("RoundTrip", File.ReadAllText(Path.Combine(other, "Copy.pxe")));
        }

        [Fact]
        public void Backup_WritesACopyAndLeavesTheProjectInItsFolder()
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Safe", "NGQ");
            string file = project.ProjectFile;
            string hw = project.HWFileName;

            project.Backup();

            // The backup folder is a subfolder of the project folder, named by the static
            // ELSAVIAProjectManager.BackupFolder.
            string backup = Path.Combine(Path.GetDirectoryName(file), ELSAVIAProjectManager.BackupFolder);
            Assert.True(File.Exists(Path.Combine(backup, "Safe.pxp2")));
            Assert.True(File.Exists(Path.Combine(backup, "Safe.hwcfg")));
            Assert.Equal(file, project.ProjectFile);
            Assert.Equal("Safe", project.Name);
            Assert.Equal(hw, project.HWFileName);
        }

        [Fact]
        public void RenamedObjectFileIsListedUnderItsNewName()
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Objs", "NGQ");
            ELSAVIATargetObjectsManager objects = project.TargetObjectsManager;
            // Watching stops first, so changes to the folder reach the manager only through the
            // handler called below.
            objects.StopWatch();
            new ELSAVIAObject { ObjectType = "Pump" }.Save(Path.Combine(project.ProjectPath, "Pump.vco"), "");
            objects.UpdateProjectObjects();
            // RenamedEventArgs, built below, takes the directory, then the new name Pump2.vco,
            // then the old name Pump.vco, matching this move.
            File.Move(Path.Combine(project.ProjectPath, "Pump.vco"), Path.Combine(project.ProjectPath, "Pump2.vco"));

            // What the project folder's watcher hands on for the rename.
            typeof(ELSAVIATargetObjectsManager).GetMethod("Watcher_Event", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(objects, new object[] { null, new RenamedEventArgs(WatcherChangeTypes.Renamed, project.ProjectPath, "Pump2.vco", "Pump.vco") });
            Assert.Equal(new[] { "Pump2.vco" }, objects.GetProjectCategory().Objects.Cast<ELSAVIAObject>().Select(o => o.FileName));
        }
    }
}
