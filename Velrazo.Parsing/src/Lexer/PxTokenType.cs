namespace Velrazo.Parsing.Lexer
{
	/// <summary>
	/// Names of the token types that PxLexer gives with its default settings. Those settings
	/// have no symbols, so a comma comes back as a Null token.
	/// </summary>
	public static class PxTokenType
	{
		public const int EndOfFile = TokenType.EOF;
		public const int EndOfInput = TokenType.EOL;
		public const int Number = TokenType.Numeric;
		public const int OpenBrace = TokenType.BracesOpen;
		public const int CloseBrace = TokenType.BracesClose;
		public const int Comma = TokenType.Null;
	}
}
