/*
 * Holds object definitions as an ordered list of text lines. It offers lookup by exact or partial
 * match, conversion to and from newline-separated text, and loading from and saving to XML.
 * FromString splits on newlines and drops empty lines, and ToString writes each line followed by a
 * line break, so a round trip keeps the non-empty lines in their order. GetDescription reads the
 * text that follows the first apostrophe of a single definition line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Velrazo.Core.Xml;
using System.Windows.Forms;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectDefs : List<string>
    {
        /// <summary>
        /// Marker that GetDescription strips out of the description text.
        /// </summary>
        public const string PrivateReference = "{@}";

        #region Public Methods

        public ELSAVIAObjectDefs() : base()
        {
        }

        public ELSAVIAObjectDefs(string[] lines)
            : base()
        {
            AddRange(lines);
        }

        /// <summary>
        /// Returns the index of the first line that equals tag in an ordinal, case-sensitive
        /// comparison, or -1 when no line matches.
        /// </summary>
        public int FindTag(string tag)
        {
            for (int i = 0; i < base.Count; i++)
            {
                if (tag == base[i])
                {
                    return i;
                }
            }

            return -1;
        }

        public int FindTag(string tag, int start, int end)
        {
            int iStart = start;
            int iEnd = end;

            // A negative end means the search runs to the end of the list. start, and any
            // non-negative end, must lie within 0..Count, otherwise the list indexer throws.
            if (iEnd < 0)
            {
                iEnd = base.Count;
            }
            for (int i = iStart; i < iEnd; i++)
            {
                if (tag == base[i])
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Uses the same range rules as FindTag, but matches the first line that contains tag
        /// anywhere; e.g. tag "AB" matches the line "XABY".
        /// </summary>
        public int FindTagPart(string tag, int start, int end)
        {
            int iStart = start;
            int iEnd = end;

            if (iEnd < 0)
            {
                iEnd = base.Count;
            }
            for (int i = iStart; i < iEnd; i++)
            {
                if (base[i].Contains(tag))
                {
                    return i;
                }
            }

            return -1;
        }

        public static ELSAVIAObjectDefs FromString(string str)
        {
            // Trim drops blank space around the whole text, then each piece loses a trailing '\r'
            // left by CRLF endings. E.g. "a\r\n\r\nb" splits into "a\r", "\r" and "b", and gives
            // ["a","b"] because the middle piece becomes empty and is skipped.
            string[] tokens = str.Trim().Split('\n');
            List<string> sList = new List<string>();
            foreach (string def in tokens)
            {
                string sDef = def.TrimEnd('\n', '\r');
                if (!string.IsNullOrEmpty(sDef))
                {
                    sList.Add(sDef);
                }
            }

            return new ELSAVIAObjectDefs(sList.ToArray());
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            foreach (string str in this)
            {
                sb.AppendLine(str);
            }

            return sb.ToString();
        }

        #endregion

        #region XML Stuff

        /// <summary>
        /// Appends the inner text of every child of the rootNodeName element. Nothing is added when
        /// that element occurs zero times or more than once. Child names are not compared with
        /// nodeName, and existing lines are kept because the list is not cleared first.
        /// </summary>
        public void FromXml(XmlDocument doc, string rootNodeName, string nodeName)
        {
            if (doc == null) { return; }
            XmlNodeList nodes = doc.GetElementsByTagName(rootNodeName);
            if (nodes == null) { return; }
            if (nodes.Count != 1) { return; }
            nodes = nodes[0].ChildNodes;
            foreach (XmlNode node in nodes)
            {
                Add(node.InnerText);
            }
        }

        public void ToXml(PxXmlOutput output, string rootNodeName, string nodeName)
        {
            output.Node(rootNodeName).Within();
            foreach (string def in this)
            {
                // Each definition becomes its own nodeName element inside rootNodeName, which is
                // the layout FromXml reads back.
                output.Node(nodeName).InnerText(def, true);
            }
            output.EndWithin();
        }

        #endregion

        public static bool GetIsVisible(string def)
        {
            return true;
        }

        public static string GetDescription(string def)
        {
            if (string.IsNullOrEmpty(def)) { return string.Empty; }
            string mDescr = string.Empty;

            // Only an apostrophe after the first character counts; one at position 0 leaves the
            // description empty. E.g. "X 'Speed{@} limit" gives "Speed limit": the text after the
            // apostrophe is trimmed, then the marker is removed.
            int scPos = def.IndexOf('\'');
            if (scPos > 0)
            {
                mDescr = def.Substring(scPos + 1).Trim();
                mDescr = mDescr.Replace(PrivateReference, "");
            }


            return mDescr;
        }
    }
}
