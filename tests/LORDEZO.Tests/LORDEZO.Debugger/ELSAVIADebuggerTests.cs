using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LORDEZO.Debugger;
using Xunit;

namespace LORDEZO.Tests.Debugger
{
    /// <summary>
    /// The project side of the debugger: the paths and settings that the project manager gives it
    /// </summary>
    public class DebuggerHost : IVTBDebuggerHost3
    {
        public DebuggerHost(string dir) { AppPath = dir; }
        public string AppPath { get; private set; }
        public string CompileDirectory { get { return Path.Combine(AppPath, "Compile"); } }
        public string CommType { get { return "ETH"; } }
        public string SerCom { get { return "COM1"; } }
        public string SerBaudRate { get { return "115200"; } }
        public string IPAddress { get { return "127.0.0.1"; } }
        public string AddrVars { get { return "0"; } }
        public string TargetType { get { return "2"; } }
        public string WarningLevel { get { return "LEVEL1"; } }
        public void OutputDebugMessage(string msg) { }
        public string TargetName { get { return "NG35"; } }
        public double TimeMutiplier { get { return -1; } }
        public double TimeDivider { get { return -1; } }
        public bool IsBigEndian { get { return false; } }
        /// <summary>
        /// The debugger reads Test.mon from here and keeps its watch list beside it in Test.last.
        /// </summary>
        public string MonitorFile { get { return Path.Combine(AppPath, "Monitor", "Test.mon"); } }
    }

