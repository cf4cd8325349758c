namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// How the editor shows a token.
	/// </summary>
	public enum TokenStyle : byte
	{
		Text,
		Keyword,
		Function,
		Operator,
		Number,
		String,
		Comment
	}
}
