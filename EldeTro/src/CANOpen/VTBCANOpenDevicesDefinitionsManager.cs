using System;
using System.Collections.Generic;
using System.IO;
using EldeTro.CANOpen.DeviceInfo;
using EldeTro.CANOpen.DeviceInfo.EDS;
using EldeTro.CANOpen.DeviceInfo.XDD;

namespace EldeTro.CANOpen
{
	/// <summary>
	/// The device definitions (EDS and XDD files) of a folder, grouped by vendor, shared by the
	/// whole program through Instance.
	/// </summary>
	public class VTBCANOpenDevicesDefinitionsManager
	{
		static VTBCANOpenDevicesDefinitionsManager _instance;

		public static VTBCANOpenDevicesDefinitionsManager Instance
		{
			get
			{
				if (_instance == null)
					_instance = new VTBCANOpenDevicesDefinitionsManager();
				return _instance;
			}
		}

		protected List<VTBCANOpenDeviceVendor> _vendors = new List<VTBCANOpenDeviceVendor>();

		/// <summary>
		/// Replaces the loaded definitions with the device files found in path and its
		/// subfolders; a file that cannot be read is skipped.
		/// </summary>
		public void LoadDefs(string path)
		{
			_vendors.Clear();
			if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
				return;
			foreach (string file in Directory.GetFiles(path, "*.*", SearchOption.AllDirectories))
				AddDefinition(ReadDefinition(file));
		}

		void AddDefinition(VTBCANOpenDeviceFile def)
		{
			if (def == null || FindDefinitionsData(def.FileName) != null)
				return;
			VTBCANOpenDeviceVendor vendor = _vendors.Find(v => v.Name == def.Vendor);
			if (vendor == null)
			{
				vendor = new VTBCANOpenDeviceVendor() { Name = def.Vendor };
				_vendors.Add(vendor);
			}
			vendor.Files.Add(def);
		}

		/// <summary>
		/// The loaded definition whose FileName (as a node's EdsFile keeps it) matches, or null.
		/// </summary>
		public VTBCANOpenDeviceFile FindDefinitionsData(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				return null;
			foreach (VTBCANOpenDeviceVendor vendor in _vendors)
				foreach (VTBCANOpenDeviceFile def in vendor.Files)
					if (string.Compare(def.FileName, fileName, StringComparison.OrdinalIgnoreCase) == 0)
						return def;
			return null;
		}

		/// <summary>
		/// Reads one device file into a node device and adds it to the loaded definitions; an
		/// unreadable file gives a device with no definition, which leaves the node data as it is.
		/// </summary>
		public CANOpenNodeDevice CreateFromEds(string filename)
		{
			VTBCANOpenDeviceFile def = ReadDefinition(filename);
			AddDefinition(def);
			return new CANOpenNodeDevice(def);
		}

		protected VTBCANOpenDeviceFile ReadDefinition(string filename)
		{
			if (!File.Exists(filename))
				return null;
			string ext = Path.GetExtension(filename).ToLowerInvariant();
			if (ext == ".eds")
				return new CANOpenEdsReader().LoadFile(filename);
			if (ext == ".xdd")
				return CANOpenXddReader.LoadFile(filename);
			return null;
		}
	}
}
