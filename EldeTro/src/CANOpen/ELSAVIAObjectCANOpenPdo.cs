/*
 * Models one CANOpen PDO: its direction, number, mode, COB-ID, communication settings in Pcfg and
 * mapped data in Nmap. It computes default COB-IDs from fixed bases, copies itself with new Pcfg
 * and Nmap objects, and converts to and from a PDO XML element and a text block, passing nested
 * work to the Pcfg and Nmap objects.
 */
using System;
using System.Text;
using System.Xml;
using Velrazo.Core.Xml;
using EldeTro.CANOpen.DeviceInfo;
using EldeTro.Utils;

namespace EldeTro.CANOpen
{
	public class ELSAVIAObjectCANOpenPDO
	{
		#region constant section
		/// <summary>
		/// Base COB-IDs for TX and RX PDO 1; each further PDO number adds NextCobId.
		/// </summary>
		public const int StartTxCobId = 0x180;
		public const int StartRxCobId = 0x200;
		public const int NextCobId = 0x100;
		public const string PDONAME_DEF = "PDONAME";
		public const string COBID_DEF = "COBID";
		public const string COMM_DEF = "COMM";
		public const string INH_TIME_DEF = "INH_TIME";
		public const string EVENT_TIME_DEF = "EVENT_TIME";
		public const string RTR_DEF = "RTR";
		#endregion

		#region construction section
		public ELSAVIAObjectCANOpenPDO()
		{
			PdoType = CANOpen.PDOType.TX;
			Id = 1;
			Pcfg = new ELSAVIAObjectCANOpenPcfg();
			Nmap = new ELSAVIAObjectCANOpenDataCollection();
		}
		/// <summary>
		/// Adds 0x100 per PDO number above 1 plus the node, e.g. RX Id 2 on node 5 gives 0x200 +
		/// 0x100 + 5 = 0x305.
		/// </summary>
		public int CalculateCobId(int node)
		{
			int res = 0;
			if (PdoType == PDOType.RX)
			{
				res = StartRxCobId;
			}
			else
			{
				res = StartTxCobId;
			}
			res += NextCobId * (Id - 1) + node;
			return res;
		}
		public ELSAVIAObjectCANOpenPDO Clone()
		{
			return Clone(true);
		}
		/// <summary>
		/// With updateCobId false the copy keeps the CobId default of 0.
		/// </summary>
		public ELSAVIAObjectCANOpenPDO Clone(bool updateCobId)
		{
			ELSAVIAObjectCANOpenPDO p = new ELSAVIAObjectCANOpenPDO();
			p.PdoType = PdoType;
			p.Id = Id;
			p.Mode = Mode;
			if (updateCobId) p.CobId = CobId;
			p.Pcfg = Pcfg.Clone();
			p.Nmap = Nmap.Clone();
			return p;
		}
		/// <summary>
		/// Pcfg is overwritten in place while Nmap is replaced by a clone, so holders of the old
		/// Nmap do not see the change.
		/// </summary>
		public void CopyFrom(ELSAVIAObjectCANOpenPDO src)
		{
			if (src == null) throw new ApplicationException("Invalid PDO source");
			PdoType = src.PdoType;
			Id = src.Id;
			Mode = src.Mode;
			CobId = src.CobId;
			Pcfg.CopyFrom(src.Pcfg);
			Nmap = src.Nmap.Clone();
		}
		#endregion

		#region attribute section
		public PDOType PdoType { get; set; }
		public int Id { get; set; }
		public PDOModality Mode { get; set; }
		public int CobId { get; set; }
		public ELSAVIAObjectCANOpenPcfg Pcfg { get; set; }
		public ELSAVIAObjectCANOpenDataCollection Nmap { get; set; }
		/// <summary>
		/// Direction name plus number, e.g. "RX2"; ELSAVIAObjectCANOpenNodeData PDO lookups use
		/// this form.
		/// </summary>
		public string Name { get { return PdoType.ToString() + Id.ToString(); } }
		#endregion

