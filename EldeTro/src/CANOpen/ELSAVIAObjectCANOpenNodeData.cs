/*
 * Describes one CANopen node: its node number, axis id, EDS file name and start address. Each node
 * owns a configuration timeout, a PDO collection and a parameter collection. Those three are
 * created with the node and exposed without setters, so loading and copying change them in place,
 * and only Clone gives a node new ones. FromXml and ToXml map the node to a "CanOpen" element.
 * ToString writes a "NODO" line followed by the children's text at one tab of indent.
 * ELSAVIAObjectCANOpenNodesDataCollection holds nodes and sorts them by node number.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using EldeTro.CANOpen.DeviceInfo;
using Velrazo.Core.Xml;

namespace EldeTro.CANOpen 
{	
	/// <summary>
	/// Summary description for ELSAVIAObjectCANOpenNodeData.
	/// </summary>
	public class ELSAVIAObjectCANOpenNodeData
	{
		#region Construction

		public ELSAVIAObjectCANOpenNodeData()
		{               
        }
        
        public ELSAVIAObjectCANOpenNodeData Clone()
        {
            return Clone(true);
        }

        /// <summary>
        /// A node number of zero or less becomes 1 in the copy, so a node whose number failed to
        /// parse (-1) clones as node 1.
        /// </summary>
        public ELSAVIAObjectCANOpenNodeData Clone(bool updateCobId)
        {
			ELSAVIAObjectCANOpenNodeData o = new ELSAVIAObjectCANOpenNodeData();
            o.Node = this.Node;
            if (o.Node <= 0)
                o.Node = 1;
            o.EdsFile = this.EdsFile;
            o._cfgTimeout = this.CfgTimeout.Clone();
            o._parameters = this.Parameters.Clone();
            o._pdos = this.PDOs.Clone(updateCobId);
			return o;
		}

		#endregion
		#region Public Properties

        public int Node
        {
            get;
            set;
        }
        
		public int AxisId
        {
            get;
            set;
        }			
        
		public string EdsFile
        {
            get;
            set;
        }			

        public int StartAddr
        {
            get;
            set;
        }

        /// <summary>
        /// Callers change these sub-objects through the read-only properties, e.g. with CopyFrom or
        /// FromXml; only Clone assigns new instances to the fields.
        /// </summary>
        private ELSAVIAObjectCANOpenCfgTo _cfgTimeout = new ELSAVIAObjectCANOpenCfgTo();
        
		public ELSAVIAObjectCANOpenCfgTo CfgTimeout
		{
			get{return (_cfgTimeout);}
        }
        
		private ELSAVIAObjectCANOpenPDOCollection _pdos = new ELSAVIAObjectCANOpenPDOCollection();
		
		public ELSAVIAObjectCANOpenPDOCollection PDOs
		{
			get{return (_pdos);}
        }

		private ELSAVIAObjectCANOpenParametersCollection _parameters = new ELSAVIAObjectCANOpenParametersCollection();
		
		public ELSAVIAObjectCANOpenParametersCollection Parameters
		{
			get{return (_parameters);}
		}

		#endregion

		#region Public Methods

        /// <summary>
        /// Example for node 5: "NODO,5\n", then the CFGTO line, the PDO lines and the parameter
        /// lines, each at one tab of indent and in that order.
        /// </summary>
        public string ToString(VTBCANOpenDeviceFile edsData)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("NODO,{0}\n", this.Node.ToString());

            string sValue = "\t";
			//CfgTimeout			
            sb.Append(this.CfgTimeout.ToString(sValue, edsData));
            sb.Append(this.PDOs.ToString(sValue, edsData));            
            sb.Append(this.Parameters.ToString(sValue, edsData));            
            return sb.ToString();
        }

        /// <summary>
        /// Defaults to version "1.0", the version under which ELSAVIAObjectCANOpenParameter.FromXml
        /// stores plain values with a "0x" prefix.
        /// </summary>
        public bool FromXml(XmlNode node)
        {
            return this.FromXml(node, "1.0");
        }

		public bool FromXml(XmlNode node, string version)
		{   
            if (node == null)
                return false;

            // Returns false for a null node or a node not named "CanOpen". Children are merged
            // into the existing sub-objects rather than replacing them.
            if (node.Name != "CanOpen")
                return false;
            
			foreach(XmlNode n in node.ChildNodes)
			{
				if (n.Name == "Node")
				{
					try
					{ 
						// Non-numeric text sets Node to -1; a missing Node element keeps the
						// current value.
						Node = Convert.ToInt32(n.InnerText);
					}
					catch
					{
						Node = -1;
					}
				}
                else if (n.Name == "EdsFile")
				{ 
					EdsFile = n.InnerText;
				}
                else if (n.Name == "CfgTimeout")
				{
					CfgTimeout.FromXml(n);
				}
				else if (n.Name == "PDOs")
				{
					PDOs.FromXml(n, version);
				}
				else if (n.Name == "Parameters")
				{
					Parameters.FromXml( n, version);
				}
			}
			return true;
		}
        

		public bool ToXml(PxXmlOutput output)
		{
			if ( output == null )
				return false;

            // EdsFile is written before Node; FromXml accepts the children in any order.
            output.Node("CanOpen").Within()
                    .Node("EdsFile").InnerText(this.EdsFile)
					.Node("Node").InnerText(Node.ToString());
			this.CfgTimeout.ToXml(output);
            this.PDOs.ToXml(output);
            this.Parameters.ToXml(output);            
			output.EndWithin();
            // Returns true after writing, like the other ToXml methods.
            return true;
		}       
		
		public void CreateFromEds( string edsFile )
		{
			this.EdsFile = edsFile;				
		}

		/// <summary>
		/// Returns a clone of d. If this node has no PDOs, every PDO of the clone gets a COB ID
		/// calculated from the clone's node number. Otherwise only clone PDOs whose name matches
		/// one of this node's PDOs are recalculated, and they use this.Node; the other PDOs keep
		/// their cloned COB IDs.
		/// </summary>
		public ELSAVIAObjectCANOpenNodeData CreateFromData( ELSAVIAObjectCANOpenNodeData d, bool updateCobId)
		{
			ELSAVIAObjectCANOpenNodeData n = d.Clone( updateCobId);
            if (this.PDOs.Count <= 0)
            {
                foreach (ELSAVIAObjectCANOpenPDO nm in n.PDOs)
                {
                    nm.CobId = nm.CalculateCobId(n.Node);
                }
            }
            else
            {
                //update cob id
                foreach (ELSAVIAObjectCANOpenPDO nm in this.PDOs)
                {
                    ELSAVIAObjectCANOpenPDO nmIn = n.PDOs.Find(nm.Name);
                    if (nmIn != null)
                    {
                        nmIn.CobId = nmIn.CalculateCobId( this.Node );
                    }
                }
			}
			return n;
		}
		#endregion
	}
	
	/// <summary>
	/// Summary description for ELSAVIAObjectCANOpenNodesDataCollection.
	/// </summary>
    public class ELSAVIAObjectCANOpenNodesDataCollection : System.Collections.Generic.List<ELSAVIAObjectCANOpenNodeData>, 
		                                               System.Collections.Generic.IComparer<ELSAVIAObjectCANOpenNodeData>
    {
		#region Construction
		
		public ELSAVIAObjectCANOpenNodesDataCollection()
		{}
				
		#endregion

		#region Public Methods
		
		/// <summary>
		/// Linear search by node number; an empty collection gives false.
		/// </summary>
		public bool ContainsNode( int node )
		{
			if(Count<=0)
				return false;

			foreach(ELSAVIAObjectCANOpenNodeData n in this)
			{
				if(n.Node == node)
				{					
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Orders nodes by ascending Node, e.g. 5, 2, 9 become 2, 5, 9; a null on either side
		/// compares as equal.
		/// </summary>
		public int Compare( ELSAVIAObjectCANOpenNodeData x, ELSAVIAObjectCANOpenNodeData y )
		{
			if(x==null)
				return 0;
			if(y==null)
				return 0;		

			if(y.Node < x.Node )
				return 1;
			if(x.Node < y.Node )
				return -1;

			return 0;
		}
		
		/// <summary>
		/// Sorts with this collection as its own comparer; List.Sort is not stable, so nodes with
		/// equal numbers may swap places.
		/// </summary>
		public void Sort()
		{
			this.Sort( this );
		}
		
		#endregion
	}
}
