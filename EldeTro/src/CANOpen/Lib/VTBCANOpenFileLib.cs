/*
 * Loads and saves a CANOpen library file: an XML document whose CANOpenLib root holds a version, a
 * description and one node's CANOpen data. Load clears everything before parsing, so a failed load
 * leaves the empty state rather than older values.
 */
using System;
using System.Xml;
using Velrazo.Core.Xml;

namespace EldeTro.CANOpen.Lib
{
	public class VTBCANOpenFileLib
	{
		public VTBCANOpenFileLib()
		{
			NodeData = new ELSAVIAObjectCANOpenNodeData();
		}
		public string Description { get; set; }
		public string Version { get; set; }
		public ELSAVIAObjectCANOpenNodeData NodeData { get; set; }

		public void Clear()
		{
			Description = string.Empty;
			Version = string.Empty;
			NodeData = new ELSAVIAObjectCANOpenNodeData();
		}
		public bool Load(string filename)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, external resources such as DTDs referenced by the file are not
			// fetched.
			doc.XmlResolver = null;
			try
			{
				Clear();
				doc.Load(filename);
				XmlNodeList list = doc.GetElementsByTagName("CANOpenLib");
				// Anything other than exactly one CANOpenLib element leaves the cleared state.
				if (list.Count == 1)
				{
					XmlNode xn = list[0];
					foreach (XmlNode node in xn.ChildNodes)
					{
						if (node.Name == "Description")
						{
							Description = node.InnerText;
						}
						else if (node.Name == "Version")
						{
							Version = node.InnerText;
						}
						else if (node.Name == "CanOpen")
						{
							// The node data is always parsed as version "2.0", whatever the
							// Version element says.
							NodeData.FromXml(node,"2.0");
						}

					}
				}
			}
			catch
			{
			}
			// Returns true on every path, including after a caught exception, so callers must
			// check the loaded properties.
			return true;
		}

		public bool Save(string filename)
		{
			PxXmlOutput output = new PxXmlOutput();
			output.XmlDeclaration().Node("CANOpenLib").Within()
				.Node("Version").InnerText(Version)
				.Node("Description").InnerText(Description, true);
			// A null NodeData simply writes no CanOpen element.
			if (NodeData != null)
			{
				NodeData.ToXml(output);
			}

			output.EndWithin();
			output.GetXmlDocument().Save(filename);
			return true;
		}
	}
}
