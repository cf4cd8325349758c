namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// A compared PostgreSQL table: the provider's comparison object, with the pair of tables,
	/// their columns, keys and filters and the rows found, as DataComparisonObject keeps them.
	/// </summary>
	public class PgSqlDataComparisonObject : DataComparisonObject
	{
	}
}
