/*
 * One initialization command entry, holding its transitions, target fields and a comment, in a
 * shape that XmlSerializer can read and write.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Common
{
	public class PxEthercatInitCmd
	{
		public PxEthercatInitCmd()
		{
			Transitions = new PxEthercatStringList();

		}

		/// <summary>
		/// This is the working list. XmlIgnore makes the serializer use TransitionXml instead, so
		/// each transition becomes its own Transition element.
		/// </summary>
		[XmlIgnore]
        [PxEthercatValue("Transitions")]
		public PxEthercatStringList	Transitions { get; set; }

		[XmlElement("Transition")]
		public string[]	TransitionXml
		{
			get { return Transitions.ToArray(); }
			set
				{
					// Clearing first makes each assignment replace the list rather than append to
					// it, and a null array leaves the list empty.
					Transitions.Clear();
					if (value != null)
						Transitions.AddRange(value);
				}
		}

        [PxEthercatValue("BeforeSlave")]
		public int		BeforeSlave { get; set; }

        [PxEthercatValue("Comment")]
        [XmlIgnore]
		public String	Comment { get; set; }

		/// <summary>
		/// Serialized form of Comment as a CDATA section. The getter builds a throwaway XmlDocument
		/// only to create the section.
		/// </summary>
		[XmlElement("Comment")]
		public System.Xml.XmlCDataSection	CommentCDATA
		{
			get
			{
				System.Xml.XmlDocument	doc = new System.Xml.XmlDocument();
				return doc.CreateCDataSection(Comment);
			}
			set
			{
                Comment = value.Value;
			}
		}
        [PxEthercatValue("Ccs")]
		public String	Ccs { get; set; }
        [PxEthercatValue("Timeout")]
		public String	Timeout { get; set; }
        [PxEthercatValue("Requires")]
		public String	Requires { get; set; }
        /// <summary>
        /// Cmd and BeforeSlave are ints, so their XML text must parse as integers; the other fields
        /// are kept as raw strings.
        /// </summary>
        [PxEthercatValue("Cmd")]
		public int  Cmd { get; set; }
        [PxEthercatValue("Adp")]
		public String	Adp { get; set; }
        [PxEthercatValue("Ado")]
		public String	Ado { get; set; }
        [PxEthercatValue("Data")]
		public String	Data { get; set; }
        [PxEthercatValue("DataLength")]
		public String	DataLength { get; set; }
        [PxEthercatValue("Retries")]
		public String	Retries { get; set; }
	}
}
