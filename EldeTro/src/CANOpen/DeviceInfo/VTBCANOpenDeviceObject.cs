/*
 * Describes one object-dictionary entry of a device, with its index and subindex kept as strings,
 * its type and access properties, and nested sub-objects. CreateDefault builds a writable,
 * PDO-mappable four-byte variable for user-defined entries, and ToString produces the
 * "[index.subindex] - name" label that VTBCANOpenDeviceObjectsCollection.IsReadOnly matches
 * against.
 */
using System;

namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceObject
	{
		#region constant section
		/// <summary>
		/// Key names of an object's entries; this file itself never reads them.
		/// </summary>
		public const string SubNumberDef = "SubNumber";
		public const string ParameterNameDef = "ParameterName";
		public const string ObjectTypeDef = "ObjectType";
		public const string DataTypeDef = "DataType";
		public const string LowLimitDef = "LowLimit";
		public const string HighLimitDef = "HighLimit";
		public const string AccessTypeDef = "AccessType";
		public const string DefaultValueDef = "DefaultValue";
		public const string PDOMappingDef = "PDOMapping";
		public const string ObjFlagsDef = "ObjFlags";
		#endregion

		#region construction section
		public VTBCANOpenDeviceObject()
		{
			IsCustom = false;
			AccessType = ObjectAccesType.oatNULL;
			// Index, Subindex and ParameterName stay null here, and ToString needs Index and
			// Subindex set.
			SubObjects = new VTBCANOpenDeviceObjectsCollection();
		}
		/// <summary>
		/// Index and Subindex are "0" and the data type is odtLONG, so ByteDimension is 4 until the
		/// caller changes them.
		/// </summary>
		public static VTBCANOpenDeviceObject CreateDefault(bool isCustom)
		{
			VTBCANOpenDeviceObject result = new VTBCANOpenDeviceObject()
			{
				IsCustom = isCustom,
				Index = "0",
				Subindex = "0",
				ParameterName = "Custom",
				PDOMapping = true,
				AccessType = ObjectAccesType.oatRW,
				DataType = ObjectDataType.odtLONG,
				DefaultValue = "0",
				ObjectType = DeviceInfo.ObjectType.otVAR
			};
			return result;
		}

		#endregion

		#region attribute section
		public bool IsCustom { get; set; }
		public string Index { get; set; }
		public string Subindex { get; set; }
		public string ParameterName { get; set; }
		public VTBCANOpenDeviceObjectsCollection SubObjects { get; set; }
		public ObjectType ObjectType { get; set; }
		public ObjectDataType DataType { get; set; }
		public ObjectAccesType AccessType { get; set; }
		public string LowLimit { get; set; }
		public string HighLimit { get; set; }
		public string DefaultValue { get; set; }
		public bool PDOMapping { get; set; }
		/// <summary>
		/// Maps CHAR types to 1 byte, INT types to 2 and LONG types to 4; any other data type also
		/// reports 4.
		/// </summary>
		public int ByteDimension
		{
			get
			{
				switch (DataType)
				{
					case ObjectDataType.odtCHAR:
						return 1;
					case ObjectDataType.odtUCHAR:
						return 1;
					case ObjectDataType.odtINT:
						return 2;
					case ObjectDataType.odtUINT:
						return 2;
					case ObjectDataType.odtLONG:
						return 4;
					case ObjectDataType.odtULONG:
						return 4;
					default:
						return 4;
				}
			}
		}

		#endregion

		#region public method section
		/// <summary>
		/// Upper-cases and drops every "0X", e.g. Index "0x6040", Subindex "0x0", name "Control"
		/// gives "[6040.0] - Control".
		/// </summary>
		public override string ToString()
		{
			return "[" + Index.ToUpper().Replace("0X", "") +
						"." + Subindex.ToUpper().Replace("0X", "") +
						"] - " + ParameterName;
		}
		#endregion
	}
}
