namespace Devart.SytaTor.LanguageService.Lexer
{
	/// <summary>
	/// What a line leaves open for the next one: the type of the token that goes on (a block
	/// comment, a string, a quoted identifier, a binary constant), or 0, and the depth of nested
	/// block comments.
	/// </summary>
	public struct LexerState
	{
		public int StateToken;
		public int CommentLevel;
	}
}
