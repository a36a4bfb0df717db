/*
 * Identity and addressing of one slave: name, physical and auto-increment addresses, physics,
 * vendor, product, revision and serial numbers.
 */
using System;
using System.Xml.Serialization;
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlaveInfo
	{
		public PxEthercatSlaveInfo()
		{
		}

        [PxEthercatValue("Name")]
        [XmlIgnore]
		public String	Name { get; set; }

		/// <summary>
		/// Name is serialized as CDATA through this wrapper, built from a throwaway XmlDocument,
		/// and the setter copies the section's Value back.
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

        /// <summary>
        /// Addresses and identifiers stay strings, so any number format in the file passes through
        /// unparsed.
        /// </summary>
        [PxEthercatValue("PhysAddr")]
		public String	PhysAddr { get; set; }
        [PxEthercatValue("AutoIncAddr")]
		public String	AutoIncAddr { get; set; }
        [PxEthercatValue("Physics")]
		public String	Physics { get; set; }
        [PxEthercatValue("VendorId")]
		public String	VendorId { get; set; }
        [PxEthercatValue("ProductCode")]
		public String	ProductCode { get; set; }
        [PxEthercatValue("RevisionNo")]
		public String	RevisionNo { get; set; }
        [PxEthercatValue("SerialNo")]
		public String	SerialNo { get; set; }
	}
}
