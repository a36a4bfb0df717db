/*
 * Event argument type that carries no data beyond the base EventArgs.
 */
using System;

namespace LORDEZO.DataExporter
{
	public class DataExporterEventArgs : EventArgs
	{
		public DataExporterEventArgs()
		{

		}
	}
}
