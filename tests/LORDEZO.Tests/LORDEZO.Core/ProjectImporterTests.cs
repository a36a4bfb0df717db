/*
 * Tests the import of an old project. A sample .pxp is copied into a fresh temp folder, recognised
 * as old, imported and opened as a .pxp2 beside it. The test then checks its target, task time,
 * CAN baud rate, variables, defines, structure and program sources. A second test writes a small
 * .cop file and checks that ELSAVIACopFileManager turns indexes written with a leading or a
 * trailing "h" into "0x" hex strings. Dispose deletes the temp folders after each test.
 */
using System;
using System.IO;
using System.Linq;
using LORDEZO.Core;
using LORDEZO.Core.HWConfig.CAN;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using Xunit;

namespace LORDEZO.Tests.Core
{
    public class ProjectImporterTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        [Fact]
        public void ImportsOldProject()
        {
            CoreTestHost.Start();
            string folder = CoreTestHost.NewTempFolder();
            string oldFile = Path.Combine(folder, "Old.pxp");
            // The sample is copied into the temp folder, and the ProjectFile check below shows the
            // imported project file ends up beside its input there.
            File.Copy(Path.Combine(CoreTestHost.AppDir, "LORDEZO.Core", "Data", "Old.pxp"), oldFile);

            ELSAVIAProjectManager project = new ELSAVIAProjectManager();
            // The new manager is made the global project before the import, in the same way
            // CoreTestHost.CreateProject does it.
            ELSAVIAGlobalProject.GlobalProject = project;
            Assert.True(project.IsOldProject(oldFile));
            Assert.True(project.ImportOldProject(oldFile));

            Assert.True(project.Opened);
            Assert.Equal(Path.Combine(folder, "Old.pxp2"), project.ProjectFile);
            Assert.Equal("NGQ", project.CurrentTarget.Name);
            Assert.Equal(2, project.ProjectSettings.TaskTime);
            // The CAN block is the last one of the configuration section.
            Assert.Equal(250000, project.HWManager.CanOpenManager.CanBaudRate);
            ELSAVIAInternalVariable speed = project.VariablesManager.Variables.Cast<ELSAVIAInternalVariable>().Single();
            Assert.Equal("speed", speed.Name);
            Assert.Equal("int", speed.VarType);
            Assert.Equal("counter", project.VariablesManager.StaticVariables.Cast<ELSAVIAStaticVariable>().Single().Name);
            Assert.Equal("100", project.VariablesManager.DefineVariables.Cast<ELSAVIADefineVariable>().Single(d => d.Name == "MAXSPEED").Val);
            Assert.NotNull(project.StructuresManager.FindStruct("point"));
            Assert.Contains("speed = speed + 1", project.POUDocuments.Find("TaskPlc_Cycle").SourceCode);
            Assert.Contains("sub reset", project.POUDocuments.Find("Main_Functions").SourceCode);
        }

        [Fact]
        public void CopFileIndexesBecomeHexValues()
        {
            // The importer's .cop reader, on indexes written with a leading or a trailing "h".
            string cop = Path.Combine(CoreTestHost.NewTempFolder(), "Old.cop");
            File.WriteAllText(cop, "NODO,5\nNPAR,2\nOBJ,h1017,h0\nNBYTE,2\nVAL,64h\nOBJ,1800h,1h\nNBYTE,1\n" +
                "PDO,TX,1\nNMAP,1\nVCB,speed\nOBJECT,6000h,1\nLEN,16\n");
            ELSAVIACopFileManager manager = new ELSAVIACopFileManager();
            Assert.True(manager.Load(cop));

            ELSAVIACopNodo node = Assert.Single(manager.Nodes);
            // Trace: "h1017" and "1800h" both give 0x1017 and 0x1800, "h0" gives 0x0 and "1h"
            // gives 0x1, and "VAL,64h" gives "0x64". In the mapping line "6000h,1", only the index
            // gets the prefix, and the subindex stays "1".
            Assert.Equal(new[] { "0x1017/0x0", "0x1800/0x1" }, node.Para.Select(p => p.Idx + "/" + p.SubIdx));
            Assert.Equal("0x64", node.Para[0].Val);
            ELSAVIACopMap map = Assert.Single(node.Pdos).Mappa.Last();
            Assert.Equal("0x6000/1", map.Idx + "/" + map.SubIdx);
        }
    }
}
