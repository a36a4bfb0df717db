/*
 * Section subclass that carries the key names of a device-information section, which
 * VTBCANOpenDeviceFile uses to read vendor, granularity and PDO counts.
 */
namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceDeviceInfoSection : VTBCANOpenDeviceSection
	{
		/// <summary>
		/// These names go to GetStringValue or GetInt32Value, which upper-case them before lookup,
		/// so a match needs the dictionary to store its keys in upper case.
		/// </summary>
		public const string VendorName = "VendorName";
		public const string VendorNumber = "VendorNumber";
		public const string ProductName = "ProductName";
		public const string ProductNumber = "ProductNumber";
		public const string RevisionNumber = "RevisionNumber";
		public const string OrderCode = "OrderCode";
		public const string BaudRate_10 = "BaudRate_10";
		public const string BaudRate_20 = "BaudRate_20";
		public const string BaudRate_50 = "BaudRate_50";
		public const string BaudRate_125 = "BaudRate_125";
		public const string BaudRate_250 = "BaudRate_250";
		public const string BaudRate_500 = "BaudRate_500";
		public const string BaudRate_800 = "BaudRate_800";
		public const string BaudRate_1000 = "BaudRate_1000";
		public const string SimpleBootUpMaster = "SimpleBootUpMaster";
		public const string SimpleBootUpSlave = "SimpleBootUpSlave";
		public const string Granularity = "Granularity";
		public const string DynamicChannelsSupported = "DynamicChannelsSupported";
		public const string GroupMessaging = "GroupMessaging";
		/// <summary>
		/// VTBCANOpenDeviceFile.SetObjectCANOpenData uses NrOfRXPDO and NrOfTXPDO as the number of
		/// placeholder PDOs to create.
		/// </summary>
		public const string NrOfRXPDO = "NrOfRXPDO";
		public const string NrOfTXPDO = "NrOfTXPDO";
		public const string LSS_Supported = "LSS_Supported";

		public VTBCANOpenDeviceDeviceInfoSection()
		{

		}
	}
}
