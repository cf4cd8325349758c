using System.Drawing;
using Devart.Shell.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// Colours the editor's lines: reads each line with the dialect's lexer and gives each
	/// character the style of its token; the editor (QWhale's ILexer) draws each style in its
	/// scheme's colour.
	/// </summary>
	public class CodeColorizer : QWhale.Syntax.ILexer
	{
		static readonly QWhale.Syntax.LexScheme scheme = CreateScheme();

		/// <summary>
		/// The colours in TokenStyle order: text, keyword, function, operator, number, string,
		/// comment.
		/// </summary>
		static QWhale.Syntax.LexScheme CreateScheme()
		{
			QWhale.Syntax.LexScheme result = new QWhale.Syntax.LexScheme();
			foreach (Color color in new[] { SystemColors.WindowText, Color.Blue, Color.Magenta, Color.Gray, Color.Teal, Color.Red, Color.Green })
				result.Styles.Add(new QWhale.Syntax.LexStyle(color));
			return result;
		}

		public QWhale.Syntax.ILexScheme Scheme
		{
			get { return scheme; }
		}

		/// <summary>
		/// The line's styles as their TokenStyle numbers; the state is LexerState's token and
		/// comment depth in one number.
		/// </summary>
		public int ParseText(int state, string line, short[] styles)
		{
			TokenStyle[] lineStyles = new TokenStyle[line.Length];
			LexerState end = ColorizeLine(line, new LexerState { StateToken = state & 0xFFFF, CommentLevel = state >> 16 }, lineStyles);
			for (int i = 0; i < line.Length; i++)
				styles[i] = (short)lineStyles[i];
			return end.StateToken & 0xFFFF | end.CommentLevel << 16;
		}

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
