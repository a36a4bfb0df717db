/*
 * Stores one monitor's name and index, with copying and XML reading and writing. The index is kept
 * in XML as hexadecimal text.
 */
using System;
using System.Xml;
using Velrazo.Core.Xml;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Classe che mantiene i dati dei monitor gestiti con il driver
    /// </summary>
    public class ELSAVIAObjectDriveMonitor
    {
        #region Properties

        public string Name { get; set; }

        public int Index { get; set; }

        #endregion

        #region Public Methods

        public ELSAVIAObjectDriveMonitor()
        {
        }

        public ELSAVIAObjectDriveMonitor(ELSAVIAObjectDriveMonitor dp)
        {
            // Clone
            this.Name = dp.Name;
            this.Index = dp.Index;
        }

        public ELSAVIAObjectDriveMonitor Clone()
        {
            return new ELSAVIAObjectDriveMonitor(this);
        }

        /// <summary>
        /// Returns null instead of throwing in several cases: the node is null; the Name or Index
        /// attribute is missing; Index is not valid hexadecimal; or the node is a text or comment
        /// node, whose Attributes is null. E.g. Index="1A" gives 26.
        /// </summary>
        public static ELSAVIAObjectDriveMonitor FromXml(XmlNode node)
        {
            if (node == null) { return null; }
            ELSAVIAObjectDriveMonitor mPar = null;

            try
            {
                XmlAttribute aName = node.Attributes["Name"];
                XmlAttribute aIndex = node.Attributes["Index"];

                mPar = new ELSAVIAObjectDriveMonitor();
                mPar.Name = aName.Value;
                mPar.Index = Convert.ToInt32(aIndex.Value, 16);
            }
            catch
            {
                mPar = null;
            }

            return mPar;
        }

        public void ToXml(PxXmlOutput output)
        {
            // Index is written with the "X" format, e.g. 26 becomes "1A", which FromXml reads back
            // in base 16.
            output.Node("Parameter").
                Attribute("Name", this.Name).
                Attribute("Index", this.Index.ToString("X"));
        }

        #endregion
    }
}