		#region public method section
		/// <summary>
		/// A NotConfigured PDO produces no text, and a Disabled one is written as Manual; only RX
		/// PDOs report a byte value from Nmap, while TX always reports 0.
		/// </summary>
		public string ToString(string indent, VTBCANOpenDeviceFile edsData)
		{
			if (Mode == PDOModality.NotConfigured)
				return string.Empty;

			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("{0}PDO,{1},{2}\n", indent, PdoType, Id.ToString());
			string subindent = indent + "\t\t";

			// The COB-ID is written as hexadecimal after an "h" marker, matching the base-16 parse
			// in FromXml.
			sb.AppendFormat("{0}COB-ID,h{1}\n", subindent, VTBCANOpenDataConverter.DataToString(CobId, "X"));

			PDOModality temp = Mode;
			if (Mode == PDOModality.Disabled)
				temp = PDOModality.Manual;

			sb.AppendFormat("{0}MODO,{1}\n", subindent, temp);

			if (PdoType == PDOType.RX)
				sb.AppendFormat("{0}BYTE,{1}\n", subindent, Nmap.GetByteData(temp));
			else
				sb.AppendFormat("{0}BYTE,0\n", subindent);

			sb.Append(Pcfg.ToString(subindent, edsData));
			sb.Append(Nmap.ToString(subindent, edsData));

			return sb.ToString();
		}
		/// <summary>
		/// Id and CobId have no try block, so bad text there makes Convert throw out of this
		/// method; the other children fall back to defaults.
		/// </summary>
		public bool FromXml(XmlNode node, string version)
		{
			if (node == null) return false;

			if (node.Name != "PDO") return false;
			foreach (XmlNode item in node.ChildNodes)
			{
				if (item.Name == "PdoType")
				{
					try
					{
						PdoType = (PDOType)Enum.Parse(typeof(PDOType), item.InnerText);
					}
					catch
					{
						PdoType = PDOType.TX;
					}
					continue;
				}
				if (item.Name == "Id")
				{
					Id = Convert.ToInt32(item.InnerText);
					continue;
				}
				if (item.Name == "CobId")
				{
					// Base 16 also accepts a leading "0x".
					CobId = Convert.ToInt32(item.InnerText, 16);
					continue;
				}
				if (item.Name == "Mode")
				{
					try
					{
						Mode = (PDOModality)Enum.Parse(typeof(PDOModality), item.InnerText);
					}
					catch
					{
						Mode = PDOModality.Disabled;
					}
					continue;
				}
				// Pcfg and Nmap are replaced only when the nested element parses, otherwise the
				// current ones stay.
				if (item.Name == "PCfg")
				{
					ELSAVIAObjectCANOpenPcfg pcfg = new ELSAVIAObjectCANOpenPcfg();
					if (pcfg.FromXml(item))
					{
						Pcfg = pcfg;
					}
					continue;
				}
				if (item.Name == "Nmaps")
				{
					ELSAVIAObjectCANOpenDataCollection nmap = new ELSAVIAObjectCANOpenDataCollection();
					if (nmap.FromXml(item,version))
					{
						Nmap = nmap;
					}
					continue;
				}
			}
			return true;
		}
		public bool ToXml(PxXmlOutput output)
		{
			if (output == null) return false;
			// Leaves PDO open so Pcfg and Nmap are written inside it before EndWithin closes it.
			output.Node("PDO").Within()
				.Node("PdoType").InnerText(PdoType.ToString())
				.Node("Id").InnerText(Id.ToString())
				.Node("CobId").InnerText(VTBCANOpenDataConverter.DataToString(CobId, "X"))
				.Node("Mode").InnerText(Mode.ToString());
			Pcfg.ToXml(output);
			Nmap.ToXml(output);
			output.EndWithin();
			return true;
		}
		#endregion
	}
}
