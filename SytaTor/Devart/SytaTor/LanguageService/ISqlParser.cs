namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// Parses the SQL text of a dialect.
	/// </summary>
	public interface ISqlParser
	{
	}
}
