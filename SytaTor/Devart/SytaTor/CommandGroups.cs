/*
 * Extends the inherited command group names with one PgSql database-compare group key.
 */
namespace Devart.SytaTor
{
	public class CommandGroups : CommonCommandGroups
	{
		public const string PgSqlDatabaseCompare = "PgSqlDatabaseCompare";
	}
}
