/*
 * A plain List of PxEthercatSlavePdoEntry with only a default constructor.
 */
using System.Collections.Generic;

namespace Velrazo.Ethercat.Slave
{
	public class PxEthercatSlavePdoEntriesCollection : List<PxEthercatSlavePdoEntry>
	{
        public PxEthercatSlavePdoEntriesCollection() 
            : base()
        { 

        }
   }
}
