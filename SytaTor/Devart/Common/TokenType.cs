namespace Devart.Common
{
	/// <summary>
	/// What a lexer token is.
	/// </summary>
	public enum TokenType
	{
		EOF,
		Keyword,
		Name,
		QuotedName,
		String,
		Number,
		Symbol,
		Comment
	}
}
