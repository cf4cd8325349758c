using System.Globalization;

namespace Devart.SytaTor.LanguageService.Sql
{
	/// <summary>
	/// Reads an SQL text token by token, skipping white space and comments; in the (only) Keyword
	/// mode a word outside quotes is a keyword. Next gives the EOF token at the end, again and
	/// again.
	/// </summary>
	public class SqlLexer
	{
		readonly SqlTokenizer tokenizer;

		public SqlLexer(string text, ScanMode mode)
		{
			tokenizer = new SqlTokenizer(text, CultureInfo.InvariantCulture, null, 0);
		}

		public SqlToken Next()
		{
			global::SqlToken token;
			do
				token = tokenizer.Next();
			while (token.Kind == TokenKind.Whitespace || token.Kind == TokenKind.Comment);
			switch (token.Kind)
			{
				case TokenKind.End:
					return new SqlToken(SqlTokenType.EOF, string.Empty);
				case TokenKind.Word:
					return new SqlToken(SqlTokenType.KeyWord, token.Text.ToUpperInvariant());
				case TokenKind.QuotedIdentifier:
					return new SqlToken(SqlTokenType.Identifier, token.Text);
				case TokenKind.String:
				case TokenKind.Number:
					return new SqlToken(SqlTokenType.Literal, token.Text);
				default:
					return new SqlToken(SqlTokenType.Symbol, token.Text);
			}
		}
	}
}
