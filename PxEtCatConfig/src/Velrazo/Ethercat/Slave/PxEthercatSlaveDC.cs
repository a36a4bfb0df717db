/*
 * Distributed-clock settings for one slave: reference clock, two cycle times and shift time, all
 * kept as raw strings without parsing.
 */
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlaveDC
	{
		public PxEthercatSlaveDC()
		{
		}

        [PxEthercatValue("ReferenceClock")]
        public string ReferenceClock { get; set; }
        [PxEthercatValue("CycleTime0")]
        public string CycleTime0 { get; set; }
        [PxEthercatValue("CycleTime1")]
        public string CycleTime1 { get; set; }
        [PxEthercatValue("ShiftTime")]
        public string ShiftTime { get; set; }
	}
}
