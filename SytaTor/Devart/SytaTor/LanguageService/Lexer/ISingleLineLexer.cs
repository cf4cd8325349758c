namespace Devart.SytaTor.LanguageService.Lexer
{
	/// <summary>
	/// Reads text into tokens a line at a time, so that an editor can colour any line from the
	/// state the line before it ended in.
	/// </summary>
	public interface ISingleLineLexer
	{
		/// <summary>
		/// Fills tokens with the line's tokens, read from the given state; returns the state the
		/// line ends in.
		/// </summary>
		LexerState Tokenize(string line, LexerState state, TokenBuffer tokens);
	}
}
