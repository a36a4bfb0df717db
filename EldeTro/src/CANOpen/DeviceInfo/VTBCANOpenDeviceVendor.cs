/*
 * Pairs a vendor name with a list of device files; the list exists from construction and callers
 * add files to it directly.
 */
namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceVendor
	{
		#region construction section
		public VTBCANOpenDeviceVendor()
		{

		}
		#endregion

		#region attribute section
		public string Name { get; set; }
		protected VTBCANOpenDeviceFilesCollection _files = new VTBCANOpenDeviceFilesCollection();
		public VTBCANOpenDeviceFilesCollection Files { get { return _files; } }
		#endregion
	}

}
