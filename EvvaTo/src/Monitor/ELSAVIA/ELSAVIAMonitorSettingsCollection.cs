/*
 * Holds monitor connection and timing settings as a dictionary from setting name to setting
 * object, which the constructor pre-fills with ten default entries. Save serializes every entry as
 * a Setting element with Name and Value attributes, all inside one Settings element appended to
 * the caller's node.
 */
using System.Collections.Generic;
using System.Xml;

namespace EvvaTo.Monitor.ELSAVIA
{
    public class ELSAVIAMonitorSettingsCollection : Dictionary<string, ELSAVIAMonitorSetting>
    {
        #region Constants

        /// <summary>
        /// Names given to the default settings; the constructor keys each entry by the item's Name
        /// rather than by the constant directly.
        /// </summary>
        public const string APPENDONLOG = "AppendOnLog";
        public const string TARGETNAME = "TargetName";
        public const string CONNECTIONTYPE = "ConnectionType";
        public const string COMMPORT = "CommPort";
        public const string BAUDRATE = "Baudrate";
        public const string IPADDRESS = "IpAddress";
        public const string TIMEOUT = "Timeout";
        public const string TAU = "Tau";
        public const string TIMEMUL = "TimeMul";
        public const string TIMEDIV = "TimeDiv";

        #endregion

        #region Constructor

        /// <summary>
        /// Each default is added under its own Name. Dictionary.Add throws ArgumentException on a
        /// repeated key, so every name here must be distinct. Values are stored as strings, for
        /// example the timeout as "1000" and the time multiplier and divisor as "-1".
        /// </summary>
        public ELSAVIAMonitorSettingsCollection()
        {
            // AppendOnLog => false
            ELSAVIAMonitorSetting item = new ELSAVIAMonitorSetting(APPENDONLOG, "false");
            Add(item.Name, item);

            // TargetName => NGWARP
            item = new ELSAVIAMonitorSetting(TARGETNAME, "NGWARP");
            Add(item.Name, item);

            // ConnectionType => ETHERNET
            item = new ELSAVIAMonitorSetting(CONNECTIONTYPE, "ETHERNET");
            Add(item.Name, item);

            // CommPort => 1
            item = new ELSAVIAMonitorSetting(COMMPORT, "1");
            Add(item.Name, item);

            // Baudrate => 115200
            item = new ELSAVIAMonitorSetting(BAUDRATE, "115200");
            Add(item.Name, item);

            // IpAddress => 10.0.0.80
            item = new ELSAVIAMonitorSetting(IPADDRESS, "10.0.0.80");
            Add(item.Name, item);

            // Timeout => 1000
            item = new ELSAVIAMonitorSetting(TIMEOUT, "1000");
            Add(item.Name, item);

            // Tau => 0
            item = new ELSAVIAMonitorSetting(TAU, "0");
            Add(item.Name, item);

            // TimeMul => -1
            item = new ELSAVIAMonitorSetting(TIMEMUL, "-1");
            Add(item.Name, item);

            // TimeDiv => -1
            item = new ELSAVIAMonitorSetting(TIMEDIV, "-1");
            Add(item.Name, item);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Save Definitions
        /// </summary>
        /// <param name="doc">The XML Schema to add the Definitions in</param>
        /// <param name="parent">The XML Schema node to add the Definitions in</param>
        /// <returns>True if Ok, False otherwise</returns>
        public bool Save(XmlDocument doc, XmlNode parent)
        {
            // A null document or parent returns false before any element is created, leaving the
            // XML untouched.
            if (doc == null)
            {
                return false;
            }
            if (parent == null)
            {
                return false;
            }

            // Nodes are created from doc, so parent must belong to that same document or
            // AppendChild throws.
            XmlNode setsNode = doc.CreateElement("Settings");
            // Enumerates Values in the dictionary's order; a collection with no entries still
            // writes an empty Settings element.
            foreach (ELSAVIAMonitorSetting set in Values)
            {
                XmlElement setNode = doc.CreateElement("Setting");
                XmlAttribute att = doc.CreateAttribute("Name");
                att.Value = set.Name;
                setNode.Attributes.Append(att);
                att = doc.CreateAttribute("Value");
                att.Value = set.Value.ToString();
                setNode.Attributes.Append(att);

                setsNode.AppendChild(setNode);
            }
            // The Settings element is attached only after all of its Setting children are built,
            // so parent receives one finished subtree.
            parent.AppendChild(setsNode);
            return true;
        }

        #endregion
    }
}
