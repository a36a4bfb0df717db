/*
 * A plain List of PxEthercatVariable with only a default constructor.
 */
using System.Collections.Generic;

namespace Velrazo.Ethercat.Common
{
    public class PxEthercatVariablesCollection : List<PxEthercatVariable>
    {
        public PxEthercatVariablesCollection() 
            : base()
        { 

        }
    }
}
