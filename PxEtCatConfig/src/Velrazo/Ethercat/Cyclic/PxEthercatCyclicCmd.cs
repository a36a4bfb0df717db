/*
 * One cyclic command: the states it runs in, a CDATA comment, and integer command, address,
 * length, count and process-image offset fields.
 */
using System;
using System.Collections.Generic;
using Velrazo.Ethercat.Common;
using System.Xml.Serialization;

namespace Velrazo.Ethercat.Cyclic
{
    public class PxEthercatCyclicCmd
    {
        public PxEthercatCyclicCmd()
        {
            States = new PxEthercatStringList();
        }

        /// <summary>
        /// This is the working list. XmlIgnore routes serialization through State, so each state is
        /// written as its own State element.
        /// </summary>
        [PxEthercatNode("States")]
        [XmlIgnore]
        public PxEthercatStringList States { get; set; }

        /// <summary>
        /// An empty XmlElement attribute takes the property name, which gives State elements.
        /// Assigning clears the list first, and a null array leaves it empty.
        /// </summary>
        [XmlElement()]
        public String[] State
        {
            get { return States.ToArray(); }
            set
                {
                States.Clear();
                if (value != null)
                    States.AddRange(value);
                }
        }

        [PxEthercatNode("Comment")]
        [XmlIgnore]
        public String Comment { get; set; } 

        /// <summary>
        /// Serialized form of Comment as CDATA, made from a throwaway XmlDocument on each read.
        /// </summary>
        [XmlElement("Comment")]
        public System.Xml.XmlCDataSection   CommentCDATA
        {
            get
            {
                System.Xml.XmlDocument  doc = new System.Xml.XmlDocument();
                return doc.CreateCDataSection(Comment);
            }
            set
            {
                Comment = value.Value;    
            }
        }

        /// <summary>
        /// These fields are ints, so the XML must carry plain decimal integers. Text such as a hex
        /// string makes deserialization throw, and the manager's Load turns that into a false
        /// result.
        /// </summary>
        [PxEthercatNode("Cmd")]
        public int Cmd { get; set; }
        [PxEthercatNode("Addr")]
        public int Addr { get; set; }
        [PxEthercatNode("Ado")]
        public int Ado { get; set; }
        [PxEthercatNode("Adp")]
        public int Adp { get; set; }
        [PxEthercatNode("DataLength")]
        public int DataLength { get; set; }
        [PxEthercatNode("Cnt")]
        public int Cnt { get; set; }

        [PxEthercatNode("InputOffs")]
        public int InputOffs { get; set; }
        [PxEthercatNode("OutputOffs")]
        public int OutputOffs { get; set; }

    }
}
