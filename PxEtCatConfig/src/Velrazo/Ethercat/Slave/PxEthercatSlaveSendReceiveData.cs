/*
 * A bit range held as BitStart and BitLength strings, used for both the send and receive sides.
 */
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlaveSendReceiveData
	{
		public PxEthercatSlaveSendReceiveData()
		{
		}

        [PxEthercatValue("BitStart")]
		public string	BitStart { get; set; }
        [PxEthercatValue("BitLength")]
		public string	BitLength { get; set; }
	}
}
