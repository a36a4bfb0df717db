using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NgProg.Core;
using NgProg.Core.Communication;
using Xunit;

namespace LORDEZO.Tests.NgProgCore
{
    /// <summary>
    /// Starts the controller stand-in on 127.0.0.1:6000, the port EthernetTransfertData uses
    /// </summary>
    public class ControllerFixture : IDisposable
    {
        public ControllerFixture()
        {
            StandIn = new ControllerStandIn.ControllerStandIn();
            StandIn.Start(6000);
            NgProgServices.Initialize("", new DefaultProgUIProvider());
        }

        public ControllerStandIn.ControllerStandIn StandIn { get; private set; }

        public void Dispose()
        {
            StandIn.Stop();
        }
    }

    /// <summary>
    /// The test classes that start the controller stand-in on port 6000 share it and never run at
    /// the same time
    /// </summary>
    [CollectionDefinition("Controller")]
    public class ControllerCollection : ICollectionFixture<ControllerFixture>
    {
    }

    [Collection("Controller")]
    public class ApplicationTransferTests : IOperationProvider, IDisposable
    {
        /// <summary>
        /// ProgressChanged adds to this list while the manager runs, and Run copies it, so both
        /// lock it.
        /// </summary>
        private readonly List<object> _reports = new List<object>();
        /// <summary>
        /// A ManualResetEvent stays set once set, so Run resets it before each start.
        /// </summary>
        private readonly ManualResetEvent _finished = new ManualResetEvent(false);
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ngprog_" + Guid.NewGuid().ToString("N"));

        public ApplicationTransferTests(ControllerFixture fixture)
        {
            // xUnit creates a new instance per test, so each test gets a separate GUID-named
            // directory, removed with its contents in Dispose.
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        void IOperationProvider.ProgressChanged(int code, object obj)
        {
            lock (_reports)
                _reports.Add(obj);
            // Any code from EndState upward counts as finished, whether the run succeeded or
            // failed.
            if (code >= NgProgDefs.EndState)
                _finished.Set();
        }

        private List<object> Run(BaseUploaderDownloader manager, string applicationFile)
        {
            SessionSettings session = new SessionSettings();
            session.CommunicationType = NgProgDefs.COMMTYPE_ETH;
            session.IpAddress = "127.0.0.1";
            session.Target = NgProgServices.Targets.FindTarget("NG35");
            session.ApplicationFilename = applicationFile;
            _reports.Clear();
            _finished.Reset();

            manager.Start(this, session);
            // If no end state arrives within 30 seconds, WaitOne returns false and the test fails
            // rather than hanging.
            Assert.True(_finished.WaitOne(30000));
            // The end state only releases the wait; this loop also waits, polling every 50 ms,
            // until the manager reports it is no longer running.
            while (manager.IsRunning)
                Thread.Sleep(50);
            Thread.Sleep(200);
            lock (_reports)
                return new List<object>(_reports);
        }

        [Fact]
        public void UploadedApplicationIsDownloadedIdentical()
        {
            // An application file: the 0x21 project record with its length, then the data.
            byte[] app = new byte[1300];
            new Random(3).NextBytes(app);
            app[0] = 0x21;
            // Bytes 1 to 4 hold the length; on a little-endian machine 1300 (0x514) is written as
            // 0x14, 0x05, 0x00, 0x00.
            BitConverter.GetBytes(app.Length).CopyTo(app, 1);
            string appFile = Path.Combine(_dir, "app.bin");
            File.WriteAllBytes(appFile, app);

            List<object> up = Run(new ApplicationUploader(), appFile);
            Assert.DoesNotContain(up, r => r is ErrorTxArgs);

            // The test does not create the "back" subfolder, so the download must create it for
            // the final read to succeed.
            string backFile = Path.Combine(_dir, "back", "back.bin");
            List<object> down = Run(new ApplicationDownloader(), backFile);
            Assert.DoesNotContain(down, r => r is ErrorTxArgs);
            // The file downloaded back must match the uploaded bytes exactly.
            Assert.Equal(app, File.ReadAllBytes(backFile));
        }

        [Fact]
        public void UploadOfAMissingFileReportsFileNotFound()
        {
            List<object> up = Run(new ApplicationUploader(), Path.Combine(_dir, "missing.bin"));

            // The first ErrorTxArgs among the reports must carry the FileNotFound exit code.
            ErrorTxArgs error = Assert.IsType<ErrorTxArgs>(up.Find(r => r is ErrorTxArgs));
            Assert.Equal(NgProgExitCodes.FileNotFound, error.ErrorCode);
        }

        [Fact]
        public void EthernetWithoutIpAddressIsAnArgumentError()
        {
            ArgumentsData data = new ArgumentsData();
            ArgumentsParser parser = new ArgumentsParser();

            // The arguments select Ethernet but give no IPADDRESS, so Parse must fail with error
            // code 2 and name the missing key.
            bool ok = parser.Parse(new[] { "CMD:upload", "TARGET:NG35", "COMMTYPE:ETH", "APPFILE:app.bin" }, data, true);

            Assert.False(ok);
            Assert.Equal(2, parser.ErrorCode);
            Assert.Contains("IPADDRESS", parser.ErrorMessage);
        }
    }
}
