namespace Devart.SytaTor.LanguageService.Sql
{
	/// <summary>
	/// What an SqlLexer token is.
	/// </summary>
	public enum SqlTokenType
	{
		EOF,
		KeyWord,
		Identifier,
		Literal,
		Symbol
	}
}
