/*
 * The whole network configuration: master, slaves, cyclic commands and process image, each one
 * created in the constructor.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Velrazo.Ethercat.Cyclic;
using Velrazo.Ethercat.Master;
using Velrazo.Ethercat.Outputs;
using Velrazo.Ethercat.ProcessImage;
using Velrazo.Ethercat.Slave;

namespace Velrazo.Ethercat
{
	public class PxEthercatConfig
	{
		public PxEthercatConfig()
		{
            Master	= new PxEthercatMaster();
			Slaves	= new PxEthercatSlavesCollection();
            Cyclic  = new PxEthercatCyclic();
            ProcessImage    = new PxEthercatProcessImage();
		}

		public PxEthercatMaster				Master { get; set; }

		/// <summary>
		/// This is the working slave list. XmlIgnore makes the serializer use SlaveXml, so slaves
		/// appear as repeated Slave elements directly under this node, without a wrapper.
		/// </summary>
		[XmlIgnore]
		public PxEthercatSlavesCollection	Slaves { get; set; }

		[XmlElement("Slave")]
		public PxEthercatSlave[] SlaveXml
		{
			get { return Slaves.ToArray(); }
			set
			{
				// Clears and then adds, so deserialization replaces the list; a null array leaves
				// it empty.
				Slaves.Clear();
				if (value != null)
					Slaves.AddRange(value);
			}
		}

        public PxEthercatCyclic Cyclic { get; set; }
        public PxEthercatProcessImage ProcessImage { get; set; }
	}
}
