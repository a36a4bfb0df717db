/*
 * One PDO entry: index, subindex, bit length, name and data type, all kept as strings.
 */
using System;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlavePdoEntry
	{
		public PxEthercatSlavePdoEntry()
		{
		}

		public string	Index { get; set; }
		public string	SubIndex { get; set; }
		public string	BitLen { get; set; }
		public string	Name { get; set; }
		public string	DataType { get; set; }
	}
}
