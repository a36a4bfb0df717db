/*
 * Holds one static method, LoadFile, whose declared result is a VTBCANOpenDeviceFile.
 */
namespace EldeTro.CANOpen.DeviceInfo.XDD
{
	public class CANOpenXddReader
	{
		public static VTBCANOpenDeviceFile LoadFile(string filename)
		{
			return null;
		}
	}
}
