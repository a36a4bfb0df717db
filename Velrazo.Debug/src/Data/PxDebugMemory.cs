/*
 * Describes target memory areas by numeric id with start and end addresses, and fills a dictionary
 * of them from the Memory elements of an XML document. PxDebugger looks an area up by a variable's
 * memory type to find its base address, and uses id 100 as the log buffer.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Velrazo.Debug.Data
{
    public class PxDebugMemoryIds
    {
        public const int LOG_MEMORY = 100;
    }

    public class PxDebugMemory
    {
        public PxDebugMemory()
        {
        }

        public PxDebugMemory(PxDebugMemory b)
        {
            this.MemId = b.MemId;
            this.StartAddr = b.StartAddr;
            this.EndAddr = b.EndAddr;
        }

        public PxDebugMemory Clone()
        {
            return new PxDebugMemory(this);
        }

        public int MemId { get; set; }

        public int StartAddr { get; set; }
        public int EndAddr { get; set; }
    }

    public class PxDebugMemoryCollection : Dictionary<int, PxDebugMemory>
    {

        public PxDebugMemoryCollection()
        {

        }

        /// <summary>
        /// Clears first, so a null document or one without Memory elements leaves the collection
        /// empty.
        /// </summary>
        public void FromXml(XmlDocument doc)
        {
            this.Clear();

            if (doc == null)
                return;

            XmlNodeList nodes = doc.GetElementsByTagName("Memory");
            if (nodes == null)
                return;
            if (nodes.Count <= 0)
                return;

            foreach (XmlNode memNode in nodes)
            {
                // Type and Offset are required: if either is missing or does not parse as an
                // Int32, the exception is caught and only that element is skipped. EndOffset is
                // optional and EndAddr stays 0 without it.
                XmlAttribute idAtt = memNode.Attributes["Type"];
                XmlAttribute offAT = memNode.Attributes["Offset"];
                XmlAttribute endOffAT = memNode.Attributes["EndOffset"];

                try
                {
                    PxDebugMemory mem = new PxDebugMemory();
                    mem.MemId = Convert.ToInt32(idAtt.Value);
                    mem.StartAddr = Convert.ToInt32(offAT.Value);
                    if (endOffAT != null)
                        mem.EndAddr = Convert.ToInt32(endOffAT.Value);

                    // A later element with the same Type replaces the earlier one.
                    if (!ContainsKey(mem.MemId))
                        Add(mem.MemId, mem);
                    else
                        this[mem.MemId] = mem;
                }
                catch
                {
                }
            }

            // When area 2 is absent but area 1 exists, area 2 becomes a copy of area 1 under its
            // own id, so a document listing only Type 1 yields ids 1 and 2 with equal addresses.
            if ((!ContainsKey(2)) && ContainsKey(1))
            {
                PxDebugMemory mem = this[1].Clone();
                mem.MemId = 2;
                Add(mem.MemId, mem);
            }

        }
    }

}
