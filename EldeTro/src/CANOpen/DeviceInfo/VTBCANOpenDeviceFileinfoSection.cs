/*
 * Section subclass carrying the key names of a file-information section; VTBCANOpenDeviceFile
 * reads only FileName from it.
 */
namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceFileInfoSection : VTBCANOpenDeviceSection
	{
		public const string FileName = "FileName";
		public const string FileVersion = "FileVersion";
		public const string FileRevision = "FileRevision";
		public const string EDSVersion = "EDSVersion";
		public const string Description = "Description";
		public const string CreationTime = "CreationTime";
		public const string CreationDate = "CreationDate";
		public const string CreatedBy = "CreatedBy";
		public const string ModificationTime = "ModificationTime";
		public const string ModificationDate = "ModificationDate";
		public const string ModifiedBy = "ModifiedBy";
		public VTBCANOpenDeviceFileInfoSection()
		{
		}
	}
}
