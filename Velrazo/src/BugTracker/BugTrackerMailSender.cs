using System.Collections.Generic;
using System.Configuration;
using System.Net.Mail;

namespace Velrazo.BugTracker
{
    /// <summary>
    /// Sends the bug tracker's reports by mail to MailTo through an SMTP server. The server is
    /// the one given to Configure, else the application setting "BugTrackerSmtpHost"
    /// (host or host:port), else the mail host of MailTo's domain.
    /// </summary>
    public class BugTrackerMailSender
    {
        public const string SmtpHostSetting = "BugTrackerSmtpHost";

        private string _smtpHost;

        public string MailTo { get; set; }

        public void Configure(string smtpHost)
        {
            _smtpHost = string.IsNullOrEmpty(smtpHost) ? ConfigurationManager.AppSettings[SmtpHostSetting] : smtpHost;
        }

        public void Send(string subject, string body, IEnumerable<string> files)
        {
            using (MailMessage message = new MailMessage(MailTo, MailTo, subject, body))
            {
                foreach (string file in files)
                    message.Attachments.Add(new Attachment(file));
                string host = string.IsNullOrEmpty(_smtpHost) ? message.To[0].Host : _smtpHost;
                int port = 25;
                int colon = host.LastIndexOf(':');
                if (colon > 0)
                {
                    port = int.Parse(host.Substring(colon + 1));
                    host = host.Substring(0, colon);
                }
                using (SmtpClient client = new SmtpClient(host, port))
                    client.Send(message);
            }
        }
    }
}
