/*
 * Keeps the user's editor settings in an XML file under the roaming application data folder. The
 * constructor starts from the defaults of ValmeTixIECSettings and overrides each value the file
 * carries; Save writes the ELSAVIA and General values back, then raises SettingsModified. Ladder
 * settings are neither read nor written.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Linq;

namespace ValmeTix.Forms.Editors
{
    /// <summary>
    /// The editor settings of this user, kept in ValmeTixEditorSettings.xml in the application data
    /// folder. Instance reads them once; Save writes them and tells the open editors.
    /// </summary>
    public class ValmeTixEditorSettings
    {
        private static ValmeTixEditorSettings _instance;

        public static string SettingsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValmeTix", "ValmeTixEditorSettings.xml"); }
        }

        /// <summary>
        /// Created on first access, so the file is read at most once through Instance; the public
        /// constructor still rereads it for every new object.
        /// </summary>
        public static ValmeTixEditorSettings Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ValmeTixEditorSettings();
                return _instance;
            }
        }

        /// <summary>
        /// Reads the saved settings; without a file, or for a value it lacks, the defaults stay.
        /// </summary>
        public ValmeTixEditorSettings()
        {
            // Created before the existence check so the defaults stand when no file exists.
            IECSettings = new ValmeTixIECSettings();
            if (!File.Exists(SettingsFile))
                return;

            // A file that is not well-formed XML makes the constructor throw.
            XElement root = XDocument.Load(SettingsFile).Root;
            XElement el = root.Element("ELSAVIA");
            if (el != null)
            {
                ValmeTixELSAVIASettings s = IECSettings.ELSAVIA;
                if (el.Attribute("Font") != null)
                    s.Font = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString((string)el.Attribute("Font"));
                // The nullable cast gives null for a missing attribute, so ?? keeps the default:
                // no ShowLinesNumbers leaves true, "false" sets false; an unparsable value throws.
                s.ShowLinesNumbers = (bool?)el.Attribute("ShowLinesNumbers") ?? s.ShowLinesNumbers;
                s.UseAutoindentation = (bool?)el.Attribute("UseAutoindentation") ?? s.UseAutoindentation;
                s.ShowIntellisense = (bool?)el.Attribute("ShowIntellisense") ?? s.ShowIntellisense;
                s.TimeForIntellisense = (int?)el.Attribute("TimeForIntellisense") ?? s.TimeForIntellisense;
                s.CharNumForIntellisense = (int?)el.Attribute("CharNumForIntellisense") ?? s.CharNumForIntellisense;
            }
            el = root.Element("General");
            if (el != null)
                IECSettings.General.DebugInterval = (int?)el.Attribute("DebugInterval") ?? IECSettings.General.DebugInterval;
        }

        public ValmeTixIECSettings IECSettings { get; private set; }

        public event SettingsModified SettingsModified;

        public void Save()
        {
            ValmeTixELSAVIASettings s = IECSettings.ELSAVIA;
            XElement root = new XElement("ValmeTixEditorSettings",
                new XElement("ELSAVIA",
                    new XAttribute("Font", TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(s.Font)),
                    new XAttribute("ShowLinesNumbers", s.ShowLinesNumbers),
                    new XAttribute("UseAutoindentation", s.UseAutoindentation),
                    new XAttribute("ShowIntellisense", s.ShowIntellisense),
                    new XAttribute("TimeForIntellisense", s.TimeForIntellisense),
                    new XAttribute("CharNumForIntellisense", s.CharNumForIntellisense)),
                new XElement("General",
                    new XAttribute("DebugInterval", IECSettings.General.DebugInterval)));
            // Creates the ValmeTix folder on the first save and does nothing when it exists.
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            new XDocument(root).Save(SettingsFile);

            // Raised only after the file is written; the event data is null.
            if (SettingsModified != null)
                SettingsModified(this, new ValmeTixDataEventArgs(null));
        }
    }
}
