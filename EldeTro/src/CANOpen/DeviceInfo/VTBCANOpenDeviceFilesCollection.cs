/*
 * List of device files with no members beyond those of List.
 */
using System.Collections.Generic;

namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceFilesCollection : List<VTBCANOpenDeviceFile>
	{
		public VTBCANOpenDeviceFilesCollection()
		{

		}
	}
}
