/*
 * Parser options; IgnoreCase starts true and controls PxTerminal's comparison.
 */
using System;

namespace Velrazo.Parsing.Parser
{
	public class PxParserOptions
	{
	public PxParserOptions()
	{
		IgnoreCase = true;
	}

	public Boolean IgnoreCase
	{
		get;
		set;
	}

	}
}
