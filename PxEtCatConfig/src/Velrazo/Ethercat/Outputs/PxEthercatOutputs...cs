/*
 * Holds a list of variables. Because the list has no XmlIgnore, XmlSerializer writes the list
 * itself as one wrapping element.
 */
using System.Xml.Serialization;
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Outputs
{
    public class PxEthercatOutputs
    {
        public PxEthercatOutputs()
        {
            Variables = new PxEthercatVariablesCollection();
        }

        public PxEthercatVariablesCollection Variables { get; set; }
    }
}
