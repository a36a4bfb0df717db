namespace Velrazo.Parsing.Lexer
{
	/// <summary>
	/// Token types by the Italian names some callers use: Onor is a number, Punto a dot.
	/// </summary>
	public enum PxTokenId
	{
		Onor = TokenType.Numeric,
		Punto = TokenType.Dot
	}
}
