/*
 * Section subclass that adds nothing to the base string-to-string dictionary.
 */
namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceMandatoryObjects : VTBCANOpenDeviceSection
	{
		public VTBCANOpenDeviceMandatoryObjects()
		{
		}
	}
}
