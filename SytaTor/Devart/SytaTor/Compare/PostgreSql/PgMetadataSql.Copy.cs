/*
 * SQL templates and a schema filter used when reading PostgreSQL metadata.
 */
using System.Text;

namespace Devart.SytaTor.Compare.PostgreSql
{
  public static class PgMetadataSql
  {
    /// <summary>
    /// {0} is the table and {1} the condition; LIMIT 0 makes the server check the condition without
    /// returning rows.
    /// </summary>
    public const string FilterSyntaxCheck = "SELECT * FROM {0} WHERE {1} LIMIT 0";
    public const string FilterTypeConversionCheck = "SELECT *, CASE WHEN ({1}) THEN 1 ELSE 0 END as Match FROM {0} LIMIT 1";
    public const string CustomQueryValidation = "SELECT t.* FROM ({0}) t WHERE (1 = 2)";
    public const string SystemDatabase = "postgres";

    public static string GetCommonSchemasFilter()
    {
      // Drops the system schemas and schemas starting with pg_temp or pg_toast, and keeps only
      // schemas the current user has USAGE rights on.
      return new StringBuilder()
        .AppendFormat("{0} NOT IN ('pg_catalog', 'information_schema') AND {0} NOT LIKE 'pg_temp%' AND {0} NOT LIKE 'pg_toast%'", "ns.nspname")
        .Append(" AND has_schema_privilege(ns.nspname, 'usage')")
        .ToString();
    }
  }
}
