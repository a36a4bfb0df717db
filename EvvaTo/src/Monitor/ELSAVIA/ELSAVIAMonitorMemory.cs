/*
 * Describes memory areas by type and offsets and writes a collection of them to XML. Create turns
 * a section name and a value into a memory entry. ELSAVIAMonitorMemoryCollection.Save emits one
 * Memory element per entry inside a MemoryData element under a parent node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace EvvaTo.Monitor.ELSAVIA
{
    public class ELSAVIAMonitorMemory
    {
        public ELSAVIAMonitorMemory()
        {

        }

        public MemoryType MemType { get; set; }

        public int StartOffset { get; set; }

        public int EndOffset { get; set; }

        /// <summary>
        /// Matching is exact and case-sensitive; UFLASH, FARDATA, DEBUG and any unlisted name
        /// return null, so callers must check the result. Only StartOffset is taken from val;
        /// EndOffset stays 0 until a caller sets it.
        /// </summary>
        public static ELSAVIAMonitorMemory Create(string name, int val)
        {
            ELSAVIAMonitorMemory ret = null;
            switch (name)
            {
                case "DATA":
                    ret = new ELSAVIAMonitorMemory();
                    ret.MemType = MemoryType.INTERNAL;
                    break;
                case "VCB":
                    ret = new ELSAVIAMonitorMemory();
                    ret.MemType = MemoryType.VCB;
                    break;
                case "SYSTEM":
                    ret = new ELSAVIAMonitorMemory();
                    ret.MemType = MemoryType.SYSTEM;
                    break;
                case "STATIC":
                    ret = new ELSAVIAMonitorMemory();
                    ret.MemType = MemoryType.STATIC;
                    break;
                case "LOG":
                    ret = new ELSAVIAMonitorMemory();
                    ret.MemType = MemoryType.LOG;
                    break;
                case "UFLASH":
                    break;
                case "FARDATA":
                    break;
                case "DEBUG":
                    break;
            }
            if (ret != null)
            {
                ret.StartOffset = val;
            }
            return ret;
        }
    }

    public class ELSAVIAMonitorMemoryCollection : List<ELSAVIAMonitorMemory>
    {
        public ELSAVIAMonitorMemoryCollection()
        {

        }

        /// <summary>
        /// Returns false when doc or parent is null. MemoryData is filled first and attached to
        /// parent at the end, and it is attached even when the list is empty.
        /// </summary>
        public bool Save(XmlDocument doc, XmlNode parent)
        {
            if (doc == null)
            {
                return false;
            }
            if (parent == null)
            {
                return false;
            }
            XmlNode child = doc.CreateElement("MemoryData");
            foreach (ELSAVIAMonitorMemory m in this)
            {
                XmlElement memory = doc.CreateElement("Memory");
                XmlAttribute attribute = doc.CreateAttribute("Type");
                // The type is stored as the enum's integer value, not its name, so readers must
                // map the number back to MemoryType.
                attribute.Value = ((int)m.MemType).ToString();
                memory.Attributes.Append(attribute);
                attribute = doc.CreateAttribute("Offset");
                attribute.Value = m.StartOffset.ToString();
                memory.Attributes.Append(attribute);
                attribute = doc.CreateAttribute("EndOffset");
                attribute.Value = m.EndOffset.ToString();
                memory.Attributes.Append(attribute);
                child.AppendChild(memory);
            }
            parent.AppendChild(child);
            return true;
        }
    }
}
