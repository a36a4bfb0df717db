/*
 * Holds a parsed CANOpen device description as named sections plus a list of objects, and reads
 * file-info and device-info values out of those sections. Sections are keyed by the *_SECTION
 * names; the typed getters look a section up, cast it to its specific section class and read one
 * key, falling back to an empty string or 0 when the section is absent or of another class.
 * SetObjectCANOpenData copies the file name into a node's data, adds a NotConfigured placeholder
 * PDO for each reported TX and RX PDO the node lacks, then sorts the node's PDO list.
 */
using System;
using System.IO;
using Velrazo.Core.Xml;

namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceFile
	{
		#region constant section
		public const string FILEINFO_SECTION = "FileInfo";
		public const string DEVICEINFO_SECTION = "DeviceInfo";
		public const string COMMENTS_SECTION = "Comments";
		public const string DUMMYUSAGE_SECTION = "DummyUsage";
		public const string MANDATORYOBJECTS_SECTION = "MandatoryObjects";
		public const string OPTIONALOBJECTS_SECTION = "OptionalObjects";
		#endregion

		#region construction section
		public VTBCANOpenDeviceFile()
		{

		}
		#endregion

		#region attribute section
		/// <summary>
		/// Both collections are created with the object and exposed only as references, so loaders
		/// fill them in place.
		/// </summary>
		protected VTBCANOpenDeviceSectionsCollection _sections = new VTBCANOpenDeviceSectionsCollection();
		protected VTBCANOpenDeviceObjectsCollection _objects = new VTBCANOpenDeviceObjectsCollection();
		#endregion

		#region public method section
		public VTBCANOpenDeviceSectionsCollection Sections { get { return _sections; } }
		public VTBCANOpenDeviceObjectsCollection Objects { get { return _objects; } }
		public int GranularityValue
		{
			get
			{
				// A missing device-info section makes the indexer throw and the catch returns 0; a
				// missing or unparsable Granularity key instead yields int.MinValue from
				// GetInt32Value.
				int value = 0;
				try
				{
					value = Sections[DEVICEINFO_SECTION].GetInt32Value(VTBCANOpenDeviceDeviceInfoSection.Granularity);
				}
				catch
				{
					value = 0;
				}
				return value;
			}
		}
		public string FileName
		{
			get
			{
				// Returns an empty string when the file-info section is absent or stored as some
				// other section class, since the as-cast then gives null.
				if (!Sections.ContainsKey(FILEINFO_SECTION))
					return string.Empty;
				VTBCANOpenDeviceFileInfoSection section = Sections[FILEINFO_SECTION] as VTBCANOpenDeviceFileInfoSection;
				if (section == null)
					return string.Empty;
				return section.GetStringValue(VTBCANOpenDeviceFileInfoSection.FileName);
			}
		}
		public string Vendor
		{
			get
			{
				if (!Sections.ContainsKey(DEVICEINFO_SECTION))
					return string.Empty;
				VTBCANOpenDeviceDeviceInfoSection section = Sections[DEVICEINFO_SECTION] as VTBCANOpenDeviceDeviceInfoSection;
				if (section == null)
					return string.Empty;
				return section.GetStringValue(VTBCANOpenDeviceDeviceInfoSection.VendorName);
			}
		}
		/// <summary>
		/// Besides 0 for a missing or wrongly typed section, GetInt32Value gives int.MinValue for a
		/// missing or non-decimal key; the loops in SetObjectCANOpenData then run zero times.
		/// </summary>
		public int NumberOfRXPDO
		{
			get
			{
				if (!Sections.ContainsKey(DEVICEINFO_SECTION))
					return 0;
				VTBCANOpenDeviceDeviceInfoSection section = Sections[DEVICEINFO_SECTION] as VTBCANOpenDeviceDeviceInfoSection;
				if (section == null)
					return 0;
				return section.GetInt32Value(VTBCANOpenDeviceDeviceInfoSection.NrOfRXPDO);
			}
		}
		public int NumberOfTXPDO
		{
			get
			{
				if (!Sections.ContainsKey(DEVICEINFO_SECTION))
					return 0;
				VTBCANOpenDeviceDeviceInfoSection section = Sections[DEVICEINFO_SECTION] as VTBCANOpenDeviceDeviceInfoSection;
				if (section == null)
					return 0;
				return section.GetInt32Value(VTBCANOpenDeviceDeviceInfoSection.NrOfTXPDO);
			}
		}
		/// <summary>
		/// Exact, case-sensitive match on both strings, so "0x1000" and "1000" are different
		/// indexes.
		/// </summary>
		public VTBCANOpenDeviceObject FindFromData(string index, string subindex)
		{
			return Objects.Find(index, subindex);
		}

		public void SetObjectCANOpenData(ELSAVIAObjectCANOpenNodeData cd)
		{
			if (cd == null) return;
			// Set even when FileName is empty, which overwrites any earlier value.
			cd.EdsFile = FileName;
			if (Sections.ContainsKey(DEVICEINFO_SECTION) && Sections[DEVICEINFO_SECTION] != null)
			{
				int n = NumberOfTXPDO;
				for (int i = 0; i < n; i++)
				{
					// Builds the same name ELSAVIAObjectCANOpenPDO.Name yields, e.g. "TX3", so
					// PDOs the node already has are left untouched.
					string name = PDOType.TX.ToString() + (i + 1).ToString();
					//controllo se pdo e' presente
					if (cd.PDOs.Find(name) == null)
					{
						ELSAVIAObjectCANOpenPDO pdo = new ELSAVIAObjectCANOpenPDO();

						pdo.Id = i + 1;
						pdo.Mode = PDOModality.NotConfigured;
						pdo.PdoType = PDOType.TX;
						// TX PDO number i gets 0x180 + i, e.g. TX2 gets 0x182; this differs from
						// CalculateCobId, which also adds a node number and 0x100 per PDO step.
						pdo.CobId = ELSAVIAObjectCANOpenPDO.StartTxCobId + pdo.Id;

						cd.PDOs.Add(pdo);
					}
				}
				n = NumberOfRXPDO;
				for (int i = 0; i < n; i++)
				{
					string name = PDOType.RX.ToString() + (i + 1).ToString();
					//controllo se pdo e' presente
					if (cd.PDOs.Find(name) == null)
					{
						ELSAVIAObjectCANOpenPDO pdo = new ELSAVIAObjectCANOpenPDO();
						pdo.Id = i + 1;
						pdo.Mode = PDOModality.NotConfigured;
						pdo.PdoType = PDOType.RX;
						// RX PDO number i gets 0x200 + i, e.g. RX1 gets 0x201.
						pdo.CobId = ELSAVIAObjectCANOpenPDO.StartRxCobId + pdo.Id;
						cd.PDOs.Add(pdo);
					}
				}
			}
			// Runs even when the device-info section is missing, so the node's list is sorted on
			// every non-null call.
			cd.PDOs.Sort();
			return;

		}
		#endregion
	}
}
