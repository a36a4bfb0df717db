/*
 * Defines CAN error entries, each a code and text pair, and their list. The list's Changed
 * property reports whether any entry is flagged, and setting it writes the flag to every entry.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace LORDEZO.DataExporter
{
	public class CANError
	{
		[XmlIgnore]
		public bool Changed = false;
		
		public CANError()
		{ }

		[XmlAttribute("Code")]
		[Description("Codice dell'errore")]
		public string Code { get; set; }

		[XmlAttribute("Text")]
		[Description("Testo dell'errore")]
		public string Text { get; set; }
	}

	public class CANErrors : List<CANError>
	{		
		public CANErrors()
		{}

		public bool Changed
		{
			get
			{
				foreach (CANError p in this)
				{
					if (p.Changed) return true;
				}
				return false;
			}
			set
			{
				foreach (CANError p in this)
				{
					p.Changed = value;
				}
			}
		}
	}
}
