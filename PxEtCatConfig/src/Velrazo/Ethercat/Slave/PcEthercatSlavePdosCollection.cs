/*
 * A plain List of PxEthercatSlavePdo with only a default constructor.
 */
using System.Collections.Generic;

namespace Velrazo.Ethercat.Slave
{
    public class PcEthercatSlavePdosCollection : List<PxEthercatSlavePdo>
    {
        public PcEthercatSlavePdosCollection() 
            : base()
        { 

        }
    }
}
