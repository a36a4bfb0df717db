/*
 * Process data of one slave: send and receive bit ranges plus lists of transmit and receive PDOs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlaveProcessData
	{
		public PxEthercatSlaveProcessData()
		{
			Send			= new PxEthercatSlaveSendReceiveData();
			Recv			= new PxEthercatSlaveSendReceiveData();
			TxPdoCollection = new PcEthercatSlavePdosCollection();
			RxPdoCollection = new PcEthercatSlavePdosCollection();
		}

        [PxEthercatNode("Send")]
		public PxEthercatSlaveSendReceiveData	Send { get; set; }
        [PxEthercatNode("Recv")]
		public PxEthercatSlaveSendReceiveData	Recv { get; set; }

		/// <summary>
		/// Both PDO lists are XmlIgnore; TxPdoData and RxPdoData write them out as repeated TxPdo
		/// and RxPdo elements instead.
		/// </summary>
		[XmlIgnore]
		public PcEthercatSlavePdosCollection	TxPdoCollection { get; set; }

		[XmlElement("TxPdo")]
		public PxEthercatSlavePdo[]	TxPdoData
		{
			get { return TxPdoCollection.ToArray(); }
			set
				{
					// Clearing first makes an assigned array replace the list, and a null array
					// leaves it empty. Because the getter returns a ToArray copy, edits to the
					// returned array do not reach the list.
					TxPdoCollection.Clear();
					if (value != null)
						TxPdoCollection.AddRange(value);
				}
		}

		[XmlIgnore]
		public PcEthercatSlavePdosCollection	RxPdoCollection { get; set; }

		[XmlElement("RxPdo")]
		public PxEthercatSlavePdo[]	RxPdoData
		{
			get { return RxPdoCollection.ToArray(); }
			set
				{
					RxPdoCollection.Clear();
					if (value != null)
						RxPdoCollection.AddRange(value);
				}
		}
	}
}
