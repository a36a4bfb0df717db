using EldeTro.CANOpen.DeviceInfo;

namespace EldeTro.CANOpen
{
	/// <summary>
	/// A node device created from a device file; it fills a node's CANopen data from its
	/// definition.
	/// </summary>
	public class CANOpenNodeDevice
	{
		public CANOpenNodeDevice(VTBCANOpenDeviceFile definition)
		{
			Definition = definition;
		}

		public VTBCANOpenDeviceFile Definition { get; private set; }

		public void SetObjectCANOpenData(ELSAVIAObjectCANOpenNodeData cd)
		{
			if (Definition != null)
				Definition.SetObjectCANOpenData(cd);
		}
	}
}
