/*
 * Send mailbox area as Start and Length strings; this type is also the base of the receive area.
 */
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlaveMailboxSendData
	{
		public PxEthercatSlaveMailboxSendData()
		{
		}

        [PxEthercatValue("Start")]
		public string	Start { get; set; }
        [PxEthercatValue("Length")]
		public string	Length { get; set; }
	}
}
