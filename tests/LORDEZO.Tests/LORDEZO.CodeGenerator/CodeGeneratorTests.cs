/*
 * Runs the LORDEZO code generator end to end. A ladder rung built in code is converted to PLC
 * instructions, a project's variables are written as BEGIN/END sections, and whole projects made
 * by CoreTestHost are compiled into binaries, S-records, monitor files, archives and a framework
 * library. Compile is the shared path: it waits until no compile is running, starts one, and
 * blocks until ProjectGenerated or ProjectGenerationFailed is raised. AddVariables and AddGlobal
 * give projects the same define, globals and bit alias, and Section cuts one block out of
 * generated text.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EldeTro.CANOpen;
using EldeTro.CANOpen.DeviceInfo;
using LORDEZO.CodeGenerator;
using LORDEZO.CodeGenerator.Converters.LD;
using LORDEZO.Core;
using LORDEZO.Core.CodeGenerator;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Services.Target;
using LORDEZO.DocumentViews.Objects;
using LORDEZO.Forms.CANOpen;
using LORDEZO.Tests.Core;
using ValmeTix.Data;
using ValmeTix.Data.Graphic.LD;
using Velrazo.TreeListView;
using Xunit;

namespace LORDEZO.Tests.CodeGenerator
{
    public class CodeGeneratorTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        /// <summary>
        /// (START or MOTOR) and not STOP drives the coil: the self-holding rung.
        /// </summary>
        static ValmeTixLDProgram SelfHoldingRung(string name, string coil)
        {
            // The network's root is an input block holding an AND of (START or MOTOR) with a
            // normally closed STOP, and the coil is its only output. Only START gets a location,
            // (2, 3); together with network Id 1 this gives the reference Pump.$ld$:1,2,3.
            ValmeTixLDProgram pou = (ValmeTixLDProgram)ValmeTixPOUFactory.CreatePOU(ValmeTixPOUType.Program, ValmeTixPOUSourceType.LD);
            pou.Name = name;
            ValmeTixLDNetwork net = new ValmeTixLDNetwork { Id = 1 };
            ValmeTixLDInputBlock input = new ValmeTixLDInputBlock();
            ValmeTixLDAndBlock and = new ValmeTixLDAndBlock();
            ValmeTixLDOrBlock or = new ValmeTixLDOrBlock();
            or.Childs.Add(new ValmeTixLDContact { Name = "START", ContactType = ContactType.Normal, Location = new ValmeTixLocation(2, 3) });
            or.Childs.Add(new ValmeTixLDContact { Name = "MOTOR", ContactType = ContactType.Normal });
            and.Childs.Add(or);
            and.Childs.Add(new ValmeTixLDContact { Name = "STOP", ContactType = ContactType.NormalyClosed });
            input.Childs.Add(and);
            net.Root = input;
            net.OutputsObjects.Add(new ValmeTixLDCoil { Name = coil, CoilType = CoilType.Normal });
            pou.Networks.Add(net);
            return pou;
        }

        [Fact]
        public void LdNetworkBecomesPlcInstructionsWithReferences()
        {
            // References are on by default, so each line carries a reference after a tab.
            // Splitting at the tab keeps only the instruction.
            string code = new POUToELSAVIAConverter().GetELSAVIACode(SelfHoldingRung("Pump", "MOTOR"), new ELSAVIACodeGeneratorSettings());

            string[] lines = code.Split('\n').Select(l => l.Split('\t')[0].Trim()).Where(l => l.Length > 0).ToArray();
            // The OR branch becomes LD then OR, the closed STOP becomes ANDN, and the coil becomes
            // OUT, all after a comment line that names the network.
            Assert.Equal(new[] { "'-------- Network1 -------", "PLC_LD START", "PLC_OR MOTOR", "PLC_ANDN STOP", "PLC_OUT MOTOR" }, lines);
            // Each instruction points back to its POU, network and cell.
            Assert.Contains("PLC_LD START \t\t" + ELSAVIAReference.RefStringID + " Pump.$ld$:1,2,3\n", code.Replace("\r", ""));

            // With references off, an instruction carries nothing after its name.
            LDReferenceCreator.UseReferences = false;
            // UseReferences is static, so it is restored in finally. Without that, a failure here
            // would leave references off for every later test.
            try
            {
                code = new POUToELSAVIAConverter().GetELSAVIACode(SelfHoldingRung("Pump", "MOTOR"), new ELSAVIACodeGeneratorSettings());
            }
            finally
            {
                LDReferenceCreator.UseReferences = true;
            }
            // Lines are only trimmed here, not split at a tab, so any text left after an
            // instruction would fail the comparison.
            Assert.Equal(new[] { "'-------- Network1 -------", "PLC_LD START", "PLC_OR MOTOR", "PLC_ANDN STOP", "PLC_OUT MOTOR" }, code.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));

            // A jump output stores the rung's result only after the rung's logic.
            ValmeTixLDProgram jump = SelfHoldingRung("Jump", "MOTOR");
            // The network gets both a label and a label output. The code opens with label SKIP,
            // stores the rung into LB_SKIP after PLC_OUT MOTOR, and ends with an if on LB_SKIP <>
            // 1.
            jump.Networks[0].Label = "SKIP";
            jump.Networks[0].OutputsObjects.Add(new ValmeTixLDLabel());
            code = new POUToELSAVIAConverter().GetELSAVIACode(jump, new ELSAVIACodeGeneratorSettings());
            lines = code.Split('\n').Select(l => l.Split('\t')[0].Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(new[] { "'-------- Network1 -------", "label SKIP", "PLC_LD START", "PLC_OR MOTOR", "PLC_ANDN STOP", "PLC_OUT MOTOR", "PLC_OUT LB_SKIP", "if (LB_SKIP <> 1)", "endif" }, lines);
        }

        [Fact]
        public void VariablesSectionHoldsDefinesGlobalsBitsAndTargetVariables()
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Vars", "NGQ");
            AddVariables(project);

            // Each check runs on one cut-out section, so a line found in a different block does
            // not count.
            string code = new VariablesToELSAVIAConverter().GetVariablesCode(project);

            Assert.Contains("LIMITE as 10\n", Section(code, "DEFINE"));
            Assert.Contains("CPU_TYPE as 0\n", Section(code, "DEFINE"));
            // The default Tau of 2 ms is 2000 us.
            Assert.Contains("TAUMICRO as 2000\n", Section(code, "DEFINE"));
            // The newline before CONTA keeps a longer name ending in CONTA from matching.
            Assert.Contains("\nCONTA as long\n", Section(code, "VAR GEN"));
            // This is the bit alias from AddVariables: bit 0 of USCITA, renamed LAMP.
            Assert.Contains("LAMP as USCITA.0\n", Section(code, "VAR BIT"));
            Assert.Contains("_plc_time as long\n", Section(code, "VAR SYSTEM"));
        }

        [Theory]
        [InlineData("NGQ")]     // ColdFire
        [InlineData("NGWARP")]  // ARM
        public void ProjectCompilesToBinarySrecAndMonitorFile(string target)
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Demo", target);
            // The project mixes a text POU (Counter) and an LD POU (Pump) placed in the Cycle
            // section of TaskPlc. The rung drives LAMP, and its three contacts are declared as
            // uchar globals.
            AddVariables(project);
            CoreTestHost.AddPou(project, "Counter", "CONTA = CONTA + 1\nif CONTA > LIMITE then\n  CONTA = 0\nendif\n");
            project.POUDocuments.Add(SelfHoldingRung("Pump", "LAMP"));
            ((ELSAVIATargetTaskSection)project.CurrentTarget.Tasks["TaskPlc"].Sections["Cycle"]).ProgramObjects.Add("Pump");
            foreach (string v in new[] { "START", "STOP", "MOTOR" })
                AddGlobal(project, v, "uchar");
            // The project's own files go along with the code in <name>.zip.
            project.ProjectSettings.UploadCodeOnBuild = true;

            // The output window's lines become the assertion message, so a failed compile shows
            // the compiler's text.
            Assert.True(Compile(project), string.Join("", CoreTestHost.Output.Lines));

            string compile = project.CompileDirectory;
            // Intermediate files land in CompileDirectory: the build file, the rung in taskplc.pre
            // and the Counter code in pagina1.pre. Results land in DestinationDirectory.
            Assert.True(File.Exists(Path.Combine(compile, "Demo.build")));
            Assert.Contains("PLC_ANDN STOP", File.ReadAllText(Path.Combine(compile, "taskplc.pre")));
            Assert.Contains("CONTA = CONTA + 1", File.ReadAllText(Path.Combine(compile, "pagina1.pre")));
            string dest = project.DestinationDirectory;
            Assert.True(new FileInfo(Path.Combine(dest, "Demo.bin")).Length > 0);
            Assert.True(File.Exists(Path.Combine(dest, "Demo.srec")));
            Assert.True(File.Exists(Path.Combine(dest, "Monitor", "Demo.mon")));
            // Demo.zip exists because UploadCodeOnBuild is on, and it must hold the project file
            // Demo.pxp2.
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(dest, "Demo.zip")))
                Assert.Contains(zip.Entries, e => e.FullName == "Demo.pxp2");
        }

        [Fact]
        public void ProjectWithFrameworkExportsItsLibrary()
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Lib", "NGQ");
            AddVariables(project);
            project.ProjectSettings.FrameworkType = FrameworkType.CSharpPC;
            project.ProjectSettings.FrameworkName = "PlcLib";

            Assert.True(Compile(project), string.Join("", CoreTestHost.Output.Lines));

            // EXPORT writes the library's source beside the project, from the target's template
            // and functions file, and builds it.
            string source = Path.Combine(Path.GetDirectoryName(project.ProjectFile), "PlcLib.cs");
            string code = File.ReadAllText(source);
            Assert.Contains("public class PlcLib", code);
            Assert.Contains("public class NgIfs", code);
            Assert.True(File.Exists(Path.ChangeExtension(source, ".dll")));
        }

        [Fact]
        public void SourceErrorFailsTheBuildWithAReferenceToItsLine()
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Wrong", "NG35");
            AddGlobal(project, "CONTA", "long");
            // Only CONTA is declared, so PIPPO is an unknown name.
            CoreTestHost.AddPou(project, "Counter", "CONTA = 1\nCONTA = PIPPO + 1\n");

            Assert.False(Compile(project));

            // The error shows up as the code generator's only reference, of type rtERROR, pointing
            // into the Counter POU's text document.
            ELSAVIAReference r = Assert.Single(project.CodeGenerator.References);
            Assert.Equal(ReferenceType.rtERROR, r.ReferenceType);
            Assert.Equal("Counter.$elsavia$", r.DocName);
            Assert.Equal(1, r.DocReference.Row);
            Assert.False(File.Exists(Path.Combine(project.DestinationDirectory, "Wrong.bin")));
        }

        [Fact]
        public void EthercatProjectCompilesToBinary()
        {
            // HW configuration ▸ EtherCAT: enabled, an imported XML beside the project, the .pxe
            // written from it; its process data calls pass the first variable of each area as name().
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Eth", "NGWARP");
            // The sample XML is copied into the project folder and set as the EtherCAT source. The
            // .pxe path is where the build writes the generated file.
            string xml = Path.Combine(project.ProjectPath, "Eth.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PxEtCatConfig", "Data", "EtherCATConfig.xml"), xml);
            project.HWManager.EthercatManager.Enable = true;
            project.HWManager.EthercatSourceFile = xml;
            project.HWManager.EthercatFile = Path.Combine(project.ProjectPath, "Eth.pxe");

            Assert.True(Compile(project), string.Join("", CoreTestHost.Output.Lines));
            // Term_2_Drive_Speed()+0 is the same argument the .pxe's #CODE# line carries in
            // EldeTroTests.
            Assert.Contains("Term_2_Drive_Speed()+0", File.ReadAllText(Path.Combine(project.CompileDirectory, "taskplc.pre")));
            Assert.True(new FileInfo(Path.Combine(project.DestinationDirectory, "Eth.bin")).Length > 0);
        }

        [Theory]
        [InlineData(0)]  // error management off: pxco_cfg per node
        [InlineData(1)]  // on: pxco_cfg1 inside cancfgerr
        public void CanopenProjectCompilesToBinary(int errManage)
        {
            // HW configuration ▸ CANopen: enabled, with a node object from an EDS file; the tasks
            // call the master's target functions and pass the node's data as CANOPEN_CFG_NODE_5.
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("Can", "NG35");
            // Oggetti ▸ Nuovo da EDS saves the object beside the project; a double-click adds it.
            ELSAVIAObject made = new ELSAVIAObject();
            made.ObjectType = "SampleIO";
            // The object gets default properties, a new task set, and CANopen data filled from
            // SampleIO.eds through the settings service's definitions manager. It is then saved as
            // SampleIO.vco in the project folder.
            made.Properties.CreateDefault(true);
            made.Tasks.CreateNew();
            made.CANOpenData = new ELSAVIAObjectCANOpenNodeData();
            string eds = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EldeTro", "Data", "SampleIO.eds");
            ELSAVIAServiceManager.SettingsService.CanopenDefinitionDeviceManager.CreateFromEds(eds).SetObjectCANOpenData(made.CANOpenData);
            made.Save(Path.Combine(project.ProjectPath, "SampleIO.vco"), "");
            ELSAVIAObject listed = new ELSAVIAObject();
            // The object is loaded back from the .vco and a clone is added, so the project holds a
            // copy read from the file rather than the object built above.
            listed.Load(Path.Combine(project.ProjectPath, "SampleIO.vco"));
            project.AddObject(listed.Clone());
            ELSAVIAObject node = project.ProjectObjects.Cast<ELSAVIAObject>().Single();
            // Node 5 is what makes CANOPEN_CFG_NODE_5 and NODO,5 appear later.
            node.SetPropertyValue("Nodo", "5");
            project.HWManager.CanOpenManager.Enable = true;
            project.HWManager.CanOpenManager.CanErrManage = errManage;
            // PDOs[0] is TX1, the first PDO in the EDS order.
            node.CANOpenData.PDOs[0].Mode = PDOModality.Fast;

            // Progetto ▸ Configurazione CANOpen: TX1 selected, Aggiungi, then the object picked from the EDS.
            using (VTBCANOpenEditorForm frm = new VTBCANOpenEditorForm())
            {
                // The form uses the same definitions manager that filled the node, so the
                // SampleIO.eds lookup below finds the file.
                frm.VTBCANOpenDevicesDefinitionsManager = ELSAVIAServiceManager.SettingsService.CanopenDefinitionDeviceManager;
                frm.SetCurrentNode(node);
                // The map and PDO lists are private fields of the form, read through
                // DocumentViewsTests.Field.
                VTBCANOpenMapObjListView map = DocumentViews.DocumentViewsTests.Field<VTBCANOpenMapObjListView>(frm, "_mapList");
                ToolStripItem add = map.Parent.Controls.OfType<ToolStrip>().Single().Items[0];
                add.PerformClick();
                // With no PDO selected, clicking add leaves the map list empty.
                Assert.Equal(0, map.Items.Count);
                DocumentViews.DocumentViewsTests.Field<VTBCANOpenPDOListView>(frm, "_pdoList").SelectItem(0);
                // Add is clicked again, this time with the first PDO selected.
                add.PerformClick();
                VTBCANOpenDeviceObject din = frm.VTBCANOpenDevicesDefinitionsManager.FindDefinitionsData("SampleIO.eds").FindFromData("0x6000", "0x1");
                // Ending the edit of row 0, column 1 with 0x6000 sub 1 as both text and tag sets
                // that row's object. This is what yields NMAP,1 and OBJECT,h6000,1 in Can.cop.
                map.RaiseSubItemEndEdit(new PxTreeListViewEventArgs(0, 1) { NewText = din.ToString(), Tag = din });
            }

            Assert.True(Compile(project), string.Join("", CoreTestHost.Output.Lines));
            Assert.Contains("CANOPEN_CFG_NODE_5)", File.ReadAllText(Path.Combine(project.CompileDirectory, "pagina1.pre")));
            string cop = File.ReadAllText(Path.Combine(project.ProjectPath, "Can.cop"));
            Assert.Contains("NODO,5", cop);
            Assert.Contains("NMAP,1\n", cop);
            Assert.Contains("OBJECT,h6000,1\n", cop);
            Assert.True(new FileInfo(Path.Combine(project.DestinationDirectory, "Can.bin")).Length > 0);

            // Once the object is removed, the next compile leaves its node out.
            project.ProjectObjects.Remove(node);
            Assert.True(Compile(project), string.Join("", CoreTestHost.Output.Lines));
            Assert.DoesNotContain("NODO,5", File.ReadAllText(Path.Combine(project.ProjectPath, "Can.cop")));
        }

        [Fact]
        public void ProjectWithoutCodeGeneratorReportsTheFailure()
        {
            // A project saved for a language that no Plugins/*.codegen names opens without a
            // generator; compiling it must end with ProjectGenerationFailed, which ELSAVIA2Cl waits for.
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("NoGen", "NGQ");
            // The language NONE is saved, then the file is loaded into a new manager that is first
            // made the global project. With no generator for NONE, CodeGenerator stays null.
            project.ProjectSettings.CodeLanguage = "NONE";
            Assert.True(project.Save(project.ProjectFile, false));
            ELSAVIAProjectManager loaded = new ELSAVIAProjectManager();
            ELSAVIAGlobalProject.GlobalProject = loaded;
            loaded.Load(project.ProjectFile);
            Assert.Null(loaded.CodeGenerator);

            // False here can come only from ProjectGenerationFailed; if no event were raised, the
            // WaitOne assertion inside Compile would fail instead.
            Assert.False(Compile(loaded));
        }

        /// <summary>
        /// Project ▸ Compile: the manager's compiler thread; true when ProjectGenerated is raised,
        /// false on ProjectGenerationFailed.
        /// </summary>
        static bool Compile(ELSAVIAProjectManager project)
        {
            bool generated = false;
            ManualResetEvent done = new ManualResetEvent(false);
            // The handlers run on the compiler thread. generated is read only after done is set.
            project.ProjectGenerated += (s, e) => { generated = true; done.Set(); };
            project.ProjectGenerationFailed += (s, e) => { generated = false; done.Set(); };
            // As the IDE's Compila command, which stays off while Compiling is true: the thread
            // of the last compile may still be ending, and StartCompiling would then do nothing.
            Assert.True(SpinWait.SpinUntil(() => !project.Compiling, TimeSpan.FromMinutes(1)));
            // StartCompiling returns at once, and the wait gives either event up to two minutes.
            project.StartCompiling();
            Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)), "no generation event");
            return generated;
        }

        static void AddVariables(ELSAVIAProjectManager project)
        {
            ELSAVIADefineVariable limit = new ELSAVIADefineVariable();
            limit.Name = "LIMITE";
            limit.Val = "10";
            // LIMITE 10 is what the variables test expects as LIMITE as 10.
            project.VariablesManager.DefineVariables.Add(limit);
            AddGlobal(project, "CONTA", "long");
            ELSAVIAInternalVariable uscita = AddGlobal(project, "USCITA", "uchar");
            // The bits of USCITA, as the variables view makes them; bit 0 is renamed LAMP.
            ELSAVIAVectorVariable element = new ELSAVIAVectorVariable(uscita);
            project.VariablesManager.BitVariables.AddELSAVIAVariable(element);
            // FindVariable(0) is bit 0 of the vector just added, and renaming it makes LAMP as
            // USCITA.0 appear in VAR BIT.
            project.VariablesManager.BitVariables[element].FindVariable(0).Name = "LAMP";
        }

        static ELSAVIAInternalVariable AddGlobal(ELSAVIAProjectManager project, string name, string type)
        {
            // The new variable is returned so that AddVariables can build USCITA's bits on it.
            ELSAVIAInternalVariable v = new ELSAVIAInternalVariable(project.VariablesManager.DefineVariables);
            v.Name = name;
            v.VarType = type;
            project.VariablesManager.AddVariable(v, -1);
            return v;
        }

        static string Section(string code, string name)
        {
            // The block runs from its BEGIN line up to, but not including, its END line. Both
            // lines must exist in that order, and the block name is the assertion message. The
            // newline in both searches keeps a name from matching a longer block name that starts
            // with it.
            int start = code.IndexOf("BEGIN " + name + "\n");
            int end = code.IndexOf("END " + name + "\n");
            Assert.True(start >= 0 && end > start, name);
            return code.Substring(start, end - start);
        }
    }
}
