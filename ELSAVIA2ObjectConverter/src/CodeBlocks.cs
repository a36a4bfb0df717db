using System.Collections.Generic;

namespace ELSAVIA2ObjectConverter
{
	/// <summary>
	/// The objects of one old library file, in file order.
	/// </summary>
	public class CodeBlocks : List<LinesList>
	{
	}
}
