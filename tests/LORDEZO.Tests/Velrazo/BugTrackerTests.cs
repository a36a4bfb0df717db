/*
 * Sends a bug report through the shared manager instance to an in-process SMTP server on its own
 * port, then checks the one mail it receives. The checks cover the recipient, a subject built from
 * the application name and the report type, and body entries of the form key: value.
 */
using netDumbster.smtp;
using Velrazo.BugTracker;
using Xunit;

namespace LORDEZO.Tests.Velrazo
{
    public class BugTrackerTests
    {
        [Fact]
        public void ReportGoesByMailToTheConfiguredServerWithItsData()
        {
            using (SimpleSmtpServer server = SimpleSmtpServer.Start())
            {
                BugTrackerManager manager = BugTrackerManager.Instance;
                BugTrackerMailSender sender = new BugTrackerMailSender();
                manager.Sender = sender;
                sender.Configure("127.0.0.1:" + server.Configuration.Port);
                sender.MailTo = "issues@vendor.example";
                manager.AddApplicationData("#APPLICATION#", "LORDEZO");
                manager.AddData("#TYPE#", "stale");
                // Reset must clear report data but keep application data: the stale type is absent
                // from the body, while LORDEZO still heads the subject.
                manager.Reset();
                manager.AddData("#TYPE#", BugTrackerBaseDataType.dtBug);
                manager.AddData("#OPTIONAL_MESSAGE#", "crash on save");

                manager.Send();

                Assert.Equal(1, server.ReceivedEmailCount);
                SmtpMessage mail = server.ReceivedEmail[0];
                Assert.Equal("LORDEZO - dtBug", mail.Subject);
                Assert.Equal("issues@vendor.example", mail.ToAddresses[0].Address);
                Assert.Contains("#OPTIONAL_MESSAGE#: crash on save", mail.MessageParts[0].BodyData);
                Assert.DoesNotContain("stale", mail.MessageParts[0].BodyData);
            }
        }
    }
}
