/*
 * Mailbox layout of one slave: send and receive areas, a protocol string and CoE settings. The
 * constructor creates all three objects.
 */
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlaveMailBox
	{
		public PxEthercatSlaveMailBox()
		{
			Send	= new PxEthercatSlaveMailboxSendData();
			// The type of Recv extends the send type and adds a status-bit address.
			Recv	= new PxEthercatSlaveMailboxRecvData();
			CoE		= new PxEthercatSlaveCoE();
		}

        [PxEthercatNode("Send")]
		public PxEthercatSlaveMailboxSendData	Send { get; set; }
        [PxEthercatNode("Recv")]
		public PxEthercatSlaveMailboxRecvData	Recv { get; set; }
        [PxEthercatValue("Protocol")]
		public string							Protocol { get; set; }
        [PxEthercatNode("CoE")]
		public PxEthercatSlaveCoE				CoE { get; set; }
	}
}
