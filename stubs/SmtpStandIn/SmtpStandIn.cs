// Stand-in for the mail server that Velrazo.BugTracker's BugTrackerMailSender sends the bug
// reports and suggestions to. It is not a mail server: it answers the SMTP dialogue of one
// client at a time on 127.0.0.1, takes each mail and prints it (sender, recipients, subject,
// text and every attachment with its content), read with the MimeKit package. netDumbster
// drops mails with attachments under Mono, so the dialogue is this program's own. Point the IDE
// at it with the BugTrackerSmtpHost application setting (127.0.0.1:<port>).
// Start: mono SmtpStandIn.exe [port]   (port 2525 when not given)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MimeKit;

namespace SmtpStandIn
{
    public static class SmtpStandIn
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 2525;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Receiving mail on 127.0.0.1:" + port);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        Serve(client.GetStream());
                    }
                    catch (IOException ex)
                    {
                        Console.WriteLine("Connection lost: " + ex.Message);
                    }
                }
            }
        }

        private static void Serve(NetworkStream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            writer.WriteLine("220 127.0.0.1 SMTP stand-in");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string command = line.Length < 4 ? line.ToUpperInvariant() : line.Substring(0, 4).ToUpperInvariant();
                if (command == "DATA")
                {
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    StringBuilder data = new StringBuilder();
                    while ((line = reader.ReadLine()) != null && line != ".")
                        data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                    Print(data.ToString());
                    writer.WriteLine("250 OK");
                }
                else if (command == "QUIT")
                {
                    writer.WriteLine("221 Bye");
                    return;
                }
                else
                    writer.WriteLine("250 OK");
            }
        }

        private static void Print(string data)
        {
            MimeMessage mail = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(data)));
            Console.WriteLine("=== Mail from " + mail.From);
            Console.WriteLine("To: " + mail.To);
            Console.WriteLine("Subject: " + mail.Subject);
            Console.WriteLine(mail.TextBody);
            foreach (MimeEntity attachment in mail.Attachments)
            {
                MimePart part = attachment as MimePart;
                if (part == null)
                    continue;
                MemoryStream content = new MemoryStream();
                part.Content.DecodeTo(content);
                Console.WriteLine("--- Attachment " + part.FileName + " (" + content.Length + " bytes)");
                Console.WriteLine(Encoding.UTF8.GetString(content.ToArray()));
            }
            Console.Out.Flush();
        }
    }
}
