/*
 * Gathers CANopen information objects and derives configuration output from them. GetNodesData
 * keeps only enabled items, keeps the first item per node number, applies the Conditions filter
 * and sorts the result by node. CreateCopFile, CalculateCANOpenAddr and NodesCount build on that
 * list. GetDefineVars makes its own selection and prints each node's StartAddr, which
 * CalculateCANOpenAddr assigns, so addresses should be calculated before defines are generated.
 * The PDO counting methods walk the items directly, take the first item with PDOs for each node,
 * and ignore Conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EldeTro;
using EldeTro.CANOpen.DeviceInfo;
using Velrazo.Core.Xml;

namespace EldeTro.CANOpen
{
    /// <summary>
    /// Summary description for VTBCANOpenInfo.
    /// </summary>
    public class VTBCANOpenInfo : List<IVTBCANOpenInfo>
    {
        #region Construction        

        public VTBCANOpenInfo()
        {            
        }

        #endregion
    }

    /// <summary>
    /// Summary description for ELSAVIAObjectCANOpenManager.
    /// </summary>
    public class ELSAVIAObjectCANOpenManager : List<IVTBCANOpenInfo>
    {
        #region Construction

        public ELSAVIAObjectCANOpenManager() : this("1.0")
		{			
        }

		public ELSAVIAObjectCANOpenManager( string prjVersion )
		{			
			ProjectVersion = prjVersion;
			// Default filter used by GetNodesData until a caller assigns Conditions.
			Conditions = new[] { "" };
        }

        #endregion
        
		#region Public Properties
		
		public string ProjectVersion
		{
			get;
			set;
		}
        
		public string[] Conditions
        {
            get;
            set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Prefix of each define that GetDefineVars emits.
        /// </summary>
        public const string CAN_CFG_DEF = "CANOPEN_CFG_NODE_";
        
        /// <summary>
        /// Keeps an enabled item only if no item already kept has the same node and HasCondition
        /// accepts it. An item rejected by its conditions does not block a later item with the same
        /// node. Each kept node adds "\nCANOPEN_CFG_NODE_&lt;node&gt; as &lt;StartAddr&gt;", in
        /// list order and unsorted; with no match the result is "".
        /// </summary>
        public string GetDefineVars(string[] conditions)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
			List<IVTBCANOpenInfo> finals = new List<IVTBCANOpenInfo>();
			foreach(IVTBCANOpenInfo n in this)
			{
				if (n.IsCANOpenCfgEnabled)
				{
					IVTBCANOpenInfo t = n;
					foreach(IVTBCANOpenInfo f in finals)
					{
						if(f.CANOpenData.Node == n.CANOpenData.Node)
						{
							t = null;
							break;
						}						
					}
                    if (t != null && t.HasCondition(conditions))
                        finals.Add( t );
				}
			}

            foreach (IVTBCANOpenInfo n in finals)
            {
                sb.AppendFormat("\n{0}{1} as {2}", CAN_CFG_DEF, n.CANOpenData.Node, n.CANOpenData.StartAddr);
            }            
            return sb.ToString();
        }
              
        /// <summary>
        /// Sets the shared provider first, because ELSAVIAObjectCANOpenParameter.ToString reads
        /// EldeTroService.Provider to resolve define names while the nodes are written.
        /// </summary>
        public void CreateCopFile( string pth, IPxProtocolProvider prov )
        {
            EldeTroService.Provider = prov;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            VTBCANOpenDevicesDefinitionsManager edsMng = VTBCANOpenDevicesDefinitionsManager.Instance;
            
            ELSAVIAObjectCANOpenNodesDataCollection nodes = GetNodesData();
            if (nodes.Count > 0)
            {
                foreach (ELSAVIAObjectCANOpenNodeData n in nodes)
                {
                    // The EDS definition is looked up by each node's EdsFile name and passed to
                    // the node's text output.
                    VTBCANOpenDeviceFile eds = edsMng.FindDefinitionsData(n.EdsFile);
                    sb.Append(n.ToString(eds));
                }
            }
            // StreamWriter(path) overwrites an existing file; an empty node list yields an empty
            // file.
            System.IO.StreamWriter sr = new System.IO.StreamWriter(pth);
            sr.Write(sb.ToString());
            sr.Flush();
            sr.Close();
        }

        /// <summary>
        /// Byte total of the last CalculateCANOpenAddr run; it is reset at the start of every call.
        /// </summary>
        protected int _addrCan = 0;

        /// <summary>
        /// Walks the sorted node list and advances two counters by the same byte counts: addr, the
        /// caller's running address, which is returned through ref, and _addrCan, which restarts at
        /// 0 and is returned. Example: one Fast PDO with Flags 0x02 and 2 mapped entries takes
        /// 5+1+1+2×4=15 bytes. Timeout and retries add 2, and one parameter with Dimension 2 adds
        /// 4+2=6, so starting at addr 100 the call returns 23 and leaves addr at 123.
        /// </summary>
        public int CalculateCANOpenAddr(ref int addr)
        {
            ELSAVIAObjectCANOpenNodesDataCollection nodes = GetNodesData();
            this._addrCan = 0;
            for (short i = 0; i < nodes.Count; i++)
            {
                // The node number is overwritten with the current absolute addr, while StartAddr
                // below is relative to the start of this call.
                nodes[i].Node = addr;
                // The node's block starts here, before its PDOs, timeout and parameters.
                nodes[i].StartAddr = this._addrCan;
                for (short j = 0; j < nodes[i].PDOs.Count; j++)
                {
                    PDOModality mode = nodes[i].PDOs[j].Mode;
                    // PDOs in these modes take no space.
                    if (mode == PDOModality.Manual || mode == PDOModality.NotConfigured || mode == PDOModality.Disabled)
                        continue;

                    //control word
                    addr = addr + 1;
                    this._addrCan += 1;

                    //status
                    addr = addr + 2;
                    this._addrCan += 2;

                    //cobid
                    addr = addr + 2;
                    this._addrCan += 2;

                    //transmission type
                    if ((nodes[i].PDOs[j].Pcfg.Flags & 0x02) != 0)
                    {
                        addr = addr + 1;
                        this._addrCan += 1;
                    }

                    if((nodes[i].PDOs[j].Pcfg.Flags & 0x04) != 0)
                    {
                        addr = addr + 2;
                        this._addrCan += 2;
                    }

                    if((nodes[i].PDOs[j].Pcfg.Flags & 0x08) != 0)
                    {
                        addr = addr + 2;
                        this._addrCan += 2;
                    }

                    //nMaps
                    addr = addr + 1;
                    this._addrCan += 1;

                    // Each mapped entry costs 4 bytes whatever its Dimension.
                    for (short imap = 0; imap < nodes[i].PDOs[j].Nmap.Count; imap++)
                    {
                        //index
                        addr = addr + 2;
                        this._addrCan += 2;

                        //subIndex 
                        addr = addr + 1;
                        this._addrCan += 1;

                        //dimension
                        addr = addr + 1;
                        this._addrCan += 1;

                    }//imap

                }//j, pdo

                //Configuration Timeout
                addr = addr + 1;
                this._addrCan += 1;

                //Configuration Timeout Retries
                addr = addr + 1;
                this._addrCan += 1;

                for (short ipar = 0; ipar < nodes[i].Parameters.Count; ipar++)
                {
                    addr = addr + 2;
                    this._addrCan += 2;//index

                    addr = addr + 1;
                    this._addrCan += 1;//subindex

                    addr = addr + 1;
                    this._addrCan += 1;

                    // One value byte per byte of Dimension, capped at 4: Dimension 0 adds none, 3
                    // adds 3, and 8 adds 4.
                    if (nodes[i].Parameters[ipar].Dimension >= 1)
                    {
                        addr = addr + 1;
                        this._addrCan += 1;//byte val
                    }

                    if (nodes[i].Parameters[ipar].Dimension >= 2)
                    {
                        addr = addr + 1;
                        this._addrCan += 1;//byte val
                    }

                    if (nodes[i].Parameters[ipar].Dimension >= 3)
                    {
                        addr = addr + 1;
                        this._addrCan += 1;//byte val
                    }

                    if (nodes[i].Parameters[ipar].Dimension >= 4)
                    {
                        addr = addr + 1;
                        this._addrCan += 1;//byte val
                    }

                }//ipar , parameters
            }
            return this._addrCan;
        }

        /// <summary>
        /// Always clears the list first, so a null argument leaves the manager empty.
        /// </summary>
        public void UpdateFromObjects( VTBCANOpenInfo objs )
        {
            Clear();
            if (objs == null)
                return;

            foreach (IVTBCANOpenInfo n in objs)
                AddObject( n );
        }

        /// <summary>
        /// Null items and items that Contains already finds are skipped, so one object is never
        /// listed twice.
        /// </summary>
        public void AddObject(IVTBCANOpenInfo obj)
        {
            if (obj == null)
                return;

            if (Contains(obj))
                return;

            Add(obj);
        }
				
		/// <summary>
		/// An item is added when no node with its number is already present and either filter is
		/// empty or null, or when any manager condition appears in the item's Conditions. The final
		/// sort puts nodes in ascending node order.
		/// </summary>
		public ELSAVIAObjectCANOpenNodesDataCollection GetNodesData()
		{
			ELSAVIAObjectCANOpenNodesDataCollection nodes = new ELSAVIAObjectCANOpenNodesDataCollection();
			foreach(IVTBCANOpenInfo n in this)
			{
				if (n.IsCANOpenCfgEnabled)
				{
					if(!nodes.ContainsNode(n.CANOpenData.Node))
						if ((Conditions == null)||
							(n.Conditions.Length == 0)||
							(Conditions.Length == 0))
							nodes.Add(n.CANOpenData);
						else
						{
							foreach(string cd in Conditions)
							{
                                if (n.Conditions.Contains(cd))
                                {
									nodes.Add(n.CANOpenData);
									break;
								}
							}							
						}
				}
			}
			nodes.Sort();
			return nodes;
        }
        
		/// <summary>
		/// Rebuilds the whole filtered node list on every read.
		/// </summary>
		public int NodesCount
		{
			get
			{
                return GetNodesData().Count;
            }
        }

        /// <summary>
        /// Counts TX PDOs in Fast mode. Only the first enabled item with PDOs counts for each node
        /// number; an item with no PDOs does not claim its node, so a later item with that node can
        /// still be counted. The five methods below follow the same pattern with a different type
        /// and mode.
        /// </summary>
        public int GetFastTXPDOConfigured()
        {
            if (Count <= 0)
                return 0;

            int iRet = 0;
            List<int> nodes = new List<int>();
            foreach (IVTBCANOpenInfo o in this)
            {
                if (o.IsCANOpenCfgEnabled)
                {
                    if (o.CANOpenData.PDOs.Count > 0)
                    {
                        if (!nodes.Contains(o.CANOpenData.Node))
                        {
                            nodes.Add(o.CANOpenData.Node);
                            foreach (ELSAVIAObjectCANOpenPDO n in o.CANOpenData.PDOs)
                            {
                                if (n.PdoType == PDOType.TX && n.Mode == PDOModality.Fast)
                                {
                                    iRet++;
                                }
                            }
                        }
                    }
                }
            }
            return iRet;
        }

        public int GetFastRXPDOConfigured()
        {
            if (Count <= 0)
                return 0;

            int iRet = 0;
            List<int> nodes = new List<int>();
            foreach (IVTBCANOpenInfo o in this)
            {
                if (o.IsCANOpenCfgEnabled)
                {
                    if (o.CANOpenData.PDOs.Count > 0)
                    {
                        if (!nodes.Contains(o.CANOpenData.Node))
                        {
                            nodes.Add(o.CANOpenData.Node);
                            foreach (ELSAVIAObjectCANOpenPDO n in o.CANOpenData.PDOs)
                            {
                                if (n.PdoType == PDOType.RX && n.Mode == PDOModality.Fast)
                                {
                                    iRet++;
                                }
                            }
                        }
                    }
                }
            }
            return iRet;
        }

        public int GetSlowTXPDOConfigured()
        {
            if (Count <= 0)
                return 0;

            int iRet = 0;
            List<int> nodes = new List<int>();
            foreach (IVTBCANOpenInfo o in this)
            {
                if (o.IsCANOpenCfgEnabled)
                {
                    if (o.CANOpenData.PDOs.Count > 0)
                    {
                        if (!nodes.Contains(o.CANOpenData.Node))
                        {
                            nodes.Add(o.CANOpenData.Node);
                            foreach (ELSAVIAObjectCANOpenPDO n in o.CANOpenData.PDOs)
                            {
                                if (n.PdoType == PDOType.TX && n.Mode == PDOModality.Slow)
                                {
                                    iRet++;
                                }
                            }
                        }
                    }
                }
            }
            return iRet;
        }

        public int GetSlowRXPDOConfigured()
        {
            if (Count <= 0)
                return 0;

            int iRet = 0;
            List<int> nodes = new List<int>();
            foreach (IVTBCANOpenInfo o in this)
            {
                if (o.IsCANOpenCfgEnabled)
                {
                    if (o.CANOpenData.PDOs.Count > 0)
                    {
                        if (!nodes.Contains(o.CANOpenData.Node))
                        {
                            nodes.Add(o.CANOpenData.Node);
                            foreach (ELSAVIAObjectCANOpenPDO n in o.CANOpenData.PDOs)
                            {
                                if (n.PdoType == PDOType.RX && n.Mode == PDOModality.Slow)
                                {
                                    iRet++;
                                }
                            }
                        }
                    }
                }
            }
            return iRet;
        }

        public int GetSoftTXPDOConfigured()
        {
            if (Count <= 0)
                return 0;

            int iRet = 0;
            List<int> nodes = new List<int>();
            foreach (IVTBCANOpenInfo o in this)
            {
                if (o.IsCANOpenCfgEnabled)
                {
                    if (o.CANOpenData.PDOs.Count > 0)
                    {
                        if (!nodes.Contains(o.CANOpenData.Node))
                        {
                            nodes.Add(o.CANOpenData.Node);
                            foreach (ELSAVIAObjectCANOpenPDO n in o.CANOpenData.PDOs)
                            {
                                if (n.PdoType == PDOType.TX && n.Mode == PDOModality.Soft)
                                {
                                    iRet++;
                                }
                            }
                        }
                    }
                }
            }
            return iRet;
        }

        public int GetSoftRXPDOConfigured()
        {
            if (Count <= 0)
                return 0;

            int iRet = 0;
            List<int> nodes = new List<int>();
            foreach (IVTBCANOpenInfo o in this)
            {
                if (o.IsCANOpenCfgEnabled)
                {
                    if (o.CANOpenData.PDOs.Count > 0)
                    {
                        if (!nodes.Contains(o.CANOpenData.Node))
                        {
                            nodes.Add(o.CANOpenData.Node);
                            foreach (ELSAVIAObjectCANOpenPDO n in o.CANOpenData.PDOs)
                            {
                                if (n.PdoType == PDOType.RX && n.Mode == PDOModality.Soft)
                                {
                                    iRet++;
                                }
                            }
                        }
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Sums the Dimension of every mapped entry in TX or RX PDOs whose mode is Fast or Soft,
        /// using the same one-item-per-node rule. E.g. a Fast TX with entries of 2 and 2 bytes and
        /// a Soft RX with 4 bytes give 8.
        /// </summary>
        public int GetFastPDOByteDimension()
        {
            if (Count <= 0)
                return 0;

            int iRet = 0;
            List<int> nodes = new List<int>();
            foreach (IVTBCANOpenInfo o in this)
            {
                if (o.IsCANOpenCfgEnabled)
                {
                    if (o.CANOpenData.PDOs.Count > 0)
                    {
                        if (!nodes.Contains(o.CANOpenData.Node))
                        {
                            nodes.Add(o.CANOpenData.Node);
                            foreach (ELSAVIAObjectCANOpenPDO n in o.CANOpenData.PDOs)
                            {
                                if (n.PdoType == PDOType.TX || n.PdoType == PDOType.RX)
                                {
                                    if (n.Mode == PDOModality.Fast || n.Mode == PDOModality.Soft)
                                    {
                                        foreach (ELSAVIAObjectCANOpenData t in n.Nmap)
                                        {
                                            iRet += t.Dimension;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return iRet;
        }
        #endregion

    }    
}
