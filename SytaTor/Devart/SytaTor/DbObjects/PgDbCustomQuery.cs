using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// A PostgreSQL query compared like a table. Its text is used as a derived table
	/// ("(text) AS alias"), where PostgreSQL refuses a closing semicolon: it is dropped.
	/// </summary>
	public class PgDbCustomQuery : DbCustomQuery
	{
		public PgDbCustomQuery(IDbObjectModel model, string sourceText)
			: base(model, sourceText == null ? null : sourceText.Trim().TrimEnd(';').TrimEnd())
		{
		}
	}
}
