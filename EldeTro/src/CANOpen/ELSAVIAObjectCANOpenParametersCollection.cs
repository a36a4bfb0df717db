/*
 * List of CANOpen parameters with copying, creation, XML load and save, and a text dump. Each
 * member hands per-item work to ELSAVIAObjectCANOpenParameter, so this class only manages the list
 * itself and the surrounding Parameters element or NPAR header.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Velrazo.Core.Xml;
using EldeTro.CANOpen.DeviceInfo;

namespace EldeTro.CANOpen
{
	public class ELSAVIAObjectCANOpenParametersCollection : List<ELSAVIAObjectCANOpenParameter>
	{
		#region construction section
		public ELSAVIAObjectCANOpenParametersCollection()
		{
		}
		/// <summary>
		/// Builds a new list from each item's Clone, so replacing items in the result leaves this
		/// list unchanged.
		/// </summary>
		public ELSAVIAObjectCANOpenParametersCollection Clone()
		{
			ELSAVIAObjectCANOpenParametersCollection res = new ELSAVIAObjectCANOpenParametersCollection();
			foreach (ELSAVIAObjectCANOpenParameter item in this)
			{
				ELSAVIAObjectCANOpenParameter p=item.Clone();
				res.Add(p);
			}
			return res;
		}
		/// <summary>
		/// Clears before the null check, so a null source leaves this list empty.
		/// </summary>
		public void CopyFrom(ELSAVIAObjectCANOpenParametersCollection src)
		{
			Clear();
			if (src == null) return;
			foreach (ELSAVIAObjectCANOpenParameter item in src)
			{
				ELSAVIAObjectCANOpenParameter p=item.Clone();
				Add(p);
			}
		}
		#endregion

		#region public method section
		public ELSAVIAObjectCANOpenParameter AddNew()
		{
			ELSAVIAObjectCANOpenParameter param=new ELSAVIAObjectCANOpenParameter();
			// "?" is only a placeholder name until the caller renames the parameter.
			param.Name = "?";
			Add(param);
			return param;
		}
		/// <summary>
		/// Writes a header such as "\tNPAR,3\n" for indent "\t" and three items, then each item
		/// indented two tabs deeper.
		/// </summary>
		public string ToString(string indent, VTBCANOpenDeviceFile edsData)
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("{0}NPAR,{1}\n", indent, Count);
			string subindent = indent + "\t\t";

			foreach (ELSAVIAObjectCANOpenParameter item in this)
			{
				sb.Append(item.ToString(subindent, edsData));
			}
			return sb.ToString();
		}
		/// <summary>
		/// Appends to the current items without clearing; children whose own FromXml fails are
		/// skipped, and false is returned only for a null node or one not named Parameters.
		/// </summary>
		public bool FromXml(XmlNode node,string version)
		{
			if (node == null) return false;
			if (node.Name != "Parameters") return false;
			foreach (XmlNode item in node.ChildNodes)
			{
				ELSAVIAObjectCANOpenParameter o = new ELSAVIAObjectCANOpenParameter();
				if (o.FromXml(item,version))
				{
					Add(o);
				}

			}
			return true;
		}
		public bool ToXml(PxXmlOutput output)
		{
			if (output == null) return false;
			// Within nests the item nodes inside Parameters until EndWithin closes it.
			output.Node("Parameters").Within();
			foreach (ELSAVIAObjectCANOpenParameter item in this)
			{
				item.ToXml(output);
			}
			output.EndWithin();
			return true;
		}
		#endregion
	}
}
