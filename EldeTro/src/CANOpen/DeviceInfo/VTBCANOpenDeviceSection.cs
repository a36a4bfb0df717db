/*
 * One named section of a device description as a dictionary of string keys and values, with typed
 * readers that never throw on a missing key.
 */
using System;
using System.Collections.Generic;

namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceSection : Dictionary<string, string>
	{
		#region construction section
		public VTBCANOpenDeviceSection()
		{
			// No sub-section collection exists until a caller assigns one.
			SubSections = null;
		}
		#endregion

		#region attribute section
		public string Name { get; set; }
		public VTBCANOpenDeviceSectionsCollection SubSections { get; set; }
		#endregion

		#region public method section
		public string GetStringValue(string name)
		{
			// Keys are looked up in upper case, so "VendorName" finds only an entry stored as
			// "VENDORNAME".
			string value = name.ToUpperInvariant();
			if (!this.ContainsKey(value))
				return string.Empty;
			else return this[value];
		}
		/// <summary>
		/// Returns int.MinValue for a missing key, an empty value or text that does not parse as a
		/// decimal Int32; "0x10" fails parsing and also gives int.MinValue.
		/// </summary>
		public int GetInt32Value(string name)
		{
			string value = name.ToUpperInvariant();
			if (!this.ContainsKey(value))
				return int.MinValue;
			string s = this[value];
			if (string.IsNullOrEmpty(s))
				return int.MinValue;
			int res;
			try
			{
				res = Convert.ToInt32(s);
			}
			catch
			{
				res = int.MinValue;
			}
			return res;
		}
		#endregion
	}
}