    public class ELSAVIADebuggerTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "dbg_" + Guid.NewGuid().ToString("N"));
        private readonly ControllerStandIn.ControllerStandIn _standIn = new ControllerStandIn.ControllerStandIn();
        private readonly int _port;
        private IVTBDebugger _dbg;

        public ELSAVIADebuggerTests()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            _port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            _standIn.Start(_port);

            // The monitor file as the build's monitor generator writes it, with the debugger's port.
            Directory.CreateDirectory(Path.Combine(_dir, "Monitor"));
            string settings = "";
            foreach (string[] s in new[] { new[] { "TargetName", "NG35" }, new[] { "ConnectionType", "ETHERNET" }, new[] { "IpAddress", "127.0.0.1" },
                new[] { "IpPort", _port.ToString() }, new[] { "Timeout", "1000" }, new[] { "Tau", "4" }, new[] { "TimeMul", "-1" }, new[] { "TimeDiv", "-1" } })
                settings += "<Setting Name=\"" + s[0] + "\" Value=\"" + s[1] + "\" />";
            string vars = "";
            // Counter is an INT at 16 in memory type 1; the three system variables are LONGs at 0,
            // 4 and 8 in memory type 6.
            foreach (string[] v in new[] { new[] { "Counter", "16", "INT", "1" }, new[] { "_SYSTEM_PLC_ACT_TIME", "0", "LONG", "6" },
                new[] { "_SYSTEM_PLC_MAX_TIME", "4", "LONG", "6" }, new[] { "_SYSTEM_VER", "8", "LONG", "6" } })
                vars += "<Variable Name=\"" + v[0] + "\" BaseAddress=\"" + v[1] + "\" BaseVariable=\"\" VarType=\"" + v[2] + "\" MemType=\"" + v[3]
                    + "\" ByteSize=\"0\" BitIndex=\"-1\" VectorSize=\"-1\" VectorIndex=\"-1\" />";
            File.WriteAllText(Path.Combine(_dir, "Monitor", "Test.mon"), "<?xml version=\"1.0\"?><MonitorData><Settings>" + settings
                + "</Settings><MemoryData><Memory Type=\"1\" Offset=\"4096\" EndOffset=\"8191\" /><Memory Type=\"6\" Offset=\"8192\" EndOffset=\"8447\" />"
                + "</MemoryData><Variables>" + vars + "</Variables></MonitorData>");
        }

        public void Dispose()
        {
            // Only the read-and-write test sets _dbg, so a failed assertion there still leaves the
            // debugger stopped.
            if (_dbg != null)
                _dbg.Stop();
            _standIn.Stop();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Polls every 50 ms for up to 5 seconds and returns without failing; the assertion that
        /// follows does the check.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition() && sw.ElapsedMilliseconds < 5000)
                Thread.Sleep(50);
        }

        [Fact]
        public void WatchedVariableIsReadAndWrittenOnTheController()
        {
            // The host reports IsBigEndian false, so values are laid out as BitConverter writes
            // them; Counter is a 16-bit INT and is written as a short.
            BitConverter.GetBytes((short)1234).CopyTo(_standIn.Memory, 4096 + 16);
            BitConverter.GetBytes(9375).CopyTo(_standIn.Memory, 8192);
            BitConverter.GetBytes(18750).CopyTo(_standIn.Memory, 8192 + 4);
            BitConverter.GetBytes(31205).CopyTo(_standIn.Memory, 8192 + 8);
            // Kept in _dbg so that Dispose stops it if the test fails before its own Stop.
            IVTBDebugger dbg = _dbg = ELSAVIADebuggerFactory.CreateDebugger(ELSAVIADebugSourceType.Download);

            Assert.True(dbg.Initialize(new DebuggerHost(_dir)));
            Assert.True(dbg.Start());
            // The name is added in lower case and read back in upper case, so the lookup ignores
            // case.
            Assert.True(dbg.AddVariable("counter"));
            WaitFor(() => dbg.GetVariableValue("COUNTER") == "1234");
            Assert.Equal("1234", dbg.GetVariableValue("COUNTER"));

            dbg.FindVariable("COUNTER").Write(dbg, "-42");
            WaitFor(() => dbg.GetVariableValue("COUNTER") == "-42");
            Assert.Equal(-42, BitConverter.ToInt16(_standIn.Memory, 4096 + 16));
            Assert.Equal("-42", dbg.GetVariableValue("COUNTER"));

            // NG35 ticks: 9375 * 8 / 75 = 1000 ms; the percentages are of Tau (4).
            Assert.Equal("1", dbg.GetVariableValue(ELSAVIADebuggerSysVariable.vPlcActTime));
            // 18750 is twice 9375, so the maximum shows as 2.
            Assert.Equal("2", dbg.GetVariableValue(ELSAVIADebuggerSysVariable.vPlcMaxTime));
            Assert.Equal("50", dbg.GetVariableValue(ELSAVIADebuggerSysVariable.TmUtil));
            // 31205 is shown with its decimal digits split into 3, 12 and 05.
            Assert.Equal("3.12.05", dbg.GetVariableValue(ELSAVIADebuggerSysVariable.vVersion));
            Assert.True(dbg.Stop());
        }

        [Fact]
        public void WatchListIsKeptInTheLastFileForTheNextSession()
        {
            IVTBDebugger dbg = ELSAVIADebuggerFactory.CreateDebugger(ELSAVIADebugSourceType.Download);
            dbg.Initialize(new DebuggerHost(_dir));
            // No Start call is made here; adding and removing watches still updates the last file.
            dbg.AddVariable("Counter");
            dbg.AddVariable("_SYSTEM_VER");
            dbg.RemoveVariable("_SYSTEM_VER");

            IVTBDebugger next = ELSAVIADebuggerFactory.CreateDebugger(ELSAVIADebugSourceType.Download);
            next.Initialize(new DebuggerHost(_dir));

            Assert.True(next.LoadLastData());
            // Only COUNTER is left after the removal, upper-cased, one name per line in Test.last.
            Assert.Equal(new[] { "COUNTER" }, next.GetVariableNames());
            Assert.Equal("COUNTER" + Environment.NewLine, File.ReadAllText(Path.Combine(_dir, "Monitor", "Test.last")));
        }

        [Fact]
        public void StartWithoutAControllerFailsWithItsMessage()
        {
            _standIn.Stop();
            IVTBDebugger dbg = ELSAVIADebuggerFactory.CreateDebugger(ELSAVIADebugSourceType.Download);
            dbg.Initialize(new DebuggerHost(_dir));

            Assert.False(dbg.Start());
            Assert.NotEqual("", dbg.ErrorMessage);
        }
    }
}
