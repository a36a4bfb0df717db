using System;
using System.IO;
using System.Linq;
using EvvaTo;
using Velrazo.Debug.Data;
using Xunit;

namespace LORDEZO.Tests.EvvaTo
{
    public class CompilerTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        /// <summary>
        /// Copies Data/Compile (list.cmd, pagina1.pre, mem.cfg, the call table and the target's
        /// memory map) to a new folder, with pagina1.pre changed by edit.
        /// </summary>
        static string Project(Func<string, string> edit)
        {
            string dir = TempFolder.New(Path.GetTempPath(), "evvato_cmp_");
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EvvaTo", "Data", "Compile");
            foreach (string f in Directory.GetFiles(data))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            string pre = Path.Combine(dir, "pagina1.pre");
            File.WriteAllText(pre, edit(File.ReadAllText(pre)));
            return dir;
        }

        static PxBuild Build(string dir, string cpu, params string[] tasks)
        {
            PxBuildFileManager cfg = new PxBuildFileManager();
            cfg.CPUType = cpu;
            cfg.CodeType = "ELSAVIA";
            cfg.ApplicationPath = dir;
            cfg.SystemPath = dir;
            cfg.TargetPath = dir;
            cfg.TargetMemFile = "target.mem";
            cfg.IfsCallFile = "functions.ini";
            cfg.ProjectName = "demo";
            cfg.CANOpenProtocollName = "NESSUNO";
            cfg.EthercatProtocollName = "NESSUNO";
            cfg.ContaPag = 1;
            cfg.TargetName = "NGWARP";
            cfg.Tasks.AddRange(tasks);
            string buildFile = Path.Combine(dir, "demo.build");
            cfg.Save(buildFile);
            PxBuild build = new PxBuild();
            build.Generate(buildFile);
            return build;
        }

