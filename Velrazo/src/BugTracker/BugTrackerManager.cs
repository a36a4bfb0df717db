using System;
using System.Collections.Generic;
using System.Text;

namespace Velrazo.BugTracker
{
    /// <summary>
    /// Collects a report (data of the application, data of the report, attached files) and hands
    /// it to the Sender. Reset clears what belongs to one report; the application data stays.
    /// </summary>
    public class BugTrackerManager
    {
        private static readonly BugTrackerManager _instance = new BugTrackerManager();

        private readonly List<KeyValuePair<string, string>> _applicationData = new List<KeyValuePair<string, string>>();
        private readonly List<KeyValuePair<string, string>> _data = new List<KeyValuePair<string, string>>();
        private readonly List<string> _files = new List<string>();

        public static BugTrackerManager Instance
        {
            get { return _instance; }
        }

        public BugTrackerMailSender Sender { get; set; }

        public void AddApplicationData(string key, string value)
        {
            _applicationData.Add(new KeyValuePair<string, string>(key, value));
        }

        /// <summary>
        /// Data whose value the manager knows: "#OS#" (the operating system) and "#DATE#" (the
        /// moment the report is sent).
        /// </summary>
        public void AddApplicationData(string key)
        {
            AddApplicationData(key, null);
        }

        public void AddData(string key, object value)
        {
            _data.Add(new KeyValuePair<string, string>(key, value == null ? string.Empty : value.ToString()));
        }

        public void AddFile(string fileName)
        {
            _files.Add(fileName);
        }

        public void Reset()
        {
            _data.Clear();
            _files.Clear();
        }

        /// <summary>
        /// Sends the report: the subject is the application and the type, the body one
        /// "key: value" line per datum.
        /// </summary>
        public void Send()
        {
            StringBuilder body = new StringBuilder();
            string application = string.Empty;
            string type = string.Empty;
            foreach (KeyValuePair<string, string> item in _applicationData)
            {
                string value = item.Value ?? KnownValue(item.Key);
                if (item.Key == "#APPLICATION#")
                    application = value;
                body.AppendLine(item.Key + ": " + value);
            }
            foreach (KeyValuePair<string, string> item in _data)
            {
                if (item.Key == "#TYPE#")
                    type = item.Value;
                body.AppendLine(item.Key + ": " + item.Value);
            }
            Sender.Send(application + " - " + type, body.ToString(), _files);
        }

        private static string KnownValue(string key)
        {
            if (key == "#OS#")
                return Environment.OSVersion.ToString();
            if (key == "#DATE#")
                return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return string.Empty;
        }
    }
}
