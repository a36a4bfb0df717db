/*
 * Three attribute types that each carry one Name string, attached to configuration properties to
 * label them as a node, a list or a value under that name.
 */
using System;
using System.Xml.Serialization;

namespace Velrazo.Ethercat.Common
{
	public class PxEthercatNodeAttribute : System.Attribute
	{
		public PxEthercatNodeAttribute(string name)
		{
            Name = name;
		}
		public string	Name { get; set; }
	}

	public class PxEthercatListAttribute : System.Attribute
	{
		public PxEthercatListAttribute(string name)
		{
            Name = name;
		}
		public string	Name { get; set; }
	}

	public class PxEthercatValueAttribute : System.Attribute
	{
		public PxEthercatValueAttribute(string name)
		{
            Name = name;
		}
		public string	Name { get; set; }
	}
}
