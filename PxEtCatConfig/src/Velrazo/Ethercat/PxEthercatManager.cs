/*
 * Reads and writes an EtherCAT configuration as XML. Load and Save round-trip the whole object
 * through XmlSerializer under the root element EtherCATConfig. Load also remembers the file's
 * declared encoding, so that Save writes with the same encoding. Import instead parses a file by
 * hand and extracts only the master section, reporting problems through Error. FindNode and
 * GetNodeValue are the shared helpers for that hand parse.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using Velrazo.Ethercat.Custom;
using Velrazo.Ethercat.Master;

namespace Velrazo.Ethercat
{
	[XmlRoot("EtherCATConfig")]
	public class PxEthercatManager
	{
		protected Encoding _encoding;

		public PxEthercatManager()
		{
			Error = ImportError.NoError;

			Config = new PxEthercatConfig();
			CustomConfig = new PxEthercatMasterCfgData();
            Master = new PxEthercatMaster();
		}

		[XmlIgnore]
		public ImportError Error { get; set; }

		public PxEthercatConfig			Config { get; set; }
		public PxEthercatMasterCfgData	CustomConfig { get; set; }
		public PxEthercatMaster         Master { get; set; }

		public bool	Import(String filename)
		{
			bool	result = true;
			XmlDocument document = new XmlDocument();
			// With no resolver set, DTDs and other external references in the file are not
			// fetched.
			document.XmlResolver = null;

			try
			{
				document.Load(filename);

				// Import fills Manager.Master, not Config.Master. A null result means
				// ImportMasterSection has already set Error.
				Master = ImportMasterSection(document);
				if (Master == null)
					return false;
			}
			catch
			{
				// Any load or parse exception, such as a missing file or malformed XML, is
				// reported as FileNotValid.
				Error = ImportError.FileNotValid;
				result = false;
			}

			return result;
		}

		public PxEthercatMaster ImportMasterSection(XmlDocument doc)
		{
			PxEthercatMaster result = new PxEthercatMaster();

			// Takes the first Master element anywhere in the document, and Info must be a direct
			// child of it.
			XmlNodeList nodesMaster = doc.GetElementsByTagName("Master");

			if (nodesMaster.Count <= 0)
			{
				Error = ImportError.NoMaster;
				return null;
			}

			XmlNode nodeMaster = nodesMaster[0];
			XmlNode nodeInfo = FindNode(nodeMaster, "Info");

			if (nodeInfo == null)
			{
				Error = ImportError.NoMasterInfo;
				return null;
			}
			result.Info.Name = GetNodeValue(nodeInfo, "Name");
			result.Info.Destination = GetNodeValue(nodeInfo, "Destination");
			result.Info.Source = GetNodeValue(nodeInfo, "Source");
			result.Info.EtherType = GetNodeValue(nodeInfo, "EtherType");

			// This is an exact, case-sensitive match. "A488" is rejected, and so is a missing
			// EtherType, which is read as an empty string.
			if (result.Info.EtherType != "a488")
			{
				Error = ImportError.MasterTypeNotValid;
				return null;
			}

			return result;
		}

		public bool Load(String filename)
		{
			XmlSerializer serializer = new XmlSerializer(this.GetType());
			TextReader reader = null;
			Velrazo.Ethercat.PxEthercatManager ethercat_config = null;

			try
			{
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.XmlResolver = null;
				xmldoc.Load(filename);

				try
				{
					// If the first node isn't an XML declaration, or its encoding can't be
					// resolved, the catch falls back to ISO-8859-1.
					XmlDeclaration xdec = xmldoc.FirstChild as XmlDeclaration;
					_encoding = Encoding.GetEncoding(xdec.Encoding);
				}
				catch
				{
					_encoding = Encoding.GetEncoding("ISO-8859-1");

				}

				reader = new StreamReader(filename, _encoding);
				ethercat_config = serializer.Deserialize(reader) as PxEthercatManager;
				reader.Close();
			}
			catch (Exception)
			{
				ethercat_config = null;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}

			if (ethercat_config == null)
				return false;

			// Only Config and CustomConfig are taken from the loaded copy, while Master and Error
			// keep their current values.
			Config = ethercat_config.Config;
			CustomConfig = ethercat_config.CustomConfig;

			return true;
		}

		public bool Save(String filename)
		{
			bool	result = true;

			try
			{
				XmlSerializer	serializer = new XmlSerializer(this.GetType());

				// Overwrites the file, using the encoding picked by the last Load, or ISO-8859-1 if none.
				using (StreamWriter writer = new StreamWriter(filename, false, _encoding ?? Encoding.GetEncoding("ISO-8859-1")))
				{
					serializer.Serialize(writer, this);
				}
			}
			catch
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Returns the first direct child with exactly this name, or null; deeper descendants are
		/// not searched.
		/// </summary>
		private XmlNode FindNode(XmlNode parent, String name)
		{
			if (parent == null)
				return null;
			if (parent.ChildNodes.Count <= 0)
				return null;

			foreach (XmlNode xnode in parent.ChildNodes)
			{
                if (xnode.Name == name)
					return xnode;
			}

			return null;
		}

		/// <summary>
		/// Works like FindNode but returns the child's InnerText, which joins all of its descendant
		/// text. A null parent or a missing child yields an empty string.
		/// </summary>
		private string GetNodeValue(XmlNode parent, string nodeName)
		{
			if (parent == null)
				return String.Empty;
			if (parent.ChildNodes.Count <= 0)
				return String.Empty;

			foreach (XmlNode xnode in parent.ChildNodes)
			{
                if (xnode.Name == nodeName)
					return xnode.InnerText;
			}

			return String.Empty;
		}
	}
}
