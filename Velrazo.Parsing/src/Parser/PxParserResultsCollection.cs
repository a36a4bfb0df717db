/*
 * List type holding a parser's errors and warnings.
 */
using System.Collections.Generic;

namespace Velrazo.Parsing.Parser
{
	public class PxParserResultsCollection : List<PxParserResult>
	{
		public PxParserResultsCollection()
		{}
	}	
}
