/*
 * One direction of the process image: a byte size plus variables, exposed to XML only as repeated
 * Variable elements.
 */
using System.Xml.Serialization;
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.ProcessImage
{
    public class PxEthercatProcessIO
    {
        /// <summary>
        /// This is the protected store behind Variable. The getter returns a copy, so outside code
        /// can change the list only by assigning a whole array.
        /// </summary>
        protected PxEthercatVariablesCollection _variables;
        
        public PxEthercatProcessIO()
        {
            _variables = new PxEthercatVariablesCollection();
        }

        public string ByteSize { get; set; }
        
        [XmlElement()]
        public PxEthercatVariable[] Variable
        {
            get { return _variables.ToArray(); }
            set
            {
                _variables.Clear();
                if (value != null)
                    _variables.AddRange(value);
            }

        }
    }
}
