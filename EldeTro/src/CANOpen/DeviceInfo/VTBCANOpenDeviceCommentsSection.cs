/*
 * Section subclass whose only addition to the base dictionary is the string constant Lines.
 */
namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceCommentsSection : VTBCANOpenDeviceSection
	{
		public const string Lines = "Lines";
		public VTBCANOpenDeviceCommentsSection()
		{
		}
	}
}
