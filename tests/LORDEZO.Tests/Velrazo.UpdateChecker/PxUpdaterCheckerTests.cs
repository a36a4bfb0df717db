/*
 * Checks that an update check against an FTP address where nothing listens returns
 * REMOTE_FILE_NOT_FOUND instead of throwing.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Velrazo.UpdateChecker;
using Xunit;

namespace LORDEZO.Tests.UpdateChecker
{
    public class PxUpdaterCheckerTests
    {
        [Fact]
        public void ClosedServerGivesRemoteFileNotFound()
        {
            // A port that was just free on this machine: nothing answers there.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // Port 0 lets the system pick a free port, and stopping the probe releases it before
            // the checker connects.
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            PxUpdaterChecker checker = new PxUpdaterChecker("ftp://127.0.0.1:" + port + "/", "user", "psw");

            Assert.Equal(PxUpdaterCheckerError.REMOTE_FILE_NOT_FOUND, checker.CheckUpdateInfo("LORDEZO", new Version(1, 0, 0, 0)));
        }
    }
}
