/*
 * Holds custom master tuning values and moves them to and from a CustomConfig element of an
 * XmlDocument supplied by the caller. The values are repetition settings, DC sync flags, a shift
 * time and TAU. The constructor sets defaults, and LoadFromXml reuses those defaults as fallbacks
 * whenever a value fails to parse. SaveToxml writes every value back in a fixed order. Booleans
 * are stored in the XML as 0 or 1 and are read back with any nonzero number meaning true.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Velrazo.Ethercat.Custom
{
	public class PxEthercatMasterCfgData
	{
        /// <summary>
        /// These are the defaults. Each one is also the fallback that LoadFromXml assigns when that
        /// element's text can't be parsed.
        /// </summary>
        public PxEthercatMasterCfgData()
        {
            UseDefaultRepetitionsData = true;
            NumRepetitions = 10;
            RepetitionTime = 10;
            PDBeforeSafeOp = true;
            AutoDCSync = true;
            DCSyncEnabled = true;
            AutosetDCTime = true;
            ShiftTime = 30;
            TAU = 2.0;
        }

        /// <summary>
        /// Does nothing for a null document. Values whose elements are absent keep whatever they
        /// held before the call, so loading overlays existing values rather than resetting them.
        /// </summary>
        public void LoadFromXml(XmlDocument doc)
        {
            if (doc == null)
                return;

            try
            {
                
                // GetElementsByTagName searches the whole document, so CustomConfig may sit at any
                // depth. Values are read only when exactly one such element is found; with zero or
                // several, every value is left as it is.
                XmlNodeList nodes = doc.GetElementsByTagName("CustomConfig");
                if (nodes.Count == 1)
                {
                    // Walks direct children only. Text nodes, comments and unknown elements match
                    // no name and are skipped, and a repeated element simply overwrites the
                    // earlier value.
                    foreach (XmlNode xitem in nodes[0])
                    {
                        if (xitem.Name == "UseDefaultRepetitionsData")
                        {
                            try
                            {
                                // Any nonzero integer counts as true: "0" gives false, while "1"
                                // or "5" give true. Empty or non-numeric text such as "yes" falls
                                // to the catch and also gives true.
                                int value = Convert.ToInt32(xitem.InnerText);
                                UseDefaultRepetitionsData = (value == 0 ? false : true);
                            }
                            catch
                            {
                                UseDefaultRepetitionsData = true;
                            }
                        }
                        else if (xitem.Name == "NumRepetitions")
                        {
                            try
                            {
                                // Empty or non-integer text, for example "ten" or "1.5", throws
                                // and restores the default of 10.
                                NumRepetitions = Convert.ToInt32(xitem.InnerText);
                            }
                            catch
                            {
                                NumRepetitions = 10;
                            }
                        }
                        else if (xitem.Name == "RepetitionTime")
                        {
                            try
                            {
                                RepetitionTime = Convert.ToInt32(xitem.InnerText);
                            }
                            catch
                            {
                                RepetitionTime = 10;
                            }
                        }
                        else if (xitem.Name == "PDBeforeSafeOp")
                        {
                            try
                            {
                                int value = Convert.ToInt32(xitem.InnerText);
                                PDBeforeSafeOp = (value == 0 ? false : true);
                            }
                            catch
                            {
                                PDBeforeSafeOp = true;
                            }
                        }
                        else if (xitem.Name == "AutoDCSync")
                        {
                            try
                            {
                                int value = Convert.ToInt32(xitem.InnerText);
                                AutoDCSync = (value == 0 ? false : true);
                            }
                            catch
                            {
                                AutoDCSync = true;
                            }
                        }
                        else if (xitem.Name == "DCSyncEnabled")
                        {
                            try
                            {
                                int value = Convert.ToInt32(xitem.InnerText);
                                DCSyncEnabled = (value == 0 ? false : true);
                            }
                            catch
                            {
                                DCSyncEnabled = true;
                            }
                        }
                        else if (xitem.Name == "AutosetDCTime")
                        {
                            try
                            {
                                int value = Convert.ToInt32(xitem.InnerText);
                                AutosetDCTime = (value == 0 ? false : true);
                            }
                            catch
                            {
                                AutosetDCTime = true;
                            }
                        }
                        else if (xitem.Name == "ShiftTime")
                        {
                            try
                            {
                                ShiftTime = Convert.ToInt32(xitem.InnerText);
                            }
                            catch
                            {
                                ShiftTime = 30;
                            }
                        }
                        else if (xitem.Name == "TAU")
                        {
                            try
                            {
                                // Commas become dots before an invariant-culture parse, so "2,5"
                                // and "2.5" both give 2.5. Text with both separators, such as
                                // "1.000,5", turns into "1.000.5", fails to parse and falls back
                                // to 2.0.
                                TAU = double.Parse(xitem.InnerText.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                TAU = 2.0;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { 
            
            }
        }

        /// <summary>
        /// Does nothing for a null document. Reuses the first CustomConfig element found anywhere,
        /// or creates one under the document's last child, then refills it with one element per
        /// value.
        /// </summary>
        public void SaveToxml(XmlDocument doc)
        {
            if (doc == null)
                return;

            XmlNode node = null;
            XmlNodeList nodes = doc.GetElementsByTagName("CustomConfig");
            if (nodes.Count <= 0)
            {
                node = doc.CreateElement("CustomConfig");
                // LastChild is normally the root element, so the new CustomConfig element lands as
                // the root's last child.
                doc.LastChild.AppendChild(node);
            }
            else
            {
                node = nodes[0];
                // RemoveAll drops the existing children and attributes, so elements not written
                // below do not survive a save.
                node.RemoveAll();
            }

            XmlNode xitem;
            xitem = doc.CreateElement("UseDefaultRepetitionsData");
            // Booleans are written as "0" or "1", the form that LoadFromXml reads back.
            xitem.InnerText = Convert.ToInt32(UseDefaultRepetitionsData).ToString();
            node.AppendChild(xitem);

            xitem = doc.CreateElement("NumRepetitions");
            xitem.InnerText = NumRepetitions.ToString();
            node.AppendChild(xitem);

            xitem = doc.CreateElement("RepetitionTime");
            xitem.InnerText = RepetitionTime.ToString();
            node.AppendChild(xitem);

            xitem = doc.CreateElement("PDBeforeSafeOp");
            xitem.InnerText = Convert.ToInt32(PDBeforeSafeOp).ToString();
            node.AppendChild(xitem);

            xitem = doc.CreateElement("AutoDCSync");
            xitem.InnerText = Convert.ToInt32(AutoDCSync).ToString();
            node.AppendChild(xitem);

            xitem = doc.CreateElement("DCSyncEnabled");
            xitem.InnerText = Convert.ToInt32(DCSyncEnabled).ToString();
            node.AppendChild(xitem);

            xitem = doc.CreateElement("AutosetDCTime");
            xitem.InnerText = Convert.ToInt32(AutosetDCTime).ToString();
            node.AppendChild(xitem);

            xitem = doc.CreateElement("ShiftTime");
            xitem.InnerText = Convert.ToInt32(ShiftTime).ToString();
            node.AppendChild(xitem);

            xitem = doc.CreateElement("TAU");
            // TAU.ToString uses the current culture and may write "2,5". LoadFromXml still accepts
            // that, because it swaps commas for dots before parsing.
            xitem.InnerText = TAU.ToString();
            node.AppendChild(xitem);

        }

		public bool UseDefaultRepetitionsData { get; set; }
		public int NumRepetitions { get; set; }
        public int RepetitionTime { get; set; }
        public bool PDBeforeSafeOp { get; set; }
        public bool AutoDCSync { get; set; }
		
		/// <summary>
		/// The explicit backing field starts as true, which is the same default the constructor
		/// assigns.
		/// </summary>
		bool _dcSyncEnabled = true;
		public bool DCSyncEnabled {
			get { return _dcSyncEnabled; }
			set { _dcSyncEnabled = value; }
		}

        public bool AutosetDCTime { get; set; }
        public int ShiftTime { get; set; }
        public double TAU { get; set; }

	}
}
