using System;
using Devart.Shell;
using Devart.Shell.LanguageService;

namespace Devart.SytaTor.LanguageService.Lexer
{
	/// <summary>
	/// The line lexer of SQL dialects: white space, line and block comments, strings, quoted
	/// identifiers, numbers, binary constants, and the words and symbols of the dialect's syntax
	/// schema. A dialect says how its strings and comments are written.
	/// </summary>
	public abstract class SqlSingleLineLexer : ISingleLineLexer, ISqlLexer
	{
		readonly ISyntaxSchema schema;

		protected SqlSingleLineLexer(IIocContainer container)
		{
			schema = container.Resolve<ISyntaxSchema>();
		}

		/// <summary>
		/// A doubled quote inside a string or quoted identifier stands for the quote itself.
		/// </summary>
		protected abstract bool SkipDouble { get; }

		protected abstract bool NestedBlockCommentsSupported { get; }

		/// <summary>
		/// ".." is one token.
		/// </summary>
		protected abstract bool DoubleDotTokenSupported { get; }

		/// <summary>
		/// The character that escapes the next one in a string, or '\0' for none.
		/// </summary>
		protected abstract char Escape { get; }

		/// <summary>
		/// Reads the digits of a binary constant from the position after "0x" (or from the line's
		/// start, when the constant goes on from the line before); returns the token type, or 0
		/// when the constant goes on in the next line.
		/// </summary>
		protected abstract int HexadecimalProcedure(ref LexerProcedureParameters parameters, string source);

		protected bool IsHexadecimal(string source, int position)
		{
			return Uri.IsHexDigit(source[position]);
		}

		/// <summary>
		/// The dialects of this lexer have one statement delimiter, the semicolon, and no
		/// statement that changes it.
		/// </summary>
		public string GetDelimiterStatement(System.Drawing.Point position)
		{
			return string.Empty;
		}

		public LexerState Tokenize(string line, LexerState state, TokenBuffer tokens)
		{
			tokens.Clear();
			LexerProcedureParameters parameters = new LexerProcedureParameters { State = state };
			while (parameters.CurrentPos < line.Length)
			{
				int start = parameters.CurrentPos;
				int type = parameters.State.StateToken != 0 ? Resume(ref parameters, line) : NextToken(ref parameters, line);
				if (parameters.CurrentPos > start)
					tokens.Add(new LexerToken(type != 0 ? type : parameters.State.StateToken, start, parameters.CurrentPos - start));
			}
			return parameters.State;
		}

		int Resume(ref LexerProcedureParameters parameters, string source)
		{
			switch (parameters.State.StateToken)
			{
				case TokenInfo.Comment:
					return ReadBlockComment(ref parameters, source);
				case TokenInfo.String:
				case TokenInfo.DelimitedIdentifier:
					return ReadQuoted(ref parameters, source, parameters.State.StateToken);
				default:
					return HexadecimalProcedure(ref parameters, source);
			}
		}

