/*
 * Exercises the EvvaTo build tools on files written to throwaway temp folders. It covers Bin2Srec
 * turning a binary into S-records at the address read from a map file, the linker's message texts,
 * full PxBuild LINK runs for the ARM and ColdFire CPUs, and the MONITOR task, whose output the
 * Velrazo debugger classes read back. Each test fills a PxBuildFileManager, runs the tool and then
 * inspects the files it produced. Temp folders come from TempFolder.New, and Dispose, which xUnit
 * calls after every test, removes them all.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using EvvaTo;
using EvvaTo.Linkers;
using EvvaTo.Linkers.Arm;
using EvvaTo.Utility;
using Velrazo.Debug.Data;
using Xunit;

namespace LORDEZO.Tests.EvvaTo
{
    public class EvvaToTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        /// <summary>
        /// Resolves a data folder under the test output folder, so the tests do not depend on the
        /// current directory.
        /// </summary>
        static string DataDir(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EvvaTo", "Data", name);
        }

        static string TempDir()
        {
            // Each call makes a fresh folder with the evvato_ prefix under the system temp path,
            // and Dispose deletes it along with the others.
            return TempFolder.New(Path.GetTempPath(), "evvato_");
        }

        /// <summary>
        /// Writes the map file (address on its second line) and the binary that Bin2Srec reads.
        /// </summary>
        static PxBuildFileManager SrecProject(string dir, string startAddress, byte[] binary, bool modificaMem)
        {
            File.WriteAllText(Path.Combine(dir, "target.mem"), "\r\nCODE\t" + startAddress + " 0x01FFFFFF\r\n");
            File.WriteAllBytes(Path.Combine(dir, "app.bin"), binary);
            PxBuildFileManager ps = new PxBuildFileManager();
            ps.SystemPath = dir;
            ps.TargetPath = dir;
            ps.TargetMemFile = "target.mem";
            ps.ProjectName = "app";
            // With ModificaMem false, Bin2Srec reserves 512 bytes before the file data, as the
            // third test shows.
            ps.ModificaMem = modificaMem;
            return ps;
        }

        [Fact]
        public void Bin2SrecWritesS2RecordsFromTheMapAddress()
        {
            string dir = TempDir();
            byte[] binary = Enumerable.Range(0, 20).Select(i => (byte)i).ToArray();
            PxBuildFileManager ps = SrecProject(dir, "0x00020000", binary, true);

            // CreateSrec returns 0 for this input and writes its records to app.srec, named after
            // ProjectName.
            Assert.Equal(0, new Bin2Srec(ps).CreateSrec());

            string[] lines = File.ReadAllLines(Path.Combine(dir, "app.srec"));
            // Checked by hand: the count 0x14 = 20 is three address bytes, 16 data bytes and the
            // checksum. The checksum 0x71 is the ones' complement of the low byte of 0x14 + 0x02 +
            // 0x00 + 0x00 + 0x78 (the data bytes 0 to 15), which is 0x8E. The last 4 of the 20
            // bytes follow at 0x020010, then the S8 terminator.
            Assert.Equal(new[]
            {
                "S214020000000102030405060708090A0B0C0D0E0F71",
                "S208020010101112139F",
                "S804020008F1"
            }, lines);
        }

        [Fact]
        public void Bin2SrecUsesS3RecordsFrom16MegabytesOn()
        {
            string dir = TempDir();
            PxBuildFileManager ps = SrecProject(dir, "0x01000000", new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, true);

            // At 0x01000000 the address no longer fits the 24 bits of an S2 record, so S3 records
            // with four address bytes are used. In the first of them the count 0x09 is 4 address
            // bytes, 4 data bytes and 1 checksum byte.
            new Bin2Srec(ps).CreateSrec();

            Assert.Equal(new[] { "S30901000000DEADBEEFBD", "S705402000009A" },
                File.ReadAllLines(Path.Combine(dir, "app.srec")));
        }

        [Fact]
        public void Bin2SrecReservesTheFirst512BytesUnlessMemoryIsModified()
        {
            string dir = TempDir();
            PxBuildFileManager ps = SrecProject(dir, "0x00020000", new byte[] { 1, 2, 3, 4 }, false);

            new Bin2Srec(ps).CreateSrec();

            string[] lines = File.ReadAllLines(Path.Combine(dir, "app.srec"));
            // 512 reserved bytes in 32 records, then the file data at start + 0x200.
            Assert.Equal(34, lines.Length);
            Assert.StartsWith("S214020000", lines[0]);
            // Record 32 starts at 0x020000 + 0x200 = 0x020200 and carries the four file bytes; the
            // 34th line is the terminator.
            Assert.StartsWith("S20802020001020304", lines[32]);
        }

        [Fact]
        public void LinkerErrorTextsAreFilledWithTheirData()
        {
            ArmLinker sink = new ArmLinker();
            // Verbose is static, so the finally block resets it to null and no later test writes
            // into this sink.
            PxLinkerMessages.Verbose = sink;
            try
            {
                PxLinkerMessages.SetVerboseError(13, "jump_f float", 3);
                PxLinkerMessages.SetVerboseError(9);
            }
            finally
            {
                PxLinkerMessages.Verbose = null;
            }
            // The code is printed with four digits, so 13 becomes EL0013, and the data items
            // follow the text in the order given.
            Assert.Equal("EL0013 : ASM Error : jump_f float 3", sink.Errors[0].Error);
            // A text whose data is missing stays as it is.
            Assert.Equal("EL0009 : Entry-point not found", sink.Errors[1].Error);
        }

        /// <summary>
        /// Runs the LINK task of PxBuild on the two modules of Data/Link: pagina1 calls LIBF, a
        /// label of pagina2, which is linked after it. Returns the address of LIBF.
        /// </summary>
        static int LinkThroughPxBuild(string dir, string cpu)
        {
            // The build reads its inputs from the same folder it writes to, so the data files are
            // copied into the fresh temp folder.
            foreach (string f in Directory.GetFiles(DataDir("Link")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            PxBuildFileManager cfg = new PxBuildFileManager();
            cfg.CPUType = cpu;
            cfg.ApplicationPath = dir;
            cfg.SystemPath = dir;
            cfg.TargetPath = dir;
            cfg.TargetMemFile = "target.mem";
            cfg.ProjectName = "demo";
            cfg.CANOpenProtocollName = "NESSUNO";
            cfg.EthercatProtocollName = "NESSUNO";
            cfg.ContaPag = 2;
            // Only the LINK task runs, and Generate is given the saved build file, so the settings
            // reach it through their file form.
            cfg.Tasks.Add(PxBuild.CMD_LINK);
            string buildFile = Path.Combine(dir, "demo.build");
            cfg.Save(buildFile);
            PxBuild build = new PxBuild();

            // The failure message lists the linker errors, so a failed link shows why it failed.
            Assert.True(build.Generate(buildFile), string.Join("\n", build.LinkerErrors.Select(e => e.Error)));

            Assert.Contains("Errori 0", File.ReadAllLines(Path.Combine(dir, "pagina1.COD")));
            Assert.True(File.Exists(Path.Combine(dir, "demo.bin")));
            Assert.StartsWith("S2", File.ReadAllLines(Path.Combine(dir, "demo.srec"))[0]);
            // The page table follows the marker, two ints and the scan entry, 21 bytes a slot:
            // pagina1, pagina0, then pagina2 (ID 20). The first slot points at pagina1's code.
            byte[] bin = File.ReadAllBytes(Path.Combine(dir, "demo.bin"));
            // Slots start at byte 30, so the third slot is at 30 + 2 * 21 = 72, and its first byte
            // is the page ID 20.
            Assert.Equal(20, bin[30 + 2 * 21]);
            // The slot's pointer follows its ID byte at 31 as a four-byte int in the machine's
            // byte order. The code at that offset must match the first 8 bytes of pagina1.COD.
            int punta1 = BitConverter.ToInt32(bin, 31);
            Assert.Equal(CodBytes(Path.Combine(dir, "pagina1.COD")).Take(8), bin.Skip(punta1).Take(8).Select(b => (int)b));
            // global.$$$ holds lines of the form "NAME address" with a decimal address; the
            // callers are checked against LIBF's.
            string libf = File.ReadAllLines(Path.Combine(dir, "global.$$$")).First(l => l.StartsWith("LIBF ")).Split(' ')[1];
            return int.Parse(libf);
        }

        /// <summary>
        /// The code bytes of a .COD file (six header lines, then "XX " bytes).
        /// </summary>
        static int[] CodBytes(string codFile)
        {
            // RemoveEmptyEntries drops the empty tokens left by trailing or doubled spaces, and
            // each token is parsed as hex, so "F2" gives 242.
            return File.ReadAllLines(codFile).Skip(6)
                .SelectMany(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(b => Convert.ToInt32(b, 16)).ToArray();
        }

        [Fact]
        public void ArmLinkProducesBinAndSrecAndPatchesCallsToLaterModules()
        {
            string dir = TempDir();
            int libf = LinkThroughPxBuild(dir, "ARM");

            // The call is a movw/movt r5 pair (Thumb-2, halfwords low byte first) that gets the
            // label's address with the Thumb bit set.
            int[] code = CodBytes(Path.Combine(dir, "pagina1.COD"));
            // Finds the movw. Its first halfword is stored low byte first, so byte 0 is 0x40 plus
            // imm4 (a movt would give 0xC0 there) and byte 1 is 0xF2. Byte 3 holds imm3 and the
            // destination register 5, and the movt follows four bytes later.
            int site = Enumerable.Range(0, code.Length - 7).First(i => code[i + 1] == 0xF2 && (code[i] & 0xF0) == 0x40 && code[i + 3] == 0x05);
            // Rebuilds the 16-bit immediate: imm4 goes to bits 12-15, i (bit 2 of byte 1) to bit
            // 11, imm3 to bits 8-10, and imm8 comes from byte 2. For LIBF at 0x20000 the pair
            // loads 0x20001, with movw 0x0001 and movt 0x0002.
            Func<int, int> imm16 = p => ((code[p] & 0x0F) << 12) | ((code[p + 1] & 0x04) << 9) | ((code[p + 3] & 0x70) << 4) | code[p + 2];
            Assert.Equal(libf + 1, imm16(site) | (imm16(site + 4) << 16));
        }

        [Fact]
        public void ColdFireLinkProducesBinAndSrecAndPatchesCallsToLaterModules()
        {
            string dir = TempDir();
            int libf = LinkThroughPxBuild(dir, "COLDFIRE");

            // JSR absolute long, big-endian.
            string call = string.Format("4E B9 {0:X2} {1:X2} {2:X2} {3:X2}", (libf >> 24) & 0xFF, (libf >> 16) & 0xFF, (libf >> 8) & 0xFF, libf & 0xFF);
            Assert.Contains(call, string.Join(" ", CodBytes(Path.Combine(dir, "pagina1.COD")).Select(b => b.ToString("X2"))));
        }

        [Fact]
        public void MonitorTaskWritesAMonitorFileThatTheDebuggerReads()
        {
            string dir = TempDir();
            string app = Path.Combine(dir, "app");
            Directory.CreateDirectory(app);
            foreach (string f in Directory.GetFiles(DataDir("Monitor")))
                File.Copy(f, Path.Combine(app, Path.GetFileName(f)));
            PxBuildFileManager cfg = new PxBuildFileManager();
            cfg.ApplicationPath = app;
            cfg.SystemPath = app;
            cfg.TargetPath = dir;
            cfg.ProjectName = "demo";
            cfg.TargetName = "NGWARP";
            cfg.Tau = 2;
            cfg.Tasks.Add(PxBuild.CMD_MONITOR);
            string buildFile = Path.Combine(dir, "demo.build");
            cfg.Save(buildFile);

            // The monitor file is written under TargetPath, in its Monitor folder, not in the
            // application folder the data was copied to.
            Assert.True(new PxBuild().Generate(buildFile));

            string mon = Path.Combine(dir, "Monitor", "demo.mon");
            PxDebugVariablesCollection vars = new PxDebugVariablesCollection();
            // The file is read through the debugger's own collection, so the check covers both the
            // generator and the reader.
            vars.Load(mon);
            PxDebugVariable count = vars.First(v => v.Name == "COUNT");
            Assert.Equal(PxDebugVariable.VariableType.LONG, count.VarType);
            Assert.Equal(1, count.MemType);
            Assert.Equal(4, count.VectorSize);
            PxDebugVariable flag = vars.First(v => v.Name == "FLAG");
            Assert.Equal(PxDebugVariable.VariableType.BIT, flag.VarType);
            Assert.Equal(12, flag.BitIndex);
            Assert.Equal(24, flag.Offset);
            Assert.Equal(3, vars.First(v => v.Name == "VCBVAL").MemType);
            Assert.Equal("COUNT", vars.First(v => v.Name == "SECOND_COUNT").BaseVariable);
            // The debugger adds the element's index to the offset when it reads.
            Assert.Equal(20, vars.First(v => v.Name == "SECOND_COUNT").Offset);
            // A define without its closing bracket is skipped; the others are still written.
            Assert.DoesNotContain(vars, v => v.Name == "THIRD_COUNT");
            // Variables of memory type 4 are not monitored.
            Assert.DoesNotContain(vars, v => v.Name == "TMP");

            XmlDocument doc = new XmlDocument();
            doc.Load(mon);
            PxDebugMemoryCollection memory = new PxDebugMemoryCollection();
            memory.FromXml(doc);
            Assert.Equal(0x1000, memory[1].StartAddr);
            Assert.Equal(0x1FFF, memory[1].EndAddr);
            Assert.Equal(0x3000, memory[3].StartAddr);
            Assert.Equal(0x4000, memory[PxDebugMemoryIds.LOG_MEMORY].StartAddr);
            // TimeDiv is looked up by its Name attribute anywhere in the file.
            Assert.Equal("3", doc.SelectSingleNode("//*[@Name='TimeDiv']").Attributes["Value"].Value);
        }

        [Fact]
        public void MonitorFileTauReadsBackUnderACommaCulture()
        {
            string dir = TempDir();
            PxBuildFileManager cfg = new PxBuildFileManager();
            cfg.ApplicationPath = dir;
            cfg.SystemPath = dir;
            cfg.TargetPath = dir;
            cfg.ProjectName = "demo";
            cfg.TargetName = "NGWARP";
            cfg.Tau = 2.5;
            cfg.Tasks.Add(PxBuild.CMD_MONITOR);
            string buildFile = Path.Combine(dir, "demo.build");
            cfg.Save(buildFile);
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under it-IT the decimal separator is a comma; the test checks that 2.5 still reads
            // back as 2.5 when both writing and reading run in that culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            try
            {
                Assert.True(new PxBuild().Generate(buildFile));
                PxDebugSettings settings = new PxDebugSettings();
                settings.Initialize(Path.Combine(dir, "Monitor", "demo.mon"));
                Assert.Equal(2.5, settings.TauValue);
            }
            finally
            {
                // The thread culture outlives the test, so the old one is put back even when an
                // assertion fails.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
