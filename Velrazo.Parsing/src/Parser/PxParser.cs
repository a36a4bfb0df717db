/*
 * Holds a lexer, options, grammar root and the error and warning lists. Parse(filename) reads all
 * lines and hands them to Parse(lines); if reading fails it records an InvalidFile error and
 * returns null. Parse(lines) clears earlier results, keeps the previous Options when given null,
 * and returns a new tree.
 */
using System;

using System.IO;

using Velrazo.Parsing.AST;
using Velrazo.Parsing.Lexer;

namespace Velrazo.Parsing.Parser
{
	public enum ParserCode
	{
		NoError = 0,
		InvalidFile = 1
	}

	public class PxParser
	{
	protected PxLexer _lexer = new PxLexer();

	public PxParser(PxLexer lexer)
	{
		_lexer = lexer;
		Errors = new PxParserResultsCollection();
		Warnings = new PxParserResultsCollection();
		//
		//	Initialize Code Collection
		//
		PxParserCodesCollection.Initialize();
	}

	public PxLexer Lexer
	{
		get;
		private set;
	}

	public PxParserResultsCollection Errors
	{
		get;
		protected set;
	}

	public PxParserResultsCollection Warnings
	{
		get;
		protected set;
	}

	public PxParserOptions Options
	{
		get;
		set;
	}

	public PxBnfExpression RootRule
	{
		get;
		set;
	}

	public PxAstTree Parse(String filename, PxParserOptions options)
	{
		String[] lines = null;
		//
		//	Load file to parse
		//
		try
		{
			lines = File.ReadAllLines(filename);
		}
		catch (Exception ex)
		{
			// For example, a missing file gives "File is not valid(" followed by the exception
			// text and ")".
			String msg = PxParserCodesCollection.GetMessage((int)ParserCode.InvalidFile) + "(" + ex.Message + ")";
			Errors.Add(new PxParserResult((int)ParserCode.InvalidFile, msg));
			return null;
		}

		return Parse(lines, options);
	}

	public PxAstTree Parse(String[] lines, PxParserOptions options)
	{
		//
		//	Clear errors and warnings
		//
		Errors.Clear();
		Warnings.Clear();

		//
		//	Set options
		//
		if (options != null)
		{
			// The constructor leaves Options null, and PxTerminal reads Options.IgnoreCase, so
			// options must be passed on some call.
			Options = options;
		}

		//
		//	Create the syntax tree
		//
		PxAstTree tree = new PxAstTree();

		return tree;
	}
	}
}
