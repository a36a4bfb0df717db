using System;
using System.IO;
using System.Linq;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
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
            // The new manager becomes the global project before Load.
            ELSAVIAGlobalProject.GlobalProject = loaded;
            loaded.Load(file);

            Assert.True(loaded.Opened);
            Assert.Equal("NGQ", loaded.CurrentTarget.Name);
            ValmeTixPOU back = loaded.POUDocuments.Find("Counter");
            Assert.NotNull(back);
            Assert.Equal("speed = speed + 1\n", back.SourceCode);
            // AddPou lists the POU in the Cycle section of Main, and that listing survives the
            // reload.
            Assert.Contains("Counter", ((ELSAVIATargetTaskSection)loaded.CurrentTarget.Tasks["Main"].Sections["Cycle"]).ProgramObjects);
            ELSAVIAInternalVariable v = loaded.VariablesManager.Variables.Cast<ELSAVIAInternalVariable>().Single(x => x.Name == "speed");
            Assert.Equal("int", v.VarType);
            Assert.Equal("motor speed", v.VarDescription);
            // VarDim is never set here; after the reload an int variable reports 2.
            Assert.Equal(2, v.VarDim);
            // Save also writes the hardware configuration to a .hwcfg file beside the project
            // file.
            Assert.True(File.Exists(Path.ChangeExtension(file, ".hwcfg")));
        }
    }
}
