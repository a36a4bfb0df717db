/*
 * Stores one drive parameter: its name, index, current value, and minimum and maximum, with
 * copying and XML reading and writing. The index is kept in XML as hexadecimal, while Value,
 * MinValue and MaxValue are decimal. FromXml and ToXml use the same attribute names, so written
 * data reads back.
 */
using System;
using System.Xml;
using Velrazo.Core.Xml;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Classe che mantiene i dati dei parametri gestiti con il driver
    /// </summary>
    public class ELSAVIAObjectDriveParameter
    {
        #region Properties

        public string Name { get; set; }

        public int Index { get; set; }

        public int Value { get; set; }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        #endregion

        #region Public Methods

        public ELSAVIAObjectDriveParameter()
        {
        }

        public ELSAVIAObjectDriveParameter(ELSAVIAObjectDriveParameter dp)
        {
            // Clone
            this.Name = dp.Name;
            this.Index = dp.Index;
            this.Value = dp.Value;
            this.MinValue = dp.MinValue;
            this.MaxValue = dp.MaxValue;
        }

        public ELSAVIAObjectDriveParameter Clone()
        {
            return new ELSAVIAObjectDriveParameter(this);
        }

        /// <summary>
        /// Returns null instead of throwing in several cases: the node is null; any of the five
        /// attributes is missing; the node is a non-element child without attributes; or a number
        /// fails to convert. E.g. Index="10" and Value="5" give Index 16 and Value 5.
        /// </summary>
        public static ELSAVIAObjectDriveParameter FromXml(XmlNode node)
        {
            if (node == null) { return null; }
            ELSAVIAObjectDriveParameter mPar = null;

            try
            {
                XmlAttribute aName = node.Attributes["Name"];
                XmlAttribute aIndex = node.Attributes["Index"];
                XmlAttribute aValue = node.Attributes["Value"];
                XmlAttribute aMinValue = node.Attributes["MinValue"];
                XmlAttribute aMaxValue = node.Attributes["MaxValue"];

                mPar = new ELSAVIAObjectDriveParameter();
                mPar.Name = aName.Value;
                // Index is parsed in base 16; the other three numbers are parsed as decimal using
                // the current culture.
                mPar.Index = Convert.ToInt32(aIndex.Value, 16);
                mPar.Value = Convert.ToInt32(aValue.Value);
                mPar.MinValue = Convert.ToInt32(aMinValue.Value);
                mPar.MaxValue = Convert.ToInt32(aMaxValue.Value);
            }
            catch
            {
                mPar = null;
            }

            return mPar;
        }

        public void ToXml(PxXmlOutput output)
        {
            // Index is written with the "X" format, e.g. 16 becomes "10"; the other values use the
            // plain ToString of the current culture.
            output.Node("Parameter").
                Attribute("Name", this.Name).
                Attribute("Index", this.Index.ToString("X")).
                Attribute("Value", this.Value.ToString()).
                Attribute("MinValue", this.MinValue.ToString()).
                Attribute("MaxValue", this.MaxValue.ToString());
        }

        #endregion
    }
}
