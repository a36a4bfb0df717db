/*
 * Root objects for reading and writing a target file with XmlSerializer. The base class holds the
 * six data sections, and the two subclasses differ only in the name of the root element.
 */
using System.Xml.Serialization;

namespace LORDEZO.DataExporter
{
    /// <summary>
    /// Serializzatore del target per la configurazione 1.0
    /// </summary>
    public class PxTargetSerializerBase
    {
        public PxTargetSerializerBase()
        {
            // Every section starts empty and non-null, so a file that lacks a section still yields
            // a usable empty collection after deserialization.
            this.Parameters = new DataExporterParametersCollection();
            this.Settings = new DataExporterSettingsCollection();
            this.IODatas = new DataExporterIOsCollection();
            this.AlarmsData = new DataExporterAlarmsData();
            this.MessagesData = new DataExporterMessagesCollection();
            this.CANData = new DataExporterCANData();

        }
        public DataExporterSettingsCollection Settings { get; set; }
        public DataExporterParametersCollection Parameters { get; set; }
        public DataExporterIOsCollection IODatas { get; set; }
        public DataExporterAlarmsData AlarmsData { get; set; }
        public DataExporterMessagesCollection MessagesData { get; set; }
        public DataExporterCANData CANData { get; set; }

    }


    /// <summary>
    /// The root element named "Target" selects this class; "TargetData" selects
    /// PxTargetSerializer20.
    /// </summary>
    [XmlRoot("Target")]
    public class PxTargetSerializer10: PxTargetSerializerBase
    {
        public PxTargetSerializer10()
        {
        }

    }
    [XmlRoot("TargetData")]
    public class PxTargetSerializer20 : PxTargetSerializerBase
    {
        public PxTargetSerializer20()
        {
        }

     }

}
