/*
 * Grammar leaf matching a token whose Value equals its fixed text.
 */
using System;

using Velrazo.Parsing.Lexer;

namespace Velrazo.Parsing.Parser
{
	public class PxTerminal : PxBnfExpression
	{
		private String _data = String.Empty;

		public PxTerminal(String data)
		{
			_data = data;
		}

		public override Boolean Parse(PxParser parser, PxToken token)
		{
			// Null or empty text never matches.
			if (String.IsNullOrEmpty(_data))
				return false;
			// With the default IgnoreCase of true, "BEGIN" matches "begin".
			if (String.Compare(token.Value, _data, parser.Options.IgnoreCase) == 0)
				return true;

			return false;
		}
	}
}
