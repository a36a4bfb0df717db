/*
 * One mapped object of a PDO: name, object index, subindex and bit length.
 */
using System;

namespace LORDEZO.Core.Protocolls.HW.CANOpen
{
	public class Map
	{
		public string nome;
		public Int16 IDX;
		public Int16 SUB_IDX;
		public Int16 LEN;
	}
}
