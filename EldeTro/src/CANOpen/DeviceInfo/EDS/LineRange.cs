/*
 * Plain holder for two settable integers, Start and End; nothing checks or relates them.
 */
namespace EldeTro.CANOpen.DeviceInfo.EDS
{
	public class LineRange
	{
		public LineRange()
		{
		}
		public int Start { get; set; }
		public int End { get; set; }
	}
}
