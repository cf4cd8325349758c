using System;
using System.Globalization;

namespace Devart.Common
{
	/// <summary>
	/// Reads SQL text token by token, skipping white space (and comments, unless asked for them);
	/// words found in the keyword list are keywords, symbols found in the symbol list get its index
	/// as their id.
	/// </summary>
	public class Lexer
	{
		private SqlTokenizer tokenizer;
		private string text;
		private readonly string[] symbols;
		private readonly string[] keywords;
		private readonly LexerBehavior behavior;

		public Lexer(string text, string[] symbols, string[] keywords, LexerBehavior behavior)
		{
			this.behavior = behavior;
			Text = text;
			this.symbols = symbols ?? new string[0];
			this.keywords = keywords ?? new string[0];
		}

		/// <summary>
		/// The text read; setting it starts reading the new text from its beginning.
		/// </summary>
		public string Text
		{
			get { return text; }
			set
			{
				text = value ?? string.Empty;
				tokenizer = new SqlTokenizer(text, CultureInfo.InvariantCulture, null,
					(behavior & LexerBehavior.Comments) != 0 ? TokenizerOptions.ParseComments : 0);
				Current = new Token(TokenType.EOF, -1, string.Empty, 0);
			}
		}

		/// <summary>
		/// The token GetNextToken returned last.
		/// </summary>
		public Token Current { get; private set; }

		public Token GetNextToken()
		{
			SqlToken token;
			do
				token = tokenizer.Next();
			while (token.Kind == TokenKind.Whitespace);
			string text = token.Text;
			TokenType type;
			int id = -1;
			switch (token.Kind)
			{
				case TokenKind.End:
					type = TokenType.EOF;
					break;
				case TokenKind.Word:
					id = IndexOf(keywords, text, (behavior & LexerBehavior.CaseInsensitive) != 0);
					type = id >= 0 ? TokenType.Keyword : TokenType.Name;
					break;
				case TokenKind.QuotedIdentifier:
					type = TokenType.QuotedName;
					break;
				case TokenKind.String:
					type = TokenType.String;
					break;
				case TokenKind.Number:
					type = TokenType.Number;
					break;
				case TokenKind.Comment:
					type = TokenType.Comment;
					break;
				default:
					type = TokenType.Symbol;
					id = IndexOf(symbols, text, false);
					break;
			}
			Current = new Token(type, id, text, token.start);
			return Current;
		}

		private static int IndexOf(string[] list, string text, bool ignoreCase)
		{
			for (int i = 0; i < list.Length; i++)
				if (string.Equals(list[i], text, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
					return i;
			return -1;
		}
	}
}
