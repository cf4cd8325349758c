/*
 * Builds the SQL text that the PostgreSQL schema comparison runs against the system catalogs to
 * read columns, constraints, indexes, rules, tables, triggers, trigger functions, views and
 * schemas. The catalog query templates leave composite-format placeholders for a WHERE fragment.
 * The Get…Text methods fill them with the fragment from GetCommonSchemasFilter, which expects
 * pg_namespace to be aliased as ns. Where a template exists in two versions, a property reported
 * by the server information picks one. Most templates also keep only objects the connected role
 * may select, or, for triggers and functions, may trigger or execute.
 */
using System;
using System.Linq;
using System.Text;
using Devart.SytaTor.PostgreSql;

namespace Devart.SytaTor.Compare.PostgreSql {
  /// <summary>
  /// Holds script constants of the PgSql schema metadata retrieval logic.
  /// </summary>
  public static class PgMetadataSql {
    /// <summary>
    ///  Name of the system database.
    /// </summary>
    public const string SystemDatabase = "postgres";

    // --- Script constants

    public const string TableColumnsCondition = "'r'"; // 'r' = ordinary table

    public const string ViewColumnsCondition = "'v'"; // 'v' = view, materialized views not supported yet

    //col 1: column name
    //col 2: schema
    //col 3: table name (container)
    //col 4: column position idx
    //col 5: is not null flag
    //col 6: number of dimensions (for array types)
    //col 7: formatted type name including dimensions
    //col 8: data type type ^_^
    //col 9: table type
    //col 10: is serial

    public const string Columns = @"SELECT
  a.attname AS object_name 
 ,ns.nspname AS schema_name 
 ,c.relname AS table_name 
 ,a.attnum AS column_position
 ,a.attnotnull AS is_not_null
 ,a.attndims AS dimensions_number
 ,format_type(a.atttypid, a.atttypmod) AS formatedtype
 ,t.typtype AS type_type
 ,c.relkind AS owner_type
 , char_length(pg_get_serial_sequence('""' || replace(ns.nspname, '""', '""""') || '"".""' || replace(c.relname, '""', '""""') || '""', a.attname)) > 0 AS isSerial
FROM
  pg_attribute AS a
LEFT JOIN
  pg_class AS c
  ON
  a.attrelid = c.oid
LEFT JOIN
  pg_namespace ns
  ON
  c.relnamespace = ns.oid
LEFT JOIN
  pg_type t
  ON
  a.atttypid = t.oid
WHERE
  {1}
  AND has_table_privilege(c.oid, 'select')
  AND a.attisdropped = false
  AND c.relkind IN ({0})
  AND t.typtype IN ('b', 'e') -- only base types only by now (rtfm)
  AND a.attnum >= 0";

    /// <summary>
    /// Used when the server reports SupportExclusionConstraint. Compared with Constraints8, it also
    /// returns the backing index name through conindid, whether the constraint is declared locally,
    /// and how many times it is inherited. It also skips rows with contype 't', which PostgreSQL
    /// uses for constraint triggers. conkey comes back as an array of column numbers matching
    /// pg_attribute.attnum. The referenced table and schema subqueries yield NULL when the
    /// constraint has no referenced table.
    /// </summary>
    public const string Constraints9 = @"SELECT
  c.conname AS object_name,
  ns.nspname AS schema_name,
  c.contype AS constr_type,
  c.condeferrable AS defferable,
  c.condeferred AS deffered,
  t.relname AS table_name,
  i.relname AS constr_rel_index,
  c.conislocal AS local,
  c.coninhcount AS ancestors,
  c.conkey AS column_numbers,
  (select relname from pg_class where oid = c.confrelid) AS referenced_table_name,
  (select nspname from pg_namespace where oid = (select relnamespace from pg_class where oid = c.confrelid)) AS  referenced_table_schema,
  pg_get_constraintdef(c.oid) AS definition
FROM
  pg_constraint AS c
JOIN
  pg_namespace AS ns ON c.connamespace = ns.oid
JOIN
  pg_class t ON c.conrelid = t.oid
LEFT JOIN
  pg_class i ON c.conindid = i.oid
WHERE
  c.contype <> 't' AND {0}
  AND has_table_privilege(t.oid, 'select')
ORDER BY
  ns.nspname, c.conname";

