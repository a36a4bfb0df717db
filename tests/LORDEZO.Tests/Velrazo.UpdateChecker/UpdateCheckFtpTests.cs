using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Velrazo.UpdateChecker;
using Xunit;

namespace LORDEZO.Tests.UpdateChecker
{
    public class UpdateCheckFtpTests
    {
        /// <summary>
        /// The check as the IDE makes it, with its login, against the FTP stand-in serving a
        /// folder that holds LORDEZO/CurrentVersion.xml with the released version.
        /// </summary>
        [Theory]
        [InlineData("2.1.0.0", PxUpdaterCheckerError.NEW_VERSION)]
        [InlineData("2.0.3.4", PxUpdaterCheckerError.NO_ERROR)]
        public void CheckUpdateInfoComparesTheServersVersion(string released, int expected)
        {
            // A unique folder per case, so the two theory rows never share files.
            string folder = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "LORDEZO"));
            Version v = new Version(released);
            // The version file holds Major, Minor, Build and Revision elements under VersionData.
            File.WriteAllText(Path.Combine(folder, "LORDEZO", "CurrentVersion.xml"),
                "<?xml version=\"1.0\"?><CurrentVersion><VersionData><Major>" + v.Major + "</Major><Minor>" + v.Minor +
                "</Minor><Build>" + v.Build + "</Build><Revision>" + v.Revision + "</Revision></VersionData></CurrentVersion>");

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            try
            {
                // Disposing the server before the finally block lets the folder be deleted.
                using (new FtpStandIn.FtpStandIn(folder, port, "<FTP_USERNAME>", "<FTP_PASSWORD>"))
                {
                    PxUpdaterChecker checker = new PxUpdaterChecker("ftp://127.0.0.1:" + port + "/", "<FTP_USERNAME>", "<FTP_PASSWORD>");

                    Assert.Equal(expected, checker.CheckUpdateInfo("LORDEZO", new Version(2, 0, 3, 4)));
                    // LastVersion holds the server's version whether or not it is newer.
                    Assert.Equal(v, checker.LastVersion);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
