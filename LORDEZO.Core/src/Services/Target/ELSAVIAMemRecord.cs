using System;

namespace LORDEZO.Core.Services.Target
{
    /// <summary>
    /// One line of a target's memory file: the record type, and its start and end addresses as
    /// the hexadecimal text of the file.
    /// </summary>
    public class ELSAVIAMemRecord
    {
        public ELSAVIAMemRecord()
        {
        }

        public ELSAVIAMemRecord(ELSAVIAMemRecord rec)
        {
            RecordType = rec.RecordType;
            StartAddr = rec.StartAddr;
            EndAddr = rec.EndAddr;
        }

        public string RecordType { get; set; }
        public string StartAddr { get; set; }
        public string EndAddr { get; set; }

        /// <summary>
        /// The record as a line of the memory file: "type", a tab, "start end" (the linker reads
        /// the CODE line split at the tab).
        /// </summary>
        public override string ToString()
        {
            return RecordType + "\t" + StartAddr + " " + EndAddr;
        }
    }
}