    /// <summary>
    /// Fallback for servers without SupportExclusionConstraint: the same row shape without the
    /// index, locality and inheritance columns, and with no filter on contype.
    /// </summary>
    public const string Constraints8 = @"SELECT
  c.conname AS object_name,
  ns.nspname AS schema_name,
  c.contype AS constr_type,
  c.condeferrable AS defferable,
  c.condeferred AS deffered,
  t.relname AS table_name,
  c.conkey AS column_numbers,
  (select relname from pg_class where oid = c.confrelid) AS referenced_table_name,
  (select nspname from pg_namespace where oid = (select relnamespace from pg_class where oid = c.confrelid)) AS  referenced_table_schema,
  pg_get_constraintdef(c.oid) AS definition
FROM
  pg_constraint AS c
JOIN
  pg_namespace AS ns ON c.connamespace = ns.oid
JOIN
  pg_class t ON c.conrelid = t.oid
WHERE
  {0}
  AND has_table_privilege(t.oid, 'select')
ORDER BY
  ns.nspname, c.conname";

    /// <summary>
    /// indkey is an int2vector of table column numbers in which 0 marks an expression column, and
    /// pg_get_indexdef returns the full CREATE INDEX statement. Indexes that back primary keys are
    /// included and flagged through is_primary.
    /// </summary>
    public const string Indexes = @"
SELECT
  o.relname AS object_name,
  ns.nspname AS schema_name,
  t.relname AS table_name,
  i.indisunique AS is_unique,
  i.indisprimary AS is_primary,
  i.indkey AS column_numbers,
  pg_get_indexdef(i.indexrelid) AS definition
FROM
  pg_index AS i
JOIN
  pg_class AS o ON o.oid = i.indexrelid
JOIN
  pg_namespace AS ns ON o.relnamespace = ns.oid
JOIN
  pg_class AS t ON t.oid = i.indrelid
WHERE
  {0}
  AND has_table_privilege(t.oid, 'select')
ORDER BY
  ns.nspname, o.relname";

    /// <summary>
    /// GetRulesText picks this template when the server supports TriggerSource and Rules8
    /// otherwise. Rules come from the pg_rules view, joined to pg_namespace by schema name only, so
    /// the schema filter is the sole restriction.
    /// </summary>
    public const string Rules9 = @"SELECT
  r.schemaname AS schema_name,
  r.tablename AS table_name,
  r.rulename AS object_name,
  r.definition AS definition
FROM
  pg_rules r
JOIN
  pg_namespace ns ON r.schemaname = ns.nspname
WHERE
  {0}
ORDER BY
  schema_name, rulename";

    /// <summary>
    /// Rule template used when the server does not report TriggerSource.
    /// </summary>
    public const string Rules8 = @"SELECT
  r.schemaname AS schema_name,
  r.tablename AS table_name,
  r.rulename AS object_name,
  r.definition AS definition
FROM
  pg_rules r
JOIN
  pg_namespace ns ON r.schemaname = ns.nspname
WHERE
  {0}
ORDER BY
  schema_name, rulename";

    /// <summary>
    /// pg_tables exposes only names, so the join back to pg_class by name and namespace oid
    /// supplies the table oid that has_table_privilege needs.
    /// </summary>
    public const string Tables = @"SELECT
  t.tablename as object_name 
 ,t.schemaname as schema_name 
 ,t.tableowner as owner_name 
 ,t.tablespace as tablespace 
FROM
  pg_tables t
JOIN
  pg_namespace ns ON t.schemaname = ns.nspname
JOIN 
  pg_class c 
  ON 
  c.relname=t.tablename
  AND
  c.relnamespace = ns.oid
WHERE
  {0}
  AND has_table_privilege(c.oid, 'select')
ORDER BY
  t.schemaname, t.tablename";

    /// <summary>
    /// Picked when TriggerSource is supported. tgisinternal exists in this version and is used to
    /// drop triggers PostgreSQL creates internally. tgenabled is a one-character state code, not a
    /// boolean.
    /// </summary>
    public const string Triggers9 = @"SELECT
  ns.nspname AS schema_name,
  tr.tgname AS object_name,
  tr.tgenabled AS enabled,
  tr.tgisinternal AS internal,
  o.relname AS table_name,
  o.relkind AS tabletype,
  tr.tgdeferrable AS defferable,
  tr.tginitdeferred AS deffered
FROM
  pg_trigger AS tr
JOIN
  pg_class AS o ON tr.tgrelid = o.oid
JOIN
  pg_namespace AS ns ON o.relnamespace = ns.oid
WHERE
  tr.tgisinternal = false AND {0}
  AND has_table_privilege(o.oid, 'trigger')
ORDER BY
  schema_name, tgname";

