/*
 * Configures a PxLexer with three symbols, '_' as an identifier character and an apostrophe line
 * comment. It reads a two-line statement, collecting tokens other than EOL until EOF, and checks
 * their values, types and line. PxTerminal's match against the CALL token then follows the
 * parser's IgnoreCase option. A second test parses a missing file and expects a single error.
 */
using System.Collections.Generic;
using System.IO;
using Velrazo.Parsing.Lexer;
using Velrazo.Parsing.Parser;
using Xunit;

namespace LORDEZO.Tests.Parsing
{
    public class PxLexerParserTests
    {
        [Fact]
        public void LexerSplitsAStatementAndTerminalsMatchItsTokens()
        {
            PxLexerSettings settings = new PxLexerSettings();
            // Brackets and parentheses are not in this list, yet the lexer still returns them as
            // tokens.
            settings.AddSymbols(new[] { '=', '+', ';' });
            settings.AddValidIdentifierChar('_');
            settings.LineComment = '\'';
            PxLexer lexer = new PxLexer(settings);
            // The text after the apostrophe yields no tokens, so "10" is followed directly by
            // "CALL".
            lexer.Initialize(new StringReader("my_var = a[2] + 10 ' comment\r\nCALL(x);"));

            List<PxToken> tokens = new List<PxToken>();
            for (PxToken tk = lexer.GetToken(); tk.TkType != TokenType.EOF; tk = lexer.GetToken())
            {
                if (tk.TkType != TokenType.EOL)
                {
                    tokens.Add(tk);
                }
            }

            Assert.Equal(new[] { "my_var", "=", "a", "[", "2", "]", "+", "10", "CALL", "(", "x", ")", ";" },
                tokens.ConvertAll(t => t.Value).ToArray());
            Assert.Equal(TokenType.Identifier, tokens[0].TkType);
            Assert.Equal(TokenType.SquareBracketOpen, tokens[3].TkType);
            Assert.Equal(TokenType.Numeric, tokens[7].TkType);
            Assert.Equal(2, tokens[8].Line);

            PxParser parser = new PxParser(lexer);
            Assert.NotNull(parser.Parse(new[] { "call(x);" }, new PxParserOptions()));
            // "call" matches the token "CALL" only while IgnoreCase is on; turning it off makes
            // the same check fail.
            Assert.True(new PxTerminal("call").Parse(parser, tokens[8]));
            parser.Options.IgnoreCase = false;
            Assert.False(new PxTerminal("call").Parse(parser, tokens[8]));
        }

        [Fact]
        public void ParsingAMissingFileReportsInvalidFile()
        {
            PxParser parser = new PxParser(new PxLexer());

            // A path that does not exist yields null and exactly one error starting "0001:File is
            // not valid(".
            Assert.Null(parser.Parse(Path.Combine(Path.GetTempPath(), "no_such_file.elsavia"), null));
            Assert.Single(parser.Errors);
            Assert.StartsWith("0001:File is not valid(", parser.Errors[0].ToString());
        }
    }
}
