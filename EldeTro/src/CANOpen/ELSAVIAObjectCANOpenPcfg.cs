/*
 * Holds a PDO's communication parameters: a flag word, comm value, inhibit and event times, with
 * RTR stored as a bit of the flag word rather than in a field of its own. The class copies itself,
 * reads and writes a PCfg XML element, and dumps a PCFG text block. Because RTR and Flags share
 * storage, the order in which they are assigned decides which value wins.
 */
using System;
using System.Xml;
using Velrazo.Core.Xml;
using EldeTro.CANOpen.DeviceInfo;
using EldeTro.Utils;

namespace EldeTro.CANOpen
{
	public class ELSAVIAObjectCANOpenPcfg
	{
		#region construction section
		public ELSAVIAObjectCANOpenPcfg()
		{
			Flags = 0;
			Comm = 0;
			Inh_Time = 0;
			Event_Time = 0;
			// Flags is already 0, so this only clears the RTR bit again.
			RTR = false;
		}

		/// <summary>
		/// Assigning RTR after Flags re-applies the same bit, so the copy ends with the source's
		/// flag word.
		/// </summary>
		public ELSAVIAObjectCANOpenPcfg Clone()
		{
			ELSAVIAObjectCANOpenPcfg p = new ELSAVIAObjectCANOpenPcfg();
			p.Comm = Comm;
			p.Event_Time = Event_Time;
			p.Flags = Flags;
			p.Inh_Time = Inh_Time;
			p.RTR = RTR;
			return p;
		}
		public void CopyFrom(ELSAVIAObjectCANOpenPcfg src)
		{
			// Unlike Clone, this overwrites the existing object, so holders of a reference to it
			// see the new values.
			if (src == null) throw new ApplicationException("Invalid PCfg");
			Flags = src.Flags;
			Comm = src.Comm;
			Inh_Time = src.Inh_Time;
			Event_Time = src.Event_Time;
			RTR = src.RTR;
		}
		#endregion
		#region attribute section
		public int Flags { get; set; }
		public int Comm { get; set; }
		public int Inh_Time { get; set; }
		public int Event_Time { get; set; }

		/// <summary>
		/// No backing field: reading tests and writing sets or clears the RTR bit in Flags.
		/// </summary>
		public bool RTR
		{
			get { return GetFlagState(CANOpenPcfgFlag.RTR); }
			set { SetFlagState(CANOpenPcfgFlag.RTR, value); }
		}
		#endregion
		#region public method section
		/// <summary>
		/// Sets or clears every bit of f, e.g. a flag of value 4 on Flags 5 clears to 1 and sets
		/// back to 5.
		/// </summary>
		public void SetFlagState(CANOpenPcfgFlag f, bool set)
		{
			if (!set)
				Flags &= ~(int)f;
			else Flags |= (int)f;
		}
		/// <summary>
		/// True only when all bits of f are set, so a flag of value 0 always reads as set.
		/// </summary>
		public bool GetFlagState(CANOpenPcfgFlag f)
		{
			return (Flags & (int)f) == (int)f;
		}
		/// <summary>
		/// Unknown children are ignored and absent ones keep their current values; a value that
		/// fails to parse becomes 0 or false. An RTR element read before Flags is overwritten when
		/// Flags is read.
		/// </summary>
		public bool FromXml(XmlNode node)
		{
			if (node == null) return false;
			if (node.Name != "PCfg") return false;
			foreach (XmlNode item in node.ChildNodes)
			{
				if (item.Name == "Flags")
				{
					try
					{
						// Flags is stored as decimal text, while the other numbers go through
						// VTBCANOpenDataConverter.
						Flags = Convert.ToInt32(item.InnerText);
					}
					catch
					{
						Flags = 0;
					}
					continue;
				}
				if (item.Name == "Comm")
				{
					try
					{
						Comm = VTBCANOpenDataConverter.StringToData(item.InnerText);
					}
					catch
					{
						Comm = 0;
					}
					continue;
				}
				if (item.Name == "Inh_Time")
				{
					try
					{
						Inh_Time = VTBCANOpenDataConverter.StringToData(item.InnerText);
					}
					catch
					{
						Inh_Time = 0;
					}
					continue;
				}
				if (item.Name == "Event_Time")
				{
					try
					{
						Event_Time = VTBCANOpenDataConverter.StringToData(item.InnerText);
					}
					catch
					{
						Event_Time = 0;
					}
					continue;
				}
				if (item.Name == "RTR")
				{
					try
					{
						// Only the exact text "1" sets RTR; any other text clears it.
						RTR = ((item.InnerText == "1") ? 1 : 0) == 1;
					}
					catch
					{
						RTR = false;
					}
					continue;
				}
			}
			return true;
		}

		public bool ToXml(PxXmlOutput output)
		{
			if (output == null) return false;
			// Flags is written before RTR, so reading the output back in order ends with the same
			// flag word.
			output.Node("PCfg").Within()
				.Node("Flags").InnerText(Flags.ToString())
				.Node("Comm").InnerText(VTBCANOpenDataConverter.DataToString(Comm))
				.Node("Inh_Time").InnerText(VTBCANOpenDataConverter.DataToString(Inh_Time))
				.Node("Event_Time").InnerText(VTBCANOpenDataConverter.DataToString(Event_Time))
				.Node("RTR").InnerText((RTR==false?"0" : "1"))
				.EndWithin();
			return true;
		}
		/// <summary>
		/// Prints Flags as at least two uppercase hex digits, e.g. 5 gives "PCFG,h05"; RTR appears
		/// only as its bit in that value.
		/// </summary>
		public string ToString(string indent, VTBCANOpenDeviceFile edsData)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.AppendFormat("{0}PCFG,h{1:X02}\n", indent, Flags);
			string subindent = indent + "\t\t";

			sb.AppendFormat("{0}COMM,{1}\n", subindent, VTBCANOpenDataConverter.DataToString(Comm));
			sb.AppendFormat("{0}INH_TIME,{1}\n", subindent, VTBCANOpenDataConverter.DataToString(Inh_Time));
			sb.AppendFormat("{0}EVENT_TIME,{1}\n", subindent, VTBCANOpenDataConverter.DataToString(Event_Time));
			return sb.ToString();
		}
		#endregion
	}
}
