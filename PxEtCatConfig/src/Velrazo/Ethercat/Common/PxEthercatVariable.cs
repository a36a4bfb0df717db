/*
 * One process-image variable: its name, a CDATA comment, its data type, and its bit size and bit
 * offset, all held as strings.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Velrazo.Ethercat.Common
{
    public class PxEthercatVariable
    {
        public PxEthercatVariable()
        {
            
        }

        [PxEthercatNode("Name")]
        public string     Name { get; set; }

        [PxEthercatNode("Comment")]
        [XmlIgnore]
        public string     Comment { get; set; }

		/// <summary>
		/// This is the serialized Comment element. Reading builds a throwaway XmlDocument to make
		/// the CDATA section, and writing copies the section's Value back into Comment.
		/// </summary>
		[XmlElement("Comment")]
		public XmlCDataSection	CommentCDATA
		{
			get
			{
				XmlDocument	doc = new XmlDocument();
				return doc.CreateCDataSection(Comment);
			}
			set
			{
                Comment = value.Value;
			}
		}

        [PxEthercatNode("DataType")]
        public string   DataType { get; set; }

        [PxEthercatNode("BitSize")]
        public string   BitSize { get; set; }

        [PxEthercatNode("BitOffs")]
        public string   BitOffs { get; set; }

    }
}
