/*
 * Base grammar expression tied to a rule; its Parse never matches, and subclasses override it.
 */
using System;

using Velrazo.Parsing.Lexer;

namespace Velrazo.Parsing.Parser
{
	public class PxBnfExpression
	{
		public PxBnfExpression()
		{
		}

		public PxBnfRule Rule
		{
			get;
			set;
		}

		public virtual Boolean Parse(PxParser parser, PxToken token)
		{
			return false;
		}
	}
}
