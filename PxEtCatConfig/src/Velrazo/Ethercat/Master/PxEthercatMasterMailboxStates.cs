/*
 * Start address and count of the master mailbox states, defaulting to "0" and 0.
 */
using System;

namespace Velrazo.Ethercat.Master
{
	public class PxEthercatMasterMailBoxStates
	{
		public PxEthercatMasterMailBoxStates()
		{
			StartAddr	= "0";
			Count		= 0;
		}

		public String	StartAddr { get; set; }
		public int		Count { get; set; }
	}
}
