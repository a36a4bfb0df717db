/*
 * Dictionary from section name to section; the default string comparer makes its lookups
 * case-sensitive.
 */
using System.Collections.Generic;

namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceSectionsCollection : Dictionary<string, VTBCANOpenDeviceSection>
	{
		public VTBCANOpenDeviceSectionsCollection()
		{

		}
	}
}
