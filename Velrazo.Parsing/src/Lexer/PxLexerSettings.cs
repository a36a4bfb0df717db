/*
 * Holds the character classes PxLexer consults: symbol chars, extra identifier chars and the line
 * comment char. The add methods ignore duplicates. The number and digit checks are virtual, so a
 * subclass can change number scanning; IsDigitSeparator returns false here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velrazo.Parsing.Lexer
{
	public class PxLexerSettings
	{
	protected Char _lineComment = '\0';
	protected List<Char> _symbols = new List<Char>();
	protected List<Char> _validIdentifierChar = new List<Char>();

	public Char LineComment
	{
		get
		{
			return _lineComment;
		}

		set
		{
			_lineComment = value;
		}
	}

	public void AddSymbol(Char ch)
	{
		if (_symbols.Contains(ch))
		{
			return;
		}
		_symbols.Add(ch);
	}

	public void AddSymbols(Char[] ch)
	{
		foreach (Char c in ch)
		{
			if (!_symbols.Contains(c))
			{
				_symbols.Add(c);
			}
		}
	}

	public void AddValidIdentifierChar(Char ch)
	{
		if (_validIdentifierChar.Contains(ch))
		{
			return;
		}

		_validIdentifierChar.Add(ch);
	}

	public void AddValidIdentifierChars(Char[] ch)
	{
		foreach (Char c in ch)
		{
			if (!_validIdentifierChar.Contains(c))
			{
				_validIdentifierChar.Add(c);
			}
		}
	}

	/// <summary>
	/// Digits are accepted only after the first char, e.g. with '_' added, "_x" and "x_1" pass
	/// while "1x" fails on its first char.
	/// </summary>
	public Boolean IsValidIdentifierChar(Char ch, Boolean first)
	{
		if (first == true)
		{
			if (_validIdentifierChar.Contains(ch))
			{
				return true;
			}
			return Char.IsLetter(ch);
		}

		if (_validIdentifierChar.Contains(ch))
		{
			return true;
		}
		return Char.IsLetterOrDigit(ch);
	}

	public virtual Boolean IsNumberChar(Char ch)
	{
		return Char.IsNumber(ch);
	}

	public virtual Boolean IsDigit(Char ch)
	{
		return Char.IsDigit(ch);
	}

	public virtual Boolean IsDigitSeparator(Char ch)
	{
		return false;
	}

	public Boolean IsWhiteSpace(Char ch)
	{
		return Char.IsWhiteSpace(ch);
	}

	public Boolean IsSymbol(Char ch)
	{
		return _symbols.Contains(ch);
	}
	}
}
