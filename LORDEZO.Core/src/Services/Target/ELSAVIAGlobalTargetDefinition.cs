using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace LORDEZO.Core.Services.Target
{
	/// <summary>
	/// A function or a system variable that a target defines: its name, data type and help text.
	/// </summary>
	public class ELSAVIAGlobalTargetDefinition
	{
		public string Name { get; set; }
		public string DataType { get; set; }
		public string Help { get; set; }
	}

	/// <summary>
	/// Definitions read from a target's definitions file:
	/// &lt;Definitions&gt;&lt;Definition Name="..." DataType="..." Help="..."/&gt;...&lt;/Definitions&gt;.
	/// </summary>
	public class ELSAVIAGlobalTargetDefinitionsCollection : List<ELSAVIAGlobalTargetDefinition>
	{
		/// <summary>
		/// Adds the definitions of the file; a missing file adds none.
		/// </summary>
		public void LoadDefinitions(string file)
		{
			if (String.IsNullOrEmpty(file) || !File.Exists(file))
				return;
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			foreach (XmlNode node in doc.GetElementsByTagName("Definition"))
			{
				XmlAttribute name = node.Attributes["Name"];
				if (name == null || String.IsNullOrEmpty(name.Value))
					continue;
				ELSAVIAGlobalTargetDefinition def = new ELSAVIAGlobalTargetDefinition();
				def.Name = name.Value;
				def.DataType = node.Attributes["DataType"] != null ? node.Attributes["DataType"].Value : String.Empty;
				def.Help = node.Attributes["Help"] != null ? node.Attributes["Help"].Value : String.Empty;
				this.Add(def);
			}
		}
	}

	public class ELSAVIAGlobalFunctionsCollection : ELSAVIAGlobalTargetDefinitionsCollection
	{
	}

	public class ELSAVIAGlobalVariablesCollection : ELSAVIAGlobalTargetDefinitionsCollection
	{
		/// <summary>
		/// The declarations of the system variables, one "name as type" line each.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (ELSAVIAGlobalTargetDefinition def in this)
				sb.AppendFormat("{0} as {1}\n", def.Name, def.DataType);
			return sb.ToString();
		}
	}
}
