/*
 * One slave device: its info, process data, mailbox, init commands, distributed-clock settings and
 * previous port.
 */
using Velrazo.Ethercat.Common;
using System.Xml.Serialization;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlave
	{
		public PxEthercatSlave()
		{
            // The members created here start non-null on a new slave, so their nested fields can
            // be filled in directly.
            Info		    = new PxEthercatSlaveInfo();
			ProcessData     = new PxEthercatSlaveProcessData();
			Mailbox		    = new PxEthercatSlaveMailBox();
			InitCmds	    = new PxEthercatInitCmds();
            DC              = new PxEthercatSlaveDC();
		}

        [PxEthercatNode("Info")]
		public PxEthercatSlaveInfo			Info { get; set; }
        [PxEthercatNode("ProcessData")]
		public PxEthercatSlaveProcessData	ProcessData { get; set; }
        [PxEthercatNode("Mailbox")]
		public PxEthercatSlaveMailBox		Mailbox { get; set; }
        [PxEthercatNode("InitCmds")]
		public PxEthercatInitCmds			InitCmds { get; set; }
        /// <summary>
        /// This is the only member the constructor leaves null. It stays null until it is assigned
        /// or read from a PreviousPort element.
        /// </summary>
        public PxEthercatSlavePreviousPort  PreviousPort { get; set; }
        [PxEthercatNode("DC")]
        public PxEthercatSlaveDC            DC { get; set; }
	}
}
