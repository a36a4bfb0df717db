/*
 * Wraps a list of init commands so that the serializer writes each one as a repeated InitCmd
 * element through InitCmdXml.
 */
using System.Collections.Generic;
using Velrazo.Ethercat.Common;
using System.Xml.Serialization;

namespace Velrazo.Ethercat.Common
{
	public class PxEthercatInitCmds
	{
		public PxEthercatInitCmds()
		{
			InitCmds = new PxEthercatInitCmdsCollection();
		}
		[XmlIgnore]
        [PxEthercatList("InitCmd")]
		public PxEthercatInitCmdsCollection	InitCmds { get; set; }

		[XmlElement("InitCmd")]
		public PxEthercatInitCmd[]	InitCmdXml
		{
			get { return InitCmds.ToArray(); }
			set
				{
					// Clears before adding, so an assigned array replaces the list; a null array
					// leaves it empty.
					InitCmds.Clear();
					if (value != null)
						InitCmds.AddRange(value);
				}
		}
	}
}