    /// <summary>
    /// Fallback that neither reads nor filters on tgisinternal, so internally created triggers can
    /// appear in its results.
    /// </summary>
    public const string Triggers8 = @"SELECT
  ns.nspname AS schema_name,
  tr.tgname AS object_name,
  tr.tgenabled AS enabled,
  o.relname AS table_name,
  o.relkind AS tabletype,
  tr.tgdeferrable AS defferable,
  tr.tginitdeferred AS deffered
FROM
  pg_trigger AS tr
JOIN
  pg_class AS o ON tr.tgrelid = o.oid
JOIN
  pg_namespace AS ns ON o.relnamespace = ns.oid
WHERE
  {0}
  AND has_table_privilege(o.oid, 'trigger')
ORDER BY
  ns.nspname, tgname";

    /// <summary>
    /// The join to pg_trigger keeps only functions that at least one trigger references. DISTINCT
    /// collapses the duplicate rows that appear when one function serves several triggers.
    /// pg_get_functiondef returns the complete CREATE OR REPLACE FUNCTION text.
    /// </summary>
    public const string TriggerFunctions = @"SELECT DISTINCT
  ns.nspname AS schema_name
  ,f.proname AS object_name
  ,pg_get_functiondef(f.oid) AS definition
FROM 
  pg_proc AS f
LEFT JOIN
  pg_namespace ns
  ON
  f.pronamespace = ns.oid
JOIN
  pg_trigger trg
  ON
  trg.tgfoid = f.oid
WHERE
  {0}
  AND has_function_privilege(f.oid, 'execute')
ORDER BY
  ns.nspname
  ,f.proname";

    /// <summary>
    /// As with Tables, the join to pg_class by name and namespace supplies the oid for the
    /// privilege check, and definition is the view's SELECT text taken from pg_views.
    /// </summary>
    public const string Views = @"SELECT
  v.schemaname AS schema_name,
  v.viewname AS view_name,
  v.viewowner AS owner_name,
  v.definition AS definition
FROM 
  pg_views v
JOIN
  pg_namespace ns on v.schemaname = ns.nspname
JOIN 
  pg_class c 
  ON 
  c.relname=v.viewname
  AND
  c.relnamespace = ns.oid
WHERE
  {0}
  AND has_table_privilege(c.oid, 'select')
ORDER BY
  schemaname,
  viewname";

    /// <summary>
    /// {0} is a relation and {1} a WHERE condition. LIMIT 0 lets PostgreSQL parse and plan the
    /// condition without returning rows.
    /// </summary>
    public const string FilterSyntaxCheck = "SELECT * FROM {0} WHERE {1} LIMIT 0";

    /// <summary>
    /// Unlike the syntax check, this evaluates the condition against at most one actual row, so
    /// errors raised only while values are converted at run time can show up. {0} and {1} mean the
    /// same as in FilterSyntaxCheck.
    /// </summary>
    public const string FilterTypeConversionCheck = "SELECT *, CASE WHEN ({1}) THEN 1 ELSE 0 END as Match FROM {0} LIMIT 1";

    /// <summary>
    /// Wraps an arbitrary query as a derived table with an always-false predicate, so the query
    /// runs and exposes its result columns while returning no rows.
    /// </summary>
    public const string CustomQueryValidation = "SELECT t.* FROM ({0}) t WHERE (1 = 2)";

    /// <summary>
    /// Forms full trigger functions SQL text.
    /// </summary>
    /// <param name="serverInformation">Server information instance.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetFunctionsText(IServerInformation serverInformation)
    {
      var filter = GetCommonSchemasFilter();
      return string.Format(TriggerFunctions, filter);
    }

    /// <summary>
    /// Forms common schemas filter text to use in metadata SQLs.
    /// </summary>
    /// <remarks>
    /// This filter must be applied to all schemas.
    /// </remarks>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetCommonSchemasFilter() {
      // The fragment names ns.nspname directly, so every template it is inserted into must alias
      // pg_namespace as ns.
      var schemaColumn = "ns.nspname";

      StringBuilder filter = new StringBuilder();
      //exclude pg_catalog, information_schema, schemas for the temporary objects
      filter.AppendFormat("{0} NOT IN ('pg_catalog', 'information_schema') AND {0} NOT LIKE 'pg_temp%' AND {0} NOT LIKE 'pg_toast%'", schemaColumn);
      // A schema is also kept only when the current role has USAGE on it. The LIKE 'pg_toast%'
      // test also matches the pg_toast_temp_N schemas.
      filter.Append(" AND has_schema_privilege(ns.nspname, 'usage')");
      return filter.ToString();
    }