        [Fact]
        public void CompileAndLinkTurnAModuleIntoABinary()
        {
            string dir = Project(s => s);
            PxBuild build = Build(dir, "COLDFIRE", PxBuild.CMD_COMPILE, PxBuild.CMD_LINK, PxBuild.CMD_MONITOR);

            Assert.Empty(build.CompilerErrors);
            Assert.Empty(build.LinkerErrors);
            Assert.Contains("Errori 0", File.ReadAllLines(Path.Combine(dir, "pagina1.COD")));
            Assert.True(new FileInfo(Path.Combine(dir, "demo.bin")).Length > 0);
            // ABS_L of the call table (address 4096) is called with JSR absolute long.
            string code = string.Join(" ", File.ReadAllLines(Path.Combine(dir, "pagina1.COD")).Skip(6)
                .SelectMany(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
            Assert.Contains("4E B9 00 00 10 00", code);
            // The debug file lists the variables with their address, type and area.
            string[] dbg = File.ReadAllLines(Path.Combine(dir, "pagina1.dbg"));
            Assert.Contains("CONTA,256,LONG,1,0,0,0", dbg);
            Assert.Contains("TAB,264,LONG,1,4,0,0", dbg);
            Assert.Contains("LAMP,280,UCHAR,1,0,0,00", dbg);
            // The monitor reads them back, the bit alias and the structure included.
            PxDebugVariablesCollection vars = new PxDebugVariablesCollection();
            vars.Load(Path.Combine(dir, "Monitor", "demo.mon"));
            Assert.Equal(PxDebugVariable.VariableType.BIT, vars.First(v => v.Name == "LAMP").VarType);
            Assert.Equal(PxDebugVariable.VariableType.STRUCT, vars.First(v => v.Name == "X").VarType);
        }

        [Fact]
        public void ExpressionsFollowOperatorPrecedence()
        {
            string dir = Project(s => s);
            Build(dir, "ARM", PxBuild.CMD_COMPILE);

            string obj = File.ReadAllText(Path.Combine(dir, "pagina1.OBJ"));
            // VEL = VEL + I * (CONTA - 3)
            Assert.Contains("PUSH @ 260,1,INT\nPUSH @ 262,1,INT\nPUSH @ 256,1,LONG\nPUSH # 3,0,LONG\n-\n*\n+\nASSIGN @ 260,1,INT\n", obj);
        }

        [Fact]
        public void ConditionalBlocksKeepOnlyTheLinesWhoseConditionHolds()
        {
            // LIMITE is defined as 10: the #ELSE branch and the false #IFs are not compiled.
            string dir = Project(s => s.Replace("return\nEND CODE",
                "#IFDEF LIMITE\nVEL = 7\n#ELSE\nVEL = NONDICHIARATA\n#ENDIF\n#IF LIMITE > 11\nVEL = NONDICHIARATA\n#ENDIF\n" +
                "#IF LIMITE <> LIMITE\nVEL = NONDICHIARATA\n#ENDIF\nreturn\nEND CODE"));
            PxBuild build = Build(dir, "ARM", PxBuild.CMD_COMPILE);

            Assert.Empty(build.CompilerErrors);
            Assert.Contains("PUSH # 7,0,LONG\nASSIGN @ 260,1,INT\n", File.ReadAllText(Path.Combine(dir, "pagina1.OBJ")));
        }

        [Fact]
        public void DefinesAreResolvedInsideOtherDefines()
        {
            // In DIFF, the C of CONTA is part of a word; the C at the end is the define.
            string dir = Project(s => s.Replace("LIMITE as 10\n", "LIMITE as 10\nC as 3\nDIFF as CONTA - C\n")
                .Replace("return\nEND CODE", "VEL = DIFF\nreturn\nEND CODE"));
            PxBuild build = Build(dir, "ARM", PxBuild.CMD_COMPILE);

            Assert.Empty(build.CompilerErrors);
            Assert.Contains("PUSH @ 256,1,LONG\nPUSH # 3,0,LONG\n-\nASSIGN @ 260,1,INT\n", File.ReadAllText(Path.Combine(dir, "pagina1.OBJ")));
        }

        [Fact]
        public void FunctionsTakeTheirArgumentsAndResultInTheirFrame()
        {
            // The call comes before the function: the functions of the module are known first.
            string dir = Project(s => s.Replace("return\nEND CODE",
                "VEL = SOMMA(CONTA, 2)\nreturn\nfunction SOMMA(A as long, B as int) as long\nSOMMA = A + B\nendfunction\nEND CODE"));
            PxBuild build = Build(dir, "COLDFIRE", PxBuild.CMD_COMPILE, PxBuild.CMD_LINK);

            Assert.Empty(build.CompilerErrors);
            Assert.Empty(build.LinkerErrors);
            string obj = File.ReadAllText(Path.Combine(dir, "pagina1.OBJ"));
            // Arguments last first; the first is at offset 0 of the frame, the result at -2.
            Assert.Contains("PUSH # 2,0,LONG\nPROPL\nPUSH @ 256,1,LONG\nPROPL\nCALL SOMMA,LONG,INT,LONG\nASSIGN @ 260,1,INT\n", obj);
            Assert.Contains("LABEL SOMMA\n_$STACK_SIZE 4\nPROPL\nPUSH @ 0,9,LONG\nPUSH @ 4,9,LONG\n+\nASSIGN @ -2,9,LONG\nRETURN_FUNCTION LONG\n", obj);
        }

        [Fact]
        public void LoopsAndSelectJumpToTheirLabels()
        {
            string dir = Project(s => s.Replace("return\nEND CODE",
                "while CONTA < 5\ndo\nI = I + 1\nloop until I > 3\nCONTA = CONTA + 1\nloop\n" +
                "do\nselect CONTA\ncase 1, 2\nVEL = 1\ncase else\nVEL = 3\nend select\nloop while VEL = 1\nreturn\nEND CODE"));
            PxBuild build = Build(dir, "COLDFIRE", PxBuild.CMD_COMPILE, PxBuild.CMD_LINK);

            Assert.Empty(build.CompilerErrors);
            Assert.Empty(build.LinkerErrors);
            string obj = File.ReadAllText(Path.Combine(dir, "pagina1.OBJ"));
            // WHILE tests at the top and leaves by $L6; DO ... LOOP UNTIL goes back while false.
            Assert.Contains("LABEL $L5\nPROPL\nPUSH @ 256,1,LONG\nPUSH # 5,0,LONG\n<\nJMPF $L6\nLABEL $L7\n", obj);
            Assert.Contains(">\nJMPF $L7\nLABEL $L8\n", obj);
            Assert.Contains("JMP $L5\nLABEL $L6\nLABEL $L9\n", obj);
            // CASE 1, 2 is either comparison; a CASE ends at the end of the SELECT, CASE ELSE is the next test.
            Assert.Contains("PUSH @ 256,1,LONG\nPUSH # 1,0,LONG\n=\nPUSH @ 256,1,LONG\nPUSH # 2,0,LONG\n=\n||\nJMPF $L12\n", obj);
            Assert.Contains("JMP $L11\nLABEL $L12\nPROPL\nPUSH # 3,0,LONG\nASSIGN @ 260,1,INT\nLABEL $L11\n", obj);
            // LOOP WHILE leaves when false, else goes back to DO.
            Assert.Contains("=\nJMPF $L10\nJMP $L9\nLABEL $L10\n", obj);
        }

        [Fact]
        public void BlocksClosedWithoutOpeningOrNeverClosedAreReportedWithTheirLines()
        {
            // The WHILE is open when ENDSELECT comes, and at the end of the code.
            string dir = Project(s => s.Replace("return\nEND CODE", "loop\nwhile CONTA > 1\nendselect\nreturn\nEND CODE"));
            string[] pre = File.ReadAllLines(Path.Combine(dir, "pagina1.pre"));

            PxBuild build = Build(dir, "ARM", PxBuild.CMD_COMPILE);

            Assert.Equal(new[] { "10 " + (Array.IndexOf(pre, "loop") + 1), "10 " + (Array.IndexOf(pre, "endselect") + 1), "9 " + (Array.IndexOf(pre, "while CONTA > 1") + 1) },
                build.CompilerErrors.Select(e => e.ErroNumber + " " + e.Nline));
            Assert.Equal("while CONTA > 1", build.CompilerErrors[2].Code);
        }
    }
}
