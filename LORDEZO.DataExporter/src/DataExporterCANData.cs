/*
 * Groups the CAN error and CAN node lists so they are cleared together, and a changed item in
 * either list counts as a change of the whole section.
 */
using Velrazo.Core.Globalization;

namespace LORDEZO.DataExporter
{	
	public class DataExporterCANData
	{
		public DataExporterCANData()
		{
			CANErrors = new CANErrors();
			CANNodes = new CANNodes();
		}

		public void Clear()
		{
			CANErrors.Clear();
			CANNodes.Clear();
		}

		public bool Changed
		{
			get
			{				
				if (CANErrors.Changed) return true;
				if (CANNodes.Changed) return true;

				return false;
			}
			set
			{
				CANNodes.Changed = value;
				CANErrors.Changed = value;
			}
		}

		public CANNodes CANNodes { get; set; }

		public CANErrors CANErrors { get; set; }

		public override string ToString()
		{
			return Locale.Instance["@_Errori CANOpen"];
		}
	}
}
