/*
 * Describes one mapped CANopen object entry: a name, an object name, an index and subindex held as
 * "0x"-prefixed hex strings, and a size in bytes. FromXml reads a "Data" element and adds the
 * prefix where it is missing; ToXml writes the same fields back. ToString emits the text lines
 * VCB, OBJECT and LEN. The XML and text methods are virtual, and the parameter subclass overrides
 * them.
 */
using System;
using System.Xml;
using EldeTro.Utils;
using Velrazo.Core.Xml;

namespace EldeTro.CANOpen
{
	/// <summary>
	/// Summary description for ELSAVIAObjectCANOpenData.
	/// </summary>
	public class ELSAVIAObjectCANOpenData
	{
		#region Construction

        public ELSAVIAObjectCANOpenData()
		{
			Name = "";
			ObjectName = "";
			// The defaults have no "0x" prefix; only FromXml adds one, so objects that are never
			// loaded keep the bare "0".
			Index = "0";
			Subindex = "0";
            Dimension = 0;
        }

        public ELSAVIAObjectCANOpenData Clone()
        {
            ELSAVIAObjectCANOpenData clone = new ELSAVIAObjectCANOpenData()
            {
                Name = this.Name,
                ObjectName = this.ObjectName,
                Index = this.Index,
                Subindex = this.Subindex,
                Dimension = this.Dimension
            };
            return clone;
        }

		#endregion

		#region Public Properties

        public string Name
        {
            get;
            set;
        }
        
		public string ObjectName
        {
            get;
            set;
        }
        
		public string Index
        {
            get;
            set;
        }
        
		public string Subindex
        {
            get;
            set;
        }
        
		public int Dimension
        {
            get;
            set;
        }

		#endregion
		
		#region Public Methods

        /// <summary>
        /// version is not used here; it is in the signature so overrides such as the parameter's
        /// FromXml can use it. Returns false for a null node or a node not named "Data", and
        /// ignores unknown children.
        /// </summary>
        public virtual bool FromXml(XmlNode node, string version)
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
                else if (n.Name == "ObjectName")
                {
                    ObjectName = n.InnerText;
                }
                else if (n.Name == "Index")
                {
                    try
                    {
                        // The prefix check ignores case: "1A00" becomes "0x1A00", and "0X1A00" is
                        // kept as written. Empty text becomes "0x".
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
                        // Any exception from the converter resets Dimension to 0 instead of
                        // aborting the whole load.
                        Dimension = VTBCANOpenDataConverter.StringToData(n.InnerText, 16);
                    }
                    catch
                    {
                        Dimension = 0;
                    }
                }
            }
            return true;
        }

        public virtual bool ToXml(PxXmlOutput output)
        {
            if (output == null)
                return false;

            output.Node("Data").Within()
                .Node("Name").InnerText(Name)
                .Node("ObjectName").InnerText(ObjectName)
                .Node("Index").InnerText(Index)
                .Node("Subindex").InnerText(Subindex)
                .Node("Dimension").InnerText(VTBCANOpenDataConverter.DataToString(this.Dimension))
                .EndWithin();

            return true;
        }

        /// <summary>
        /// Example: Name "Speed", Index "0x6040", Subindex "0x0", Dimension 2 and an empty indent
        /// give "VCB,Speed\n", "\t\tOBJECT,h6040,0\n" and "\t\tLEN,16\n".
        /// </summary>
        public virtual string ToString( string indent )
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("{0}VCB,{1}\n", indent, Name);

            string sValue = indent + "\t\t";
            // Removing the prefix and uppercasing leaves just the hex digits. Because sIndex and
            // sSubIndex are strings, the X format specifiers below have no effect and the digits
            // appear exactly as stored.
            string sIndex = Index.ToUpper().Replace("0X", "");
            string sSubIndex = Subindex.ToUpper().Replace("0X", "");
            
            sb.AppendFormat("{0}OBJECT,h{1:X04},{2:X}\n", sValue, sIndex, sSubIndex);
            // LEN is given in bits, so Dimension is multiplied by 8 (4 bytes gives 32).
            sb.AppendFormat("{0}LEN,{1}\n", sValue, Dimension * 8);
            return sb.ToString();
        }
        		
		#endregion
	}
}
