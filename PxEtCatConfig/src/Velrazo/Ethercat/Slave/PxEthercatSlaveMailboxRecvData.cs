/*
 * Receive mailbox area: the Start and Length of the send area plus a StatusBitAddr string.
 */
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlaveMailboxRecvData : PxEthercatSlaveMailboxSendData
	{
		public PxEthercatSlaveMailboxRecvData()
		{
		}

        [PxEthercatValue("StatusBitAddr")]
		public string	StatusBitAddr { get; set; }
	}
}
