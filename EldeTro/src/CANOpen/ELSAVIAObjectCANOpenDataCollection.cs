/*
 * A list of mapped object entries with a NoMap flag. Clone and CopyFrom make deep copies, so two
 * collections never share entry objects. FromXml and ToXml use an "Nmaps" element that holds the
 * flag and one "Data" element per entry. ToString writes an NMAP count line followed by each
 * entry's own text lines.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using EldeTro.CANOpen.DeviceInfo;
using Velrazo.Core.Xml;

namespace EldeTro.CANOpen 
{	
	/// <summary>
	/// Summary description for ELSAVIAObjectCANOpenDataCollection.
	/// </summary>
	public class ELSAVIAObjectCANOpenDataCollection : List<ELSAVIAObjectCANOpenData>
    {        
		#region Construction

		public ELSAVIAObjectCANOpenDataCollection()
		{
        }

        /// <summary>
        /// When true, the text output reports "NMAP,0", although the entries are still listed after
        /// that line.
        /// </summary>
        public bool NoMap
        {
            get;
            set;
        }
        
		#endregion

		#region Public Methods

        /// <summary>
        /// mode is not used; the result is the sum of every entry's Dimension, e.g. entries of 2, 4
        /// and 1 bytes give 7, and an empty list gives 0.
        /// </summary>
        public int GetByteData( PDOModality mode )
        {
            int iRet = 0;
            foreach (ELSAVIAObjectCANOpenData o in this)
            {
                iRet += o.Dimension;
            }
            return iRet;
        }

        public ELSAVIAObjectCANOpenDataCollection Clone()
        {
            ELSAVIAObjectCANOpenDataCollection cln = new ELSAVIAObjectCANOpenDataCollection()
            {
                NoMap = this.NoMap
            };

            foreach (ELSAVIAObjectCANOpenData o in this)
            {
                ELSAVIAObjectCANOpenData obj = o.Clone();
                cln.Add(obj);
            }
            return cln;
        }
        
		/// <summary>
		/// The new entry is named "?" and appended, then returned so the caller can fill it in.
		/// </summary>
		public ELSAVIAObjectCANOpenData AddNew()
		{
            ELSAVIAObjectCANOpenData o = new ELSAVIAObjectCANOpenData();
			o.Name = "?";
			this.Add( o );
			return o;
		}

		/// <summary>
		/// Clears this list first, then copies NoMap and a clone of each source entry.
		/// </summary>
		public void CopyFrom( ELSAVIAObjectCANOpenDataCollection src )
		{
			this.Clear();

			NoMap = src.NoMap;
			foreach(ELSAVIAObjectCANOpenData n in src)
            {
                Add(n.Clone());                
			}					
		}

        public virtual string ToString(string indent, VTBCANOpenDeviceFile edsData)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // NMAP value: NoMap true gives 0. With EDS data whose GranularityValue is 0 it also
            // gives 0. Otherwise it gives Count, e.g. 3 entries with granularity 8 give "NMAP,3".
            if (NoMap != true)
            {
                if (edsData != null)
                {
                    int iGran = edsData.GranularityValue;
                    if (iGran == 0)
                    {
                        sb.AppendFormat("{0}NMAP,{1}\n", indent, iGran);
                    }
                    else
                    {
                        sb.AppendFormat("{0}NMAP,{1}\n", indent, Count.ToString());
                    }

                }
                else
                {
                    sb.AppendFormat("{0}NMAP,{1}\n", indent, Count.ToString());
                }
            }
            else
            {
                sb.AppendFormat("{0}NMAP,0\n", indent);
            }

            if (Count > 0)
            {
                // Entries are indented two tabs deeper than the NMAP line, and each entry indents
                // its OBJECT and LEN lines by two tabs more.
                string sValue = indent + "\t\t";
                foreach (ELSAVIAObjectCANOpenData n in this)
                {
                    sb.Append(n.ToString(sValue));
                }
            }
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns false for a null node or one not named "Nmaps". Entries are appended to the
        /// existing list, not to a cleared one. Any child other than NoMap is parsed as an entry
        /// and kept only if it is a "Data" element. Convert.ToBoolean accepts only "True" or
        /// "False" (any case), and any other text throws here uncaught.
        /// </summary>
        public bool FromXml(XmlNode node, string version)
		{
			if(node == null)
				return false;
			
			if(node.Name != "Nmaps")
				return false;
			
			foreach(XmlNode n in node.ChildNodes)
			{
				if (n.Name == "NoMap")
				{
					NoMap = Convert.ToBoolean(n.InnerText);
				}
				else
				{
                    ELSAVIAObjectCANOpenData o = new ELSAVIAObjectCANOpenData();
					if(o.FromXml(n, version))
					{
						this.Add(o);
					}
				}
			}
			return true;
		}
        
		public bool ToXml(PxXmlOutput output)
		{
			if ( output == null )
				return false;

            // NoMap is written before the entries; FromXml accepts the children in any order.
            output.Node("Nmaps").Within()
                .Node("NoMap").InnerText(NoMap.ToString());
            foreach (ELSAVIAObjectCANOpenData n in this)
			{
				n.ToXml( output );
			}			
            output.EndWithin();
			return true;
        }
        
        #endregion	    
    }      
}
