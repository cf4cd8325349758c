namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// A compared pair of PostgreSQL columns: the provider's column pair, as
	/// ColumnComparisonObject keeps it.
	/// </summary>
	public class PgSqlColumnComparisonObject : ColumnComparisonObject
	{
	}
}
