/*
 * One error or warning, made of a numeric code, a message and an optional token that gives its
 * position; ToString formats it for display.
 */
using System;
using System.Linq;
using System.Text;

using Velrazo.Parsing.Lexer;

namespace Velrazo.Parsing.Parser
{
	public class PxParserResult
	{
	public PxParserResult() : this(-1, "", null)
	{ }

	public PxParserResult(Int32 code, string message) : this(code, message, null)
	{ }
        
	public PxParserResult(Int32 code, string message, PxToken tk)
	{
		Code = code;
		Message = message;
		Token = tk;
	}

	public String Message
	{
		get;
		set;
	}

	public Int32 Code
	{
		get;
		set;
	}

	public PxToken Token
	{
		get;
		set;
	}

	public override string ToString()
	{
		StringBuilder str = new StringBuilder();

		if (Code < 0)
		{
			return str.ToString();
		}

		//
		//	Code
		//
		str.Append(Code.ToString("D4"));
		str.Append(":");
		//
		//	Message
		//
		str.Append(Message);
                //
                //  Token Parsing error details
                //
		if (Token != null)
		{
			str.Append(" - ");
			str.Append(Token.Line.ToString());
			str.Append(";");
			str.Append(Token.Column.ToString());
			str.Append(")");
		}

		return str.ToString();
	}

	}
}
