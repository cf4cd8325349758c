namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// Saves a PostgreSQL table under its schema-qualified name.
	/// </summary>
	public class PgSqlDataCompareSerializer : DataCompareSerializer
	{
		protected override string GetObjectName(IDbTable table)
		{
			return table.Model.ModelName.ValidFullName;
		}
	}
}
