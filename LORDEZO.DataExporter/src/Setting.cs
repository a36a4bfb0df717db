using System.ComponentModel;
using System.Xml.Serialization;

namespace LORDEZO.DataExporter
{
    /// <summary>
    /// One setting of the exported target: a name and its value as text.
    /// </summary>
    public class Setting
    {
        [XmlIgnore]
        public bool Changed = false;

        public Setting()
        {
            Name = string.Empty;
            Value = string.Empty;
        }

        public Setting(string name, string value)
        {
            Name = name;
            Value = value;
        }

        [XmlAttribute("Name")]
        [ReadOnly(true)]
        public string Name { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
