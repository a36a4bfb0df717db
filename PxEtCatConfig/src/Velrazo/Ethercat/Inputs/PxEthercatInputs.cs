/*
 * Wraps one variables collection that callers can read or replace.
 */
using Velrazo.Ethercat.Common;

namespace Velrazo.Ethercat.Inputs
{
	public class PxEthercatInputs
	{
		public PxEthercatInputs()
		{
			// Created here so Variables is non-null unless a caller assigns null.
			Variables = new PxEthercatVariablesCollection();
		}

		public PxEthercatVariablesCollection Variables { get; set; }
	}
}