		int NextToken(ref LexerProcedureParameters parameters, string source)
		{
			int pos = parameters.CurrentPos;
			char c = source[pos];
			char next = pos + 1 < source.Length ? source[pos + 1] : '\0';
			if (char.IsWhiteSpace(c))
			{
				while (parameters.CurrentPos < source.Length && char.IsWhiteSpace(source[parameters.CurrentPos]))
					parameters.CurrentPos++;
				return TokenInfo.WhiteSpace;
			}
			if (c == '-' && next == '-')
			{
				parameters.CurrentPos = source.Length;
				return TokenInfo.Comment;
			}
			if (c == '/' && next == '*')
			{
				parameters.CurrentPos += 2;
				parameters.State.CommentLevel = 1;
				return ReadBlockComment(ref parameters, source);
			}
			if (c == '\'' || c == '"')
			{
				parameters.CurrentPos++;
				return ReadQuoted(ref parameters, source, c == '\'' ? TokenInfo.String : TokenInfo.DelimitedIdentifier);
			}
			if (c == '0' && (next == 'x' || next == 'X') && pos + 2 < source.Length && IsHexadecimal(source, pos + 2))
			{
				parameters.CurrentPos += 2;
				return HexadecimalProcedure(ref parameters, source);
			}
			if (char.IsDigit(c) || c == '.' && char.IsDigit(next))
			{
				parameters.CurrentPos = ReadNumber(source, pos);
				return TokenInfo.Number;
			}
			if (char.IsLetter(c) || c == '_')
			{
				while (++pos < source.Length && (char.IsLetterOrDigit(source[pos]) || source[pos] == '_' || source[pos] == '$'))
				{
				}
				int word = schema.FindToken(source, parameters.CurrentPos, pos - parameters.CurrentPos);
				parameters.CurrentPos = pos;
				return word != 0 ? word : TokenInfo.Identifier;
			}
			if (c == '.' && next == '.' && DoubleDotTokenSupported)
			{
				parameters.CurrentPos += 2;
				return TokenInfo.Symbol;
			}
			int symbol = next != '\0' ? schema.FindToken(source, pos, 2) : 0;
			if (symbol != 0)
			{
				parameters.CurrentPos += 2;
				return symbol;
			}
			symbol = schema.FindToken(source, pos, 1);
			parameters.CurrentPos++;
			return symbol != 0 ? symbol : TokenInfo.Symbol;
		}

		int ReadBlockComment(ref LexerProcedureParameters parameters, string source)
		{
			parameters.State.StateToken = TokenInfo.Comment;
			while (parameters.CurrentPos < source.Length)
			{
				if (string.CompareOrdinal(source, parameters.CurrentPos, "*/", 0, 2) == 0)
				{
					parameters.CurrentPos += 2;
					if (--parameters.State.CommentLevel <= 0)
					{
						parameters.State = new LexerState();
						break;
					}
				}
				else if (NestedBlockCommentsSupported && string.CompareOrdinal(source, parameters.CurrentPos, "/*", 0, 2) == 0)
				{
					parameters.CurrentPos += 2;
					parameters.State.CommentLevel++;
				}
				else
					parameters.CurrentPos++;
			}
			return TokenInfo.Comment;
		}

		/// <summary>
		/// Reads a string or quoted identifier from after its opening quote up to its closing one;
		/// one that is not closed goes on in the next line.
		/// </summary>
		int ReadQuoted(ref LexerProcedureParameters parameters, string source, int type)
		{
			char quote = type == TokenInfo.String ? '\'' : '"';
			parameters.State.StateToken = type;
			while (parameters.CurrentPos < source.Length)
			{
				char c = source[parameters.CurrentPos++];
				if (c == Escape && Escape != '\0' && type == TokenInfo.String)
					parameters.CurrentPos++;
				else if (c == quote)
				{
					if (!SkipDouble || parameters.CurrentPos >= source.Length || source[parameters.CurrentPos] != quote)
					{
						parameters.State = new LexerState();
						break;
					}
					parameters.CurrentPos++;
				}
			}
			parameters.CurrentPos = Math.Min(parameters.CurrentPos, source.Length);
			return type;
		}

		/// <summary>
		/// The end of the number from start: digits, a fraction and an exponent.
		/// </summary>
		static int ReadNumber(string source, int start)
		{
			int pos = start;
			bool fraction = false;
			while (pos < source.Length && (char.IsDigit(source[pos]) || source[pos] == '.' && !fraction && (fraction = true)))
				pos++;
			if (pos + 1 < source.Length && (source[pos] == 'e' || source[pos] == 'E'))
			{
				int digits = source[pos + 1] == '+' || source[pos + 1] == '-' ? pos + 2 : pos + 1;
				if (digits < source.Length && char.IsDigit(source[digits]))
				{
					pos = digits;
					while (pos < source.Length && char.IsDigit(source[pos]))
						pos++;
				}
			}
			return pos;
		}
	}
}
