/*
 * Holds the two configuration-timeout settings of a CANopen node: a repetition count and a
 * timeout, both kept as strings with defaults "3" and "500". Clone and CopyFrom copy both values.
 * FromXml and ToXml read and write them as a "CfgTimeout" element. ToString emits them as one
 * "CFGTO" text line.
 */
using System;
using System.Xml;
using EldeTro.CANOpen.DeviceInfo;
using Velrazo.Core.Xml;

namespace EldeTro.CANOpen
{
	/// <summary>
	/// Summary description for ELSAVIAObjectCANOpenCfgTo.
	/// </summary>
	public class ELSAVIAObjectCANOpenCfgTo
    {
        #region Construction

        public ELSAVIAObjectCANOpenCfgTo()
        {
            // These defaults stay in place when the XML has no matching child, because FromXml
            // only overwrites the children it finds.
            Ripetitions = "3";
            Timeout = "500";
        }

        public ELSAVIAObjectCANOpenCfgTo Clone()
        {
            ELSAVIAObjectCANOpenCfgTo clone = new ELSAVIAObjectCANOpenCfgTo()
            {
                Ripetitions = this.Ripetitions,
                Timeout = this.Timeout
            };
            return clone;
        }

        /// <summary>
        /// Copies into this existing instance instead of replacing it, so every holder of this
        /// object sees the new values; a null source throws ApplicationException.
        /// </summary>
        public void CopyFrom( ELSAVIAObjectCANOpenCfgTo src )
		{
            if (src == null)
            {
                throw new ApplicationException("Invalid ConfigTime");
            }

            this.Ripetitions = src.Ripetitions;
            this.Timeout = src.Timeout;
		}

        #endregion

		#region Public Properties

		public string Ripetitions
        {
            get;
            set;
        }
        
		public string Timeout
        {
            get;
            set;
        }		       

		#endregion

	
		#region Public Methods

        /// <summary>
        /// Returns false and changes nothing when the node is null or not named "CfgTimeout";
        /// unknown children are ignored and a repeated child leaves the last value read.
        /// </summary>
        public bool FromXml(XmlNode node)
		{  
			
			if(node == null)
				return false;

			if(node.Name != "CfgTimeout")
				return false;

			foreach(XmlNode n in node.ChildNodes)
			{
				if (n.Name == "Ripetitions")
				{
					try
					{ 
                        Ripetitions = n.InnerText;
					}
					catch
					{
                        Ripetitions = "3";
					}
				}
				else if (n.Name == "Timeout")
				{
					try
					{ 
                        Timeout = n.InnerText;
					}
					catch
					{
                        // The fallback here is "1000", while a new instance starts at "500".
                        Timeout = "1000";
					}
                }
            }
			
			return true;
		}
        
		public bool ToXml(PxXmlOutput output)
		{
			if ( output == null )
				return false;

            output.Node("CfgTimeout").Within()
                .Node("Ripetitions").InnerText(Ripetitions)
                .Node("Timeout").InnerText(Timeout)
                .EndWithin();
			return true;
		}

        /// <summary>
        /// edsData is not used. With indent "\t", Ripetitions "3" and Timeout "500" the result is
        /// "\tCFGTO,3,500\n"; the strings are written as stored, without any check.
        /// </summary>
        public string ToString(string indent, VTBCANOpenDeviceFile edsData)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("{0}CFGTO,{1},{2}\n", indent, this.Ripetitions, this.Timeout);
            return sb.ToString();
        }
		
		#endregion
	}
}
