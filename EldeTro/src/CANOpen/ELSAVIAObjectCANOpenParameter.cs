/*
 * A CANopen parameter: a mapped data entry plus a Value string that is written to the device.
 * FromXml reads a "Data" element, parses Dimension as plain decimal, and under project version
 * "1.0" stores the value with a "0x" prefix. ToString emits OBJ, NBYTE and VAL lines. A non-hex
 * value is first resolved through EldeTroService.Provider, which CreateCopFile sets, and then
 * converted to hex.
 */
using System;
using System.Xml;
using EldeTro.Utils;
using Velrazo.Core.Xml;

namespace EldeTro.CANOpen
{
	/// <summary>
	/// Summary description for ELSAVIAObjectCANOpenParameter.
	/// </summary>
	public class ELSAVIAObjectCANOpenParameter : ELSAVIAObjectCANOpenData
	{
		#region Construction

        public ELSAVIAObjectCANOpenParameter()
		{
			Value = "0";
        }

        /// <summary>
        /// Hides the base Clone rather than overriding it, so a call through a base-typed reference
        /// returns a base object without Value. ObjectName is not part of a parameter: it is not
        /// cloned, read or written here.
        /// </summary>
        public new ELSAVIAObjectCANOpenParameter Clone()
        {
            ELSAVIAObjectCANOpenParameter cln = new ELSAVIAObjectCANOpenParameter()
            {
                Name = this.Name,
                Index = this.Index,
                Subindex = this.Subindex,
                Dimension = this.Dimension,
                Value = this.Value
            };
            return cln;
        }

        /// <summary>
        /// Copies into this existing instance; a null source throws ApplicationException.
        /// </summary>
        public void CopyFrom( ELSAVIAObjectCANOpenParameter src )
		{
            if (src == null)
            {
                throw new System.ApplicationException("Invalid Parameter source");
            }

            this.Name = src.Name;
            this.Index = src.Index;
            this.Subindex = src.Subindex;
            this.Dimension = src.Dimension;
            this.Value = src.Value;
        }

		#endregion

        #region Public Properties

        public string Value
        {
            get;
            set;
        }

        /// <summary>
        /// True only when Value starts with "0x" in any case, e.g. "0x1F" or "0X1F"; "31", an empty
        /// string and null give false.
        /// </summary>
        public bool IsValueHexadecimal
        {
            get
            {
                if (string.IsNullOrEmpty(Value))
                    return false;
                else
                {
                    return Value.ToUpper().IndexOf("0X") == 0;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// edsData is not used. Example: Index "0x1017", Subindex "0x0", Dimension 2 and Value
        /// "1000" with no provider give "OBJ,h1017,h0", "NBYTE,2" and, since 1000 is 0x3E8,
        /// "VAL,h3E8".
        /// </summary>
        public string ToString(string indent, EldeTro.CANOpen.DeviceInfo.VTBCANOpenDeviceFile edsData)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string sIndex = this.Index.ToUpper().Replace("0X", "");
            string sSubIndex = this.Subindex.ToUpper().Replace("0X", "");

            sb.AppendFormat("{0}OBJ,h{1},h{2}\n", indent, sIndex, sSubIndex);
            sb.AppendFormat("{0}NBYTE,{1}\n", indent, this.Dimension);

            if (!this.IsValueHexadecimal)
            {
                string sValueFinal = this.Value;
                // The provider may map Value as a define name to its value; a null or empty result
                // falls back to the raw Value.
                if (EldeTroService.Provider != null)
                {
                    sValueFinal = EldeTroService.Provider.GetDefineValue(this.Value);
                    if (string.IsNullOrEmpty(sValueFinal))
                        sValueFinal = this.Value;
                }
                // The resolved text must be a decimal integer; otherwise Convert.ToInt32 throws,
                // and nothing here catches it.
                int iX = Convert.ToInt32(sValueFinal);
                sValueFinal = iX.ToString("X");
                sb.AppendFormat("{0}VAL,h{1:X}\n", indent, sValueFinal);
            }
            else
            {
                // A hex value only loses its prefix and is uppercased; it is not checked to be
                // numeric.
                string sX = this.Value.ToUpper().Replace("0X", "");
                sb.AppendFormat("{0}VAL,h{1:X}\n", indent, sX);
            }

            return sb.ToString();
        }

        public override bool FromXml(XmlNode node, string version)
        {
            if (node == null)
                return false;

            if (node.Name != "Data")
                return false;

            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.Name == "Name")
                {
                    Name = n.InnerText;
                }
                else if (n.Name == "Index")
                {
                    try
                    {
                        if (n.InnerText.ToUpper().IndexOf("0X") == 0)
                        {
                            Index = n.InnerText;
                        }
                        else
                        {
                            Index = "0x" + n.InnerText;
                        }
                    }
                    catch
                    {
                        Index = "0";
                    }
                }
                else if (n.Name == "Subindex")
                {
                    try
                    {
                        if (n.InnerText.ToUpper().IndexOf("0X") == 0)
                        {
                            Subindex = n.InnerText;
                        }
                        else
                        {
                            Subindex = "0x" + n.InnerText;
                        }
                    }
                    catch
                    {
                        Subindex = "0";
                    }
                }
                else if (n.Name == "Dimension")
                {
                    try
                    {
                        // Unlike the base class, Dimension is read as a plain decimal integer,
                        // matching the decimal text ToXml writes.
                        Dimension = Convert.ToInt32(n.InnerText);
                    }
                    catch
                    {
                        Dimension = 0;
                    }
                }
                else if (n.Name == "Value")
                {                   
                    try
                    {
                        // Empty text becomes "0". Under version "1.0" the text is uppercased and
                        // given a prefix if it lacks one: "ff" becomes "0xFF" and "0x1a" becomes
                        // "0X1A". Under other versions it is kept as written, so "255" stays
                        // decimal and ToString converts it.
                        if (string.IsNullOrEmpty(n.InnerText))
                        {
                            Value = "0";
                        }
                        else if (version == "1.0")
                        {
                            string sVal = n.InnerText.ToUpper();
                            if (sVal.IndexOf("0X") == 0)
                            {
                                Value = sVal;
                            }
                            else
                            {
                                Value = "0x" + sVal;
                            }                            
                        }
                        else
                        {
                            Value = n.InnerText;
                        }
                    }
                    catch
                    {
                        Value = "0";
                    }
                }
            }
            return true;
        }

        public override bool ToXml(PxXmlOutput output)
        {
            if (output == null)
                return false;

            output.Node("Data").Within()
                    .Node("Name").InnerText(this.Name)
                    .Node("Index").InnerText(this.Index)
                    .Node("Subindex").InnerText(this.Subindex)
                    .Node("Dimension").InnerText(this.Dimension.ToString())
                    .Node("Value").InnerText(this.Value)
                    .EndWithin();

            return true;
        }

        #endregion
    }
}
