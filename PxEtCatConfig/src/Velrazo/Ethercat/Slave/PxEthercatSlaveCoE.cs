/*
 * CoE mailbox settings, holding only an init-command list that the constructor creates.
 */
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlaveCoE
	{
		public PxEthercatSlaveCoE()
		{
			InitCmds = new PxEthercatInitCmds();
		}

        [PxEthercatNode("InitCmds")]
		public PxEthercatInitCmds	InitCmds { get; set; }
	}
}
