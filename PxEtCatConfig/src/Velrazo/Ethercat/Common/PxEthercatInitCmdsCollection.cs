/*
 * A plain List of PxEthercatInitCmd with only a default constructor.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Velrazo.Ethercat.Common
{
	public class PxEthercatInitCmdsCollection : List<PxEthercatInitCmd>
	{
        public PxEthercatInitCmdsCollection() 
            : base()
        { 
        }
    }
}
