/*
 * Defines the token kinds and the token record that PxLexer returns: its text, kind, line and
 * column. TokenType is a class of int constants and TkType is a plain int, so values from Custom
 * upward can mark kinds not listed.
 */
using System;
using System.Text;

namespace Velrazo.Parsing.Lexer
{
	/// <summary>
	/// Token types.
	/// </summary>
	public class TokenType
	{
		public const int Null = 0;
		public const int Identifier = 1;
		public const int Numeric = 2;
		public const int Separator = 3;
		public const int Symbol = 4;
		public const int RoundBracketOpen = 5;
		public const int RoundBracketClose = 6;
		public const int SquareBracketOpen = 7;
		public const int SquareBracketClose = 8;
		public const int BracesOpen = 9;
		public const int BracesClose = 10;
		public const int Dot = 11;
		public const int EOL = 12;
		public const int EOF = 13;
		public const int Custom = 100;
	}

	public class PxToken
	{
	/// <summary>
	/// Default constructor
	/// </summary>
	public PxToken() : this("", 0, 0, 0)
	{}

	public PxToken(int tkType) : this("", tkType, 0, 0)
	{}

	public PxToken(int tkType, int l, int c) : this("", tkType, l, c)
	{}


	/// <summary>
	/// Basic constructor
	/// </summary>
	/// <param name="val">value</param>
	/// <param name="tkType">token type</param>
	/// <param name="l">line</param>
	/// <param name="c">column</param>
	public PxToken(String val, int tkType, int l, int c)
	{ 
		Value = val;
		TkType = tkType;
		Line = l;
		Column = c;
	}

	public int TkType
	{
		get;
		set;
	}

	public int Line
	{
		get;
		set;
	}

	public int Column
	{
		get;
		set;
	}

	public String Value
	{
		get;
		set;
	}

	/// <summary>
	/// The value goes on its own line via AppendLine, followed by tab-indented type, line and
	/// column, each ending in '\n'.
	/// </summary>
	public override String ToString()
	{
		StringBuilder str = new StringBuilder();

		str.AppendLine(Value);
		str.AppendFormat("\tType:{0}\n", TkType.ToString());
		str.AppendFormat("\tLine:{0}\n", Line.ToString());
		str.AppendFormat("\tColumn:{0}\n", Column.ToString());
		return str.ToString();
	}
	}
}