    /// <summary>
    /// Forms full tables' and/or views' columns SQL text.
    /// </summary>
    /// <param name="serverInformation">Server information instance.</param>
    /// <param name="typesToDescribe">Specifies what object types should be handled by the statement.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetColumnsText(IServerInformation serverInformation, DbObjectType typesToDescribe) {
      // Builds the list for relkind IN ({0}). Table alone gives 'r', View alone gives 'v', and
      // both give 'r', 'v', because the comma is added only when a table kind is already present.
      string types = string.Empty;

      if(typesToDescribe.Contains(DbObjectType.Table)) {
        types = TableColumnsCondition;
      }
      if(typesToDescribe.Contains(DbObjectType.View)) {
        if(types.Length > 0) {
          types += ", ";
        }
        types += ViewColumnsCondition;
      }

      // The isSerial column quotes schema and table as one identifier and doubles any embedded
      // double quote (schema a"b becomes "a""b") before calling pg_get_serial_sequence. Columns
      // without an owned sequence get NULL there rather than false.
      var filter = GetCommonSchemasFilter();
      // Columns takes the relkind list as {0} and the schema filter as {1}, the reverse of the
      // other templates, so the argument order matters. The query keeps only live user columns:
      // attnum >= 0 skips system columns, attisdropped skips dropped ones, and the column's type
      // must be a base or enum type.
      return string.Format(Columns, types, filter);
    }

    /// <summary>
    /// Forms full constraints SQL text.
    /// </summary>
    /// <param name="serverInformation">Server information instance.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetConstraintsText(IServerInformation serverInformation) {
      var filter = GetCommonSchemasFilter();
      // Servers reporting SupportExclusionConstraint get Constraints9, which reads pg_constraint
      // columns such as conindid, conislocal and coninhcount. Other servers get Constraints8.
      if(serverInformation.IsPropertySupported("SupportExclusionConstraint")) {
        return string.Format(Constraints9, filter);
      }
      return string.Format(Constraints8, filter);
    }

    /// <summary>
    ///  Forms full indexes SQL text.
    /// </summary>
    /// <param name="serverInformation">Server information instance.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetIndexesText(IServerInformation serverInformation) {
      var filter = GetCommonSchemasFilter();
      return string.Format(Indexes, filter);
    }

    /// <summary>
    /// Forms full rules SQL text.
    /// </summary>
    /// <param name="serverInformation">Server information instance.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetRulesText(IServerInformation serverInformation) {
      // The TriggerSource property selects between the two rule templates, and both take only the
      // schema filter.
      if(serverInformation.IsPropertySupported("TriggerSource")) {
        return string.Format(Rules9, GetCommonSchemasFilter());
      }
      return string.Format(Rules8, GetCommonSchemasFilter());
    }

    /// <summary>
    /// Forms full SQL text for schemas.
    /// </summary>
    /// <param name="serverInformation">Server information instance.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetSchemasText(IServerInformation serverInformation) {
      // Returns one row per schema that passes the common filter, that is, user schemas on which
      // the current role has USAGE.
      return string.Format(@"SELECT
  ns.nspname AS object_name 
FROM
  pg_namespace ns
WHERE
  {0}", GetCommonSchemasFilter());
    }

    /// <summary>
    /// Forms full tables SQL text.
    /// </summary>
    /// <param name="serverInformation">Server information instance.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetTablesText(IServerInformation serverInformation) {
      var filter = GetCommonSchemasFilter();
      return string.Format(Tables, filter);
    }

    /// <summary>
    ///  Forms full triggers SQL text.
    /// </summary>
    /// <param name="serverInformation">Server information instance.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetTriggersText(IServerInformation serverInformation) {
      var filter = GetCommonSchemasFilter();
      // TriggerSource also decides the trigger template: Triggers9 reads and filters on
      // tgisinternal, and Triggers8 does not.
      if(serverInformation.IsPropertySupported("TriggerSource")) {
        return string.Format(Triggers9, GetCommonSchemasFilter());
      }
      return string.Format(Triggers8, filter);
    }

    /// <summary>
    /// Forms full views SQL text.
    /// </summary>
    /// <param name="serverInformation">Server information instance.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetViewsText(IServerInformation serverInformation) {
      var filter = GetCommonSchemasFilter();
      return string.Format(Views, filter);
    }
  }
}
