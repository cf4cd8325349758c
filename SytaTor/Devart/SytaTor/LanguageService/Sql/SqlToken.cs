namespace Devart.SytaTor.LanguageService.Sql
{
	/// <summary>
	/// A token of an SqlLexer: its type and its object (a keyword's upper-case text, else the
	/// token's text; empty at the end).
	/// </summary>
	public class SqlToken
	{
		public readonly SqlTokenType type;
		public readonly object tokenObj;

		public SqlToken(SqlTokenType type, object tokenObj)
		{
			this.type = type;
			this.tokenObj = tokenObj;
		}
	}
}
