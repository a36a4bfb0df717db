/*
 * The master section: its Info, its mailbox state range and its init commands. The constructor
 * creates all three, so none of them starts null.
 */
using System.Xml.Serialization;
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Master
{
	public class PxEthercatMaster
	{
		public PxEthercatMaster()
		{
			Info			= new PxEthercatMasterInfo();
			MailboxStates	= new PxEthercatMasterMailBoxStates();
			InitCmds		= new PxEthercatInitCmds();
		}

        [PxEthercatNode("Info")]
		public PxEthercatMasterInfo			Info { get; set; }
		public PxEthercatMasterMailBoxStates MailboxStates { get; set; }
        [PxEthercatNode("InitCmds")]
		public PxEthercatInitCmds			InitCmds { get; set; }
	}
}
