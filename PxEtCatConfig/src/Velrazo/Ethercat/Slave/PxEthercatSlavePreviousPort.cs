/*
 * Previous-port record, with Selected as an XML attribute and Port and PhysAddr as child elements.
 */
using System.Xml.Serialization;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlavePreviousPort
	{
		public PxEthercatSlavePreviousPort()
		{
		}

		[XmlAttribute("Selected")]
		public string	Selected { get; set; }
		public string	Port { get; set; }
		public string	PhysAddr { get; set; }
	}
}
