using System.Data;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A DataSet the SQL editor fills with PostgreSQL results.
	/// </summary>
	public class PgSqlDataSet : DataSet
	{
	}
}
