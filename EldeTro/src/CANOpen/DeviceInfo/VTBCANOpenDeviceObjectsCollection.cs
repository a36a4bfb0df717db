/*
 * List of device objects with lookups by index and subindex or by display label, and two filters
 * that refill a caller's list.
 */
using System;
using System.Collections.Generic;

namespace EldeTro.CANOpen.DeviceInfo
{
	public class VTBCANOpenDeviceObjectsCollection : List<VTBCANOpenDeviceObject>
	{
		public VTBCANOpenDeviceObjectsCollection()
		{

		}

		/// <summary>
		/// Returns the first item whose Index and Subindex equal the arguments exactly, or null
		/// when none does.
		/// </summary>
		public VTBCANOpenDeviceObject Find(string index, string subindex)
		{
			foreach (VTBCANOpenDeviceObject item in this)
			{
				if (item.Index != index)
					continue;
				if (item.Subindex != subindex)
					continue;
				return item;
			}
			return null;
		}

		/// <summary>
		/// Compares the name case-insensitively with each item's ToString label; only a matching
		/// custom item returns false, and a name that matches no item counts as read-only.
		/// </summary>
		public bool IsReadOnly(string name)
		{
			foreach (VTBCANOpenDeviceObject item in this)
			{
				string temp = item.ToString();
				if (string.Compare(name, temp, true) == 0)
				{
					if (item.IsCustom)
					{
						return false;
					}
					return true;
				}
			}
			return true;
		}

		/// <summary>
		/// The list is cleared first, so it must be non-null and must not be this collection, or
		/// the items would be lost before the loop.
		/// </summary>
		public void GetIfIsMappingEnabled(ref VTBCANOpenDeviceObjectsCollection list)
		{
			list.Clear();
			foreach (VTBCANOpenDeviceObject item in this)
			{
				if (item.PDOMapping)
				{
					list.Add(item);
				}
			}
		}

		/// <summary>
		/// Clears the list, then adds each item whose AccessType is oatRW, keeping this
		/// collection's order.
		/// </summary>
		public void GetIfIsRW(ref VTBCANOpenDeviceObjectsCollection list)
		{
			list.Clear();
			foreach (VTBCANOpenDeviceObject item in this)
			{
				if (item.AccessType == ObjectAccesType.oatRW)
				{
					list.Add(item);
				}
				else
					if (item.AccessType == ObjectAccesType.oatRW)
					{
						list.Add(item);
					}
			}
		}
	}
}
