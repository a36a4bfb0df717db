/*
 * Section subclass that adds nothing to the base string-to-string dictionary.
 */
namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceDummyUsageSection : VTBCANOpenDeviceSection
	{
		public VTBCANOpenDeviceDummyUsageSection()
		{
		}
	}
}
