/*
 * Provides PostgreSQL statement texts for transactions, filter validation, connection checks and
 * database or schema listing, plus helpers that choose a database-list query. The filter templates
 * take a table name as {0} and a condition as {1} through string.Format.
 */
using System.Text;
using System.Runtime.CompilerServices;
using Devart.SytaTor;

namespace Devart.SytaTor.PostgreSql
{
	public static class MetadataSql
	{
		public const string BeginTransaction = "BEGIN;";
		public const string CommitTransaction = "COMMIT;";
		public const string RollbackTransaction = "ROLLBACK;";
		
		/// <summary>
		/// LIMIT 0 returns no rows, so running this only makes the server parse and plan the
		/// condition.
		/// </summary>
		public const string FilterSyntaxCheck = "SELECT * FROM {0} WHERE {1} LIMIT 0";
		/// <summary>
		/// Evaluating the condition against one real row exposes type conversion errors that a
		/// zero-row query never reaches.
		/// </summary>
		public const string FilterTypeConversionCheck = "SELECT *, CASE WHEN ({1}) THEN 1 ELSE 0 END as Match FROM {0} LIMIT 1";

		public const string Ping = "SELECT ''";
		
		public const string Databases =
@"SELECT
  datname AS name
FROM
  pg_database
WHERE
  NOT datistemplate
ORDER BY 
  upper(datname)";

		public const string DatabasesNames = 
@"SELECT
  datname AS name
FROM
  pg_database
WHERE
  NOT datistemplate
ORDER BY 
  upper(datname)";

		public const string SchemaNames =
@"SELECT
  nspname AS name
FROM
  pg_namespace ns
WHERE
  '' = '' OR ns.nspname IN ('')
ORDER
  BY ns.nspname";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetDatabasesText(IServerInformation serverInformation, DbObjectTypes databaseTypeFilter)
		{
			return GetDatabasesText(serverInformation, databaseTypeFilter, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetDatabasesText(IServerInformation serverInformation, DbObjectTypes databaseTypeFilter, bool databaseNamesOnly)
		{
			StringBuilder filter = new StringBuilder();
			// The chosen query holds no format placeholders and the filter is empty, so the text
			// comes back unchanged.
			return string.Format(GetDatabasesQuery(serverInformation, databaseTypeFilter, databaseNamesOnly), filter.ToString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetDatabasesQuery(IServerInformation serverInformation, DbObjectTypes databaseTypeFilter, bool databaseNamesOnly)
		{
			// Only databaseNamesOnly is read, and both branches return identical SELECT text.
			if (!databaseNamesOnly)
				return Databases;
			return DatabasesNames;
		}
	}
}
