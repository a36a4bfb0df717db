/*
 * Turns text into tokens, one per GetToken call, after Initialize has been given either a
 * TextReader, which is read line by line, or a single string. GetToken asks AdvanceReader to skip
 * whitespace and fetch the next line. It then scans the current line with NextChar and lets
 * PxLexerSettings decide which characters start identifiers, numbers, symbols and comments. Line
 * ends come back as EOL tokens and the end of input as EOF.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace Velrazo.Parsing.Lexer
{
	public class PxLexer
	{
	public PxLexer() : this(new PxLexerSettings())
	{}

	public PxTokensCollection _tokens = new PxTokensCollection();

	/// <summary>
	/// _currentLine counts the lines read from the reader, so the first line is 1; it stays 0 for
	/// string input. _currentColumn indexes into _line.
	/// </summary>
	protected int _currentLine = 0;
	protected int _currentColumn = 0;

	private String _line = String.Empty;
	private TextReader _reader = null;
	/// <summary>
	/// AdvanceReader sets these flags and GetToken consumes them, turning them into EOF and EOL
	/// tokens.
	/// </summary>
	private Boolean _bEof = false;
	private Boolean _bEol = false;

	public PxLexer(PxLexerSettings settings)
	{
		Settings = settings;
	}

	public PxLexerSettings Settings
	{
		get;
		set;
	}

	/// <summary>
	/// _line starts empty, so the first AdvanceReader call reads the first line from the reader.
	/// </summary>
	public bool Initialize(TextReader r)
	{
		_reader = r;
		_line = String.Empty;
		_currentLine = 0;
		_currentColumn = 0;
		_bEof = false;
		_bEol = false;
		return true;
	}

	/// <summary>
	/// With no reader, AdvanceReader never fetches more text; a null text yields EOF at once.
	/// </summary>
	public Boolean Initialize(String text)
	{
		_reader = null;
		_line = text;
		_currentLine = 0;
		_currentColumn = 0;
		_bEof = false;
		_bEol = false;
		return true;
	}

	public void Seek(Int32 line, Int32 column)
	{
	}

	public PxToken GetToken()
	{
		//
		//	Is EOF?
		//
		if (_line == null)
		{
			return new PxToken(TokenType.EOF);
		}

		if (_bEof || !AdvanceReader())
		{
			_bEof = false;
			return new PxToken(TokenType.EOF);
		}

		//
		//	Is EOL?
		//
		if (_bEol == true)
		{
			_bEol = false;
			return new PxToken(TokenType.EOL);
		}

		//
		//	Is EOL?
		//
		if (_currentColumn >= _line.Length)
		{
			_line = null;
			return new PxToken(TokenType.EOL);
		}

		char ch = _line[_currentColumn];
		//
		//	Identifier Token
		//
		if (Settings.IsValidIdentifierChar(ch, true))
		{
			StringBuilder str = new StringBuilder();

			do
			{
				str.Append(ch);
				ch = NextChar();
			} while (Settings.IsValidIdentifierChar(ch, false));

			return new PxToken(str.ToString(), TokenType.Identifier, _currentLine, _currentColumn);
		}
		//
		//	Number Token
		//
		else if (Settings.IsNumberChar(ch))
		{
			StringBuilder str = new StringBuilder();

			do
			{
				str.Append(ch);
				ch = NextChar();
			} while (Settings.IsDigit(ch) || Settings.IsDigitSeparator(ch));
			return new PxToken(str.ToString(), TokenType.Numeric, _currentLine, _currentColumn);
		}
		//
		//	Comment
		//
		else if (ch == Settings.LineComment)
		{
			_currentColumn = _line.Length;
			return GetToken();
		}
		//
		//	Symbol
		//
		else if (Settings.IsSymbol(ch))
		{
			StringBuilder str = new StringBuilder();

			str.Append(ch);
			PxToken tk = new PxToken(str.ToString(), TokenType.Symbol, _currentLine, _currentColumn);
			NextChar();
			return tk;
		}
		//
		//	Round brackets
		//
		else if (ch == '(')
		{
			StringBuilder str = new StringBuilder();

			str.Append(ch);
			PxToken tk = new PxToken(str.ToString(), TokenType.RoundBracketOpen, _currentLine, _currentColumn);
			NextChar();
			return tk;
		}
		else if (ch == ')')
		{
			StringBuilder str = new StringBuilder();

			str.Append(ch);
			PxToken tk = new PxToken(str.ToString(), TokenType.RoundBracketClose, _currentLine, _currentColumn);
			NextChar();
			return tk;
		}
        //
		//	Square brackets
		//
		else if (ch == '[')
		{
			StringBuilder str = new StringBuilder();

			str.Append(ch);
			PxToken tk = new PxToken(str.ToString(), TokenType.SquareBracketOpen, _currentLine, _currentColumn);
			NextChar();
			return tk;
		}
		else if (ch == ']')
		{
			StringBuilder str = new StringBuilder();

			str.Append(ch);
			PxToken tk = new PxToken(str.ToString(), TokenType.SquareBracketClose, _currentLine, _currentColumn);
			NextChar();
			return tk;
		}

		else if (ch == '{')
		{
			StringBuilder str = new StringBuilder();

			str.Append(ch);
			PxToken tk = new PxToken(str.ToString(), TokenType.BracesOpen, _currentLine, _currentColumn);
			NextChar();
			return tk;
		}
		else if (ch == '}')
		{
			StringBuilder str = new StringBuilder();

			str.Append(ch);
			PxToken tk = new PxToken(str.ToString(), TokenType.BracesClose, _currentLine, _currentColumn);
			NextChar();
			return tk;
		}

		else if (ch == '.')
		{
			StringBuilder str = new StringBuilder();

			str.Append(ch);
			PxToken tk = new PxToken(str.ToString(), TokenType.Dot, _currentLine, _currentColumn);
			NextChar();
			return tk;
		}

		// Any other char is skipped and reported as an empty token of type Null (0).
		_currentColumn += 1;
		return new PxToken();
	}

	/// <summary>
	/// Returns '\0' past the line end, which IsLetterOrDigit and IsDigit both reject, so the
	/// scanning loops in GetToken stop there.
	/// </summary>
	private char NextChar()
	{
		_currentColumn += 1;
		if (_currentColumn >= _line.Length)
		{
			return '\0';
		}
		return _line[_currentColumn];
	}

	/// <summary>
	/// Leaves _currentColumn on the next non-whitespace char, reading further lines when the
	/// current one is exhausted, and reports whether more input or a pending EOL remains.
	/// </summary>
	private Boolean AdvanceReader()
	{
		//
		//	No reader being used, use the current line
		//
		if (_reader == null)
		{
			while (_currentColumn < _line.Length && Char.IsWhiteSpace(_line[_currentColumn]))
			{
				_currentColumn += 1;
			}
			return (String.IsNullOrEmpty(_line)) ? false : true;
		}
		//
		//	Check for EOF
		//
		while (!_bEof)
		{
			//
			//	Check to see if the current line has been exhausted.
			//
			if (_currentColumn == _line.Length)
			{
				//
				//	Read another line
				//
				if (_line.Length > 0)
				{
					// Only a line with content leaves an EOL pending; blank lines read after it
					// add none, so several line breaks in a row give one EOL.
					_bEol = true;
				}
				_line = _reader.ReadLine();
				//
				//	Check for EOF
				//
				if (_line == null)
				{
					_bEof = true;
					break;
				}
				// Trimming trailing whitespace lets the exhausted-line check match right after the
				// line's last token.
				_line = _line.TrimEnd();
				_currentLine += 1;
				_currentColumn = 0;
				//
				//	The new line is empty, continue looping.
				//
				if (_line.Length <= 0)
				{
					continue;
				}
			}
			//
			//	Read the chars from the line until we hit the EOL
			//
			while ((_currentColumn < _line.Length && Char.IsWhiteSpace(_line[_currentColumn])))
			{
				_currentColumn += 1;
			}
			if (_currentColumn < _line.Length)
			{
				break;
			}
			// otherwise we need another line...
		}
		// True while an EOL is still owed at end of input, so the last line's EOL comes out before
		// EOF.
		return !_bEof || _bEol;
	}

	protected Boolean IsNewLine(Char ch)
	{
		if (ch == '\n')
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Falls back to Char.IsWhiteSpace when Settings is null.
	/// </summary>
	protected Boolean IsWhiteSpace(Char ch)
	{
		if (Settings == null)
		{
			return Char.IsWhiteSpace(ch);
		}
		else
		{
			return Settings.IsWhiteSpace(ch);
		}
	}

	protected Boolean IsSymbol(Char ch)
	{
		if (Settings == null)
		{
			return Char.IsSymbol(ch);
		}
		return Settings.IsSymbol(ch);
	}
	}
}
