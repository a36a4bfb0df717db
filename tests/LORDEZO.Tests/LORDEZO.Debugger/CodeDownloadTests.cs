using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using NgProg.Core;
using NgProg.Core.Communication;
using Xunit;

namespace LORDEZO.Tests.Debugger
{
    /// <summary>
    /// The code archive sent with its password after the application, and read back, against the
    /// controller stand-in on port 6000, each session built from NgProg.exe's command-line arguments
    /// </summary>
    [Collection("Controller")]
    public class CodeDownloadTests : IOperationProvider, IDisposable
    {
        private readonly List<object> _reports = new List<object>();
        private readonly ManualResetEvent _finished = new ManualResetEvent(false);
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "code_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The code archive's bytes: 700 seeded random bytes, compared byte for byte after the
        /// download.
        /// </summary>
        private readonly byte[] _code = new byte[700];

        public CodeDownloadTests()
        {
            Directory.CreateDirectory(_dir);
            // The application: the 0x21 project record, its length, then the length of the code.
            byte[] app = new byte[600];
            // Fixed seeds give the same bytes on every run.
            new Random(5).NextBytes(app);
            new Random(6).NextBytes(_code);
            app[0] = 0x21;
            // On a little-endian machine, bytes 1-4 hold 600 and bytes 5-8 hold 700.
            BitConverter.GetBytes(app.Length).CopyTo(app, 1);
            BitConverter.GetBytes(_code.Length).CopyTo(app, 5);
            File.WriteAllBytes(Path.Combine(_dir, "app.bin"), app);
            File.WriteAllBytes(Path.Combine(_dir, "code.zip"), _code);

            Assert.DoesNotContain(Run("CMD:upload", "APPFILE:" + Path.Combine(_dir, "app.bin"), "CODEFILE:" + Path.Combine(_dir, "code.zip"), "PSWCODE:secret"),
                r => r is ErrorTxArgs);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        void IOperationProvider.ProgressChanged(int code, object obj)
        {
            // Reports arrive while Run may be copying the list, so both sides lock it.
            lock (_reports)
                _reports.Add(obj);
            // Any code at or above EndState ends the wait in Run, whether it reports success or an
            // error.
            if (code >= NgProgDefs.EndState)
                _finished.Set();
        }

        /// <summary>
        /// Runs the command of the arguments as NgProg.exe does, on the NG35 at 127.0.0.1.
        /// </summary>
        private List<object> Run(params string[] args)
        {
            ArgumentsData data = new ArgumentsData();
            Assert.True(new ArgumentsParser().Parse(new[] { "TARGET:NG35", "COMMTYPE:ETH", "IPADDRESS:127.0.0.1" }.Concat(args).ToArray(), data, true));
            SessionSettings session = new SessionSettings();
            session.UpdateFrom(data);
            BaseUploaderDownloader manager = NgProgManagersFactory.CreateManager(data.Command);
            // The reports and the event are reset before Start, so nothing from the constructor's
            // upload is counted.
            _reports.Clear();
            _finished.Reset();
            manager.Start(this, session);
            // Fails the test if no end state arrives within 30 seconds; the loop after it waits
            // for the manager to stop.
            Assert.True(_finished.WaitOne(30000));
            while (manager.IsRunning)
                Thread.Sleep(50);
            // The short pause lets reports sent after the end state still be collected before the
            // copy.
            Thread.Sleep(200);
            lock (_reports)
                return new List<object>(_reports);
        }

        private List<object> DownloadCode(string password, string file)
        {
            return Run("CMD:download_code", "CODEFILE:" + file, "PSWCODE:" + password);
        }

        [Fact]
        public void CodeIsDownloadedWithItsPassword()
        {
            string back = Path.Combine(_dir, "back", "code.zip");

            Assert.DoesNotContain(DownloadCode("secret", back), r => r is ErrorTxArgs);
            Assert.Equal(_code, File.ReadAllBytes(back));
        }

        [Fact]
        public void WrongPasswordIsRefusedWithItsMessage()
        {
            string back = Path.Combine(_dir, "back", "code.zip");

            List<object> reports = DownloadCode("wrong", back);

            ErrorTxArgs error = Assert.IsType<ErrorTxArgs>(reports.Find(r => r is ErrorTxArgs));
            Assert.Equal(NgProgExitCodes.PasswordError, error.ErrorCode);
            Assert.Equal("Password errata", error.Error);
            // A refused download leaves no file behind.
            Assert.False(File.Exists(back));
        }
    }
}
