/*
 * Identity of the master as strings: name, destination, source and EtherType. It is filled either
 * by the manager's ImportMasterSection or by deserialization.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Master
{
	public class PxEthercatMasterInfo
	{
		public PxEthercatMasterInfo()
		{
		}

        [PxEthercatValue("Name")]
        [XmlIgnore]
		public String	Name { get; set; }

		/// <summary>
		/// Name is written as CDATA through this wrapper, and the setter copies the section's Value
		/// back into Name.
		/// </summary>
		[XmlElement("Name")]
		public System.Xml.XmlCDataSection	NameCDATA
		{
			get
			{
				System.Xml.XmlDocument	doc = new System.Xml.XmlDocument();
				return doc.CreateCDataSection(Name);
			}
			set
			{
                Name = value.Value;
			}
		}

        [PxEthercatValue("Destination")]
		public String	Destination { get; set; }

        [PxEthercatValue("Source")]
		public String	Source { get; set; }

        [PxEthercatValue("EtherType")]
		public String	EtherType { get; set; }
	}
}
