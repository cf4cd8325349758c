using Devart.Shell.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// Colours the editor's lines: reads each line with the dialect's lexer and gives each
	/// character the style of its token.
	/// </summary>
	public class CodeColorizer
	{
		readonly ISingleLineLexer lexer;
		readonly ISyntaxSchema schema;
		readonly TokenBuffer tokens;

		public CodeColorizer(ISingleLineLexer lexer, ISyntaxSchema schema, TokenBuffer tokens)
		{
			this.lexer = lexer;
			this.schema = schema;
			this.tokens = tokens;
		}

		/// <summary>
		/// Fills styles with the style of each character of the line, read from the state the line
		/// before ended in; returns the state this line ends in.
		/// </summary>
		public LexerState ColorizeLine(string line, LexerState state, TokenStyle[] styles)
		{
			LexerState end = lexer.Tokenize(line, state, tokens);
			foreach (LexerToken token in tokens)
			{
				TokenStyle style = GetStyle(token.Type);
				for (int i = token.Start; i < token.Start + token.Length; i++)
					styles[i] = style;
			}
			return end;
		}

		public TokenStyle GetStyle(int tokenType)
		{
			switch (tokenType)
			{
				case TokenInfo.Number:
					return TokenStyle.Number;
				case TokenInfo.String:
				case TokenInfo.BinaryString:
					return TokenStyle.String;
				case TokenInfo.Comment:
					return TokenStyle.Comment;
				case TokenInfo.Symbol:
					return TokenStyle.Operator;
			}
			TokenCategory categories = schema.GetCategories(tokenType);
			if ((categories & (TokenCategory.Function | TokenCategory.Reserved)) == TokenCategory.Function)
				return TokenStyle.Function;
			if ((categories & (TokenCategory.Keyword | TokenCategory.Reserved)) != 0)
				return TokenStyle.Keyword;
			return (categories & (TokenCategory.Operator | TokenCategory.Delimiter)) != 0 ? TokenStyle.Operator : TokenStyle.Text;
		}
	}
}
