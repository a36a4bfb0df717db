/*
 * Defines CAN node entries, each an id and an associated name, and their list. The list's Changed
 * property reports whether any node is flagged, and setting it writes the flag to every node.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace LORDEZO.DataExporter
{
	public class CANNode
	{
		[XmlIgnore]
		public bool Changed = false;

		public CANNode()
		{ }

		[XmlAttribute("Id")]
		[Description("Id del nodo CAN")]
		public string Id { get; set; }

		[XmlAttribute("Text")]
		[Description("Nome del nodo associato")]
		public string Text { get; set; }
	}

	public class CANNodes : List<CANNode>
	{		
		public CANNodes()
		{}

		public bool Changed
		{
			get
			{
				foreach (CANNode p in this)
				{
					if (p.Changed) return true;
				}
				return false;
			}
			set
			{
				foreach (CANNode p in this)
				{
					p.Changed = value;
				}
			}
		}
	}
}
