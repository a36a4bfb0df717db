/*
 * Holds a device's CANOpen PDO list and turns it into XML, into text and into deep copies, one
 * item at a time. FromXml reads the children of a PDOs element, and ToXml writes them back inside
 * such an element. Sort orders the items by this class's own Compare. UpdateCobIds takes a node
 * number and rewrites COB-IDs through each PDO's CalculateCobId.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Velrazo.Core.Xml;

namespace EldeTro.CANOpen
{
	/// <summary>
	/// Collection of PDOs that also serves as its own comparer for Sort.
	/// </summary>
	public class ELSAVIAObjectCANOpenPDOCollection : List<ELSAVIAObjectCANOpenPDO>, IComparer<ELSAVIAObjectCANOpenPDO>
	{
		#region construction section
		public ELSAVIAObjectCANOpenPDOCollection()
		{
		}
		#endregion

		#region public method section
		public new void Sort()
		{
			// List.Sort is unstable, so two PDOs with the same type and Id can swap places.
			base.Sort(this);
		}
		public ELSAVIAObjectCANOpenPDO Find(string name)
		{
			foreach (ELSAVIAObjectCANOpenPDO item in this)
			{
				// The name match is exact and case-sensitive, and the first match wins; null means
				// no PDO matched or the list is empty.
				if (item.Name == name)
					return item;
			}
			return null;
		}
		/// <summary>
		/// Manual and Disabled PDOs keep their stored COB-ID; every other mode is recalculated from
		/// the node number.
		/// </summary>
		public void UpdateCobIds(int node)
		{
			foreach (var item in this)
			{
				if (item.Mode == PDOModality.Manual)
				{
					continue;
				}
				if(item.Mode == PDOModality.Disabled)
				{
					continue;
				}
				item.CobId = item.CalculateCobId(node);
			}
		}
		public string ToString(string indent, EldeTro.CANOpen.DeviceInfo.VTBCANOpenDeviceFile edsData)
		{
			StringBuilder sb = new StringBuilder();

			foreach (ELSAVIAObjectCANOpenPDO item in this)
			{
				string current = item.ToString(indent, edsData);
				// A PDO that yields null or empty text adds nothing, so a non-empty list can still
				// give an empty string.
				if (!string.IsNullOrEmpty(current))
				{
					sb.Append(current);
				}
			}
			return sb.ToString();
		}
		public ELSAVIAObjectCANOpenPDOCollection Clone()
		{
			// updateCobId defaults to true.
			return Clone(true);
		}
		public ELSAVIAObjectCANOpenPDOCollection Clone(bool updateCobId)
		{
			ELSAVIAObjectCANOpenPDOCollection res = new ELSAVIAObjectCANOpenPDOCollection();
			foreach (ELSAVIAObjectCANOpenPDO item in this)
			{
				ELSAVIAObjectCANOpenPDO p = item.Clone(updateCobId);
				res.Add(p);
			}
			return res;
		}
		public void CopyFrom(ELSAVIAObjectCANOpenPDOCollection src)
		{
			Clear();
			foreach (ELSAVIAObjectCANOpenPDO item in src)
			{
				ELSAVIAObjectCANOpenPDO p = item.Clone();
				Add(p);
			}
		}
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (ELSAVIAObjectCANOpenPDO item in this)
			{
				sb.Append(item.ToString());
			}
			return sb.ToString();
		}
		public bool FromXml(XmlNode node, string version)
		{
			if (node == null) return false;
			// Only an element named exactly "PDOs" is accepted; PDOs already in the list stay, and
			// parsed ones are appended after them.
			if (node.Name != "PDOs") return false;
			foreach (XmlNode item in node.ChildNodes)
			{
				ELSAVIAObjectCANOpenPDO pdo = new ELSAVIAObjectCANOpenPDO();
				// A child the PDO parser rejects is dropped without notice, so true only means the
				// PDOs element was found.
				if (pdo.FromXml(item,version))
				{
					Add(pdo);
				}
			}
			return true;
		}
		public bool ToXml(PxXmlOutput output)
		{
			if (output == null) return false;
			// Within makes each PDO's output a child of PDOs; the EndWithin call below closes that
			// element.
			output.Node("PDOs").Within();
			foreach (ELSAVIAObjectCANOpenPDO item in this)
			{
				item.ToXml(output);
			}
			output.EndWithin();
			return true;
		}
		#endregion

		#region IComparer Members
		/// <summary>
		/// Order is all TX before all RX, each by ascending Id.
		/// </summary>
		public int Compare(ELSAVIAObjectCANOpenPDO x, ELSAVIAObjectCANOpenPDO y)
		{
			if (x.PdoType == y.PdoType)
			{
				if (x.Id < y.Id) return -1;
				else if (x.Id > y.Id) return 1;
				else return 0;
			}
			if (x.PdoType == PDOType.TX && y.PdoType == PDOType.RX) return -1;
			if (x.PdoType == PDOType.RX && y.PdoType == PDOType.TX) return 1;
			// Any pairing of types not handled above compares equal.
			return 0;
		}
		#endregion
	}
}
