/*
 * A plain List of PxEthercatCyclicCmd with only a default constructor.
 */
using System.Collections.Generic;

namespace Velrazo.Ethercat.Cyclic
{
    public class PxEthercatCyclicCmdsCollection : List<PxEthercatCyclicCmd>
    {
        public PxEthercatCyclicCmdsCollection() 
            : base()
        { 

        }
    }
}
