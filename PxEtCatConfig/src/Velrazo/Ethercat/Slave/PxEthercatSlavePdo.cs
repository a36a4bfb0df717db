/*
 * One PDO of a slave: the sync manager as an XML attribute, its index and name, the PDOs it
 * excludes, and its entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlavePdo
	{
		public PxEthercatSlavePdo()
		{
			Excludes	= new PxEthercatStringList();
			Entries		= new PxEthercatSlavePdoEntriesCollection();
		}

		[XmlAttribute("Sm")]
		public string Sm { get; set; }
		public string Index { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Both lists are XmlIgnore. ExcludeXml and EntryXml expose them as repeated Exclude and
		/// Entry elements, and each setter clears first and leaves its list empty on null.
		/// </summary>
		[XmlIgnore]
		public PxEthercatStringList	Excludes{ get; set; }

		[XmlElement("Exclude")]
		public string[]	ExcludeXml
		{
			get { return Excludes.ToArray(); }
			set
				{
					Excludes.Clear();
					if (value != null)
						Excludes.AddRange(value);
				}
		}

		[XmlIgnore]
		public PxEthercatSlavePdoEntriesCollection	Entries { get; set; }

		[XmlElement("Entry")]
		public PxEthercatSlavePdoEntry[] EntryXml
		{
			get { return Entries.ToArray(); }
			set
				{
					Entries.Clear();
					if (value != null)
						Entries.AddRange(value);
				}
		}
	}
}
