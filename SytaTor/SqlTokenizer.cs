/*
 * Reads the text one token at a time. Next calls Read and skips comments unless ParseComments was
 * given. Read chooses the token kind from the character at position, moves position past the
 * token, and returns the token's text and offsets. At the end of the text an End token with empty
 * text comes back, and again on every later call.
 */
using System;
using System.Globalization;

/// <summary>
/// Splits PostgreSQL text into tokens: whitespace, comments, words, quoted identifiers, string
/// literals (with dollar quoting), numbers and symbols. The tokens' texts put together give the
/// text back. Codes: Semicolon for ';', Select for the SELECT keyword, FromCode for FROM, 0 for
/// the rest.
/// </summary>
internal sealed class SqlTokenizer
{
	public const int Semicolon = 1010;
	public const int Select = 2028;
	public const int FromCode = 2029;

	private readonly string text;
	private readonly bool comments;
	private int position;

	public SqlTokenizer(string text, CultureInfo locale, string dialect, TokenizerOptions options)
	{
		// Null text is read as empty, so the first token is End.
		this.text = text ?? string.Empty;
		comments = (options & TokenizerOptions.ParseComments) != 0;
	}

	public SqlToken Next()
	{
		while (true)
		{
			SqlToken token = Read();
			if (token.Kind != TokenKind.Comment || comments)
				return token;
		}
	}

	private SqlToken Read()
	{
		int start = position;
		if (position >= text.Length)
			return new SqlToken(TokenKind.End, string.Empty, 0, start, start, start, 0);
		char c = text[position];
		TokenKind kind;
		int code = 0;
		if (char.IsWhiteSpace(c))
		{
			while (position < text.Length && char.IsWhiteSpace(text[position]))
				position++;
			kind = TokenKind.Whitespace;
		}
		else if (c == '-' && At(1) == '-')
		{
			int end = text.IndexOf('\n', position);
			// A line comment stops before the newline, and the newline then starts the next
			// whitespace token.
			position = end < 0 ? text.Length : end;
			kind = TokenKind.Comment;
		}
		else if (c == '/' && At(1) == '*')
		{
			int end = text.IndexOf("*/", position + 2, StringComparison.Ordinal);
			position = end < 0 ? text.Length : end + 2;
			kind = TokenKind.Comment;
		}
		else if (c == '\'' || c == '"')
		{
			position++;
			// A doubled quote inside the literal is an escaped quote and is stepped over as a
			// pair. In 'it''s' the loop skips the '' pair and stops at the last quote. An unclosed
			// literal runs to the end of the text.
			while (position < text.Length && !(text[position] == c && At(1) != c))
				position += text[position] == c ? 2 : 1;
			position = Math.Min(position + 1, text.Length);
			kind = c == '"' ? TokenKind.QuotedIdentifier : TokenKind.String;
		}
		else if (c == '$' && DollarTagEnd() > 0)
		{
			// The tag includes both dollar signs, as in $fn$ or $$, and the literal ends after the
			// next occurrence of the same tag. An unclosed one runs to the end of the text.
			string tag = text.Substring(position, DollarTagEnd() - position);
			int end = text.IndexOf(tag, position + tag.Length, StringComparison.Ordinal);
			position = end < 0 ? text.Length : end + tag.Length;
			kind = TokenKind.String;
		}
		else if (char.IsLetter(c) || c == '_')
		{
			// After the first character, $ may also appear in a word, as in a$b.
			while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '_' || text[position] == '$'))
				position++;
			kind = TokenKind.Word;
			string word = text.Substring(start, position - start);
			if (string.Equals(word, "select", StringComparison.OrdinalIgnoreCase))
				code = Select;
			else if (string.Equals(word, "from", StringComparison.OrdinalIgnoreCase))
				code = FromCode;
		}
		else if (char.IsDigit(c))
		{
			// Only digits and dots are read, so 1.5e3 becomes the number 1.5 followed by the word
			// e3.
			while (position < text.Length && (char.IsDigit(text[position]) || text[position] == '.'))
				position++;
			kind = TokenKind.Number;
		}
		else
		{
			// Every other character is a one-character symbol, including a $ that does not open a
			// tag.
			position++;
			kind = TokenKind.Symbol;
			if (c == ';')
				code = Semicolon;
		}
		return new SqlToken(kind, text.Substring(start, position - start), code, start, position, start, position - start);
	}

	private char At(int ahead)
	{
		// Gives '\0' past the end of the text, so the lookahead callers need no bounds checks.
		return position + ahead < text.Length ? text[position + ahead] : '\0';
	}

	private int DollarTagEnd()
	{
		int end = position + 1;
		while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
			end++;
		// A tag is $$, or $ followed by letters, digits or _ and then $, provided it does not
		// start with a digit. So $1 is no tag and reads as the symbol $ followed by the number 1.
		// The method returns the index just past the closing $.
		if (end < text.Length && text[end] == '$' && (end == position + 1 || !char.IsDigit(text[position + 1])))
			return end + 1;
		return -1;
	}
}
