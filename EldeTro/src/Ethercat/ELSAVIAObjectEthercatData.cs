/*
 * Carries one Enabled flag, false by default, and reads or writes it as the Enabled child of an
 * Ethercat XML element; Clone copies just that flag.
 */
using System;
using System.Xml;
using Velrazo.Core.Xml;

namespace EldeTro.Ethercat
{
	/// <summary>
	/// Classe attraverso cui abilitiamo il singolo oggetto ethercat
	/// </summary>
	
	public class ELSAVIAObjectEthercatData
	{
		public ELSAVIAObjectEthercatData()
		{
			Enabled = false;
		}
		
		/// <summary>
		/// Create an identical copy
		/// </summary>
		/// <returns>a new itm instance</returns>
		public ELSAVIAObjectEthercatData Clone()
		{
			return new ELSAVIAObjectEthercatData {  Enabled = Enabled  };
		} 
		public Boolean Enabled {get;set;}
		
		
		/// <summary>
		/// Returns false for a null node or one not named Ethercat; a missing Enabled child leaves
		/// the flag as it was.
		/// </summary>
		public virtual bool FromXml(XmlNode node)
		{
			if (node == null)
				return false;
			if (node.Name != "Ethercat")
				return false;
			foreach (XmlNode item in node.ChildNodes)
			{
				if (item.Name == "Enabled")
				{
					try
					{
						// Reads the True or False text that ToXml writes; any other text sets
						// false.
						Enabled = Convert.ToBoolean(item.InnerText);
					}
					catch
					{
						Enabled = false;
					}
				}
			}
			return true;
		}
		public virtual Boolean ToXml(PxXmlOutput output)
		{
			if (output == null)
				return false;
			output.Node("Ethercat")
			.Within()
			.Node("Enabled").InnerText(Enabled.ToString()).EndWithin();
			return false;
		}
}
}
