namespace Devart.SytaTor.LanguageService.Sql
{
	/// <summary>
	/// How an SqlLexer reads words: Keyword reads every word outside quotes as a keyword, in upper
	/// case, so a statement's leading words (SELECT, CREATE OR REPLACE VIEW) can be told apart.
	/// </summary>
	public enum ScanMode
	{
		Keyword
	}
}
