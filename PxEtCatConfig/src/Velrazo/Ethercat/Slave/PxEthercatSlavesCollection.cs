/*
 * A plain List of PxEthercatSlave with only a default constructor.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlavesCollection : List<PxEthercatSlave>
	{
        public PxEthercatSlavesCollection() : base()
        { 
        }
   }
}
