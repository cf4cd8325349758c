/*
 * Holds the T-SQL text that the SQL Server metadata reader sends to a server. This covers catalog
 * queries for databases, schemas, tables, columns, indexes, constraints, views, routine and
 * trigger sources, user types and partitions, plus short statements and SET option names for
 * building scripts. Most public Get*SqlText methods pick one private template by asking
 * IServerInformation.IsPropertySupported for SupportsSparse or SupportsSystemView and by comparing
 * SchemaType with Current. Templates carry numbered markers that the caller formats in, and the
 * position of the database-name marker differs from template to template. No state is kept, so the
 * methods may be called in any order.
 */
using System;
using System.Data;
using Devart.Shell;
using JallaRel.SqlServer;

namespace Devart.SytaTor.MsSql
{
  /// <summary>
  /// A static class with only constants and static selector methods, so nothing here holds
  /// per-connection state. The public constants are compile-time values: code in other assemblies
  /// that reads them gets the text baked in at its own build, so changing one of them needs those
  /// callers rebuilt as well. The private templates are reachable only through the Get*SqlText
  /// methods below.
  /// </summary>
  public static class SqlMetadataSql
  {
    #region Const declarations
    
    /// <summary>
    /// The filter constants include their own quotes so they can be dropped straight into an IN
    /// ({4}) list.
    /// </summary>
    public const string UserTableTypeFilter = "'TT'";

    /// <summary>
    /// Formatted into the {4} marker of texts that test the object type with IN ({4}). Several
    /// filters can be joined with a comma because each carries its own quotes: TableTypeFilter +
    /// "," + ViewTypeFilter gives 'U','V', so IN ('U','V') matches tables and views in one query.
    /// The texts trim the type column before comparing, so the filter needs no padding.
    /// </summary>
    public const string TableTypeFilter = "'U'";

    /// <summary>
    /// Used the same way as TableTypeFilter. In the trigger texts and the trigger source texts the
    /// {4} list filters the parent object, not the trigger, so passing 'V' lists triggers defined
    /// on views and passing 'U','V' lists triggers on both tables and views.
    /// </summary>
    public const string ViewTypeFilter = "'V'";

    /// <summary>
    /// {0} is formatted in as a bare number, so the caller must pass an integer id.
    /// </summary>
    public const string DatabaseById2000 = @"SELECT name FROM master.dbo.sysdatabases WITH(NOLOCK) WHERE dbid = {0}";

    /// <summary>
    /// Same lookup as DatabaseById2000, but it reads sys.databases on servers that have system
    /// views, where the id column is database_id instead of dbid. No selector method in this class
    /// chooses between the two, so the caller must pick by server capability. An id that does not
    /// exist returns no row.
    /// </summary>
    public const string DatabaseById2005 = @"SELECT name FROM sys.databases WITH(NOLOCK) WHERE database_id = {0}";
    
    /// <summary>
    /// {0} is the database name used as a three-part prefix, and {1} is the numeric object id.
    /// </summary>
    public const string ObjectByIdCustom2000 = "SELECT refdate AS modify_date FROM {0}.dbo.sysobjects WITH(NOLOCK) WHERE id = {1}";

    /// <summary>
    /// Counterpart of ObjectByIdCustom2000 for servers with system views. Both return a single
    /// column named modify_date, the older one by aliasing refdate, so one reader covers both.
    /// Example: {0} = Sales and {1} = 1977058079 give SELECT modify_date FROM Sales.sys.objects
    /// WITH(NOLOCK) WHERE object_id = 1977058079. An id that is not in that database returns no row
    /// rather than a null value.
    /// </summary>
    public const string ObjectByIdCustom2005 = "SELECT modify_date FROM {0}.sys.objects WITH(NOLOCK) WHERE object_id = {1}";

    /// <summary>
    /// When a database has no collation of its own, the server collation is reported in its place.
    /// </summary>
    public const string Databases2000 = @"SELECT name, dbid AS database_id, CASE WHEN DATABASEPROPERTYEX(name, 'Collation') IS NULL THEN SERVERPROPERTY('Collation') ELSE DATABASEPROPERTYEX(name, 'Collation') END AS collation_name FROM master.dbo.sysdatabases WITH(NOLOCK) ORDER BY name";

    /// <summary>
    /// Returns the same three columns in the same order as Databases2000 (name, database_id,
    /// collation_name), read from sys.databases instead of master.dbo.sysdatabases, so either text
    /// can feed one reader. Rows are sorted by name. WITH(NOLOCK) reads without waiting on locks,
    /// so a database that is being created or dropped at that moment may or may not appear.
    /// </summary>
    public const string Databases2005 = @"SELECT name, database_id, CASE WHEN collation_name IS NULL THEN SERVERPROPERTY('Collation') ELSE collation_name END AS collation_name FROM sys.databases WITH(NOLOCK) ORDER BY name";
    
    /// <summary>
    /// status != 0 filters the sysusers rows before they are used as schemas.
    /// </summary>
    public const string SchemasCurrent2000 = "SELECT uid AS schema_id, name FROM dbo.sysusers WITH(NOLOCK) WHERE status != 0 ORDER BY name";
    
    /// <summary>
    /// {0} is the database name and builds the three-part name, so {0} = Sales reads
    /// Sales.dbo.sysusers and lists another database's schemas without switching to it. The name is
    /// formatted in unquoted, so a name that needs delimiters must already carry them, for example
    /// [Sales Archive]. Result columns and sort order match SchemasCurrent2000.
    /// </summary>
    public const string SchemasCustom2000 = "SELECT uid AS schema_id, name FROM {0}.dbo.sysusers WITH(NOLOCK) WHERE status != 0 ORDER BY name";
    
    /// <summary>
    /// Only schemas owned by SQL or Windows users are kept, and the built-in schemas are dropped by
    /// name.
    /// </summary>
    public const string SchemasCurrent2005 = "SELECT s.schema_id, s.name FROM sys.schemas s WITH(NOLOCK), sys.database_principals p WITH(NOLOCK) WHERE s.principal_id = p.principal_id AND (p.type = 'S' OR p.type = 'U') AND s.name NOT IN ('INFORMATION_SCHEMA', 'sys', 'guest')";
    
    /// <summary>
    /// Both occurrences of {0} receive the same value, so schemas and principals come from the same
    /// target database; {0} = Sales reads Sales.sys.schemas and Sales.sys.database_principals.
    /// Column names match the other schema texts (schema_id, name). Unlike the 2000 texts there is
    /// no ORDER BY, so the row order is not fixed.
    /// </summary>
    public const string SchemasCustom2005 = "SELECT s.schema_id, s.name FROM {0}.sys.schemas s WITH(NOLOCK), {0}.sys.database_principals p WITH(NOLOCK) WHERE s.principal_id = p.principal_id AND (p.type = 'S' OR p.type = 'U') AND s.name NOT IN ('INFORMATION_SCHEMA', 'sys', 'guest')";
    
    /// <summary>
    /// The procedure name is passed through two levels of quoting: once for the EXEC string and
    /// once for the N'' literal inside it. A name that contains a quote has to be doubled twice
    /// before it is formatted in.
    /// </summary>
    public const string ConstraintDetails2000 = "EXEC ('USE {0}; EXEC sp_helpconstraint @objname = N''{1}'', @nomsg = ''nomsg''')";
    
    /// <summary>
    /// A cheap round trip that returns one empty value, used to check that the connection responds.
    /// </summary>
    public const string Ping = "SELECT ''";
    
    /// <summary>
    /// GO is a batch separator understood by client tools, not a T-SQL statement, so it must not be
    /// sent inside a batch.
    /// </summary>
    public const string Go = "GO";
    
    /// <summary>
    /// The OBJECT_ID test lets the script skip the step where the procedure is absent instead of
    /// failing the batch.
    /// </summary>
    public const string CreateDirectory = @"IF OBJECT_ID('xp_create_subdir') IS NOT NULL
  EXEC xp_create_subdir '{0}';";

    public const string BackupDirectory = @"DECLARE @rc int, @dir nvarchar(4000)EXEC @rc = master.dbo.xp_instance_regread 'HKEY_LOCAL_MACHINE', 'Software\Microsoft\MSSQLServer\MSSQLServer', 'BackupDirectory', @dir output, 'no_output'SELECT @dir";
    
    /// <summary>
    /// The file name is built as {1}_yyyy_mm_dd_hh_mi{2}. Style 102 gives yyyy.mm.dd, so swapping
    /// dots for underscores gives yyyy_mm_dd. Style 108 gives hh:mi:ss, and cutting it to
    /// NVARCHAR(5) drops the seconds before the colons become underscores. Backups taken in the
    /// same minute get the same name, and WITH INIT overwrites the earlier backup set in that file.
    /// </summary>
    public const string BackupDatabase = @"DECLARE @filepath NVARCHAR(1024);
SET @filepath = /*define base part*/ N'{1}_' +
 /*append date*/ REPLACE(CONVERT(NVARCHAR(10), GETDATE(), 102), N'.', N'_') + N'_' +
 /*append time*/ REPLACE(CONVERT(NVARCHAR(5), GETDATE(), 108), N':', N'_') + N'{2}';
BACKUP DATABASE {0} TO DISK = @filepath WITH INIT;";

    /// <summary>
    /// Switches the session's current database. Unqualified names and one-argument functions such
    /// as OBJECT_NAME in later statements on the same connection then resolve against that
    /// database, which is what lets the Current texts go without a database prefix. The name is
    /// formatted in as is, so the caller must delimit it when needed, for example USE [Sales
    /// Archive].
    /// </summary>
    public const string UseDatabase = "USE {0}";
    
    public const string BeginTransaction = "BEGIN TRANSACTION";
    
    public const string CommitTransactionWithCheck = "IF @@TRANCOUNT>0 COMMIT TRANSACTION";
    
    public const string RollbackTransaction = "ROLLBACK";
    
    public const string RollbackTransactionWithCheck = "IF @@TRANCOUNT>0 ROLLBACK";
    
    /// <summary>
    /// Fixes the session language so that month names, weekday names and the default date order in
    /// script literals are read the same way whatever the login's default language is. SET LANGUAGE
    /// also resets DATEFORMAT to that language's default, so SetDateformat has to be sent after
    /// this statement, not before, for ymd to stay in effect.
    /// </summary>
    public const string SetLanguageEnglish = "SET LANGUAGE 'US_ENGLISH'";
    
    /// <summary>
    /// This is an option name only. It is combined with Set and On or Off to build a statement.
    /// </summary>
    public const string NumericRoundAbort = "NUMERIC_ROUNDABORT";
    
    /// <summary>
    /// Holds only the option name, like NumericRoundAbort; the state comes from On or Off. For
    /// example, Set + " " + SetArithAbortOn + " " + On gives SET ARITHABORT ON, and the same pieces
    /// with Off give SET ARITHABORT OFF.
    /// </summary>
    public const string SetArithAbortOn = "ARITHABORT";
    
    /// <summary>
    /// With ymd, a string date written as year, month and day is read in that order, whatever
    /// language is set. Because SetLanguageEnglish resets DATEFORMAT, this statement must follow it
    /// when both are sent.
    /// </summary>
    public const string SetDateformat = "SET DATEFORMAT ymd";
    
    public const string XactAbort = "XACT_ABORT";
    
    public const string ImplicitTtansactions = "IMPLICIT_TRANSACTIONS";
    
    /// <summary>
    /// Turns execution back on after one of the NOEXEC constants stopped the script. SET NOEXEC
    /// itself is still carried out while NOEXEC is on, so this statement is the way out. Without
    /// it, every later batch on the same connection would only be compiled.
    /// </summary>
    public const string SetNoExecOff = "SET NOEXEC OFF";
    
    /// <summary>
    /// Once NOEXEC is on, later batches are compiled but not run, so a failed step stops the rest
    /// of the script. SetNoExecOff must be sent again to resume execution.
    /// </summary>
    public const string SetNoExecOnIfError = "IF @@ERROR <> 0 SET NOEXEC ON";
    
    public const string SetNoExecOnIfTransactionError = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END";

    /// <summary>
    /// Returns one row with one int column, the session's transaction nesting level, which is 0
    /// when no transaction is open. BeginTransaction raises it by one, a COMMIT lowers it by one,
    /// and any ROLLBACK sets it to 0.
    /// </summary>
    public const string GetTrancount = "SELECT @@TRANCOUNT";
    
    /// <summary>
    /// Only one table per session can have IDENTITY_INSERT on, so each ON needs its matching OFF
    /// before another table is switched.
    /// </summary>
    public const string SetIdentityInsertOn = "SET IDENTITY_INSERT {0} ON";
    
    /// <summary>
    /// Closes what SetIdentityInsertOn opened for the same {0} table. {0} is formatted in bare, so
    /// a schema-qualified, delimited name such as [dbo].[Orders] keeps working for names with
    /// spaces or unusual characters.
    /// </summary>
    public const string SetIdentityInsertOff = "SET IDENTITY_INSERT {0} OFF";
    
    /// <summary>
    /// Set, On and Off are joined with one of the option-name constants, separated by spaces, to
    /// build statements such as SET XACT_ABORT OFF or SET NUMERIC_ROUNDABORT ON. Keeping the pieces
    /// apart lets one option name serve both states.
    /// </summary>
    public const string Set = "SET";
    
    public const string On = "ON";
    
    public const string Off = "OFF";
    
    /// <summary>
    /// The argument 1 limits the listing to the folder's direct children.
    /// </summary>
    public const string DirectoryTree = "EXECUTE master.dbo.xp_dirtree '{0}', 1";
    
    /// <summary>
    /// Returns one row per fixed drive on the server machine with its free space. The drives listed
    /// are the server's, not the client's, like the folders reported by DirectoryTree and
    /// BackupDirectory.
    /// </summary>
    public const string FixedDrives = "EXEC master.dbo.xp_fixeddrives";

    /// <summary>
    /// Returns one row with the server-level collation under the column name collation_name. That
    /// is the same name the Databases texts use, so one reader can take either result. The same
    /// SERVERPROPERTY call fills in databases that report no collation of their own.
    /// </summary>
    public const string DefaultCollation = "SELECT SERVERPROPERTY('Collation') AS collation_name";
    #endregion

    #region Tables
    /// <summary>
    /// indid &lt; 2 picks the heap or clustered index row, which carries the table's filegroup. The
    /// tf subquery with top 1 supplies the text/image filegroup, and when it finds nothing the
    /// ISNULL falls back to the data filegroup.
    /// </summary>
    private const string Tables2000 = "SELECT \r\n                  t.id AS object_id, t.name AS table_name, USER_NAME(t.uid) AS schema_name, t.refdate AS modify_date,\r\n                  f.groupname AS filegroup, CAST(f.status & 0x10 AS bit) filegroup_default,\r\n                  ISNULL(tf.groupname, f.groupname) AS text_filegroup, ISNULL(CAST(tf.status & 0x10 AS bit), CAST(f.status & 0x10 AS bit)) text_filegroup_default\r\n                FROM dbo.sysobjects AS t WITH(NOLOCK)\r\n                LEFT JOIN dbo.sysindexes AS i WITH(NOLOCK) ON i.id = t.id AND i.indid < 2\r\n                LEFT JOIN dbo.sysfilegroups AS f WITH(NOLOCK) ON i.groupid = f.groupid\r\n                LEFT JOIN (\r\n                  SELECT top 1 i.id, f.groupname, f.status\r\n                  FROM dbo.sysfilegroups AS f WITH(NOLOCK), dbo.sysindexes AS i WITH(NOLOCK) WHERE i.indid in (0,1) AND i.groupid = f.groupid) AS tf ON t.id = tf.id\r\n                WHERE RTRIM(t.xtype) = 'U' AND t.status > 0 AND ('{2}' = '' OR t.uid IN ({3})) AND ('{0}' = '' OR t.id IN ({1}))\r\n                ORDER BY schema_name, table_name";

    /// <summary>
    /// Same result columns as Tables2000, but every catalog table is prefixed with the database
    /// name from {4}. USER_NAME looks up uids in the current database, so the schema name comes
    /// from a LEFT JOIN to the target's sysusers instead. {0} and {2} are switches and {1} and {3}
    /// are lists. With {0} = 1 and {1} = 245,311 the test reads ('1' = '' OR t.id IN (245,311)).
    /// With {0} empty, the first half is true and every table passes.
    /// </summary>
    private const string Tables2000Custom = "SELECT \r\n                t.id AS object_id, t.name AS table_name, schemas.name AS schema_name, t.refdate AS modify_date,\r\n                f.groupname AS filegroup, CAST(f.status & 0x10 AS bit) filegroup_default,\r\n                ISNULL(tf.groupname, f.groupname) AS text_filegroup, ISNULL(CAST(tf.status & 0x10 AS bit), CAST(f.status & 0x10 AS bit)) text_filegroup_default\r\n                FROM {4}.dbo.sysobjects AS t WITH(NOLOCK)\r\n                LEFT JOIN {4}.dbo.sysusers schemas WITH(NOLOCK) ON t.uid = schemas.uid\r\n                LEFT JOIN {4}.dbo.sysindexes AS i WITH(NOLOCK) ON i.id = t.id AND i.indid < 2\r\n                LEFT JOIN {4}.dbo.sysfilegroups AS f WITH(NOLOCK) ON i.groupid = f.groupid\r\n                LEFT JOIN (\r\n                  SELECT top 1 i.id, f.groupname, f.status\r\n                  FROM {4}.dbo.sysfilegroups AS f WITH(NOLOCK), {4}.dbo.sysindexes AS i WITH(NOLOCK) WHERE i.indid in (0,1) AND i.groupid = f.groupid) AS tf ON t.id = tf.id\r\n                WHERE RTRIM(t.xtype) = 'U' AND t.status > 0 AND ('{2}' = '' OR t.uid IN ({3})) AND ('{0}' = '' OR t.id IN ({1}))\r\n                ORDER BY schema_name, table_name";

    /// <summary>
    /// Joining indexes with index_id 0 or 1 yields the heap or clustered index, whose data space is
    /// where the table's rows live. 'FG' marks a filegroup and 'PS' a partition scheme, and only
    /// the matching column is filled. The partition column comes from index columns with
    /// partition_ordinal &gt; 0. A table partitioned on several columns would yield one row per
    /// column.
    /// </summary>
    private const string Tables2005 = @"SELECT
                tables.object_id AS object_id,
                tables.name AS table_name,
                schemas.name AS schema_name,
                tables.modify_date,
                ISNULL(textimages.name, N'') AS text_filegroup,
                ISNULL(textimages.is_default, N'') AS text_filegroup_default,
                CASE WHEN 'FG' = dataspaceindexes.type THEN dataspaceindexes.name ELSE N'' END AS filegroup,
                CASE WHEN 'FG' = dataspaceindexes.type THEN dataspaceindexes.is_default ELSE N'' END AS filegroup_default,
                CASE WHEN 'PS' = dataspaceindexes.type THEN dataspaceindexes.name ELSE N'' END AS partition_scheme,
                ISNULL(columns.name, N'') AS partition_column,
                ISNULL(filegroups.name, N'') AS filestream_filegroup,
                ISNULL(filestream_partition_scheme.name, N'') AS filestream_partition_scheme,
                ISNULL(filegroups.is_default, 0) AS filestream_filegroup_default
                FROM sys.tables AS tables WITH(NOLOCK)
                JOIN sys.schemas AS schemas WITH(NOLOCK) ON tables.schema_id = schemas.schema_id
                LEFT JOIN sys.filegroups AS filegroups WITH(NOLOCK) ON tables.filestream_data_space_id = filegroups.data_space_id
                LEFT JOIN sys.filegroups AS textimages WITH(NOLOCK) ON tables.lob_data_space_id = textimages.data_space_id
                LEFT JOIN sys.partition_schemes AS filestream_partition_scheme WITH(NOLOCK) ON tables.filestream_data_space_id = filestream_partition_scheme.data_space_id
                JOIN sys.indexes AS indexes WITH(NOLOCK) ON indexes.object_id = tables.object_id AND indexes.index_id in (0,1)
                LEFT OUTER JOIN sys.data_spaces AS dataspaceindexes WITH(NOLOCK) ON dataspaceindexes.data_space_id = indexes.data_space_id
                LEFT JOIN sys.index_columns indexcolumn WITH(NOLOCK) ON (indexcolumn.partition_ordinal > 0) AND (indexcolumn.index_id = indexes.index_id AND indexcolumn.object_id = CAST(tables.object_id AS int))
                LEFT JOIN sys.columns columns WITH(NOLOCK) ON columns.object_id = indexcolumn.object_id AND columns.column_id = indexcolumn.column_id
                WHERE ('{2}' = '' OR tables.schema_id IN ({3})) AND ('{0}' = '' OR tables.object_id IN ({1}))
                ORDER BY schema_name, table_name";

    /// <summary>
    /// Column list and order match Tables2005, with {4} as the database name in front of every
    /// catalog view. An empty switch does not remove the IN list from the text, so {1} and {3} must
    /// still hold a valid non-empty list when {0} or {2} is empty: IN () is a syntax error even
    /// where the OR is already decided. Example: {2} empty and {3} = 0 let every schema through,
    /// because '' = '' is true.
    /// </summary>
    private const string Tables2005Custom = @"SELECT
                tables.object_id AS object_id,
                tables.name AS table_name,
                schemas.name AS schema_name,
                tables.modify_date,
                ISNULL(textimages.name, N'') AS text_filegroup,
                ISNULL(textimages.is_default, N'') AS text_filegroup_default,
                CASE WHEN 'FG' = dataspaceindexes.type THEN dataspaceindexes.name ELSE N'' END AS filegroup,
                CASE WHEN 'FG' = dataspaceindexes.type THEN dataspaceindexes.is_default ELSE N'' END AS filegroup_default,
                CASE WHEN 'PS' = dataspaceindexes.type THEN dataspaceindexes.name ELSE N'' END AS partition_scheme,
                ISNULL(columns.name, N'') AS partition_column,
                ISNULL(filegroups.name, N'') AS filestream_filegroup,
                ISNULL(filestream_partition_scheme.name, N'') AS filestream_partition_scheme,
                ISNULL(filegroups.is_default, 0) AS filestream_filegroup_default
                FROM {4}.sys.tables AS tables WITH(NOLOCK) 
                JOIN {4}.sys.schemas AS schemas WITH(NOLOCK) ON tables.schema_id = schemas.schema_id
                LEFT JOIN {4}.sys.filegroups AS filegroups WITH(NOLOCK) ON tables.filestream_data_space_id = filegroups.data_space_id
                LEFT JOIN {4}.sys.filegroups AS textimages WITH(NOLOCK) ON tables.lob_data_space_id = textimages.data_space_id
                LEFT JOIN {4}.sys.partition_schemes AS filestream_partition_scheme WITH(NOLOCK) ON tables.filestream_data_space_id = filestream_partition_scheme.data_space_id
                JOIN {4}.sys.indexes AS indexes WITH(NOLOCK) ON indexes.object_id = tables.object_id AND indexes.index_id in (0,1)
                LEFT OUTER JOIN {4}.sys.data_spaces AS dataspaceindexes WITH(NOLOCK) ON dataspaceindexes.data_space_id = indexes.data_space_id
                LEFT JOIN {4}.sys.index_columns indexcolumn WITH(NOLOCK) ON (indexcolumn.partition_ordinal > 0) AND (indexcolumn.index_id = indexes.index_id AND indexcolumn.object_id = CAST(tables.object_id AS int))
                LEFT JOIN {4}.sys.columns columns WITH(NOLOCK) ON columns.object_id = indexcolumn.object_id AND columns.column_id = indexcolumn.column_id
                WHERE ('{2}' = '' OR tables.schema_id IN ({3})) AND ('{0}' = '' OR tables.object_id IN ({1}))
                ORDER BY schema_name, table_name";
    
    /// <summary>
    /// Servers with system views get the sys.* queries, and others get the older sysobjects
    /// queries. The Custom variants prefix every catalog table with the database name.
    /// </summary>
    public static string GetTablesSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      // System-view support is the only capability tested for tables; there is no SupportsSparse
      // branch. Every server with system views therefore gets the 2005 texts, which include the
      // partition and filestream columns.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        // Current means the connection's current database, read through unqualified names. Any
        // other SchemaType value takes the Custom text, which needs the database name formatted
        // in.
        if (schemaType == SchemaType.Current)
          return Tables2005;
        // Tables2005Custom expects the database name at {4}, after the four filter markers.
        return Tables2005Custom;
      }
      // Reached only when the server lacks system views. The 2000 texts return fewer columns than
      // the 2005 ones, with no partition_scheme, partition_column or filestream columns, so
      // readers must look columns up by name and allow these to be absent.
      if (schemaType == SchemaType.Current)
        return Tables2000;
      // The database name goes at {4} here too, so the same argument list formats both Custom
      // table texts.
      return Tables2000Custom;
    }

    #endregion

    #region Columns

    /// <summary>
    /// For character and binary base types, prec holds the declared length. For other types, length
    /// holds the storage size in bytes. The CASE picks whichever one is a character count for
    /// string columns.
    /// </summary>
    private const string Columns2000 = "SELECT c.id AS object_id,\r\n                    c.colid AS column_id,\r\n                    c.name AS column_name,\r\n                    c.xprec AS numeric_precision,\r\n                    c.scale AS numeric_scale,\r\n                    CAST(CASE WHEN baset.name IN ('char', 'varchar', 'binary', 'varbinary', 'nchar', 'nvarchar') THEN c.prec ELSE c.length END AS int) AS character_maximum_length,\r\n                    c.isnullable AS is_nullable,\r\n                    c.collation,\r\n                    CAST(c.colstat & 2 AS bit) AS is_rowguidcol,\r\n                    CAST(c.colstat & 8 AS bit) AS is_not_for_replication,\r\n                    CAST(c.status & 0x80 AS bit) AS is_identity,\r\n                    ISNULL(baset.name, utypes.name) AS data_type,\r\n                    utypes.name AS user_type,\r\n                    s.name AS type_schema_name,\r\n                    CAST((CASE WHEN utypes.xusertype > 256 OR utypes.name = N'sysname' THEN 1 ELSE 0 END) AS bit) AS is_user_defined,\r\n                    cmnt.name AS constraint_name,\r\n                    (CASE cmnt.def_obj_status & 2 WHEN 2 THEN 1 ELSE 0 END) AS is_default_linked,\r\n                    cmnt.text AS column_default,\r\n                    CAST(cmnt.sys_name_status & 4 AS bit) AS is_system_named_constraint,\r\n                    OBJECT_NAME(rls.id) AS rule_name,\r\n                    CAST(CASE COLUMNPROPERTY(c.id, c.name, N'IsIdentity') WHEN 1 THEN IDENT_SEED(QUOTENAME(stbl.name) + '.' + QUOTENAME(o.name)) ELSE 0 end AS int) AS identity_seed,\r\n                    CAST(CASE COLUMNPROPERTY(c.id, c.name, N'IsIdentity') WHEN 1 THEN IDENT_INCR(QUOTENAME(stbl.name) + '.' + QUOTENAME(o.name)) ELSE 0 end AS int) AS identity_increment,\r\n                    c.iscomputed AS is_computed,\r\n                    com.text AS computed_text\r\n                 FROM dbo.syscolumns AS c WITH(NOLOCK)\r\n                 INNER JOIN dbo.sysobjects AS o WITH(NOLOCK) ON o.id = c.id\r\n                 INNER JOIN dbo.sysusers AS stbl WITH(NOLOCK) ON stbl.uid = o.uid\r\n                 LEFT OUTER JOIN ( SELECT com.id, com.status AS def_obj_status, text, so.name, so.status AS sys_name_status\r\n                          FROM dbo.syscomments AS com WITH(NOLOCK)\r\n                          INNER JOIN dbo.sysobjects AS so WITH(NOLOCK) ON com.id = so.id\r\n                          WHERE colid = 1 ) AS cmnt ON c.cdefault = cmnt.id\r\n                 LEFT JOIN dbo.syscomments AS rls WITH(NOLOCK) ON c.domain = rls.id\r\n                 LEFT OUTER JOIN dbo.systypes AS utypes WITH(NOLOCK) ON utypes.xusertype = c.xusertype \r\n                 LEFT OUTER JOIN dbo.systypes AS baset WITH(NOLOCK) ON baset.xusertype = c.xtype AND baset.xusertype = baset.xtype\r\n                 LEFT OUTER JOIN dbo.syscomments AS com WITH(NOLOCK) ON com.id = c.id AND com.number = c.colid\r\n                 INNER JOIN dbo.sysusers AS s WITH(NOLOCK) ON utypes.uid = s.uid\r\n                 WHERE RTRIM(o.type) IN ({4}) AND o.status > 0 AND ('{2}' = '' OR o.uid IN ({3})) AND ('{0}' = '' OR c.id IN ({1}))\r\n                 ORDER BY stbl.name, o.name, c.colid";

    /// <summary>
    /// The whole query runs inside EXEC('USE db; ...'). OBJECT_NAME, IDENT_SEED, COLUMNPROPERTY and
    /// the unqualified dbo tables resolve against the current database, so switching database
    /// inside the batch makes them read the target one. Every quote inside the query is doubled
    /// because it sits in a string literal. The {0} to {4} markers are closed and reopened with
    /// single quotes so the formatted values break out of that literal.
    /// </summary>
    private const string Columns2000Custom = @"EXEC('USE {5};
                  SELECT c.id AS object_id,
                    c.colid AS column_id,
                    c.name AS column_name,
                    c.xprec AS numeric_precision,
                    c.scale AS numeric_scale,
                    CAST(CASE WHEN baset.name IN (''char'', ''varchar'', ''binary'', ''varbinary'', ''nchar'', ''nvarchar'') THEN c.prec ELSE c.length END AS int) AS character_maximum_length,
                    c.isnullable AS is_nullable,
                    c.collation,
                    CAST(c.colstat & 2 AS bit) AS is_rowguidcol,
                    CAST(c.colstat & 8 AS bit) AS is_not_for_replication,
                    CAST(c.status & 0x80 AS bit) AS is_identity,
                    ISNULL(baset.name, utypes.name) AS data_type,
                    utypes.name AS user_type,
                    s.name AS type_schema_name,
                    CAST((CASE WHEN utypes.xusertype > 256 OR utypes.name = N''sysname'' THEN 1 ELSE 0 END) AS bit) AS is_user_defined,
                    cmnt.name AS constraint_name,
                    (CASE cmnt.def_obj_status & 2 WHEN 2 THEN 1 ELSE 0 END) AS is_default_linked,
                    cmnt.text AS column_default,
                    CAST(cmnt.sys_name_status & 4 AS bit) AS is_system_named_constraint,
                    rls.name AS rule_name,
                    CAST(CASE WHEN (c.status & 0x80) <> 0 THEN IDENT_SEED(QUOTENAME(stbl.name) + ''.'' + QUOTENAME(o.name)) ELSE 0 END AS int) AS identity_seed,
                    CAST(CASE WHEN (c.status & 0x80) <> 0 THEN IDENT_INCR(QUOTENAME(stbl.name) + ''.'' + QUOTENAME(o.name)) ELSE 0 END AS int) AS identity_increment,
                    c.iscomputed AS is_computed,
                    com.text AS computed_text
                 FROM dbo.syscolumns AS c WITH(NOLOCK)
                 INNER JOIN dbo.sysobjects AS o WITH(NOLOCK) ON o.id = c.id
                 INNER JOIN dbo.sysusers AS stbl WITH(NOLOCK) ON stbl.uid = o.uid
                 LEFT OUTER JOIN ( SELECT com.id, com.status AS def_obj_status, text, so.name, so.status AS sys_name_status
                          FROM dbo.syscomments AS com WITH(NOLOCK)
                          INNER JOIN dbo.sysobjects AS so WITH(NOLOCK) ON com.id = so.id
                          WHERE colid = 1 ) AS cmnt ON c.cdefault = cmnt.id
                 LEFT JOIN dbo.sysobjects AS rls WITH(NOLOCK) ON c.domain = rls.id
                 LEFT OUTER JOIN dbo.systypes AS utypes WITH(NOLOCK) ON utypes.xusertype = c.xusertype
                 LEFT OUTER JOIN dbo.systypes AS baset WITH(NOLOCK) ON baset.xusertype = c.xtype AND baset.xusertype = baset.xtype
                 LEFT OUTER JOIN dbo.syscomments AS com WITH(NOLOCK) ON com.id = c.id AND com.number=c.colid
                 INNER JOIN dbo.sysusers AS s WITH(NOLOCK) ON utypes.uid = s.uid
                 WHERE RTRIM(o.type) IN ('{4}') AND o.status > 0 AND (''{2}'' = '''' OR o.uid IN ('{3}')) AND (''{0}'' = '''' OR c.id IN ('{1}'))
                 ORDER BY stbl.name, o.name, c.colid')";

    /// <summary>
    /// nchar and nvarchar store two bytes per character, so max_length is halved to give
    /// characters. For example, nvarchar(50) has max_length 100, which becomes 50. A max_length of
    /// -1 marks a MAX type and is kept as -1, not halved to 0.
    /// </summary>
    private const string Columns2005 = "SELECT c.object_id, c.column_id, c.name AS column_name,\r\n                    c.precision AS numeric_precision,\r\n                    c.scale AS numeric_scale,\r\n                    CAST(CASE WHEN TYPE_NAME(c.system_type_id) IN ('nchar', 'nvarchar') AND c.max_length <> -1 THEN c.max_length/2 ELSE c.max_length END AS int) AS character_maximum_length,\r\n                    x.name AS xml_schema_collection,\r\n                    c.is_xml_document,\r\n                    c.is_filestream,\r\n                    c.is_nullable,\r\n                    c.is_rowguidcol,\r\n                    ISNULL(i.is_not_for_replication, 0) AS is_not_for_replication,\r\n                    c.is_identity,\r\n                    c.collation_name AS collation,\r\n                    ISNULL(TYPE_NAME(c.system_type_id), t.name) AS data_type,\r\n                    t.name AS user_type,\r\n                    s.name as type_schema_name,\r\n                    (CASE t.name WHEN N'sysname' THEN 1 ELSE t.is_user_defined END) AS is_user_defined,\r\n                    OBJECT_NAME(c.default_object_id) AS constraint_name,\r\n                    (CASE ISNULL(a.definition, N'') WHEN N'' THEN 0 ELSE 1 END) AS is_default_linked,\r\n                    (CASE ISNULL(a.object_id, 0) WHEN 0 THEN CONVERT(nvarchar(4000), OBJECT_DEFINITION(c.default_object_id)) ELSE a.definition END) AS column_default,\r\n                    d.is_system_named AS is_system_named_constraint,\r\n                    OBJECT_NAME(c.rule_object_id) AS rule_name,\r\n                    i.seed_value AS identity_seed,\r\n                    i.increment_value AS identity_increment,\r\n                    c.is_computed,\r\n                    com.is_persisted,\r\n                    com.definition AS computed_text\r\n                 FROM sys.columns AS c WITH(NOLOCK)\r\n                 LEFT JOIN sys.default_constraints AS d WITH(NOLOCK) ON c.default_object_id = d.object_id AND c.column_id = d.parent_column_id\r\n                 LEFT JOIN sys.types AS t WITH(NOLOCK) ON c.user_type_id = t.user_type_id\r\n                 LEFT JOIN sys.xml_schema_collections AS x WITH(NOLOCK) ON c.xml_collection_id = x.xml_collection_id\r\n                 LEFT JOIN sys.all_sql_modules AS a WITH(NOLOCK) ON a.object_id != 0 AND a.object_id = c.default_object_id\r\n                 LEFT JOIN sys.identity_columns AS i WITH(NOLOCK) ON i.object_id = c.object_id AND i.column_id = c.column_id\r\n                 INNER JOIN sys.objects AS o WITH(NOLOCK) ON o.object_id = c.object_id\r\n                 LEFT JOIN sys.computed_columns AS com WITH(NOLOCK) ON com.column_id=c.column_id AND com.object_id=c.object_id\r\n                 LEFT JOIN sys.schemas as s WITH(NOLOCK) ON t.schema_id = s.schema_id\r\n                 WHERE RTRIM(o.type) IN ({4}) AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR c.object_id IN ({1})) \r\n                 ORDER BY SCHEMA_NAME(o.schema_id), o.name, c.column_id";

    /// <summary>
    /// Default and rule names come from joins to the target database's sys.objects, not from
    /// OBJECT_NAME. OBJECT_NAME with one argument would look them up in the current database.
    /// </summary>
    private const string Columns2005Custom = "SELECT \r\n                    c.object_id,\r\n                    c.column_id,\r\n                    c.name AS column_name,\r\n                    c.precision AS numeric_precision,\r\n                    c.scale AS numeric_scale,\r\n                    CAST(CASE WHEN TYPE_NAME(c.system_type_id) IN ('nchar', 'nvarchar') AND c.max_length <> -1 THEN c.max_length/2 ELSE c.max_length END AS int) AS character_maximum_length,\r\n                    x.name AS xml_schema_collection,\r\n                    c.is_xml_document,\r\n                    c.is_filestream,\r\n                    c.is_nullable,\r\n                    c.is_rowguidcol,\r\n                    ISNULL(i.is_not_for_replication, 0) AS is_not_for_replication,\r\n                    c.is_identity,\r\n                    ISNULL(TYPE_NAME(c.system_type_id), t.name) AS data_type,\r\n                    t.name AS user_type,\r\n                    s.name as type_schema_name,\r\n                    (CASE t.name WHEN N'sysname' THEN 1 ELSE t.is_user_defined END) AS is_user_defined,\r\n                    def.name AS constraint_name,\r\n                    (CASE ISNULL(a.definition, N'') WHEN N'' THEN 0 ELSE 1 END) AS is_default_linked,\r\n                    (CASE ISNULL(a.object_id, 0) WHEN 0 THEN d.definition ELSE a.definition END) AS column_default,\r\n                    d.is_system_named AS is_system_named_constraint,\r\n                    r.name AS rule_name,\r\n                    i.seed_value AS identity_seed,\r\n                    i.increment_value AS identity_increment,\r\n                    c.collation_name AS collation,\r\n                    c.is_computed,\r\n                    com.is_persisted,\r\n                    com.definition AS computed_text\r\n                 FROM {5}.sys.columns AS c WITH(NOLOCK)\r\n                 LEFT JOIN {5}.sys.objects AS def WITH(NOLOCK) ON c.default_object_id = def.object_id\r\n                 LEFT JOIN {5}.sys.default_constraints AS d WITH(NOLOCK) ON c.default_object_id = d.object_id AND c.column_id = d.parent_column_id\r\n                 LEFT JOIN {5}.sys.types AS t WITH(NOLOCK) ON c.user_type_id = t.user_type_id\r\n                 LEFT JOIN {5}.sys.all_sql_modules AS a WITH(NOLOCK) ON a.object_id != 0 AND a.object_id = c.default_object_id\r\n                 LEFT JOIN {5}.sys.objects AS r WITH(NOLOCK) ON r.object_id = c.rule_object_id \r\n                 LEFT JOIN {5}.sys.identity_columns AS i WITH(NOLOCK) ON i.object_id = c.object_id AND i.column_id = c.column_id\r\n                 INNER JOIN {5}.sys.objects AS o WITH(NOLOCK) ON o.object_id = c.object_id \r\n                 INNER JOIN {5}.sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id \r\n                 LEFT JOIN {5}.sys.xml_schema_collections AS x WITH(NOLOCK) ON c.xml_collection_id = x.xml_collection_id\r\n                 LEFT JOIN {5}.sys.computed_columns AS com WITH(NOLOCK) ON  com.column_id = c.column_id AND com.object_id = c.object_id\r\n                 LEFT JOIN {5}.sys.schemas as s WITH(NOLOCK) ON t.schema_id = s.schema_id\r\n                 WHERE RTRIM(o.type) IN ({4}) AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR c.object_id IN ({1}))\r\n                 ORDER BY schemas.name, o.name, c.column_id";

    /// <summary>
    /// This matches Columns2005, plus is_sparse and is_column_set, which exist only on servers that
    /// report SupportsSparse.
    /// </summary>
    private const string Columns2008 = "SELECT\r\n                    c.object_id,\r\n                    c.column_id,\r\n                    c.name AS column_name,\r\n                    c.precision AS numeric_precision,\r\n                    c.scale AS numeric_scale,\r\n                    CAST(CASE WHEN TYPE_NAME(c.system_type_id) IN ('nchar', 'nvarchar') AND c.max_length <> -1 THEN c.max_length/2 ELSE c.max_length END AS int) AS character_maximum_length,\r\n                    x.name AS xml_schema_collection,\r\n                    c.is_xml_document,\r\n                    c.is_column_set AS is_xml_column_set,\r\n                    c.is_filestream,\r\n                    c.is_nullable,\r\n                    c.is_rowguidcol,\r\n                    ISNULL(i.is_not_for_replication, 0) AS is_not_for_replication,\r\n                    c.is_identity,\r\n                    c.is_sparse,\r\n                    c.collation_name AS collation,\r\n                    ISNULL(TYPE_NAME(c.system_type_id), t.name) AS data_type,\r\n                    t.name AS user_type,\r\n                    s.name as type_schema_name,\r\n                    (CASE t.name WHEN N'sysname' THEN 1 ELSE t.is_user_defined END) AS is_user_defined,\r\n                    OBJECT_NAME(c.default_object_id) AS constraint_name,\r\n                    (CASE ISNULL(a.definition, N'') WHEN N'' THEN 0 ELSE 1 END) AS is_default_linked,\r\n                    (CASE ISNULL(a.object_id, 0) WHEN 0 THEN CONVERT(nvarchar(4000), OBJECT_DEFINITION(c.default_object_id)) ELSE a.definition END) AS column_default,\r\n                    d.is_system_named AS is_system_named_constraint,\r\n                    OBJECT_NAME(c.rule_object_id) AS rule_name,\r\n                    i.seed_value AS identity_seed,\r\n                    i.increment_value AS identity_increment,\r\n                    c.is_computed,\r\n                    com.is_persisted,\r\n                    com.definition AS computed_text\r\n                 FROM sys.columns AS c WITH(NOLOCK)\r\n                 LEFT JOIN sys.default_constraints AS d WITH(NOLOCK)\r\n                    ON c.default_object_id = d.object_id AND c.column_id = d.parent_column_id\r\n                 LEFT JOIN sys.types AS t WITH(NOLOCK)\r\n                    ON c.user_type_id = t.user_type_id\r\n                 LEFT JOIN sys.xml_schema_collections AS x WITH(NOLOCK)\r\n                    ON c.xml_collection_id = x.xml_collection_id\r\n                 LEFT JOIN sys.all_sql_modules AS a WITH(NOLOCK)\r\n                    ON a.object_id != 0 AND a.object_id = c.default_object_id\r\n                 LEFT JOIN sys.identity_columns AS i WITH(NOLOCK)\r\n                    ON i.object_id = c.object_id AND i.column_id = c.column_id\r\n                 INNER JOIN sys.objects AS o WITH(NOLOCK)\r\n                    ON o.object_id = c.object_id\r\n                 INNER JOIN sys.schemas AS schemas WITH(NOLOCK)\r\n                    ON o.schema_id = schemas.schema_id\r\n                 LEFT JOIN sys.computed_columns AS com WITH(NOLOCK)\r\n                    ON  com.column_id=c.column_id AND com.object_id=c.object_id\r\n                 LEFT JOIN sys.schemas as s WITH(NOLOCK)\r\n                    ON t.schema_id = s.schema_id\r\n                 WHERE RTRIM(o.type) IN ({4}) AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR c.object_id IN ({1}))\r\n                 ORDER BY schemas.name, o.name, c.column_id";

    /// <summary>
    /// OBJECT_NAME is given DB_ID of the target database. Without it, OBJECT_NAME would resolve the
    /// default and rule ids against the connection's current database and return NULL or another
    /// object's name.
    /// </summary>
    private const string Columns2008Custom = @"SELECT
                    c.object_id,
                    c.column_id,
                    c.name AS column_name,
                    c.precision AS numeric_precision,
                    c.scale AS numeric_scale,
                    CAST(CASE WHEN TYPE_NAME(c.system_type_id) IN ('nchar', 'nvarchar') AND c.max_length <> -1 THEN c.max_length/2 ELSE c.max_length END AS int) AS character_maximum_length,
                    x.name AS xml_schema_collection,
                    c.is_xml_document,
                    c.is_column_set AS is_xml_column_set,
                    c.is_filestream,
                    c.is_nullable,
                    c.is_rowguidcol,
                    ISNULL(i.is_not_for_replication, 0) AS is_not_for_replication,
                    c.is_identity,
                    c.is_sparse,
                    c.collation_name AS collation,
                    ISNULL(TYPE_NAME(c.system_type_id), t.name) AS data_type,
                    t.name AS user_type,
                    s.name as type_schema_name,
                    (CASE t.name WHEN N'sysname' THEN 1 ELSE t.is_user_defined END) AS is_user_defined,
                    OBJECT_NAME(c.default_object_id, DB_ID('{5}')) AS constraint_name,
                    (CASE ISNULL(a.definition, N'') WHEN N'' THEN 0 ELSE 1 END) AS is_default_linked,
                    (CASE ISNULL(a.object_id, 0) WHEN 0 THEN d.definition ELSE a.definition END) AS column_default,
                    d.is_system_named AS is_system_named_constraint,
                    OBJECT_NAME(c.rule_object_id, DB_ID('{5}')) AS rule_name,
                    i.seed_value AS identity_seed,
                    i.increment_value AS identity_increment,
                    c.is_computed,
                    com.is_persisted,
                    com.definition AS computed_text
                 FROM {5}.sys.columns AS c WITH(NOLOCK)
                 LEFT JOIN {5}.sys.default_constraints AS d WITH(NOLOCK)
                    ON c.default_object_id = d.object_id AND c.column_id = d.parent_column_id
                 LEFT JOIN {5}.sys.all_sql_modules AS a WITH(NOLOCK)
                    ON a.object_id != 0 AND a.object_id = c.default_object_id
                 LEFT JOIN {5}.sys.identity_columns AS i WITH(NOLOCK)
                    ON i.object_id = c.object_id AND i.column_id = c.column_id
                 LEFT JOIN {5}.sys.types AS t WITH(NOLOCK)
                    ON c.user_type_id = t.user_type_id
                 LEFT JOIN {5}.sys.xml_schema_collections AS x WITH(NOLOCK)
                    ON c.xml_collection_id = x.xml_collection_id
                 INNER JOIN {5}.sys.objects AS o WITH(NOLOCK)
                    ON o.object_id = c.object_id
                 INNER JOIN {5}.sys.schemas AS schemas WITH(NOLOCK)
                    ON o.schema_id = schemas.schema_id
                 LEFT JOIN {5}.sys.computed_columns AS com WITH(NOLOCK)
                    ON  com.column_id=c.column_id AND com.object_id=c.object_id
                 LEFT JOIN {5}.sys.schemas as s WITH(NOLOCK)
                    ON t.schema_id = s.schema_id
                 WHERE RTRIM(o.type) IN ({4}) AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR c.object_id IN ({1}))
                 ORDER BY schemas.name, o.name, c.column_id";

    /// <summary>
    /// The capability tests run from newest to oldest, since each newer server also passes the
    /// older tests. Testing SupportsSystemView first would drop is_sparse and is_xml_column_set for
    /// servers that have them.
    /// </summary>
    public static string GetColumnsSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      // Columns2008 and Columns2008Custom add is_xml_column_set and is_sparse to the columns
      // shared with Columns2005. They are inserted in the middle of the list, not appended, so
      // readers must use column names rather than ordinals.
      if (serverInformation.IsPropertySupported("SupportsSparse"))
      {
        // Columns2008 reads the current database, so its one-argument OBJECT_NAME and TYPE_NAME
        // resolve ids in the same database the columns come from.
        if (schemaType == SchemaType.Current)
          return Columns2008;
        // Columns2008Custom puts the database name at {5} and also inside DB_ID('{5}'). The value
        // therefore has to work both as a name prefix and inside a quoted string literal.
        return Columns2008Custom;
      }
      // Servers with system views but no sparse support get the 2005 texts, which lack is_sparse
      // and is_xml_column_set.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        // Columns2005 uses one-argument OBJECT_NAME and OBJECT_DEFINITION, which read the current
        // database, the same one this text describes.
        if (schemaType == SchemaType.Current)
          return Columns2005;
        // Columns2005Custom takes the database at {5} and the object-type list at {4}, like every
        // other Custom columns text.
        return Columns2005Custom;
      }
      // Servers without system views get the texts built on syscolumns, sysobjects and
      // syscomments.
      if (schemaType == SchemaType.Current)
        return Columns2000;
      // Columns2000Custom keeps the same marker positions as the other Custom texts, with the
      // database at {5} and the type list at {4}, so callers pass one argument list whatever
      // branch is taken. The EXEC wrapping changes how the values must be quoted, not where they
      // go.
      return Columns2000Custom;
    }

    #endregion

    #region Indexes

    /// <summary>
    /// Three result sets are UNIONed: key-constraint indexes, check constraints, and foreign keys.
    /// UNION matches columns by position, so every branch must list the same columns in the same
    /// order. Branches pad the columns they lack with nulls. The outer SELECT adds the five
    /// reference columns as null so that the key and check rows line up with the foreign-key
    /// branch.
    /// </summary>
    private const string Indexes2005 = "SELECT\r\n                    c.*,\r\n                    null AS referenced_table,\r\n                    null AS referenced_owner,\r\n                    null AS referenced_constraint,\r\n                    null AS delete_referential_action_desc,\r\n                    null AS update_referential_action_desc\r\n                FROM (\r\n                    SELECT\r\n                        schemas.name AS schema_name,\r\n                        o.name AS parent_name,\r\n                        i.name,\r\n                        i.index_id,\r\n                        k.object_id,\r\n                        schemas.schema_id,\r\n                        i.object_id AS parent_object_id,\r\n                        RTRIM(k.type) AS type,\r\n                        CAST(ISNULL(k.is_system_named, 0) AS bit) AS is_system_named,\r\n                        null AS is_not_for_replication,\r\n                        i.is_disabled,\r\n                        '' AS check_definition,\r\n                        null AS ck_column_id,\r\n                        i.is_unique,\r\n                        i.is_unique_constraint,\r\n                        CAST(CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS bit) AS is_clustered,\r\n                        CAST(CASE WHEN i.type = 3 THEN 1 ELSE 0 END AS bit) AS is_xml,\r\n                        i.is_padded,\r\n                        i.fill_factor,\r\n                        i.ignore_dup_key AS is_ignore_dup_key,\r\n                        CASE ISNULL(s.no_recompute, 0) WHEN 0 THEN ito.no_recompute ELSE s.no_recompute END AS is_statistic_no_recompute,\r\n                        i.allow_row_locks AS is_allow_row_locks,\r\n                        i.allow_page_locks AS is_allow_page_locks,\r\n                        -- REFERENCE index specific fields\r\n                        RTRIM(i.type_desc) AS index_type,\r\n                        CASE WHEN 'PS' = dps.type THEN dps.name ELSE N'' END AS partition_scheme,\r\n                        CASE WHEN 'FG' = dps.type THEN dps.name ELSE N'' END AS file_group,\r\n                        dps.is_default AS is_default_filegroup, -- to previous file_group\r\n                        -- XML index specific fields\r\n                        CAST(CASE WHEN ISNULL(xi.using_xml_index_id, 1) = 1 THEN 1 ELSE 0 END AS bit) AS is_primary,\r\n                        ISNULL(xi2.name, N'') AS parent_index,\r\n                        xi.secondary_type_desc\r\n                    FROM sys.tables AS t WITH(NOLOCK)\r\n                    INNER JOIN sys.indexes AS i WITH(NOLOCK) ON (i.index_id > N'0' AND i.is_hypothetical = 0) AND (i.object_id = t.object_id)\r\n                    LEFT JOIN sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id\r\n                    LEFT JOIN sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id\r\n                    LEFT JOIN sys.stats AS s WITH(NOLOCK) ON s.stats_id = i.index_id AND s.object_id = i.object_id\r\n                    LEFT JOIN sys.xml_indexes AS xi WITH(NOLOCK) ON xi.object_id = i.object_id AND xi.index_id = i.index_id\r\n                    LEFT JOIN sys.xml_indexes AS xi2 WITH(NOLOCK) ON xi2.object_id = xi.object_id AND xi2.index_id = xi.using_xml_index_id\r\n                    LEFT JOIN sys.key_constraints AS k WITH(NOLOCK) ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id\r\n                    LEFT JOIN sys.data_spaces AS dps WITH(NOLOCK) ON dps.data_space_id = i.data_space_id\r\n                    LEFT JOIN ( SELECT o.parent_object_id, s.no_recompute, i.name\r\n                                FROM sys.indexes AS i WITH(NOLOCK)\r\n                                INNER JOIN sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id AND RTRIM(o.type) IN ('IT')\r\n                                INNER JOIN sys.stats AS s WITH(NOLOCK) ON s.object_id = o.object_id AND s.stats_id = i.index_id\r\n                              ) AS ito ON ito.parent_object_id = t.object_id AND ito.name = i.name\r\n                    WHERE i.index_id > 0 AND i.is_hypothetical = 0\r\n                    UNION\r\n                    SELECT\r\n                        schemas.name AS schema_name,\r\n                        o.name AS parent_name,\r\n                        c.name,\r\n                        null AS index_id,\r\n                        c.object_id,\r\n                        c.schema_id,\r\n                        c.parent_object_id,\r\n                        RTRIM(c.type) AS type,\r\n                        is_system_named,\r\n                        is_not_for_replication,\r\n                        is_disabled,\r\n                        definition AS check_definition,\r\n                        parent_column_id AS ck_column_id,\r\n                        null AS is_unique,\r\n                        null AS is_unique_constraint,\r\n                        null AS is_clustered,\r\n                        null AS is_xml,\r\n                        null AS is_padded,\r\n                        null AS fill_factor,\r\n                        null AS is_ignore_dup_key,\r\n                        null AS is_statistic_no_recompute,\r\n                        null AS is_allow_row_locks,\r\n                        null AS is_allow_page_locks,\r\n                        null AS index_type,\r\n                        null AS partition_scheme,\r\n                        null AS file_group,\r\n                        null AS is_default_filegroup,\r\n                        null AS is_primary,\r\n                        null AS parent_index,\r\n                        null AS secondary_type_desc\r\n                    FROM sys.check_constraints AS c WITH(NOLOCK)\r\n                    INNER JOIN sys.schemas AS schemas WITH(NOLOCK) ON c.schema_id = schemas.schema_id\r\n                    INNER JOIN sys.objects AS o WITH(NOLOCK) ON c.parent_object_id = o.object_id\r\n                    WHERE RTRIM(o.type) IN ('U')\r\n                   ) AS c\r\n                WHERE ('{0}' = '' OR c.parent_object_id IN ({1})) AND ('{2}' = '' OR c.schema_id IN ({3}))\r\n                UNION\r\n                SELECT\r\n                    s.name AS schema_name,\r\n                    t.name AS parent_name,\r\n                    fk.name,\r\n                    null AS index_id,\r\n                    fk.object_id,\r\n                    fk.schema_id,\r\n                    fk.parent_object_id,\r\n                    RTRIM(fk.type) AS type,\r\n                    fk.is_system_named,\r\n                    fk.is_not_for_replication,\r\n                    fk.is_disabled,\r\n                    null AS check_definition,\r\n                    null AS ck_column_id,\r\n                    null AS is_unique,\r\n                    null AS is_unique_constraint,\r\n                    null AS is_clustered,\r\n                    null AS is_xml,\r\n                    null AS is_padded,\r\n                    null AS fill_factor,\r\n                    null AS is_ignore_dup_key,\r\n                    null AS is_statistic_no_recompute,\r\n                    null AS is_allow_row_locks,\r\n                    null AS is_allow_page_locks,\r\n                    null AS index_type,\r\n                    null AS partition_scheme,\r\n                    null AS file_group,\r\n                    null AS is_default_filegroup,\r\n                    null AS is_primary,\r\n                    null AS parent_index,\r\n                    null AS secondary_type_desc,\r\n                    rt.name AS referenced_table,\r\n                    rs.name AS referenced_owner,\r\n                    rc.name AS referenced_constraint,\r\n                    fk.delete_referential_action_desc,\r\n                    fk.update_referential_action_desc\r\n                FROM sys.foreign_keys AS fk WITH(NOLOCK)\r\n                JOIN sys.tables AS t WITH(NOLOCK) ON t.object_id = fk.parent_object_id\r\n                JOIN sys.schemas AS s WITH(NOLOCK) ON t.schema_id = s.schema_id\r\n                LEFT JOIN sys.tables AS rt WITH(NOLOCK) ON rt.object_id = fk.referenced_object_id\r\n                LEFT JOIN sys.schemas AS rs WITH(NOLOCK) ON rt.schema_id = rs.schema_id\r\n                LEFT JOIN sys.indexes AS rc WITH(NOLOCK) ON rc.object_id = fk.referenced_object_id AND rc.index_id = fk.key_index_id\r\n                WHERE ('{0}' = '' OR fk.parent_object_id IN ({1})) AND ('{2}' = '' OR fk.schema_id IN ({3}))\r\n                ORDER BY schema_name, parent_name, object_id";

    /// <summary>
    /// Same three branches and column order as Indexes2005, with the database name at {5} on every
    /// catalog view, including the ito subquery. There is no {4} marker, so an object-type argument
    /// has no effect. An index that backs no PRIMARY KEY or UNIQUE constraint finds no k row, so
    /// its object_id and type are null. Such rows sort before the constraint rows of the same
    /// table, because SQL Server sorts nulls first in ascending order.
    /// </summary>
    private const string Indexes2005Custom = @"SELECT c.*,
                    null AS referenced_table,
                    null AS referenced_owner,
                    null AS referenced_constraint,
                    null AS delete_referential_action_desc,
                    null AS update_referential_action_desc
                FROM (
                      SELECT
                              schemas.name AS schema_name,
                              o.name AS parent_name,
                              i.name,
                              i.index_id,
                              k.object_id,
                              schemas.schema_id,
                              i.object_id AS parent_object_id,
                              RTRIM(k.type) AS type,
                              CAST(ISNULL(k.is_system_named, 0) AS bit) AS is_system_named,
                              null AS is_not_for_replication,
                              i.is_disabled,
                              '' AS check_definition,
                              null AS ck_column_id,
                              i.is_unique,
                              i.is_unique_constraint,
                              CAST(CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS bit) AS is_clustered,
                              CAST(CASE WHEN i.type = 3 THEN 1 ELSE 0 END AS bit) AS is_xml,
                              i.is_padded,
                              i.fill_factor,
                              i.ignore_dup_key AS is_ignore_dup_key,
                              CASE ISNULL(s.no_recompute, 0) WHEN 0 THEN ito.no_recompute ELSE s.no_recompute END AS is_statistic_no_recompute,
                              i.allow_row_locks AS is_allow_row_locks,
                              i.allow_page_locks AS is_allow_page_locks,
                              -- REFERENCE index specific fields
                              RTRIM(i.type_desc) AS index_type,
                              CASE WHEN 'PS' = dps.type THEN dps.name ELSE N'' END AS partition_scheme,
                              CASE WHEN 'FG' = dps.type THEN dps.name ELSE N'' END AS file_group,
                              dps.is_default AS is_default_filegroup,
                              -- XML index specific fields
                              CAST(CASE WHEN ISNULL(xi.using_xml_index_id, 1) = 1 THEN 1 ELSE 0 END AS bit) AS is_primary,
                              ISNULL(xi2.name, N'') AS parent_index,
                              xi.secondary_type_desc
                      FROM {5}.sys.tables AS t WITH(NOLOCK)
                      INNER JOIN {5}.sys.indexes AS i WITH(NOLOCK) ON (i.index_id > N'0' AND i.is_hypothetical = 0) AND (i.object_id = t.object_id)
                      LEFT JOIN {5}.sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                      LEFT JOIN {5}.sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
                      LEFT JOIN {5}.sys.stats AS s WITH(NOLOCK) ON s.stats_id = i.index_id AND s.object_id = i.object_id
                      LEFT JOIN {5}.sys.xml_indexes AS xi WITH(NOLOCK) ON xi.object_id = i.object_id AND xi.index_id = i.index_id
                      LEFT JOIN {5}.sys.xml_indexes AS xi2 WITH(NOLOCK) ON xi2.object_id = xi.object_id AND xi2.index_id = xi.using_xml_index_id
                      LEFT JOIN {5}.sys.key_constraints AS k WITH(NOLOCK) ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id
                      LEFT JOIN {5}.sys.data_spaces AS dps WITH(NOLOCK) ON dps.data_space_id = i.data_space_id
                      LEFT JOIN ( SELECT o.parent_object_id, s.no_recompute, i.name
                                FROM {5}.sys.indexes AS i WITH(NOLOCK)
                                INNER JOIN {5}.sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id AND RTRIM(o.type) IN ('IT')
                                INNER JOIN {5}.sys.stats AS s WITH(NOLOCK) ON s.object_id = o.object_id AND s.stats_id = i.index_id
                              ) AS ito ON ito.parent_object_id = t.object_id AND ito.name = i.name
                      WHERE i.index_id > 0 AND i.is_hypothetical = 0
                      UNION
                      SELECT
                              schemas.name AS schema_name,
                              o.name AS parent_name,
                              c.name,
                              null AS index_id,
                              c.object_id,
                              c.schema_id,
                              c.parent_object_id,
                              RTRIM(c.type) AS type,
                              is_system_named,
                              is_not_for_replication,
                              is_disabled,
                              definition AS check_definition,
                              parent_column_id AS ck_column_id,
                              null AS is_unique,
                              null AS is_unique_constraint,
                              null AS is_clustered,
                              null AS is_xml,
                              null AS is_padded,
                              null AS fill_factor,
                              null AS is_ignore_dup_key,
                              null AS is_statistic_no_recompute,
                              null AS is_allow_row_locks,
                              null AS is_allow_page_locks,
                              null AS index_type,
                              null AS partition_scheme,
                              null AS file_group,
                              null AS is_default_filegroup,
                              null AS is_primary,
                              null AS parent_index,
                              null AS secondary_type_desc
                      FROM {5}.sys.check_constraints AS c WITH(NOLOCK)
                      INNER JOIN {5}.sys.schemas AS schemas WITH(NOLOCK) ON c.schema_id = schemas.schema_id
                      INNER JOIN {5}.sys.objects AS o WITH(NOLOCK) ON c.parent_object_id = o.object_id
                      WHERE RTRIM(o.type) IN ('U')
                   ) AS c
                  WHERE ('{0}' = '' OR c.parent_object_id IN ({1})) AND ('{2}' = '' OR c.schema_id IN ({3}))
                  UNION
                  SELECT
                    s.name AS schema_name,
                    t.name AS parent_name,
                    fk.name,
                    null AS index_id,
                    fk.object_id,
                    fk.schema_id,
                    fk.parent_object_id,
                    RTRIM(fk.type) AS type,
                    fk.is_system_named,
                    fk.is_not_for_replication,
                    fk.is_disabled,
                    null AS check_definition,
                    null AS ck_column_id,
                    null AS is_unique,
                    null AS is_unique_constraint,
                    null AS is_clustered,
                    null AS is_xml,
                    null AS is_padded,
                    null AS fill_factor,
                    null AS is_ignore_dup_key,
                    null AS is_statistic_no_recompute,
                    null AS is_allow_row_locks,
                    null AS is_allow_page_locks,
                    null AS index_type,
                    null AS partition_scheme,
                    null AS file_group,
                    null AS is_default_filegroup,
                    null AS is_primary,
                    null AS parent_index,
                    null AS secondary_type_desc,
                    rt.name AS referenced_table,
                    rs.name AS referenced_owner,
                    rc.name AS referenced_constraint,
                    fk.delete_referential_action_desc,
                    fk.update_referential_action_desc
                  FROM {5}.sys.foreign_keys AS fk WITH(NOLOCK)
                  JOIN {5}.sys.tables AS t WITH(NOLOCK) ON t.object_id = fk.parent_object_id
                  JOIN {5}.sys.schemas AS s WITH(NOLOCK) ON t.schema_id = s.schema_id
                  LEFT JOIN {5}.sys.tables AS rt WITH(NOLOCK) ON rt.object_id = fk.referenced_object_id
                  LEFT JOIN {5}.sys.schemas AS rs WITH(NOLOCK) ON rt.schema_id = rs.schema_id
                  LEFT JOIN {5}.sys.indexes AS rc WITH(NOLOCK) ON rc.object_id = fk.referenced_object_id AND rc.index_id = fk.key_index_id
                  WHERE ('{0}' = '' OR fk.parent_object_id IN ({1})) AND ('{2}' = '' OR fk.schema_id IN ({3}))
                  ORDER BY schema_name, parent_name, object_id";

    /// <summary>
    /// This has the same branch layout as Indexes2005, plus the spatial, filter and filestream
    /// columns. Any column added to one branch needs a null placeholder at the same position in the
    /// other two.
    /// </summary>
    private const string Indexes2008 = @"SELECT
                      c.*,
                      null AS referenced_table,
                      null AS referenced_owner,
                      null AS referenced_constraint,
                      null AS delete_referential_action_desc,
                      null AS update_referential_action_desc
                  FROM (
                        SELECT
                              schemas.name AS schema_name,
                              o.name AS parent_name,
                              i.name,
                              i.index_id,
                              k.object_id,
                              schemas.schema_id,
                              i.object_id AS parent_object_id,
                              RTRIM(k.type) AS type,
                              CAST(ISNULL(k.is_system_named, 0) AS bit) AS is_system_named,
                              null AS is_not_for_replication,
                              i.is_disabled,
                              '' AS check_definition,
                              null AS ck_column_id,
                              i.is_unique,
                              i.is_unique_constraint,
                              CAST(CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS bit) AS is_clustered,
                              CAST(CASE WHEN i.type=4 THEN 1 ELSE 0 END AS bit) AS is_spatial,
                              CAST(CASE WHEN i.type = 3 THEN 1 ELSE 0 END AS bit) AS is_xml,
                              i.is_padded,
                              i.fill_factor,
                              i.ignore_dup_key AS is_ignore_dup_key,
                              CASE ISNULL(s.no_recompute, 0) WHEN 0 THEN ito.no_recompute ELSE s.no_recompute END AS is_statistic_no_recompute,
                              i.allow_row_locks AS is_allow_row_locks,
                              i.allow_page_locks AS is_allow_page_locks,
                              -- REFERENCE index specific fields
                              RTRIM(i.type_desc) AS index_type,
                              i.filter_definition,
                              CASE WHEN 'FD' = dfs.type THEN dfs.name ELSE N'' END AS filestream_filegroup,
                              CASE WHEN 'PS' = dfs.type THEN dfs.name ELSE N'' END AS filestream_partitionscheme,
                              CASE WHEN 'PS' = dps.type THEN dps.name ELSE N'' END AS partition_scheme,
                              CASE WHEN 'FG' = dps.type THEN dps.name ELSE N'' END AS file_group,
                              dps.is_default AS is_default_filegroup,
                              -- SPATIAL index specific fields
                              si.tessellation_scheme,
                              CAST(ISNULL(sit.bounding_box_xmax,0) AS float(53)) AS boundingbox_xmax,
                              CAST(ISNULL(sit.bounding_box_xmin,0) AS float(53)) AS boundingbox_xmin,
                              CAST(ISNULL(sit.bounding_box_ymax,0) AS float(53)) AS boundingbox_ymax,
                              CAST(ISNULL(sit.bounding_box_ymin,0) AS float(53)) AS boundingbox_ymin,
                              sit.level_1_grid_desc AS grid_level1,
                              sit.level_2_grid_desc AS grid_level2,
                              sit.level_3_grid_desc AS grid_level3,
                              sit.level_4_grid_desc AS grid_level4,
                              sit.cells_per_object,
                              -- XML index specific fields
                              CAST(CASE WHEN ISNULL(xi.using_xml_index_id, 1) = 1 THEN 1 ELSE 0 END AS bit) AS is_primary,
                              ISNULL(xi2.name, N'') AS parent_index,
                              xi.secondary_type_desc
                        FROM sys.tables AS t WITH(NOLOCK)
                        INNER JOIN sys.indexes AS i WITH(NOLOCK) ON (i.index_id > N'0' AND i.is_hypothetical = 0) AND (i.object_id = t.object_id)
                        LEFT JOIN sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                        LEFT JOIN sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
                        LEFT JOIN sys.stats AS s WITH(NOLOCK) ON s.stats_id = i.index_id AND s.object_id = i.object_id
                        LEFT JOIN sys.xml_indexes AS xi WITH(NOLOCK) ON xi.object_id = i.object_id AND xi.index_id = i.index_id
                        LEFT JOIN sys.xml_indexes AS xi2 WITH(NOLOCK) ON xi2.object_id = xi.object_id AND xi2.index_id = xi.using_xml_index_id
                        LEFT JOIN sys.key_constraints AS k WITH(NOLOCK) ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id
                        LEFT JOIN sys.spatial_indexes AS si WITH(NOLOCK) ON i.object_id = si.object_id AND i.index_id = si.index_id
                        LEFT JOIN sys.spatial_index_tessellations AS sit WITH(NOLOCK) ON i.object_id = sit.object_id AND i.index_id = sit.index_id
                        LEFT JOIN sys.data_spaces AS dfs WITH(NOLOCK) ON dfs.data_space_id = t.filestream_data_space_id
                        LEFT JOIN sys.data_spaces AS dps WITH(NOLOCK) ON dps.data_space_id = i.data_space_id
                        LEFT JOIN ( SELECT o.parent_object_id, s.no_recompute, i.name
                                FROM sys.indexes AS i WITH(NOLOCK)
                                INNER JOIN sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id AND RTRIM(o.type) IN ('IT')
                                INNER JOIN sys.stats AS s WITH(NOLOCK) ON s.object_id = o.object_id AND s.stats_id = i.index_id
                              ) AS ito ON ito.parent_object_id = t.object_id AND ito.name = i.name
                        WHERE i.index_id > 0 AND i.is_hypothetical = 0
                        UNION
                        SELECT
                              schemas.name AS schema_name,
                              o.name AS parent_name,
                              c.name,
                              null AS index_id,
                              c.object_id,
                              c.schema_id,
                              c.parent_object_id,
                              RTRIM(c.type) AS type,
                              is_system_named,
                              is_not_for_replication,
                              is_disabled,
                              definition AS check_definition,
                              parent_column_id AS ck_column_id,
                              null AS is_unique,
                              null AS is_unique_constraint,
                              null AS is_clustered,
                              null AS is_spatial,
                              null AS is_xml,
                              null AS is_padded,
                              null AS fill_factor,
                              null AS is_ignore_dup_key,
                              null AS is_statistic_no_recompute,
                              null AS is_allow_row_locks,
                              null AS is_allow_page_locks,
                              null AS index_type,
                              null AS filter_definition,
                              null AS filestream_filegroup,
                              null AS filestream_partitionscheme,
                              null AS partition_scheme,
                              null AS file_group,
                              null AS is_default_filegroup,
                              null AS tessellation_scheme,
                              null AS boundingbox_xmax,
                              null AS boundingbox_xmin,
                              null AS boundingbox_ymax,
                              null AS boundingbox_ymin,
                              null AS grid_level1,
                              null AS grid_level2,
                              null AS grid_level3,
                              null AS grid_level4,
                              null AS cells_per_object,
                              null AS is_primary,
                              null AS parent_index,
                              null AS secondary_type_desc
                          FROM sys.check_constraints AS c WITH(NOLOCK)
                          INNER JOIN sys.schemas AS schemas WITH(NOLOCK) ON c.schema_id = schemas.schema_id
                          INNER JOIN sys.objects AS o WITH(NOLOCK) ON c.parent_object_id = o.object_id
                          WHERE RTRIM(o.type) IN ('U')
                        ) AS c
                        WHERE ('{0}' = '' OR c.parent_object_id IN ({1})) AND ('{2}' = '' OR c.schema_id IN ({3}))
                        UNION
                        SELECT
                              s.name AS schema_name,
                              t.name AS parent_name,
                              fk.name,
                              null AS index_id,
                              fk.object_id,
                              fk.schema_id,
                              fk.parent_object_id,
                              RTRIM(fk.type) AS type,
                              fk.is_system_named,
                              fk.is_not_for_replication,
                              fk.is_disabled,
                              null AS check_definition,
                              null AS ck_column_id,
                              null AS is_unique,
                              null AS is_unique_constraint,
                              null AS is_clustered,
                              null AS is_spatial,
                              null AS is_xml,
                              null AS is_padded,
                              null AS fill_factor,
                              null AS is_ignore_dup_key,
                              null AS is_statistic_no_recompute,
                              null AS is_allow_row_locks,
                              null AS is_allow_page_locks,
                              null AS index_type,
                              null AS filter_definition,
                              null AS filestream_filegroup,
                              null AS filestream_partitionscheme,
                              null AS partition_scheme,
                              null AS file_group,
                              null AS is_default_filegroup,
                              null AS tessellation_scheme,
                              null AS boundingbox_xmax,
                              null AS boundingbox_xmin,
                              null AS boundingbox_ymax,
                              null AS boundingbox_ymin,
                              null AS grid_level1,
                              null AS grid_level2,
                              null AS grid_level3,
                              null AS grid_level4,
                              null AS cells_per_object,
                              null AS is_primary,
                              null AS parent_index,
                              null AS secondary_type_desc,
                              rt.name AS referenced_table,
                              rs.name AS referenced_owner,
                              rc.name AS referenced_constraint,
                              fk.delete_referential_action_desc,
                              fk.update_referential_action_desc
                        FROM sys.foreign_keys AS fk WITH(NOLOCK)
                        JOIN sys.tables AS t WITH(NOLOCK) ON t.object_id = fk.parent_object_id
                        JOIN sys.schemas AS s WITH(NOLOCK) ON t.schema_id = s.schema_id
                        LEFT JOIN sys.tables AS rt WITH(NOLOCK) ON rt.object_id = fk.referenced_object_id
                        LEFT JOIN sys.schemas AS rs WITH(NOLOCK) ON rt.schema_id = rs.schema_id
                        LEFT JOIN sys.indexes AS rc WITH(NOLOCK) ON rc.object_id = fk.referenced_object_id AND rc.index_id = fk.key_index_id
                        WHERE ('{0}' = '' OR fk.parent_object_id IN ({1})) AND ('{2}' = '' OR fk.schema_id IN ({3}))
                        ORDER BY schema_name, parent_name, object_id";

    /// <summary>
    /// Database name at {5}, no {4} marker, and columns as in Indexes2008. dfs is joined on the
    /// table's filestream data space, not the index's, so filestream_filegroup and
    /// filestream_partitionscheme repeat the table's setting on every index row of that table. 'FD'
    /// marks a filestream filegroup and 'PS' a partition scheme; any other type leaves the column
    /// as an empty string. The bounding-box columns go through ISNULL, so a non-spatial index
    /// reports 0 for them rather than null.
    /// </summary>
    private const string Indexes2008Custom = @"SELECT
                      c.*,
                      null AS referenced_table,
                      null AS referenced_owner,
                      null AS referenced_constraint,
                      null AS delete_referential_action_desc,
                      null AS update_referential_action_desc
                  FROM (
                        SELECT
                              schemas.name AS schema_name,
                              o.name AS parent_name,
                              i.name,
                              i.index_id,
                              k.object_id,
                              schemas.schema_id,
                              i.object_id AS parent_object_id,
                              RTRIM(k.type) AS type,
                              CAST(ISNULL(k.is_system_named, 0) AS bit) AS is_system_named,
                              null AS is_not_for_replication,
                              i.is_disabled,
                              '' AS check_definition,
                              null AS ck_column_id,
                              i.is_unique,
                              i.is_unique_constraint,
                              CAST(CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS bit) AS is_clustered,
                              CAST(CASE WHEN i.type=4 THEN 1 ELSE 0 END AS bit) AS is_spatial,
                              CAST(CASE WHEN i.type = 3 THEN 1 ELSE 0 END AS bit) AS is_xml,
                              i.is_padded,
                              i.fill_factor,
                              i.ignore_dup_key AS is_ignore_dup_key,
                              CASE ISNULL(s.no_recompute, 0) WHEN 0 THEN ito.no_recompute ELSE s.no_recompute END AS is_statistic_no_recompute,
                              i.allow_row_locks AS is_allow_row_locks,
                              i.allow_page_locks AS is_allow_page_locks,
                              -- REFERENCE index specific fields
                              RTRIM(i.type_desc) AS index_type,
                              i.filter_definition,
                              CASE WHEN 'FD' = dfs.type THEN dfs.name ELSE N'' END AS filestream_filegroup,
                              CASE WHEN 'PS' = dfs.type THEN dfs.name ELSE N'' END AS filestream_partitionscheme,
                              CASE WHEN 'PS' = dps.type THEN dps.name ELSE N'' END AS partition_scheme,
                              CASE WHEN 'FG' = dps.type THEN dps.name ELSE N'' END AS file_group,
                              dps.is_default AS is_default_filegroup,
                              -- SPATIAL index specific fields
                              si.tessellation_scheme,
                              CAST(ISNULL(sit.bounding_box_xmax,0) AS float(53)) AS boundingbox_xmax,
                              CAST(ISNULL(sit.bounding_box_xmin,0) AS float(53)) AS boundingbox_xmin,
                              CAST(ISNULL(sit.bounding_box_ymax,0) AS float(53)) AS boundingbox_ymax,
                              CAST(ISNULL(sit.bounding_box_ymin,0) AS float(53)) AS boundingbox_ymin,
                              sit.level_1_grid_desc AS grid_level1,
                              sit.level_2_grid_desc AS grid_level2,
                              sit.level_3_grid_desc AS grid_level3,
                              sit.level_4_grid_desc AS grid_level4,
                              sit.cells_per_object,
                              -- XML index specific fields
                              CAST(CASE WHEN ISNULL(xi.using_xml_index_id, 1) = 1 THEN 1 ELSE 0 END AS bit) AS is_primary,
                              ISNULL(xi2.name, N'') AS parent_index,
                              xi.secondary_type_desc
                        FROM {5}.sys.tables AS t WITH(NOLOCK)
                        INNER JOIN {5}.sys.indexes AS i WITH(NOLOCK) ON (i.index_id > N'0' AND i.is_hypothetical = 0) AND (i.object_id = t.object_id)
                        LEFT JOIN {5}.sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                        LEFT JOIN {5}.sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
                        LEFT JOIN {5}.sys.stats AS s WITH(NOLOCK) ON s.stats_id = i.index_id AND s.object_id = i.object_id
                        LEFT JOIN {5}.sys.xml_indexes AS xi WITH(NOLOCK) ON xi.object_id = i.object_id AND xi.index_id = i.index_id
                        LEFT JOIN {5}.sys.xml_indexes AS xi2 WITH(NOLOCK) ON xi2.object_id = xi.object_id AND xi2.index_id = xi.using_xml_index_id
                        LEFT JOIN {5}.sys.key_constraints AS k WITH(NOLOCK) ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id
                        LEFT JOIN {5}.sys.spatial_indexes AS si WITH(NOLOCK) ON i.object_id = si.object_id AND i.index_id = si.index_id
                        LEFT JOIN {5}.sys.spatial_index_tessellations AS sit WITH(NOLOCK) ON i.object_id = sit.object_id AND i.index_id = sit.index_id
                        LEFT JOIN {5}.sys.data_spaces AS dfs WITH(NOLOCK) ON dfs.data_space_id = t.filestream_data_space_id
                        LEFT JOIN {5}.sys.data_spaces AS dps WITH(NOLOCK) ON dps.data_space_id = i.data_space_id
                        LEFT JOIN ( SELECT o.parent_object_id, s.no_recompute, i.name
                                FROM {5}.sys.indexes AS i WITH(NOLOCK)
                                INNER JOIN {5}.sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id AND RTRIM(o.type) IN ('IT')
                                INNER JOIN {5}.sys.stats AS s WITH(NOLOCK) ON s.object_id = o.object_id AND s.stats_id = i.index_id
                              ) AS ito ON ito.parent_object_id = t.object_id AND ito.name = i.name
                        WHERE i.index_id > 0 AND i.is_hypothetical = 0
                        UNION
                        SELECT
                              schemas.name AS schema_name,
                              o.name AS parent_name,
                              c.name,
                              null AS index_id,
                              c.object_id,
                              c.schema_id,
                              c.parent_object_id,
                              RTRIM(c.type) AS type,
                              is_system_named,
                              is_not_for_replication,
                              is_disabled,
                              definition AS check_definition,
                              parent_column_id AS ck_column_id,
                              null AS is_unique,
                              null AS is_unique_constraint,
                              null AS is_clustered,
                              null AS is_spatial,
                              null AS is_xml,
                              null AS is_padded,
                              null AS fill_factor,
                              null AS is_ignore_dup_key,
                              null AS is_statistic_no_recompute,
                              null AS is_allow_row_locks,
                              null AS is_allow_page_locks,
                              null AS index_type,
                              null AS filter_definition,
                              null AS filestream_filegroup,
                              null AS filestream_partitionscheme,
                              null AS partition_scheme,
                              null AS file_group,
                              null AS is_default_filegroup,
                              null AS tessellation_scheme,
                              null AS boundingbox_xmax,
                              null AS boundingbox_xmin,
                              null AS boundingbox_ymax,
                              null AS boundingbox_ymin,
                              null AS grid_level1,
                              null AS grid_level2,
                              null AS grid_level3,
                              null AS grid_level4,
                              null AS cells_per_object,
                              null AS is_primary,
                              null AS parent_index,
                              null AS secondary_type_desc
                          FROM {5}.sys.check_constraints AS c WITH(NOLOCK)
                          INNER JOIN {5}.sys.schemas AS schemas WITH(NOLOCK) ON c.schema_id = schemas.schema_id
                          INNER JOIN {5}.sys.objects AS o WITH(NOLOCK) ON c.parent_object_id = o.object_id
                          WHERE RTRIM(o.type) IN ('U')
                        ) AS c
                        WHERE ('{0}' = '' OR c.parent_object_id IN ({1})) AND ('{2}' = '' OR c.schema_id IN ({3}))
                        UNION
                        SELECT
                              s.name AS schema_name,
                              t.name AS parent_name,
                              fk.name,
                              null AS index_id,
                              fk.object_id,
                              fk.schema_id,
                              fk.parent_object_id,
                              RTRIM(fk.type) AS type,
                              fk.is_system_named,
                              fk.is_not_for_replication,
                              fk.is_disabled,
                              null AS check_definition,
                              null AS ck_column_id,
                              null AS is_unique,
                              null AS is_unique_constraint,
                              null AS is_clustered,
                              null AS is_spatial,
                              null AS is_xml,
                              null AS is_padded,
                              null AS fill_factor,
                              null AS is_ignore_dup_key,
                              null AS is_statistic_no_recompute,
                              null AS is_allow_row_locks,
                              null AS is_allow_page_locks,
                              null AS index_type,
                              null AS filter_definition,
                              null AS filestream_filegroup,
                              null AS filestream_partitionscheme,
                              null AS partition_scheme,
                              null AS file_group,
                              null AS is_default_filegroup,
                              null AS tessellation_scheme,
                              null AS boundingbox_xmax,
                              null AS boundingbox_xmin,
                              null AS boundingbox_ymax,
                              null AS boundingbox_ymin,
                              null AS grid_level1,
                              null AS grid_level2,
                              null AS grid_level3,
                              null AS grid_level4,
                              null AS cells_per_object,
                              null AS is_primary,
                              null AS parent_index,
                              null AS secondary_type_desc,
                              rt.name AS referenced_table,
                              rs.name AS referenced_owner,
                              rc.name AS referenced_constraint,
                              fk.delete_referential_action_desc,
                              fk.update_referential_action_desc
                        FROM {5}.sys.foreign_keys AS fk WITH(NOLOCK)
                        JOIN {5}.sys.tables AS t WITH(NOLOCK) ON t.object_id = fk.parent_object_id
                        JOIN {5}.sys.schemas AS s WITH(NOLOCK) ON t.schema_id = s.schema_id
                        LEFT JOIN {5}.sys.tables AS rt WITH(NOLOCK) ON rt.object_id = fk.referenced_object_id
                        LEFT JOIN {5}.sys.schemas AS rs WITH(NOLOCK) ON rt.schema_id = rs.schema_id
                        LEFT JOIN {5}.sys.indexes AS rc WITH(NOLOCK) ON rc.object_id = fk.referenced_object_id AND rc.index_id = fk.key_index_id
                        WHERE ('{0}' = '' OR fk.parent_object_id IN ({1})) AND ('{2}' = '' OR fk.schema_id IN ({3}))
                        ORDER BY schema_name, parent_name, object_id";

    /// <summary>
    /// indid values from 1 to 254 cover the clustered and nonclustered indexes and skip the heap
    /// row. Each status bit is cast to bit, so any nonzero mask becomes 1.
    /// </summary>
    private const string ViewIndexes2000 = @"SELECT
                      stbl.name AS schema_name,
                      i.name AS name,
                      s_obj.id AS object_id,
                      i.indid AS index_id,
                      i.id AS parent_object_id,
                      views.name AS parent_name,
                      s_obj.xtype AS type,
                      CASE WHEN ISNULL(s_obj.id, 0) = 0 THEN 0 ELSE 1 END AS is_unique_constraint,
                      CAST(ISNULL(i.status & 2, 0) AS bit) AS is_unique,
                      CAST((CASE WHEN i.indid = 1 THEN 1 ELSE 0 END) AS bit) AS is_clustered,
                      i.OrigFillFactor AS fill_factor,
                      fgi.groupname AS file_group,
                      CAST(fgi.status & 0x10 AS bit) AS is_default_filegroup,
                      null AS is_not_for_replication,
                      CAST(ISNULL(s_obj.status & 4, 0) AS bit) AS is_system_named,
                      CAST(CASE WHEN (i.status & 0x1000000) <> 0 THEN 1 ELSE 0 END AS bit) AS is_statistic_no_recompute,
                      CAST(CASE WHEN (i.status & 0x100) <> 0 THEN 1 ELSE 0 END AS bit) AS is_padded,
                      CAST(CASE WHEN 0 != (i.status&0x01) THEN 1 ELSE 0 END AS bit) AS is_ignore_dup_key,
                      CAST(CASE WHEN (i.status & 0x8000) <> 0 THEN 1 ELSE 0 END AS bit) AS is_drop_existing
                  FROM dbo.sysobjects AS views WITH(NOLOCK)
                  INNER JOIN dbo.sysusers AS stbl WITH(NOLOCK) ON stbl.uid = views.uid
                  INNER JOIN dbo.sysindexes AS i WITH(NOLOCK) ON (i.indid > 0 AND i.indid < 255)  AND (i.id = views.id)
                  LEFT OUTER JOIN dbo.sysfilegroups AS fgi WITH(NOLOCK) ON fgi.groupid = i.groupid
                  LEFT OUTER JOIN dbo.sysobjects AS s_obj WITH(NOLOCK) ON s_obj.parent_obj = i.id AND s_obj.name = i.name AND s_obj.xtype IN (N'PK', N'UQ')
                  WHERE RTRIM(views.type) IN ('V') AND views.status > 0";

    /// <summary>
    /// Same text as ViewIndexes2000, with the database name at {5}. Neither 2000 view-index text
    /// has id or schema markers, so filter arguments have no effect and the indexes of every
    /// qualifying view in that database are returned. There is no ORDER BY, so the row order is not
    /// fixed.
    /// </summary>
    private const string ViewIndexes2000Custom = @"SELECT
                      stbl.name AS schema_name,
                      i.name AS name,
                      s_obj.id AS object_id,
                      i.indid AS index_id,
                      i.id AS parent_object_id,
                      views.name AS parent_name,
                      s_obj.xtype AS type,
                      CASE WHEN ISNULL(s_obj.id, 0) = 0 THEN 0 ELSE 1 END AS is_unique_constraint,
                      CAST(ISNULL(i.status & 2, 0) AS bit) AS is_unique,
                      CAST((CASE WHEN i.indid = 1 THEN 1 ELSE 0 END) AS bit) AS is_clustered,
                      i.OrigFillFactor AS fill_factor,
                      fgi.groupname AS file_group,
                      CAST(fgi.status & 0x10 AS bit) AS is_default_filegroup,
                      null AS is_not_for_replication,
                      CAST(ISNULL(s_obj.status & 4, 0) AS bit) AS is_system_named,
                      CAST(CASE WHEN (i.status & 0x1000000) <> 0 THEN 1 ELSE 0 END AS bit) AS is_statistic_no_recompute,
                      CAST(CASE WHEN (i.status & 0x100) <> 0 THEN 1 ELSE 0 END AS bit) AS is_padded,
                      CAST(CASE WHEN 0 != (i.status&0x01) THEN 1 ELSE 0 END AS bit) AS is_ignore_dup_key,
                      CAST(CASE WHEN (i.status & 0x8000) <> 0 THEN 1 ELSE 0 END AS bit) AS is_drop_existing
                  FROM {5}.dbo.sysobjects AS views WITH(NOLOCK)
                  INNER JOIN {5}.dbo.sysusers AS stbl WITH(NOLOCK) ON stbl.uid = views.uid
                  INNER JOIN {5}.dbo.sysindexes AS i WITH(NOLOCK) ON (i.indid > 0 AND i.indid < 255)  AND (i.id = views.id)
                  LEFT OUTER JOIN {5}.dbo.sysfilegroups AS fgi WITH(NOLOCK) ON fgi.groupid = i.groupid
                  LEFT OUTER JOIN {5}.dbo.sysobjects AS s_obj WITH(NOLOCK) ON s_obj.parent_obj = i.id AND s_obj.name = i.name AND s_obj.xtype IN (N'PK', N'UQ')
                  WHERE RTRIM(views.type) IN ('V') AND views.status > 0";

    /// <summary>
    /// These are indexes on views only (indexed views). is_ms_shipped = 0 drops views that come
    /// with the server.
    /// </summary>
    private const string ViewIndexes2005 = @"SELECT
                      schemas.name AS schema_name,
                      o.name AS parent_name,
                      i.name,
                      i.index_id,
                      k.object_id,
                      schemas.schema_id,
                      i.object_id AS parent_object_id,
                      RTRIM(k.type) AS type,
                      CAST(ISNULL(k.is_system_named, 0) AS bit) AS is_system_named,
                      i.is_disabled,
                      i.is_unique,
                      i.is_unique_constraint,
                      CAST(CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS bit) AS is_clustered,
                      CAST(CASE WHEN i.type = 3 THEN 1 ELSE 0 END AS bit) AS is_xml,
                      i.is_padded,
                      i.fill_factor,
                      i.ignore_dup_key AS is_ignore_dup_key,
                      CASE ISNULL(s.no_recompute, 0) WHEN 0 THEN ito.no_recompute ELSE s.no_recompute END AS is_statistic_no_recompute,
                      i.allow_row_locks AS is_allow_row_locks,
                      i.allow_page_locks AS is_allow_page_locks,
                      RTRIM(i.type_desc) AS index_type,
                      CASE WHEN 'PS' = dps.type THEN dps.name ELSE N'' END AS partition_scheme,
                      CASE WHEN 'FG' = dps.type THEN dps.name ELSE N'' END AS file_group,
                      dps.is_default AS is_default_filegroup
                FROM sys.all_views AS v WITH(NOLOCK)
                INNER JOIN sys.indexes AS i WITH(NOLOCK) ON (i.index_id > N'0' AND i.is_hypothetical = 0) AND (i.object_id = v.object_id)
                LEFT JOIN sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                LEFT JOIN sys.tables AS t WITH(NOLOCK) ON t.object_id = i.object_id
                LEFT JOIN sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
                LEFT JOIN sys.stats AS s WITH(NOLOCK) ON s.stats_id = i.index_id AND s.object_id = i.object_id
                LEFT JOIN sys.key_constraints AS k WITH(NOLOCK) ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id
                LEFT JOIN sys.data_spaces AS dps WITH(NOLOCK) ON dps.data_space_id = i.data_space_id
                LEFT JOIN ( SELECT o.parent_object_id, s.no_recompute, i.name
                        FROM sys.indexes AS i WITH(NOLOCK)
                        INNER JOIN sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id AND RTRIM(o.type) IN ('IT')
                        INNER JOIN sys.stats AS s WITH(NOLOCK) ON s.object_id = o.object_id AND s.stats_id = i.index_id
                      ) AS ito ON ito.parent_object_id = t.object_id AND ito.name = i.name
                WHERE ('{0}' = '' OR i.object_id IN ({1})) AND ('{2}' = '' OR schemas.schema_id IN ({3})) AND v.is_ms_shipped = 0 AND i.index_id > 0 AND i.is_hypothetical = 0";

    /// <summary>
    /// Same as ViewIndexes2005, with the database name at {5} before every catalog view. The id
    /// filter tests the view's object id (i.object_id), not an index id, and the schema filter
    /// tests the view's schema. The column list is the key-constraint branch of Indexes2005 without
    /// the check, replication and XML-index columns, so shared reading code must look columns up by
    /// name.
    /// </summary>
    private const string ViewIndexes2005Custom = @"SELECT
                      schemas.name AS schema_name,
                      o.name AS parent_name,
                      i.name,
                      i.index_id,
                      k.object_id,
                      schemas.schema_id,
                      i.object_id AS parent_object_id,
                      RTRIM(k.type) AS type,
                      CAST(ISNULL(k.is_system_named, 0) AS bit) AS is_system_named,
                      i.is_disabled,
                      i.is_unique,
                      i.is_unique_constraint,
                      CAST(CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS bit) AS is_clustered,
                      CAST(CASE WHEN i.type = 3 THEN 1 ELSE 0 END AS bit) AS is_xml,
                      i.is_padded,
                      i.fill_factor,
                      i.ignore_dup_key AS is_ignore_dup_key,
                      CASE ISNULL(s.no_recompute, 0) WHEN 0 THEN ito.no_recompute ELSE s.no_recompute END AS is_statistic_no_recompute,
                      i.allow_row_locks AS is_allow_row_locks,
                      i.allow_page_locks AS is_allow_page_locks,
                      RTRIM(i.type_desc) AS index_type,
                      CASE WHEN 'PS' = dps.type THEN dps.name ELSE N'' END AS partition_scheme,
                      CASE WHEN 'FG' = dps.type THEN dps.name ELSE N'' END AS file_group,
                      dps.is_default AS is_default_filegroup
                FROM {5}.sys.all_views AS v WITH(NOLOCK)
                INNER JOIN {5}.sys.indexes AS i WITH(NOLOCK) ON (i.index_id > N'0' AND i.is_hypothetical = 0) AND (i.object_id = v.object_id)
                LEFT JOIN {5}.sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                LEFT JOIN {5}.sys.tables AS t WITH(NOLOCK) ON t.object_id = i.object_id
                LEFT JOIN {5}.sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
                LEFT JOIN {5}.sys.stats AS s WITH(NOLOCK) ON s.stats_id = i.index_id AND s.object_id = i.object_id
                LEFT JOIN {5}.sys.key_constraints AS k WITH(NOLOCK) ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id
                LEFT JOIN {5}.sys.data_spaces AS dps WITH(NOLOCK) ON dps.data_space_id = i.data_space_id
                LEFT JOIN ( SELECT o.parent_object_id, s.no_recompute, i.name
                        FROM {5}.sys.indexes AS i WITH(NOLOCK)
                        INNER JOIN {5}.sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id AND RTRIM(o.type) IN ('IT')
                        INNER JOIN {5}.sys.stats AS s WITH(NOLOCK) ON s.object_id = o.object_id AND s.stats_id = i.index_id
                      ) AS ito ON ito.parent_object_id = t.object_id AND ito.name = i.name
                WHERE ('{0}' = '' OR i.object_id IN ({1})) AND ('{2}' = '' OR schemas.schema_id IN ({3})) AND v.is_ms_shipped = 0 AND i.index_id > 0 AND i.is_hypothetical = 0";

    /// <summary>
    /// Adds is_spatial, filter_definition, filestream_filegroup and filestream_partitionscheme to
    /// the columns of ViewIndexes2005. is_spatial sits between is_clustered and is_xml rather than
    /// at the end, so readers must look columns up by name, not ordinal. The filter markers are the
    /// same as in the 2005 text, and there is no {4}.
    /// </summary>
    private const string ViewIndexes2008 = @"SELECT
                      schemas.name AS schema_name,
                      o.name AS parent_name,
                      i.name,
                      i.index_id,
                      k.object_id,
                      schemas.schema_id,
                      i.object_id AS parent_object_id,
                      RTRIM(k.type) AS type,
                      CAST(ISNULL(k.is_system_named, 0) AS bit) AS is_system_named,
                      i.is_disabled,
                      i.is_unique,
                      i.is_unique_constraint,
                      CAST(CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS bit) AS is_clustered,
                      CAST(CASE WHEN i.type=4 THEN 1 ELSE 0 END AS bit) AS is_spatial,
                      CAST(CASE WHEN i.type = 3 THEN 1 ELSE 0 END AS bit) AS is_xml,
                      i.is_padded,
                      i.fill_factor,
                      i.ignore_dup_key AS is_ignore_dup_key,
                      CASE ISNULL(s.no_recompute, 0) WHEN 0 THEN ito.no_recompute ELSE s.no_recompute END AS is_statistic_no_recompute,
                      i.allow_row_locks AS is_allow_row_locks,
                      i.allow_page_locks AS is_allow_page_locks,
                      RTRIM(i.type_desc) AS index_type,
                      i.filter_definition,
                      CASE WHEN 'FD' = dfs.type THEN dfs.name ELSE N'' END AS filestream_filegroup,
                      CASE WHEN 'PS' = dfs.type THEN dfs.name ELSE N'' END AS filestream_partitionscheme,
                      CASE WHEN 'PS' = dps.type THEN dps.name ELSE N'' END AS partition_scheme,
                      CASE WHEN 'FG' = dps.type THEN dps.name ELSE N'' END AS file_group,
                      dps.is_default AS is_default_filegroup
                FROM sys.all_views AS v WITH(NOLOCK)
                INNER JOIN sys.indexes AS i WITH(NOLOCK) ON (i.index_id > N'0' AND i.is_hypothetical = 0) AND (i.object_id = v.object_id)
                LEFT JOIN sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                LEFT JOIN sys.tables AS t WITH(NOLOCK) ON t.object_id = i.object_id
                LEFT JOIN sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
                LEFT JOIN sys.stats AS s WITH(NOLOCK) ON s.stats_id = i.index_id AND s.object_id = i.object_id
                LEFT JOIN sys.key_constraints AS k WITH(NOLOCK) ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id
                LEFT JOIN sys.data_spaces AS dfs WITH(NOLOCK) ON dfs.data_space_id = t.filestream_data_space_id
                LEFT JOIN sys.data_spaces AS dps WITH(NOLOCK) ON dps.data_space_id = i.data_space_id
                LEFT JOIN ( SELECT o.parent_object_id, s.no_recompute, i.name
                        FROM sys.indexes AS i WITH(NOLOCK)
                        INNER JOIN sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id AND RTRIM(o.type) IN ('IT')
                        INNER JOIN sys.stats AS s WITH(NOLOCK) ON s.object_id = o.object_id AND s.stats_id = i.index_id
                      ) AS ito ON ito.parent_object_id = t.object_id AND ito.name = i.name
                WHERE ('{0}' = '' OR i.object_id IN ({1})) AND ('{2}' = '' OR schemas.schema_id IN ({3})) AND v.is_ms_shipped = 0 AND i.index_id > 0 AND i.is_hypothetical = 0";

    /// <summary>
    /// ViewIndexes2008 with the database name at {5} in front of every catalog view, including the
    /// ito subquery. As in the current-database text, no ORDER BY is given, so the row order is not
    /// fixed.
    /// </summary>
    private const string ViewIndexes2008Custom = @"SELECT
                      schemas.name AS schema_name,
                      o.name AS parent_name,
                      i.name,
                      i.index_id,
                      k.object_id,
                      schemas.schema_id,
                      i.object_id AS parent_object_id,
                      RTRIM(k.type) AS type,
                      CAST(ISNULL(k.is_system_named, 0) AS bit) AS is_system_named,
                      i.is_disabled,
                      i.is_unique,
                      i.is_unique_constraint,
                      CAST(CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS bit) AS is_clustered,
                      CAST(CASE WHEN i.type=4 THEN 1 ELSE 0 END AS bit) AS is_spatial,
                      CAST(CASE WHEN i.type = 3 THEN 1 ELSE 0 END AS bit) AS is_xml,
                      i.is_padded,
                      i.fill_factor,
                      i.ignore_dup_key AS is_ignore_dup_key,
                      CASE ISNULL(s.no_recompute, 0) WHEN 0 THEN ito.no_recompute ELSE s.no_recompute END AS is_statistic_no_recompute,
                      i.allow_row_locks AS is_allow_row_locks,
                      i.allow_page_locks AS is_allow_page_locks,
                      RTRIM(i.type_desc) AS index_type,
                      i.filter_definition,
                      CASE WHEN 'FD' = dfs.type THEN dfs.name ELSE N'' END AS filestream_filegroup,
                      CASE WHEN 'PS' = dfs.type THEN dfs.name ELSE N'' END AS filestream_partitionscheme,
                      CASE WHEN 'PS' = dps.type THEN dps.name ELSE N'' END AS partition_scheme,
                      CASE WHEN 'FG' = dps.type THEN dps.name ELSE N'' END AS file_group,
                      dps.is_default AS is_default_filegroup
                FROM {5}.sys.all_views AS v WITH(NOLOCK)
                INNER JOIN {5}.sys.indexes AS i WITH(NOLOCK) ON (i.index_id > N'0' AND i.is_hypothetical = 0) AND (i.object_id = v.object_id)
                LEFT JOIN {5}.sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                LEFT JOIN {5}.sys.tables AS t WITH(NOLOCK) ON t.object_id = i.object_id
                LEFT JOIN {5}.sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
                LEFT JOIN {5}.sys.stats AS s WITH(NOLOCK) ON s.stats_id = i.index_id AND s.object_id = i.object_id
                LEFT JOIN {5}.sys.key_constraints AS k WITH(NOLOCK) ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id
                LEFT JOIN {5}.sys.data_spaces AS dfs WITH(NOLOCK) ON dfs.data_space_id = t.filestream_data_space_id
                LEFT JOIN {5}.sys.data_spaces AS dps WITH(NOLOCK) ON dps.data_space_id = i.data_space_id
                LEFT JOIN ( SELECT o.parent_object_id, s.no_recompute, i.name
                        FROM {5}.sys.indexes AS i WITH(NOLOCK)
                        INNER JOIN {5}.sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id AND RTRIM(o.type) IN ('IT')
                        INNER JOIN {5}.sys.stats AS s WITH(NOLOCK) ON s.object_id = o.object_id AND s.stats_id = i.index_id
                      ) AS ito ON ito.parent_object_id = t.object_id AND ito.name = i.name
                WHERE ('{0}' = '' OR i.object_id IN ({1})) AND ('{2}' = '' OR schemas.schema_id IN ({3})) AND v.is_ms_shipped = 0 AND i.index_id > 0 AND i.is_hypothetical = 0";

    /// <summary>
    /// SupportsSparse is tested before SupportsSystemView because a server that supports sparse
    /// columns also reports system views. Swapping the two tests would hand newer servers the query
    /// without the spatial, filter and filestream columns.
    /// </summary>
    public static string GetIndexesViewsSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      if (serverInformation.IsPropertySupported("SupportsSparse"))
      {
        if (schemaType == SchemaType.Current)
          return ViewIndexes2008;
        // ViewIndexes2008Custom takes the database at {5}, and its filter markers keep the same
        // positions as in the current-database text.
        return ViewIndexes2008Custom;
      }
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        if (schemaType == SchemaType.Current)
          return ViewIndexes2005;
        // ViewIndexes2005Custom also takes the database at {5}, so callers format every
        // system-view branch with one argument list.
        return ViewIndexes2005Custom;
      }
      // Without system views the sysindexes texts are used. They have no filter markers, so the
      // caller's id and schema arguments are ignored and indexes of all qualifying views come
      // back.
      if (schemaType == SchemaType.Current)
        return ViewIndexes2000;
      // ViewIndexes2000Custom takes the database at {5}, the same position as the newer Custom
      // texts.
      return ViewIndexes2000Custom;
    }

    /// <summary>
    /// The checks go from newest to oldest, and below system-view support the query comes from the
    /// TableConstraints region. That query uses fewer and different columns (is_drop_existing
    /// instead of is_disabled, with no XML or spatial fields), so readers must look up columns by
    /// name, not by position.
    /// </summary>
    public static string GetIndexesConstraintsSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      if (serverInformation.IsPropertySupported("SupportsSparse"))
      {
        // Indexes2008 reads the current database through unqualified sys views and has no {4}
        // marker, so only the id and schema filters apply.
        if (schemaType == SchemaType.Current)
          return Indexes2008;
        // Indexes2008Custom takes the database at {5}.
        return Indexes2008Custom;
      }
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        // Indexes2005 has the same three branches as Indexes2008 but without the spatial, filter
        // and filestream columns.
        if (schemaType == SchemaType.Current)
          return Indexes2005;
        // Indexes2005Custom takes the database at {5}.
        return Indexes2005Custom;
      }
      // TableConstraints2000 needs the object-type list at {4}, which the newer texts ignore, and
      // has no {2} or {3} marker. Schema arguments therefore have no effect on old servers, and a
      // caller that leaves {4} empty gets the syntax error of IN ().
      if (schemaType == SchemaType.Current)
        return TableConstraints2000;
      // TableConstraints2000Custom adds the database at {5}. Its marker positions ({0}, {1}, {4},
      // {5}) fit the same argument list as the 2005 and 2008 Custom texts, so one call format
      // serves every branch.
      return TableConstraints2000Custom;
    }

    /// <summary>
    /// Returns null on servers without sparse support, so callers must expect null and skip
    /// table-type constraints.
    /// </summary>
    public static string GetIndexesConstraintsUserTableTypeSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      // Only servers that report sparse support get table-type constraints; system-view support
      // alone is not enough here, unlike GetUTTsSqlText.
      if (serverInformation.IsPropertySupported("SupportsSparse"))
      {
        // UserTableTypeConstraints2008 numbers its markers differently from the other index texts.
        // {1} and {2} form the id filter and {3} and {4} the schema filter, the lists sit inside
        // quotes in the template, and {0} is not used.
        if (schemaType == SchemaType.Current)
          return UserTableTypeConstraints2008;
        // UserDefinedTableConstraints2008Custom takes the database at {0}, ahead of the filter
        // markers, not at {5} as Indexes2008Custom does.
        return UserDefinedTableConstraints2008Custom;
      }
      // null is also returned on servers that have system views but no sparse support.
      return null;
    }

    #endregion

    #region Columns

    /// <summary>
    /// The old sysreferences stores up to 16 column ids per key in fixed slots fkey1 to fkey16. The
    /// caller maps those slots to names, and column_order_id is a fixed 0.
    /// </summary>
    private const string ConstraintColumns2000 = "SELECT \r\n                  o.id AS table_id,\r\n                  r.constid AS key_id,\r\n                  OBJECT_NAME(r.constid) AS key_name,\r\n                  o.name AS table_name,\r\n                  s.name AS schema_name,\r\n                  0 AS column_order_id,\r\n                  r.fkey1,\r\n                  r.fkey2,\r\n                  r.fkey3,\r\n                  r.fkey4,\r\n                  r.fkey5,\r\n                  r.fkey6,\r\n                  r.fkey7,\r\n                  r.fkey8,\r\n                  r.fkey9,\r\n                  r.fkey10,\r\n                  r.fkey11,\r\n                  r.fkey12,\r\n                  r.fkey13,\r\n                  r.fkey14,\r\n                  r.fkey15,\r\n                  r.fkey16,\r\n                  c.name referenced_column_name\r\n                FROM dbo.sysreferences AS r WITH(NOLOCK)\r\n                JOIN dbo.sysobjects AS o WITH(NOLOCK) ON o.id = r.fkeyid\r\n                JOIN dbo.sysusers AS s WITH(NOLOCK) ON s.uid = o.uid\r\n                JOIN dbo.syscolumns AS c WITH(NOLOCK) ON c.id = r.rkeyid AND c.colid IN (r.rkey1, r.rkey2, r.rkey3, r.rkey4, r.rkey4, r.rkey6, r.rkey7, r.rkey8,\r\n                  r.rkey9, r.rkey10, r.rkey11, r.rkey12, r.rkey13, r.rkey14, r.rkey15, r.rkey16)\r\n                WHERE RTRIM(o.type) IN ({4}) AND o.status > 0 AND ('{2}' = '' OR o.uid IN ({3})) AND ('{0}' = '' OR o.id IN ({1}))\r\n                ORDER BY schema_name, table_name, key_name, column_order_id";

    /// <summary>
    /// Database name at {5}, type list at {4}. The current-database text's OBJECT_NAME(r.constid)
    /// is replaced here by a join to the target's sysobjects (k), because OBJECT_NAME with one
    /// argument resolves ids in the current database. The join to syscolumns on c.colid IN (rkey
    /// slots) gives one row per referenced column, each repeating the same fkey slots. Because
    /// column_order_id is 0 on every row, the last sort key does not order columns inside a key.
    /// </summary>
    private const string ConstraintColumns2000Custom = "SELECT \r\n                  o.id AS table_id,\r\n                  r.constid AS key_id,\r\n                  k.name AS key_name,\r\n                  o.name AS table_name,\r\n                  s.name AS schema_name,\r\n                  0 column_order_id,\r\n                  r.fkey1,\r\n                  r.fkey2,\r\n                  r.fkey3,\r\n                  r.fkey4,\r\n                  r.fkey5,\r\n                  r.fkey6,\r\n                  r.fkey7,\r\n                  r.fkey8,\r\n                  r.fkey9,\r\n                  r.fkey10,\r\n                  r.fkey11,\r\n                  r.fkey12,\r\n                  r.fkey13,\r\n                  r.fkey14,\r\n                  r.fkey15,\r\n                  r.fkey16,\r\n                  c.name referenced_column_name\r\n                FROM {5}.dbo.sysreferences AS r WITH(NOLOCK)\r\n                JOIN {5}.dbo.sysobjects AS k WITH(NOLOCK) ON k.id = r.constid\r\n                JOIN {5}.dbo.sysobjects AS o WITH(NOLOCK) ON o.id = r.fkeyid\r\n                JOIN {5}.dbo.syscolumns AS c WITH(NOLOCK) ON c.id = r.rkeyid AND c.colid IN (r.rkey1, r.rkey2, r.rkey3, r.rkey4, r.rkey4, r.rkey6, r.rkey7, r.rkey8,\r\n                  r.rkey9, r.rkey10, r.rkey11, r.rkey12, r.rkey13, r.rkey14, r.rkey15, r.rkey16)\r\n                JOIN {5}.dbo.sysusers AS s WITH(NOLOCK) ON s.uid = o.uid\r\n                WHERE RTRIM(o.type) IN ({4}) AND o.status > 0 AND ('{2}' = '' OR o.uid IN ({3})) AND ('{0}' = '' OR o.id IN ({1}))\r\n                ORDER BY schema_name, table_name, key_name, column_order_id";

    /// <summary>
    /// column_order_id is the position of the column inside the foreign key, so multi-column keys
    /// pair local and referenced columns by that order.
    /// </summary>
    private const string ConstraintColumns2005 = @"SELECT 
                  c.object_id AS table_id, 
                  k.constraint_object_id AS key_id,
                  c.name AS column_name,
                  COL_NAME(k.referenced_object_id, k.referenced_column_id) AS referenced_column_name,
                  SCHEMA_NAME(o.schema_id) AS schema_name,
                  o.name AS table_name,
                  k.constraint_column_id AS column_order_id
                FROM sys.foreign_key_columns k WITH(NOLOCK)
                INNER JOIN sys.columns AS c WITH(NOLOCK) ON c.object_id = k.parent_object_id AND c.column_id = k.parent_column_id
                INNER JOIN sys.objects AS o WITH(NOLOCK) ON c.object_id = o.object_id
                WHERE RTRIM(o.type) IN ({4}) AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR o.object_id IN ({1}))
                ORDER BY schema_name, table_name, key_id, column_order_id";

    /// <summary>
    /// Database name at {5}, type list at {4}. COL_NAME and SCHEMA_NAME from ConstraintColumns2005
    /// are replaced by joins to the target's columns (rc) and schemas, because those functions read
    /// the current database. Being inner joins, they drop a row whose referenced column or schema
    /// is not found. Column names and sort order match the current-database text.
    /// </summary>
    private const string ConstraintColumns2005Custom = @"SELECT 
                  c.object_id AS table_id, 
                  k.constraint_object_id AS key_id,
                  c.name AS column_name,
                  rc.name AS referenced_column_name,
                  s.name AS schema_name,
                  o.name AS table_name,
                  k.constraint_column_id AS column_order_id
                FROM {5}.sys.foreign_key_columns k WITH(NOLOCK)
                INNER JOIN {5}.sys.columns AS c WITH(NOLOCK) ON c.object_id = k.parent_object_id AND c.column_id = k.parent_column_id
                INNER JOIN {5}.sys.columns AS rc WITH(NOLOCK) ON rc.object_id = k.referenced_object_id AND rc.column_id = k.referenced_column_id
                INNER JOIN {5}.sys.objects AS o WITH(NOLOCK) ON c.object_id = o.object_id
                INNER JOIN {5}.sys.schemas AS s WITH(NOLOCK) ON s.schema_id = o.schema_id
                WHERE RTRIM(o.type) IN ({4}) AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR o.object_id IN ({1}))
                ORDER BY schema_name, table_name, key_id, column_order_id";

    /// <summary>
    /// Keys are ordered by keyno so the caller gets columns in index order. INDEXKEY_PROPERTY
    /// supplies the sort direction, which the old tables lack.
    /// </summary>
    private const string IndexColumns2000 = "SELECT\r\n                  c.id AS table_id,\r\n                  k.indid AS key_id,\r\n                  k.name,\r\n                  c.name AS column_name,\r\n                  CASE WHEN INDEXKEY_PROPERTY(c.id, k.indid , c.colid, 'IsDescending') = 1 \r\n                    THEN 'DESC' \r\n                    ELSE 'ASC' \r\n                  END AS sort_direction\r\n                FROM dbo.syscolumns AS c WITH(NOLOCK)\r\n                INNER JOIN (SELECT k.indid, k.id,  k.keyno, k.colid, i.name\r\n                             FROM dbo.sysindexkeys k WITH(NOLOCK)\r\n                             INNER JOIN dbo.sysindexes AS i WITH(NOLOCK) ON k.indid = i.indid AND k.id = i.id) AS k\r\n                ON c.id = k.id AND c.colid = k.colid\r\n                INNER JOIN dbo.sysobjects AS o WITH(NOLOCK) ON c.id = o.id\r\n                INNER JOIN dbo.sysusers AS schemas WITH(NOLOCK) ON o.uid = schemas.uid\r\n                WHERE RTRIM(o.type) IN ({4}) AND o.status > 0 AND ('{2}' = '' OR o.uid IN ({3})) AND ('{0}' = '' OR c.id IN ({1}))\r\n                ORDER BY schemas.name, o.name, k.name, k.indid, k.keyno";

    /// <summary>
    /// The query runs in EXEC('USE db; ...') so that INDEXKEY_PROPERTY and the unqualified dbo
    /// tables see the target database. Quotes inside are doubled for the string literal, and the
    /// filter markers are wrapped in single quotes to splice the formatted values in.
    /// </summary>
    private const string IndexColumns2000Custom = "EXEC('USE {5};\r\n                SELECT\r\n                  c.id AS table_id,\r\n                  k.indid AS key_id,\r\n                  k.name,\r\n                  c.name AS column_name,\r\n                  CASE WHEN INDEXKEY_PROPERTY(c.id, k.indid , c.colid, ''IsDescending'') = 1 \r\n                    THEN ''DESC''\r\n                    ELSE ''ASC''\r\n                  END AS sort_direction\r\n                FROM dbo.syscolumns AS c WITH(NOLOCK)\r\n                INNER JOIN (SELECT k.indid, k.id, k.keyno, k.colid, i.name\r\n                             FROM dbo.sysindexkeys k WITH(NOLOCK)\r\n                             INNER JOIN dbo.sysindexes AS i WITH(NOLOCK) ON k.indid = i.indid AND k.id = i.id) AS k\r\n                  ON c.id = k.id AND c.colid = k.colid\r\n                INNER JOIN dbo.sysobjects AS o WITH(NOLOCK) ON c.id = o.id\r\n                INNER JOIN dbo.sysusers AS schemas WITH(NOLOCK) ON o.uid = schemas.uid\r\n                WHERE RTRIM(o.type) IN ('{4}') AND o.status > 0 AND (''{2}'' = '''' OR o.uid IN ('{3}')) AND (''{0}'' = '''' OR c.id IN ('{1}'))\r\n                ORDER BY schemas.name, o.name, k.name, k.indid, k.keyno')";

    /// <summary>
    /// Index id 0 (the heap) and hypothetical indexes are excluded. Column rows are kept when they
    /// are key, non-partitioning or included columns. Sorting by key_ordinal puts key columns in
    /// declaration order, and included columns (key_ordinal 0) come first within each index.
    /// </summary>
    private const string IndexColumns2005 = @"SELECT
                  ic.object_id AS table_id,
                  ic.index_id AS key_id,
                  clmns.name AS column_name,
                  CASE WHEN ic.is_descending_key = 1 THEN 'DESC' ELSE 'ASC' END AS sort_direction,
                  CASE WHEN ic.partition_ordinal = 0 THEN 0 ELSE 1 END AS is_partitioning_column,
                  ic.is_included_column
            FROM sys.objects AS o WITH(NOLOCK)
            INNER JOIN sys.indexes AS i WITH(NOLOCK) ON (i.index_id > 0 AND i.is_hypothetical = 0) AND (i.object_id = o.object_id)
            INNER JOIN sys.index_columns AS ic WITH(NOLOCK) ON (ic.column_id > 0 AND (ic.key_ordinal > 0 OR ic.partition_ordinal = 0 OR ic.is_included_column != 0)) AND (ic.index_id = CAST(i.index_id AS int) AND ic.object_id = i.object_id)
            INNER JOIN sys.columns AS clmns WITH(NOLOCK) ON clmns.object_id = ic.object_id AND clmns.column_id = ic.column_id
            INNER JOIN sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
            WHERE RTRIM(o.type) IN ({4}) AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR i.object_id IN ({1}))
            ORDER BY schemas.name, o.name, i.name, i.index_id, ic.key_ordinal";

    /// <summary>
    /// Database name at {5}, type list at {4}. The index_columns filter drops only a column that is
    /// neither a key nor included but is a partitioning column. Example: for an index on (A)
    /// partitioned by B, A has key_ordinal 1 and is kept. B has key_ordinal 0 and partition_ordinal
    /// 1 and is not included, so it is dropped. is_partitioning_column is then 1 only for key or
    /// included columns that also partition the index.
    /// </summary>
    private const string IndexColumns2005Custom = @"SELECT
                  ic.object_id AS table_id,
                  ic.index_id AS key_id,
                  clmns.name AS column_name,
                  CASE WHEN ic.is_descending_key = 1 THEN 'DESC' ELSE 'ASC' END AS sort_direction,
                  CASE WHEN ic.partition_ordinal = 0 THEN 0 ELSE 1 END AS is_partitioning_column,
                  ic.is_included_column
            FROM {5}.sys.objects AS o WITH(NOLOCK)
            INNER JOIN {5}.sys.indexes AS i WITH(NOLOCK) ON (i.index_id > 0 AND i.is_hypothetical = 0) AND (i.object_id = o.object_id)
            INNER JOIN {5}.sys.index_columns AS ic WITH(NOLOCK) ON (ic.column_id > 0 AND (ic.key_ordinal > 0 OR ic.partition_ordinal = 0 OR ic.is_included_column != 0)) AND (ic.index_id = CAST(i.index_id AS int) AND ic.object_id = i.object_id)
            INNER JOIN {5}.sys.columns AS clmns WITH(NOLOCK) ON clmns.object_id = ic.object_id AND clmns.column_id = ic.column_id
            INNER JOIN {5}.sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
            WHERE RTRIM(o.type) IN ({4}) AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR i.object_id IN ({1}))
            ORDER BY schemas.name, o.name, i.name, i.index_id, ic.key_ordinal";

    /// <summary>
    /// The Custom variants read from another database through three-part names.
    /// </summary>
    public static string GetConstraintColumnsSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      // Only system-view support decides here; servers with sparse support share the 2005 texts.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        // ConstraintColumns2005 returns one row per column pair of each foreign key, with
        // column_name and referenced_column_name already resolved and paired by column_order_id.
        if (schemaType == SchemaType.Current)
          return ConstraintColumns2005;
        // ConstraintColumns2005Custom takes the database at {5} and the object-type list at {4}.
        return ConstraintColumns2005Custom;
      }
      // The 2000 texts return the fkey1 to fkey16 slots and the referenced column name but no
      // column_name, and column_order_id is 0 on every row. Readers must branch on the same
      // capability to pair local and referenced columns.
      if (schemaType == SchemaType.Current)
        return ConstraintColumns2000;
      // ConstraintColumns2000Custom also takes the database at {5} and the type list at {4}.
      return ConstraintColumns2000Custom;
    }

    /// <summary>
    /// Picks the index-column text the same way GetConstraintColumnsSqlText does. Every text
    /// returns table_id and key_id, where key_id is the index id (indid or index_id), so rows are
    /// matched to index rows by that pair. Only the 2005 texts add is_partitioning_column and
    /// is_included_column, and only the 2000 texts return the index name.
    /// </summary>
    public static string GetIndexColumnsSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      // No sparse branch exists, so newer servers share the 2005 texts.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        if (schemaType == SchemaType.Current)
          return IndexColumns2005;
        // IndexColumns2005Custom takes the database at {5} and the type list at {4}.
        return IndexColumns2005Custom;
      }
      // IndexColumns2000 uses INDEXKEY_PROPERTY, which reads the current database, matching the
      // unqualified tables it queries.
      if (schemaType == SchemaType.Current)
        return IndexColumns2000;
      // IndexColumns2000Custom keeps the database at {5} and the type list at {4}, the same
      // positions as the 2005 Custom text, although it places them inside an EXEC string.
      return IndexColumns2000Custom;
    }

    #endregion

    #region View

    /// <summary>
    /// view_definition is always null here. The text is fetched separately through
    /// GetSourcesSqlText, and encrypted is taken from the first syscomments row.
    /// </summary>
    private const string Views2000 = "SELECT v.id AS object_id, v.name AS table_name, USER_NAME(v.uid) AS schema_name, v.refdate AS modify_date, NULL AS view_definition, 0 AS with_check_option, comments.encrypted FROM dbo.sysobjects AS v WITH(NOLOCK)  LEFT JOIN (SELECT id, encrypted FROM dbo.syscomments WITH(NOLOCK) WHERE colid = 1) AS comments ON v.id = comments.id WHERE RTRIM(v.xtype) = 'V' AND v.status > 0    AND ('{2}' = '' OR v.uid IN ({3})) AND ('{0}' = '' OR v.id IN ({1})) ORDER BY schema_name, table_name";

    /// <summary>
    /// Database name at {4}. The schema name comes from a LEFT JOIN to the target's sysusers rather
    /// than USER_NAME, which reads the current database; a view whose owner row is missing keeps
    /// its row with a null schema. encrypted is read from the view's first syscomments row, and a
    /// view with no such row gets null there.
    /// </summary>
    private const string Views2000Custom = "SELECT v.id AS object_id, v.name AS table_name, schemas.name AS schema_name, v.refdate AS modify_date, NULL AS view_definition, 0 AS with_check_option, comments.encrypted FROM {4}.dbo.sysobjects AS v WITH(NOLOCK)  LEFT JOIN {4}.dbo.sysusers schemas WITH(NOLOCK) ON v.uid = schemas.uid  LEFT JOIN (SELECT id, encrypted FROM {4}.dbo.syscomments WITH(NOLOCK) WHERE colid = 1) AS comments ON v.id = comments.id WHERE RTRIM(v.xtype) = 'V' AND v.status > 0    AND ('{2}' = '' OR v.uid IN ({3})) AND ('{0}' = '' OR v.id IN ({1})) ORDER BY schema_name, table_name";

    /// <summary>
    /// A view with no sql_modules definition is reported as encrypted.
    /// </summary>
    private const string Views2005 = "SELECT v.object_id, v.name AS table_name, SCHEMA_NAME(v.schema_id) AS schema_name, v.modify_date, s.definition AS view_definition, v.with_check_option, s.is_schema_bound, v.has_opaque_metadata, CASE WHEN s.definition IS NULL THEN CONVERT(bit, 1) ELSE CONVERT(bit, 0) END AS encrypted FROM sys.views AS v WITH(NOLOCK) LEFT JOIN sys.sql_modules AS s WITH(NOLOCK)    ON v.object_id = s.object_id WHERE ('{2}' = '' OR v.schema_id IN ({3})) AND ('{0}' = '' OR v.object_id IN ({1})) ORDER BY schema_name, table_name";

    /// <summary>
    /// Database name at {4}. The schema name comes from a join to the target's sys.schemas rather
    /// than SCHEMA_NAME, which reads the current database. Unlike the 2000 texts, view_definition
    /// is filled in, along with is_schema_bound and has_opaque_metadata, so no separate source
    /// query is needed.
    /// </summary>
    private const string Views2005Custom = "SELECT v.object_id, v.name AS table_name, schemas.name AS schema_name, v.modify_date, s.definition AS view_definition, v.with_check_option, s.is_schema_bound, v.has_opaque_metadata, CASE WHEN s.definition IS NULL THEN CONVERT(bit, 1) ELSE CONVERT(bit, 0) END AS encrypted FROM {4}.sys.views AS v WITH(NOLOCK) LEFT JOIN {4}.sys.sql_modules AS s WITH(NOLOCK)    ON v.object_id = s.object_id INNER JOIN {4}.sys.schemas AS schemas WITH(NOLOCK)    ON v.schema_id = schemas.schema_id WHERE ('{2}' = '' OR v.schema_id IN ({3})) AND ('{0}' = '' OR v.object_id IN ({1})) ORDER BY schema_name, table_name";

    /// <summary>
    /// Both Custom texts reached here put the database at {4} and use {0} to {3} as the id and
    /// schema filters, so one argument list serves both branches. Readers must allow
    /// is_schema_bound and has_opaque_metadata to be absent on old servers.
    /// </summary>
    public static string GetViewsSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      // With system views, the definition comes back in view_definition; GetSourcesSqlText throws
      // on such servers, so the view text must be taken from this result.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        if (schemaType == SchemaType.Current)
          return Views2005;
        return Views2005Custom;
      }
      // Older servers get view_definition as null and with_check_option as 0, so the text has to
      // be fetched with GetSourcesSqlText and the objectType "View".
      if (schemaType == SchemaType.Current)
        return Views2000;
      return Views2000Custom;
    }

    #endregion

    #region Sources

    /// <summary>
    /// LEFT JOIN keeps views that have no comment rows; these come back with a null text.
    /// </summary>
    private const string ViewSource2000 = "SELECT v.id AS object_id, comments.text FROM dbo.sysobjects AS v WITH(NOLOCK)  LEFT JOIN (SELECT id, text, colid FROM dbo.syscomments WITH(NOLOCK)) AS comments ON v.id = comments.id WHERE RTRIM(v.xtype) = 'V' AND v.status > 0    AND ('{2}' = '' OR v.uid IN ({3})) AND ('{0}' = '' OR v.id IN ({1})) ORDER BY USER_NAME(v.uid), v.name, comments.colid";

    /// <summary>
    /// Database name at {4}. The sysusers join serves only to order by owner name, replacing
    /// USER_NAME(v.uid), which reads the current database. Each view yields one row per syscomments
    /// chunk, ordered by owner, view name and colid, so the chunks of one view arrive together and
    /// in sequence.
    /// </summary>
    private const string ViewSource2000Custom = "SELECT v.id AS object_id, comments.text FROM {4}.dbo.sysobjects AS v WITH(NOLOCK)  LEFT JOIN {4}.dbo.sysusers schemas WITH(NOLOCK) ON v.uid = schemas.uid  LEFT JOIN (SELECT id, text, colid FROM {4}.dbo.syscomments WITH(NOLOCK)) AS comments ON v.id = comments.id WHERE RTRIM(v.xtype) = 'V' AND v.status > 0    AND ('{2}' = '' OR v.uid IN ({3})) AND ('{0}' = '' OR v.id IN ({1})) ORDER BY schemas.name, v.name, comments.colid";

    /// <summary>
    /// The text is cut to varchar(4000) per syscomments row. The rows are ordered by colid so the
    /// caller can join the pieces in sequence.
    /// </summary>
    private const string TriggerSource2000 = "SELECT po.id AS table_id, t.id AS object_id, c.text FROM dbo.sysobjects AS t WITH(NOLOCK) INNER JOIN dbo.sysusers AS st WITH(NOLOCK) ON t.uid = st.uid INNER JOIN dbo.sysobjects AS po WITH(NOLOCK) ON RTRIM(po.type) IN ({4}) AND po.status > 0 AND ('{2}' = '' OR po.uid IN ({3})) AND ('{0}' = '' OR po.id IN ({1})) AND po.id = t.parent_obj LEFT JOIN (SELECT id, CONVERT(varchar(4000), text) AS text, colid FROM dbo.syscomments WITH(NOLOCK)) AS c ON t.id = c.id WHERE t.type = 'TR' ORDER BY st.name, po.name, t.name, c.colid";

    /// <summary>
    /// Database name at {5}, parent-object type list at {4}. As in Triggers2000, the filters apply
    /// to the parent table or view, not the trigger. table_id is the parent's id and object_id the
    /// trigger's. The LEFT JOIN keeps a trigger with no text rows as a single row with null text.
    /// </summary>
    private const string TriggerSource2000Custom = "SELECT po.id AS table_id, t.id AS object_id, c.text FROM {5}.dbo.sysobjects AS t WITH(NOLOCK) INNER JOIN {5}.dbo.sysusers AS st WITH(NOLOCK) ON t.uid = st.uid INNER JOIN {5}.dbo.sysobjects AS po WITH(NOLOCK) ON RTRIM(po.type) IN ({4}) AND po.status > 0 AND ('{2}' = '' OR po.uid IN ({3})) AND ('{0}' = '' OR po.id IN ({1})) AND po.id = t.parent_obj LEFT JOIN (SELECT id, CONVERT(varchar(4000), text) AS text, colid FROM {5}.dbo.syscomments WITH(NOLOCK)) AS c ON t.id = c.id WHERE t.type = 'TR' ORDER BY st.name, po.name, t.name, c.colid";

    /// <summary>
    /// One row per syscomments chunk of each 'P' or 'RF' procedure, ordered by owner, name and
    /// colid, so the chunks of one procedure arrive together and in order. The inner join drops
    /// procedures with no stored text, as Procedures2000 does. Each chunk is converted to
    /// varchar(4000). No {4} marker is used.
    /// </summary>
    private const string RoutineSource2000 = "SELECT sp.id AS object_id, com.text FROM dbo.sysobjects AS sp WITH(NOLOCK)  INNER JOIN (SELECT id, CONVERT(varchar(4000), text) AS text, colid FROM dbo.syscomments WITH(NOLOCK)) AS com ON com.id = sp.id  INNER JOIN dbo.sysusers AS ssp WITH(NOLOCK) ON ssp.uid = sp.uid WHERE RTRIM(sp.xtype) IN ('P', 'RF') AND sp.status > 0 AND ('{2}' = '' OR sp.uid IN ({3})) AND ('{0}' = '' OR sp.id IN ({1})) ORDER BY ssp.name, sp.name, com.colid";

    /// <summary>
    /// RoutineSource2000 with the database name at {4} on sysobjects, syscomments and sysusers.
    /// Ordering goes through the joined owner name, so no current-database function is involved.
    /// </summary>
    private const string RoutineSource2000Custom = "SELECT sp.id AS object_id, com.text FROM {4}.dbo.sysobjects AS sp WITH(NOLOCK)  INNER JOIN (SELECT id, CONVERT(varchar(4000), text) AS text, colid FROM {4}.dbo.syscomments WITH(NOLOCK)) AS com ON com.id = sp.id  INNER JOIN {4}.dbo.sysusers AS ssp WITH(NOLOCK) ON ssp.uid = sp.uid WHERE RTRIM(sp.xtype) IN ('P', 'RF') AND sp.status > 0 AND ('{2}' = '' OR sp.uid IN ({3})) AND ('{0}' = '' OR sp.id IN ({1})) ORDER BY ssp.name, sp.name, com.colid";

    /// <summary>
    /// Same layout as RoutineSource2000, for FN, TF and IF objects. The chunks come in owner, name
    /// and colid order, ready to be joined into one text per object_id.
    /// </summary>
    private const string FunctionSource2000 = "SELECT\r\n                sp.id AS object_id,\r\n                com.text\r\n                FROM dbo.sysobjects AS sp WITH(NOLOCK)\r\n                INNER JOIN (SELECT id, CONVERT(varchar(4000), text) AS text, colid FROM dbo.syscomments WITH(NOLOCK)) AS com ON com.id = sp.id\r\n                INNER JOIN dbo.sysusers AS ssp WITH(NOLOCK) ON ssp.uid = sp.uid\r\n                WHERE sp.xtype IN ('FN', 'TF', 'IF') AND sp.status > 0 AND ('{2}' = '' OR sp.uid IN ({3})) AND ('{0}' = '' OR sp.id IN ({1}))\r\n                ORDER BY ssp.name, sp.name, com.colid";

    /// <summary>
    /// FunctionSource2000 with the database name at {4} on every system table.
    /// </summary>
    private const string FunctionSource2000Custom = "SELECT\r\n                sp.id AS object_id,\r\n                com.text\r\n                FROM {4}.dbo.sysobjects AS sp WITH(NOLOCK)\r\n                INNER JOIN (SELECT id, CONVERT(varchar(4000), text) AS text, colid FROM {4}.dbo.syscomments WITH(NOLOCK)) AS com ON com.id = sp.id\r\n                INNER JOIN {4}.dbo.sysusers AS ssp WITH(NOLOCK) ON ssp.uid = sp.uid\r\n                WHERE sp.xtype IN ('FN', 'TF', 'IF') AND sp.status > 0 AND ('{2}' = '' OR sp.uid IN ({3})) AND ('{0}' = '' OR sp.id IN ({1}))\r\n                ORDER BY ssp.name, sp.name, com.colid";

    /// <summary>
    /// Only servers without system views need a separate source query. On them the text is split
    /// across syscomments rows, while newer servers return the full definition inline in the object
    /// queries. The rows come ordered by colid, and the caller must concatenate them in that order
    /// to rebuild the text. Any objectType other than the four handled names throws.
    /// </summary>
    public static string GetSourcesSqlText(IServerInformation serverInformation, SchemaType schemaType, string objectType)
    {
      // Calling this for a server with system views is treated as a usage error, not as an empty
      // result.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
        throw new InvalidOperationException();

      // The switch compares strings exactly and case-sensitively, so only "View", "Trigger",
      // "Procedure" and "Function" match; "view" or "Views" fall through to the throw below.
      switch (objectType)
      {
        // View texts use {0} to {3} as filters; the Custom one takes the database at {4}.
        case "View":
          if (schemaType == SchemaType.Current)
            return ViewSource2000;
          return ViewSource2000Custom;
        // Trigger texts need the parent-object type list at {4}, and the Custom one takes the
        // database at {5}, unlike the other three kinds.
        case "Trigger":
          if (schemaType == SchemaType.Current)
            return TriggerSource2000;
          return TriggerSource2000Custom;
        // Procedure texts cover 'P' and 'RF' objects; the Custom one takes the database at {4}.
        case "Procedure":
          if (schemaType == SchemaType.Current)
            return RoutineSource2000;
          return RoutineSource2000Custom;
        // Function texts cover FN, TF and IF objects; the Custom one takes the database at {4}.
        case "Function":
          if (schemaType == SchemaType.Current)
            return FunctionSource2000;
          return FunctionSource2000Custom;
      }

      // An unknown objectType throws instead of returning null, so a misspelled type name shows up
      // at once.
      throw new InvalidOperationException();
    }

    #endregion

    #region Objects

    /// <summary>
    /// The inner join to the colid = 1 syscomments row means a procedure with no stored text is
    /// left out.
    /// </summary>
    private const string Procedures2000 = "SELECT sp.id AS object_id, sp.name AS routine_name, ssp.name AS schema_name, sp.refdate AS modify_date, RTRIM(sp.xtype) AS type,    NULL AS routine_definition,    com.encrypted FROM dbo.sysobjects AS sp WITH(NOLOCK)  INNER JOIN (SELECT id, encrypted FROM dbo.syscomments WITH(NOLOCK) WHERE colid = 1) AS com ON com.id = sp.id  INNER JOIN dbo.sysusers AS ssp WITH(NOLOCK) ON ssp.uid = sp.uid WHERE RTRIM(sp.xtype) IN ('P', 'RF') AND sp.status > 0 AND ('{2}' = '' OR sp.uid IN ({3})) AND ('{0}' = '' OR sp.id IN ({1})) ORDER BY schema_name, routine_name";

    /// <summary>
    /// Procedures2000 with the database name at {4} on sysobjects, syscomments and sysusers. Like
    /// the current-database text, it returns no assembly_class or assembly_method columns and
    /// leaves routine_definition null.
    /// </summary>
    private const string Procedures2000Custom = "SELECT sp.id AS object_id, sp.name AS routine_name, ssp.name AS schema_name, sp.refdate AS modify_date, RTRIM(sp.xtype) AS type,    NULL AS routine_definition,    com.encrypted FROM {4}.dbo.sysobjects AS sp WITH(NOLOCK)  INNER JOIN (SELECT id, encrypted FROM {4}.dbo.syscomments WITH(NOLOCK) WHERE colid = 1) AS com ON com.id = sp.id  INNER JOIN {4}.dbo.sysusers AS ssp WITH(NOLOCK) ON ssp.uid = sp.uid WHERE RTRIM(sp.xtype) IN ('P', 'RF') AND sp.status > 0 AND ('{2}' = '' OR sp.uid IN ({3})) AND ('{0}' = '' OR sp.id IN ({1})) ORDER BY schema_name, routine_name";

    /// <summary>
    /// encrypted is 1 only for T-SQL-bodied types whose definition is null. CLR procedures ('PC')
    /// never have a definition and take their class and method from assembly_modules instead.
    /// </summary>
    private const string Procedures2005 = "SELECT p.object_id, p.name AS routine_name, SCHEMA_NAME(p.schema_id) AS schema_name, p.modify_date, RTRIM(p.type) AS type, CASE WHEN RTRIM(p.type) IN ('P','X','RF') THEN sm.definition ELSE NULL END AS routine_definition, CASE WHEN RTRIM(p.type) IN ('P','X','RF') AND sm.definition IS NULL THEN CONVERT(bit, 1) ELSE CONVERT(bit, 0) END AS encrypted, CASE WHEN p.type = 'PC' THEN am.assembly_class ELSE NULL END AS assembly_class, CASE WHEN p.type = 'PC' THEN am.assembly_method ELSE NULL END AS assembly_method FROM sys.procedures AS p WITH(NOLOCK) LEFT JOIN sys.sql_modules AS sm WITH(NOLOCK) ON p.object_id = sm.object_id LEFT JOIN sys.assembly_modules AS am WITH(NOLOCK) ON p.object_id = am.object_id WHERE ('{2}' = '' OR p.schema_id IN ({3})) AND ('{0}' = '' OR p.object_id IN ({1})) ORDER BY schema_name, routine_name";

    /// <summary>
    /// Database name at {4}; the schema comes from a join to the target's sys.schemas. Example: a
    /// CLR procedure (type PC) returns a null routine_definition, encrypted 0 and its class and
    /// method. A T-SQL procedure whose definition is null returns encrypted 1 and a null class and
    /// method.
    /// </summary>
    private const string Procedures2005Custom = "SELECT p.object_id, p.name AS routine_name, schemas.name AS schema_name, p.modify_date, RTRIM(p.type) AS type, CASE WHEN RTRIM(p.type) IN ('P','X','RF') THEN sm.definition ELSE NULL END AS routine_definition, CASE WHEN RTRIM(p.type) IN ('P','X','RF') AND sm.definition IS NULL THEN CONVERT(bit, 1) ELSE CONVERT(bit, 0) END AS encrypted, CASE WHEN p.type = 'PC' THEN am.assembly_class ELSE NULL END AS assembly_class, CASE WHEN p.type = 'PC' THEN am.assembly_method ELSE NULL END AS assembly_method FROM {4}.sys.procedures AS p WITH(NOLOCK) INNER JOIN {4}.sys.schemas AS schemas WITH(NOLOCK) ON p.schema_id = schemas.schema_id LEFT JOIN {4}.sys.sql_modules AS sm WITH(NOLOCK) ON p.object_id = sm.object_id LEFT JOIN {4}.sys.assembly_modules AS am WITH(NOLOCK) ON p.object_id = am.object_id WHERE ('{2}' = '' OR p.schema_id IN ({3})) AND ('{0}' = '' OR p.object_id IN ({1})) ORDER BY schema_name, routine_name";

    /// <summary>
    /// Returns the same columns as Procedures2000 for FN, TF and IF objects, so one reader serves
    /// procedures and functions. The inner join to the colid = 1 syscomments row drops a function
    /// with no stored text, and encrypted comes from that row. routine_definition is null here, and
    /// the text comes from GetSourcesSqlText with "Function".
    /// </summary>
    private const string ScalarFunctions2000 = @"SELECT
                  sp.id AS object_id,
                  sp.name AS routine_name,
                  ssp.name AS schema_name,
                  sp.refdate AS modify_date,
                  RTRIM(sp.xtype) AS type,
                  NULL AS routine_definition,
                  com.encrypted
                FROM dbo.sysobjects AS sp WITH(NOLOCK)
                INNER JOIN (
                  SELECT id,
                    encrypted
                  FROM dbo.syscomments WITH(NOLOCK)
                  WHERE colid = 1) AS com ON com.id = sp.id
                INNER JOIN dbo.sysusers AS ssp WITH(NOLOCK) ON ssp.uid = sp.uid
                WHERE sp.xtype IN ('FN', 'TF', 'IF') AND sp.status > 0 AND ('{2}' = '' OR sp.uid IN ({3})) AND ('{0}' = '' OR sp.id IN ({1}))
                ORDER BY schema_name, routine_name";

    /// <summary>
    /// ScalarFunctions2000 with the database name at {4} on every system table.
    /// </summary>
    private const string ScalarFunctions2000Custom = @"SELECT 
                  sp.id AS object_id,
                  sp.name AS routine_name,
                  ssp.name AS schema_name,
                  sp.refdate AS modify_date,
                  RTRIM(sp.xtype) AS type,
                  NULL AS routine_definition,
                  com.encrypted
                FROM {4}.dbo.sysobjects AS sp WITH(NOLOCK)
                INNER JOIN (
                  SELECT id,
                    encrypted
                  FROM {4}.dbo.syscomments WITH(NOLOCK) WHERE colid = 1) AS com ON com.id = sp.id
                INNER JOIN {4}.dbo.sysusers AS ssp WITH(NOLOCK) ON ssp.uid = sp.uid
                WHERE sp.xtype IN ('FN', 'TF', 'IF') AND sp.status > 0 AND ('{2}' = '' OR sp.uid IN ({3})) AND ('{0}' = '' OR sp.id IN ({1}))
                ORDER BY schema_name, routine_name";

    /// <summary>
    /// T-SQL functions (FN, IF, TF) read their text from sql_modules, and CLR functions (AF, FS,
    /// FT) read class and method from assembly_modules. A missing definition counts as encrypted
    /// only for the T-SQL kinds.
    /// </summary>
    private const string ScalarFunctions2005 = "SELECT \r\n                  o.object_id,\r\n                  o.name AS routine_name,\r\n                  SCHEMA_NAME(o.schema_id) AS schema_name,\r\n                  o.modify_date, RTRIM(o.type) AS type,\r\n                  CASE WHEN RTRIM(o.type) IN ('FN','IF','TF') THEN sm.definition ELSE NULL END AS routine_definition,\r\n                  CASE WHEN RTRIM(o.type) IN ('FN','IF','TF') AND sm.definition IS NULL THEN CONVERT(bit, 1) ELSE CONVERT(bit, 0) END AS encrypted,\r\n                  CASE WHEN RTRIM(o.type) IN ('AF','FS','FT') THEN am.assembly_class ELSE NULL END AS assembly_class,\r\n                  CASE WHEN RTRIM(o.type) IN ('AF','FS','FT') THEN am.assembly_method ELSE NULL END AS assembly_method\r\n                FROM sys.objects AS o WITH(NOLOCK)\r\n                LEFT JOIN sys.sql_modules AS sm WITH(NOLOCK) ON o.object_id = sm.object_id\r\n                LEFT JOIN sys.assembly_modules AS am WITH(NOLOCK) ON o.object_id = am.object_id\r\n                WHERE RTRIM(o.type) IN ('FN','IF','TF','AF','FS','FT')\r\n                   AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR o.object_id IN ({1}))\r\n                ORDER BY schema_name, routine_name";

    /// <summary>
    /// Database name at {4}; the schema comes from a join to the target's sys.schemas instead of
    /// SCHEMA_NAME. Example: a CLR table-valued function (FT) gets its class and method and
    /// encrypted 0, while an inline function (IF) with a visible definition gets that definition
    /// and encrypted 0.
    /// </summary>
    private const string ScalarFunctions2005Custom = "SELECT \r\n                  o.object_id,\r\n                  o.name AS routine_name,\r\n                  schemas.name AS schema_name,\r\n                  o.modify_date,\r\n                  RTRIM(o.type) AS type,\r\n                  CASE WHEN RTRIM(o.type) IN ('FN','IF','TF') THEN sm.definition ELSE NULL END AS routine_definition,\r\n                  CASE WHEN RTRIM(o.type) IN ('FN','IF','TF') AND sm.definition IS NULL THEN CONVERT(bit, 1) ELSE CONVERT(bit, 0) END AS encrypted,\r\n                  CASE WHEN RTRIM(o.type) IN ('AF','FS','FT') THEN am.assembly_class ELSE NULL END AS assembly_class,\r\n                  CASE WHEN RTRIM(o.type) IN ('AF','FS','FT') THEN am.assembly_method ELSE NULL END AS assembly_method\r\n                FROM {4}.sys.objects AS o WITH(NOLOCK)\r\n                INNER JOIN {4}.sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id\r\n                LEFT JOIN {4}.sys.sql_modules AS sm WITH(NOLOCK) ON o.object_id = sm.object_id\r\n                LEFT JOIN {4}.sys.assembly_modules AS am WITH(NOLOCK) ON o.object_id = am.object_id\r\n                WHERE RTRIM(o.type) IN ('FN','IF','TF','AF','FS','FT')\r\n                  AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR o.object_id IN ({1}))\r\n                ORDER BY schema_name, routine_name";

    /// <summary>
    /// This has the same selection as GetRoutinesSqlText with procedures set to true.
    /// </summary>
    public static string GetProceduresSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      // Procedures2005 adds assembly_class and assembly_method, which the 2000 texts lack. Both
      // Custom texts take the database at {4}.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        if (schemaType == SchemaType.Current)
          return Procedures2005;
        return Procedures2005Custom;
      }
      else
      {
        if (schemaType == SchemaType.Current)
          return Procedures2000;
        return Procedures2000Custom;
      }
    }

    /// <summary>
    /// procedures chooses between the procedure and the function texts inside each branch, and true
    /// returns the same strings as GetProceduresSqlText. Procedure and function texts share column
    /// names, so one reader serves both. Every Custom text reached here takes the database at {4},
    /// and none uses a type-list marker.
    /// </summary>
    public static string GetRoutinesSqlText(IServerInformation serverInformation, SchemaType schemaType, bool procedures)
    {
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        if (schemaType == SchemaType.Current)
        {
          // false gives the function texts, which select FN, IF, TF, AF, FS and FT objects from
          // sys.objects.
          if (!procedures)
            return ScalarFunctions2005;
          else
            return Procedures2005;
        }
        else
        {
          if (!procedures)
            return ScalarFunctions2005Custom;
          else
            return Procedures2005Custom;
        }
      }
      else
      {
        // Without system views, routine_definition is null in every text, and the source must be
        // read through GetSourcesSqlText.
        if (schemaType == SchemaType.Current)
        {
          if (!procedures)
            return ScalarFunctions2000;
          else
            return Procedures2000;
        }
        else
        {
          if (!procedures)
            return ScalarFunctions2000Custom;
          else
            return Procedures2000Custom;
        }
      }
    }

    #endregion

    #region Triggers

    /// <summary>
    /// Filtering is applied to the parent object in the join condition, so a trigger is listed only
    /// when its table or view passes the filters. parent_class is fixed at 1, and modify_date and
    /// the definition are null because these old tables do not expose them.
    /// </summary>
    private const string Triggers2000 = @"SELECT t.id AS object_id, st.name AS schema_name, t.name AS trigger_name, po.name AS parent_object_name, t.parent_obj AS parent_id, NULL AS modify_date, CONVERT(tinyint, 1) AS parent_class, t.type, NULL AS trigger_definition, c.encrypted, NULL AS assembly_class, NULL AS assembly_method FROM dbo.sysobjects AS t WITH(NOLOCK) INNER JOIN dbo.sysusers AS st WITH(NOLOCK) ON t.uid = st.uid INNER JOIN dbo.sysobjects AS po WITH(NOLOCK) ON RTRIM(po.type) IN ({4}) AND po.status > 0 AND ('{2}' = '' OR po.uid IN ({3})) AND ('{0}' = '' OR po.id IN ({1})) AND po.id = t.parent_obj LEFT JOIN (SELECT id, encrypted FROM dbo.syscomments WITH(NOLOCK) WHERE colid = 1) AS c ON t.id = c.id WHERE t.type = 'TR' ORDER BY schema_name, parent_object_name, trigger_name";

    /// <summary>
    /// Database name at {5}, parent-object type list at {4}. The column list matches Triggers2005
    /// in name and order, with null modify_date, trigger_definition, assembly_class and
    /// assembly_method, so one reader handles both.
    /// </summary>
    private const string Triggers2000Custom = @"SELECT t.id AS object_id, st.name AS schema_name, t.name AS trigger_name, po.name AS parent_object_name, t.parent_obj AS parent_id, NULL AS modify_date, CONVERT(tinyint, 1) AS parent_class, t.type, NULL AS trigger_definition, c.encrypted, NULL AS assembly_class, NULL AS assembly_method FROM {5}.dbo.sysobjects AS t WITH(NOLOCK) INNER JOIN {5}.dbo.sysusers AS st WITH(NOLOCK) ON t.uid = st.uid INNER JOIN {5}.dbo.sysobjects AS po WITH(NOLOCK) ON RTRIM(po.type) IN ({4}) AND po.status > 0 AND ('{2}' = '' OR po.uid IN ({3})) AND ('{0}' = '' OR po.id IN ({1})) AND po.id = t.parent_obj LEFT JOIN (SELECT id, encrypted FROM {5}.dbo.syscomments WITH(NOLOCK) WHERE colid = 1) AS c ON t.id = c.id WHERE t.type = 'TR' ORDER BY schema_name, parent_object_name, trigger_name";

    /// <summary>
    /// parent_class = 1 limits the result to triggers on objects. The po join applies the type,
    /// schema and id filters to the parent object, not to the trigger itself.
    /// </summary>
    private const string Triggers2005 = "SELECT t.object_id, schemas.name AS schema_name, t.name AS trigger_name, po.name AS parent_object_name, t.parent_id, t.modify_date, t.parent_class, RTRIM(t.type) AS type, CASE WHEN t.type = 'TR' THEN sm.definition ELSE NULL END AS trigger_definition, CASE WHEN t.type = 'TR' AND sm.definition IS NULL THEN CONVERT(bit, 1) ELSE CONVERT(bit, 0) END AS encrypted, CASE WHEN t.type = 'TA' THEN am.assembly_class ELSE NULL END AS assembly_class, CASE WHEN t.type = 'TA' THEN am.assembly_method ELSE NULL END AS assembly_method FROM sys.objects AS o WITH(NOLOCK) INNER JOIN sys.schemas AS schemas WITH(NOLOCK) ON schemas.schema_id = o.schema_id INNER JOIN sys.triggers AS t WITH(NOLOCK) ON t.object_id = o.object_id INNER JOIN sys.objects AS po WITH(NOLOCK) ON RTRIM(po.type) IN ({4}) AND ('{2}' = '' OR po.schema_id IN ({3})) AND ('{0}' = '' OR po.object_id IN ({1})) AND po.object_id = t.parent_id LEFT JOIN sys.sql_modules AS sm WITH(NOLOCK) ON t.object_id = sm.object_id LEFT JOIN sys.assembly_modules AS am WITH(NOLOCK) ON t.object_id = am.object_id WHERE parent_class = 1 ORDER BY schema_name, parent_object_name, trigger_name";

    /// <summary>
    /// Database name at {5}, parent type list at {4}. The trigger is joined to sys.objects (o) on
    /// its own object_id because sys.triggers has no schema_id; o supplies schema_name. CLR
    /// triggers ('TA') get their class and method, and T-SQL triggers ('TR') get their definition.
    /// </summary>
    private const string Triggers2005Custom = "SELECT t.object_id, schemas.name AS schema_name, t.name AS trigger_name, po.name AS parent_object_name, t.parent_id, t.modify_date, t.parent_class, RTRIM(t.type) AS type, CASE WHEN t.type = 'TR' THEN sm.definition ELSE NULL END AS trigger_definition, CASE WHEN t.type = 'TR' AND sm.definition IS NULL THEN CONVERT(bit, 1) ELSE CONVERT(bit, 0) END AS encrypted, CASE WHEN t.type = 'TA' THEN am.assembly_class ELSE NULL END AS assembly_class, CASE WHEN t.type = 'TA' THEN am.assembly_method ELSE NULL END AS assembly_method FROM {5}.sys.objects AS o WITH(NOLOCK) INNER JOIN {5}.sys.schemas AS schemas WITH(NOLOCK) ON schemas.schema_id = o.schema_id INNER JOIN {5}.sys.triggers AS t WITH(NOLOCK) ON t.object_id = o.object_id INNER JOIN {5}.sys.objects AS po WITH(NOLOCK) ON RTRIM(po.type) IN ({4}) AND ('{2}' = '' OR po.schema_id IN ({3})) AND ('{0}' = '' OR po.object_id IN ({1})) AND po.object_id = t.parent_id LEFT JOIN {5}.sys.sql_modules AS sm WITH(NOLOCK) ON t.object_id = sm.object_id LEFT JOIN {5}.sys.assembly_modules AS am WITH(NOLOCK) ON t.object_id = am.object_id WHERE parent_class = 1 ORDER BY schema_name, parent_object_name, trigger_name";

    /// <summary>
    /// parent_class = 0 selects database-level triggers, which have no parent table or schema, so
    /// only the object-id filter applies.
    /// </summary>
    private const string TriggersDatabase2000 = "SELECT t.object_id, t.name AS trigger_name, t.modify_date, t.parent_class, RTRIM(t.type) AS type, CASE WHEN t.type = 'TR' THEN sm.definition ELSE NULL END AS trigger_definition, CASE WHEN t.type = 'TR' AND sm.definition IS NULL THEN CONVERT(bit, 1) ELSE CONVERT(bit, 0) END AS encrypted, CASE WHEN t.type = 'TA' THEN am.assembly_class ELSE NULL END AS assembly_class, CASE WHEN t.type = 'TA' THEN am.assembly_method ELSE NULL END AS assembly_method FROM sys.triggers AS t WITH(NOLOCK) LEFT JOIN sys.sql_modules AS sm WITH(NOLOCK) ON t.object_id = sm.object_id LEFT JOIN sys.assembly_modules AS am WITH(NOLOCK) ON t.object_id = am.object_id WHERE parent_class = 0 AND ('{0}' = '' OR t.object_id IN ({1})) ORDER BY trigger_name";

    /// <summary>
    /// The database name goes at {2}, not at {4} or {5} as in the other trigger texts; {0} and {1}
    /// remain the id filter. Database triggers sit directly in the database's sys.triggers, so no
    /// parent or schema join is needed.
    /// </summary>
    private const string TriggersDatabase2000Custom = "SELECT t.object_id, t.name AS trigger_name, t.modify_date, t.parent_class, RTRIM(t.type) AS type, CASE WHEN t.type = 'TR' THEN sm.definition ELSE NULL END AS trigger_definition, CASE WHEN t.type = 'TR' AND sm.definition IS NULL THEN CONVERT(bit, 1) ELSE CONVERT(bit, 0) END AS encrypted, CASE WHEN t.type = 'TA' THEN am.assembly_class ELSE NULL END AS assembly_class, CASE WHEN t.type = 'TA' THEN am.assembly_method ELSE NULL END AS assembly_method FROM {2}.sys.triggers AS t WITH(NOLOCK) LEFT JOIN {2}.sys.sql_modules AS sm WITH(NOLOCK) ON t.object_id = sm.object_id LEFT JOIN {2}.sys.assembly_modules AS am WITH(NOLOCK) ON t.object_id = am.object_id WHERE parent_class = 0 AND ('{0}' = '' OR t.object_id IN ({1})) ORDER BY trigger_name";

    /// <summary>
    /// On servers without system views, forDatabase is ignored and table triggers are returned.
    /// </summary>
    public static string GetTriggersSqlText(IServerInformation serverInformation, SchemaType schemaType, bool forDatabase)
    {
      // forDatabase selects the parent_class = 0 texts, whose Custom form takes the database at
      // {2]; the table-trigger Custom text takes it at {5}. The caller's argument list must follow
      // forDatabase.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        if (schemaType == SchemaType.Current)
        {
          // Triggers2005 needs the parent-object type list at {4}; TriggersDatabase2000 uses only
          // {0} and {1}.
          if (!forDatabase)
            return Triggers2005;
          else
            return TriggersDatabase2000;
        }
        else
        {
          if (!forDatabase)
            return Triggers2005Custom;
          else
            return TriggersDatabase2000Custom;
        }
      }
      else
      {
        // Without system views only table and view triggers exist in these texts, and they need
        // the parent type list at {4}.
        if (schemaType == SchemaType.Current)
          return Triggers2000;
        return Triggers2000Custom;
      }
    }

    #endregion

    #region UDTs

    /// <summary>
    /// A type counts as user defined when its own id differs from its base type id. sysname is left
    /// out explicitly because it is a built-in alias.
    /// </summary>
    private const string UDTs2000 = @"SELECT t.name AS name, s.name AS schema_name, b.name AS base_type, t.prec AS 'precision', t.scale, t.length, t.allownulls AS is_nullable FROM dbo.systypes t WITH(NOLOCK) INNER JOIN dbo.systypes b WITH(NOLOCK) ON t.xtype = b.xusertype INNER JOIN dbo.sysusers s WITH(NOLOCK) ON t.uid = s.uid WHERE (t.xusertype != b.xtype AND t.name != N'sysname') ORDER BY name, schema_name";

    /// <summary>
    /// Database name at {0}, with no filter markers. Trace: an alias type over varchar has its
    /// xtype pointing at varchar's row, so b is varchar and t.xusertype differs from b.xtype, and
    /// the alias is listed. The varchar row itself joins to itself, its xusertype equals b.xtype,
    /// and it is dropped.
    /// </summary>
    private const string UDTsCustom2000 = @"SELECT t.name AS name, s.name AS schema_name, b.name AS base_type, t.prec AS 'precision', t.scale, t.length, t.allownulls AS is_nullable FROM {0}.dbo.systypes t WITH(NOLOCK) INNER JOIN {0}.dbo.systypes b WITH(NOLOCK) ON t.xtype = b.xusertype INNER JOIN {0}.dbo.sysusers s WITH(NOLOCK) ON t.uid = s.uid WHERE (t.xusertype != b.xtype AND t.name != N'sysname') ORDER BY name, schema_name";

    /// <summary>
    /// Joining system_type_id to user_type_id gives the built-in base type of each user type.
    /// </summary>
    private const string UDTs2005 = @"SELECT t.name AS name, s.name AS schema_name, b.name AS base_type, t.precision, t.scale, t.max_length AS length, t.is_nullable FROM sys.types t WITH(NOLOCK) INNER JOIN sys.types b WITH(NOLOCK) ON t.system_type_id = b.user_type_id INNER JOIN sys.schemas s WITH(NOLOCK) ON t.schema_id = s.schema_id WHERE t.is_user_defined = 1 ORDER BY name, schema_name";

    /// <summary>
    /// Database name at {0}, with no filter markers. length is max_length in bytes and is not
    /// halved as in the Columns texts, so an alias over nvarchar(20) reports 40. An alias over
    /// decimal(9,2) reports base_type decimal, precision 9 and scale 2.
    /// </summary>
    private const string UDTsCustom2005 = @"SELECT t.name AS name, s.name AS schema_name, b.name AS base_type, t.precision, t.scale, t.max_length AS length, t.is_nullable FROM {0}.sys.types t WITH(NOLOCK) INNER JOIN {0}.sys.types b WITH(NOLOCK) ON t.system_type_id = b.user_type_id INNER JOIN {0}.sys.schemas s WITH(NOLOCK) ON t.schema_id = s.schema_id WHERE t.is_user_defined = 1 ORDER BY name, schema_name";

    /// <summary>
    /// Both Custom texts take the database at {0} and have no filter markers, so every user type in
    /// the database is returned in name and schema order.
    /// </summary>
    public static string GetUDTsSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        if (schemaType == SchemaType.Current)
          return UDTs2005;
        return UDTsCustom2005;
      }
      else
      {
        if (schemaType == SchemaType.Current)
          return UDTs2000;
        return UDTsCustom2000;
      }
    }

    #endregion

    #region UTTs

    /// <summary>
    /// type_table_object_id links each table type to the object that holds its columns and indexes,
    /// and modify_date is read from that object.
    /// </summary>
    private const string UTTs2008 = @"SELECT t.name AS Name, o.modify_date AS Modify_date, t.type_table_object_id, s.name AS schema_name FROM sys.table_types AS t WITH(NOLOCK) INNER JOIN sys.schemas AS s WITH(NOLOCK) ON t.schema_id = s.schema_id INNER JOIN sys.objects AS o WITH(NOLOCK) ON t.type_table_object_id = o.object_id ORDER BY t.name";

    /// <summary>
    /// Database name at {0}, with no filter markers. Rows are sorted by type name only, so two
    /// table types with the same name in different schemas come in no fixed order relative to each
    /// other.
    /// </summary>
    private const string UTTsCustom2008 = @"SELECT t.name AS Name, o.modify_date AS Modify_date, t.type_table_object_id, s.name AS schema_name FROM {0}.sys.table_types AS t WITH(NOLOCK) INNER JOIN {0}.sys.schemas AS s WITH(NOLOCK) ON t.schema_id = s.schema_id INNER JOIN {0}.sys.objects AS o WITH(NOLOCK) ON t.type_table_object_id = o.object_id ORDER BY t.name";

    #endregion

    #region CLR Types

    /// <summary>
    /// is_user_defined = 1 excludes the built-in CLR types.
    /// </summary>
    private const string CLRTypes2005 = @"SELECT at.name AS name, s.name AS schema_name, at.assembly_class AS class, a.name AS assembly FROM sys.assembly_types at WITH(NOLOCK) INNER JOIN sys.schemas s WITH(NOLOCK) ON at.schema_id = s.schema_id INNER JOIN sys.assemblies AS a WITH(NOLOCK) ON at.assembly_id = a.assembly_id WHERE at.is_user_defined = 1 ORDER BY name, schema_name ";

    /// <summary>
    /// Database name at {0}. The inner join to sys.assemblies drops a type whose assembly row is
    /// not found, and class is the assembly class that implements the type.
    /// </summary>
    private const string CLRTypesCustom2005 = @"SELECT at.name AS name, s.name AS schema_name, at.assembly_class AS class, a.name AS assembly FROM {0}.sys.assembly_types at WITH(NOLOCK) INNER JOIN {0}.sys.schemas s WITH(NOLOCK) ON at.schema_id = s.schema_id INNER JOIN {0}.sys.assemblies AS a WITH(NOLOCK) ON at.assembly_id = a.assembly_id WHERE at.is_user_defined = 1 ORDER BY name, schema_name ";

    #endregion

    #region XML Schema Collections

    /// <summary>
    /// schema_id 4 is the built-in sys schema, so the system collections are excluded.
    /// </summary>
    private const string XmlSchemaCollection2005 = @"SELECT c.name, s.name AS schema_name, XML_SCHEMA_NAMESPACE(N'{1}', c.name) AS text FROM sys.xml_schema_collections c WITH(NOLOCK) INNER JOIN sys.schemas s WITH(NOLOCK) ON c.schema_id = s.schema_id WHERE s.schema_id <> 4 ORDER BY name, schema_name";

    /// <summary>
    /// XML_SCHEMA_NAMESPACE looks up the collection in the current database, so the query switches
    /// database inside EXEC. Here the schema name comes from s.name, while the current-database
    /// variant takes it from {1}.
    /// </summary>
    private const string XmlSchemaCollectionCustom2005 = @"EXEC('USE {0}; SELECT c.name, s.name AS schema_name, XML_SCHEMA_NAMESPACE(s.name, c.name) AS text FROM {0}.sys.xml_schema_collections c WITH(NOLOCK) INNER JOIN {0}.sys.schemas s WITH(NOLOCK) ON c.schema_id = s.schema_id WHERE s.schema_id <> 4 ORDER BY name, schema_name')";

    #endregion

    #region Partitioning
    /// <summary>
    /// This produces one row per partition of the heap or clustered index, ordered by
    /// partition_number, so a table with several partitions returns several compression rows.
    /// </summary>
    private const string TablePartitionSql2005 = @"SELECT
                        tables.object_id,
                        partitions.data_compression_desc
                    FROM sys.tables AS tables WITH(NOLOCK)
                    INNER JOIN sys.schemas AS s WITH(NOLOCK) ON s.schema_id = tables.schema_id
                    LEFT JOIN sys.partitions AS partitions WITH(NOLOCK) ON tables.object_id = partitions.object_id AND partitions.index_id IN (0,1)
                    WHERE ('{2}' = '' OR tables.schema_id IN ({3})) AND ('{0}' = '' OR tables.object_id IN ({1}))
                    ORDER BY s.name, tables.name, partitions.partition_number";

    /// <summary>
    /// Database name at {4}. The LEFT JOIN keeps a table that has no matching partition row, giving
    /// one row with a null data_compression_desc.
    /// </summary>
    private const string TablePartitionSql2005Custom = @"SELECT
                        tables.object_id,
                        partitions.data_compression_desc
                    FROM {4}.sys.tables AS tables WITH(NOLOCK)
                    INNER JOIN {4}.sys.schemas AS s WITH(NOLOCK) ON s.schema_id = tables.schema_id
                    LEFT JOIN {4}.sys.partitions AS partitions WITH(NOLOCK) ON tables.object_id = partitions.object_id AND partitions.index_id IN (0,1)
                    WHERE ('{2}' = '' OR tables.schema_id IN ({3})) AND ('{0}' = '' OR tables.object_id IN ({1}))
                    ORDER BY s.name, tables.name, partitions.partition_number";

    /// <summary>
    /// index_id &gt; 0 skips the heap, and rows are ordered by partition_number within each index.
    /// </summary>
    private const string IndexPartitionSql2005 = @"SELECT
                        i.name,
                        i.index_id AS index_id,
                        i.object_id AS table_id,
                        p.data_compression_desc
                    FROM sys.indexes AS i WITH(NOLOCK)
                    INNER JOIN sys.partitions AS p WITH(NOLOCK) ON i.object_id = p.object_id AND i.index_id = p.index_id
                    INNER JOIN sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                    INNER JOIN sys.schemas AS s WITH(NOLOCK) ON o.schema_id = s.schema_id
                    WHERE RTRIM(o.type) IN ({4}) AND i.index_id > 0 AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR i.object_id IN ({1}))
                    ORDER BY s.name, o.name, i.name, p.partition_number";

    /// <summary>
    /// Database name at {5} and object-type list at {4}, as in the current-database text. The inner
    /// join to sys.partitions gives one row per partition of each index, ordered by
    /// partition_number.
    /// </summary>
    private const string IndexPartitionSql2005Custom = @"SELECT
                        i.name,
                        i.index_id AS index_id,
                        i.object_id AS table_id,
                        p.data_compression_desc
                    FROM {5}.sys.indexes AS i WITH(NOLOCK)
                    INNER JOIN {5}.sys.partitions AS p WITH(NOLOCK) ON i.object_id = p.object_id AND i.index_id = p.index_id
                    INNER JOIN {5}.sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                    INNER JOIN {5}.sys.schemas AS s WITH(NOLOCK) ON o.schema_id = s.schema_id
                    WHERE RTRIM(o.type) IN ({4}) AND i.index_id > 0 AND ('{2}' = '' OR o.schema_id IN ({3})) AND ('{0}' = '' OR i.object_id IN ({1}))
                    ORDER BY s.name, o.name, i.name, p.partition_number";

    /// <summary>
    /// Returns null when system views are not supported. Callers must handle the missing query.
    /// </summary>
    public static string GetXmlSchemaCollectionSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      // The two texts use different markers. The current-database text takes a relational schema
      // name at {1} and leaves {0} unused, while the Custom text takes the database at {0} and
      // places it both in USE and as a prefix.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        if (schemaType == SchemaType.Current)
          return XmlSchemaCollection2005;
        return XmlSchemaCollectionCustom2005;
      }
      return null;
    }

    /// <summary>
    /// Returns null without system-view support.
    /// </summary>
    public static string GetCLRTypesSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      // Both CLR type texts have no filter markers; the Custom one takes the database at {0}.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        if (schemaType == SchemaType.Current)
          return CLRTypes2005;
        return CLRTypesCustom2005;
      }
      return null;
    }

    /// <summary>
    /// Returns null without system-view support.
    /// </summary>
    public static string GetUTTsSqlText(IServerInformation serverInformation, SchemaType schemaType)
    {
      // Only system-view support is tested, with no SupportsSparse check as in
      // GetIndexesConstraintsUserTableTypeSqlText. The Custom text takes the database at {0}.
      if (serverInformation.IsPropertySupported("SupportsSystemView"))
      {
        if (schemaType == SchemaType.Current)
          return UTTs2008;
        return UTTsCustom2008;
      }
      return null;
    }

    /// <summary>
    /// There is no pre-system-view variant, so only the schema type picks the query.
    /// </summary>
    public static string GetTablePartitionSqlText(SchemaType schemaType)
    {
      // The current-database text uses {0} to {3} as filters; the Custom one adds the database at
      // {4}.
      if (schemaType == SchemaType.Current)
        return TablePartitionSql2005;
      return TablePartitionSql2005Custom;
    }

    /// <summary>
    /// No server test is made here either. IndexPartitionSql2005 needs the type list at {4}, and
    /// the Custom text takes the database at {5}.
    /// </summary>
    public static string GetIndexPartitionSqlText(SchemaType schemaType)
    {
      if (schemaType == SchemaType.Current)
        return IndexPartitionSql2005;
      return IndexPartitionSql2005Custom;
    }
    #endregion

    #region TableConstraints

    /// <summary>
    /// The first inner branch lists the indexes of each table. s_obj is matched by name to a PK or
    /// UQ constraint object, and is_unique_constraint is 1 only when such a constraint exists. The
    /// second branch adds check constraints from sysconstraints, and the outer UNION adds foreign
    /// keys. The final ORDER BY sorts the whole union, not just the last branch.
    /// </summary>
    private const string TableConstraints2000 = @"SELECT
                    c.*,
                    null AS referenced_table,
                    null AS referenced_owner,
                    null AS referenced_constraint,
                    null AS delete_referential_action_desc,
                    null AS update_referential_action_desc
                FROM (
                  SELECT
                      stbl.name AS schema_name,
                      i.name AS name,
                      s_obj.id AS object_id,
                      i.indid AS index_id,
                      i.id AS parent_object_id,
                      tbl.name AS parent_name,
                      s_obj.xtype AS type,
                      null AS check_definition,
                      null AS ck_column_id,
                      CASE WHEN ISNULL(s_obj.id, 0) = 0 THEN 0 ELSE 1 END AS is_unique_constraint,
                      CAST(ISNULL(i.status & 2, 0) AS bit) AS is_unique,
                      CAST((CASE WHEN i.indid = 1 THEN 1 ELSE 0 END) AS bit) AS is_clustered,
                      i.OrigFillFactor AS fill_factor,
                      fgi.groupname AS file_group,
                      CAST(fgi.status & 0x10 AS bit) AS is_default_filegroup,
                      null AS is_not_for_replication,
                      CAST(ISNULL(s_obj.status & 4, 0) AS bit) AS is_system_named,
                      CAST(CASE WHEN (i.status & 0x1000000) <> 0 THEN 1 ELSE 0 END AS bit) AS is_statistic_no_recompute,
                      CAST(CASE WHEN (i.status & 0x100) <> 0 THEN 1 ELSE 0 END AS bit) AS is_padded,
                      CAST(CASE WHEN 0 != (i.status&0x01) THEN 1 ELSE 0 END AS bit) AS is_ignore_dup_key,
                      CAST(CASE WHEN (i.status & 0x8000) <> 0 THEN 1 ELSE 0 END AS bit) AS is_drop_existing
                  FROM dbo.sysobjects AS tbl WITH(NOLOCK)
                  INNER JOIN dbo.sysusers AS stbl WITH(NOLOCK) ON stbl.uid = tbl.uid
                  INNER JOIN dbo.sysindexes AS i WITH(NOLOCK) ON (i.indid > 0 AND i.indid < 255)  AND (i.id=tbl.id)
                  LEFT OUTER JOIN dbo.sysfilegroups AS fgi WITH(NOLOCK) ON fgi.groupid = i.groupid
                  LEFT OUTER JOIN dbo.sysobjects AS s_obj WITH(NOLOCK) ON s_obj.parent_obj = i.id AND s_obj.name = i.name AND s_obj.xtype IN (N'PK', N'UQ')
                  WHERE RTRIM(tbl.type) IN ({4}) AND tbl.status > 0
                  UNION
                  SELECT
                      s.schema_name,
                      s.name,
                      c.constid AS object_id,
                      null AS index_id,
                      c.id AS parent_object_id,
                      o.name parent_name,
                      RTRIM(s.xtype) AS type,
                      cmnt.text AS check_definition,
                      cmnt.colid AS ck_column_id,
                      null AS is_unique_constraint,
                      null AS is_unique,
                      null AS is_clustered,
                      null AS fill_factor,
                      null AS file_group,
                      null AS is_default_filegroup,
                      CAST(c.status & 0x200000 AS bit) AS is_not_for_replication,
                      CAST(s.status & 4 AS bit) AS is_system_named,
                      null AS is_statistic_no_recompute,
                      null AS is_padded,
                      null AS is_ignore_dup_key,
                      null AS is_drop_existing
                  FROM dbo.sysconstraints c WITH(NOLOCK)
                  INNER JOIN dbo.sysobjects AS o WITH(NOLOCK) ON o.id = c.id
                  INNER JOIN ( SELECT o.id, o.name, o.xtype, u.name AS schema_name, o.status
                         FROM dbo.sysobjects AS o WITH(NOLOCK) 
                         LEFT JOIN dbo.sysusers AS u WITH(NOLOCK) ON u.uid = o.uid) AS s ON s.id = c.constid
                  LEFT JOIN dbo.syscomments AS cmnt WITH(NOLOCK) ON cmnt.id = c.constid
                  WHERE RTRIM(s.xtype) IN ('C') AND o.status > 0 AND RTRIM(o.type) IN ({4})
                ) AS c 
                WHERE '{0}' = '' OR c.parent_object_id IN ({1})
                UNION
                SELECT
                      USER_NAME(t.uid) AS schema_name,
                      fko.name AS name,
                      fk.constid AS object_id,
                      null AS index_id,
                      t.id AS parent_object_id,
                      t.name AS parent_name,
                      'F' AS type,
                      null AS check_definition,
                      null AS ck_column_id,
                      null AS is_unique_constraint,
                      null AS is_unique,
                      null AS is_clustered,
                      null AS fill_factor,
                      null AS file_group,
                      null AS is_default_filegroup,
                      CAST(fko.status & 0x200000 AS bit) AS is_not_for_replication,
                      CAST(fko.status & 4 AS bit) AS is_system_named,
                      null AS is_statistic_no_recompute,
                      null AS is_padded,
                      null AS is_ignore_dup_key,
                      null AS is_drop_existing,
                      rt.name AS referenced_table,
                      u.name AS referenced_owner,
                      fki.unique_constraint_name AS referenced_constraint,
                      fki.delete_rule AS delete_referential_action_desc,
                      fki.update_rule AS update_referential_action_desc
                FROM dbo.sysforeignkeys AS fk WITH(NOLOCK)
                LEFT JOIN sysobjects AS fko WITH(NOLOCK) ON fko.id = fk.constid
                LEFT JOIN information_schema.referential_constraints AS fki WITH(NOLOCK) ON fki.constraint_name = fko.name
                LEFT JOIN sysobjects AS t WITH(NOLOCK) ON fk.fkeyid = t.id
                LEFT JOIN sysobjects AS rt WITH(NOLOCK) ON fk.rkeyid = rt.id
                LEFT JOIN sysusers AS u WITH(NOLOCK) ON u.uid = rt.uid
                WHERE '{0}' = '' OR t.id IN ({1}) AND RTRIM(t.type) IN ({4})
                ORDER BY schema_name, parent_name, object_id";

    /// <summary>
    /// This uses the same three-branch layout as TableConstraints2000, with every catalog table
    /// qualified by the target database name.
    /// </summary>
    private const string TableConstraints2000Custom = @"SELECT
                    c.*,
                    null AS referenced_table,
                    null AS referenced_owner,
                    null AS referenced_constraint,
                    null AS delete_referential_action_desc,
                    null AS update_referential_action_desc
                FROM (
                  SELECT
                      stbl.name AS schema_name,
                      i.name AS name,
                      s_obj.id AS object_id,
                      i.indid AS index_id,
                      i.id AS parent_object_id,
                      tbl.name AS parent_name,
                      s_obj.xtype AS type,
                      null AS check_definition,
                      null AS ck_column_id,
                      CASE WHEN ISNULL(s_obj.id, 0) = 0 THEN 0 ELSE 1 END AS is_unique_constraint,
                      CAST(ISNULL(i.status & 2, 0) AS bit) AS is_unique,
                      CAST((CASE WHEN i.indid = 1 THEN 1 ELSE 0 END) AS bit) AS is_clustered,
                      i.OrigFillFactor AS fill_factor,
                      fgi.groupname AS file_group,
                      CAST(fgi.status & 0x10 AS bit) AS is_default_filegroup,
                      null AS is_not_for_replication,
                      CAST(ISNULL(s_obj.status & 4, 0) AS bit) AS is_system_named,
                      CAST(CASE WHEN (i.status & 0x1000000) <> 0 THEN 1 ELSE 0 END AS bit) AS is_statistic_no_recompute,
                      CAST(CASE WHEN (i.status & 0x100) <> 0 THEN 1 ELSE 0 END AS bit) AS is_padded,
                      CAST(CASE WHEN 0 != (i.status&0x01) THEN 1 ELSE 0 END AS bit) AS is_ignore_dup_key,
                      CAST(CASE WHEN (i.status & 0x8000) <> 0 THEN 1 ELSE 0 END AS bit) AS is_drop_existing
                  FROM {5}.dbo.sysobjects AS tbl WITH(NOLOCK)
                  INNER JOIN {5}.dbo.sysusers AS stbl WITH(NOLOCK) ON stbl.uid = tbl.uid
                  INNER JOIN {5}.dbo.sysindexes AS i WITH(NOLOCK) ON (i.indid > 0 AND i.indid < 255) AND (i.id=tbl.id)
                  LEFT OUTER JOIN {5}.dbo.sysfilegroups AS fgi WITH(NOLOCK) ON fgi.groupid = i.groupid
                  LEFT OUTER JOIN {5}.dbo.sysobjects AS s_obj WITH(NOLOCK) ON s_obj.parent_obj = i.id AND s_obj.name = i.name AND s_obj.xtype IN (N'PK', N'UQ')
                  WHERE RTRIM(tbl.type) IN ({4}) AND tbl.status > 0
                  UNION
                  SELECT
                      s.schema_name,
                      s.name,
                      c.constid AS object_id,
                      null AS index_id,
                      c.id AS parent_object_id,
                      o.name parent_name,
                      RTRIM(s.xtype) AS type,
                      cmnt.text AS check_definition,
                      cmnt.colid AS ck_column_id,
                      null AS is_unique_constraint,
                      null AS is_unique,
                      null AS is_clustered,
                      null AS fill_factor,
                      null AS file_group,
                      null AS is_default_filegroup,
                      CAST(c.status & 0x200000 AS bit) AS is_not_for_replication,
                      CAST(s.status & 4 AS bit) AS is_system_named,
                      null AS is_statistic_no_recompute,
                      null AS is_padded,
                      null AS is_ignore_dup_key,
                      null AS is_drop_existing
                  FROM {5}.dbo.sysconstraints c WITH(NOLOCK)
                  INNER JOIN {5}.dbo.sysobjects AS o WITH(NOLOCK) ON o.id = c.id
                  INNER JOIN ( SELECT o.id, o.name, o.xtype, u.name AS schema_name, o.status
                         FROM {5}.dbo.sysobjects AS o WITH(NOLOCK) 
                         LEFT JOIN {5}.dbo.sysusers AS u WITH(NOLOCK) ON u.uid = o.uid) AS s ON s.id = c.constid
                  LEFT JOIN {5}.dbo.syscomments AS cmnt WITH(NOLOCK) ON cmnt.id = c.constid
                  WHERE RTRIM(s.xtype) IN ('C') AND o.status > 0 AND RTRIM(o.type) IN ({4})
                ) AS c 
                WHERE '{0}' = '' OR c.parent_object_id IN ({1})
                UNION
                SELECT
                      u.name AS schema_name,
                      fko.name AS name,
                      fk.constid AS object_id,
                      null AS index_id,
                      t.id AS parent_object_id,
                      t.name AS parent_name,
                      'F' AS type,
                      null AS check_definition,
                      null AS ck_column_id,
                      null AS is_unique_constraint,
                      null AS is_unique,
                      null AS is_clustered,
                      null AS fill_factor,
                      null AS file_group,
                      null AS is_default_filegroup,
                      CAST(fko.status & 0x200000 AS bit) AS is_not_for_replication,
                      CAST(fko.status & 4 AS bit) AS is_system_named,
                      null AS is_statistic_no_recompute,
                      null AS is_padded,
                      null AS is_ignore_dup_key,
                      null AS is_drop_existing,
                      rt.name AS referenced_table,
                      u.name AS referenced_owner,
                      fki.unique_constraint_name AS referenced_constraint,
                      fki.delete_rule AS delete_referential_action_desc,
                      fki.update_rule AS update_referential_action_desc
                FROM {5}.dbo.sysforeignkeys AS fk WITH(NOLOCK)
                LEFT JOIN {5}.dbo.sysobjects AS fko WITH(NOLOCK) ON fk.constid = fko.id
                LEFT JOIN {5}.information_schema.referential_constraints AS fki WITH(NOLOCK) ON fki.constraint_name = fko.name
                LEFT JOIN {5}.dbo.sysobjects AS t WITH(NOLOCK) ON fk.fkeyid = t.id
                LEFT JOIN {5}.dbo.sysusers AS u WITH(NOLOCK) ON u.uid = t.uid
                LEFT JOIN {5}.dbo.sysobjects AS rt WITH(NOLOCK) ON fk.rkeyid = rt.id
                LEFT JOIN {5}.dbo.sysusers AS ru WITH(NOLOCK) ON ru.uid = rt.uid
                WHERE '{0}' = '' OR t.id IN ({1}) AND RTRIM(t.type) IN ({4})
                ORDER BY schema_name, parent_name, object_id";

    /// <summary>
    /// Only the key-constraint and check branches appear here, because table types carry no foreign
    /// keys. Table types have no storage options, so file_group is null and is_default_filegroup is
    /// fixed at 0.
    /// </summary>
    private const string UserTableTypeConstraints2008 = @"SELECT
                      c.*,
                      null AS referenced_table,
                      null AS referenced_owner,
                      null AS referenced_constraint,
                      null AS delete_referential_action_desc,
                      null AS update_referential_action_desc
                  FROM (
                        SELECT
                              schemas.name AS schema_name,
                              o.name AS parent_name,
                              i.name,
                              i.index_id,
                              k.object_id,
                              schemas.schema_id,
                              i.object_id AS parent_object_id,
                              RTRIM(k.type) AS type,
                              CAST(ISNULL(k.is_system_named, 0) AS bit) AS is_system_named,
                              null AS is_not_for_replication,
                              i.is_disabled,
                              '' AS check_definition,
                              null AS ck_column_id,
                              i.is_unique,
                              i.is_unique_constraint,
                              CAST(CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS bit) AS is_clustered,
                              CAST(CASE WHEN i.type=4 THEN 1 ELSE 0 END AS bit) AS is_spatial,
                              CAST(CASE WHEN i.type = 3 THEN 1 ELSE 0 END AS bit) AS is_xml,
                              null AS file_group,
                              0 AS is_default_filegroup,
                              i.is_padded,
                              i.fill_factor,
                              i.ignore_dup_key AS is_ignore_dup_key,
                              s.no_recompute AS is_statistic_no_recompute,
                              i.allow_row_locks AS is_allow_row_locks,
                              i.allow_page_locks AS is_allow_page_locks,
                              -- REFERENCE index specific fields
                              RTRIM(i.type_desc) AS index_type,
                              i.filter_definition,
                              null AS partition_scheme,
                              null AS filestream_filegroup,
                              null AS filestream_partitionscheme,
                              -- XML index specific fields
                              CAST(CASE WHEN ISNULL(xi.using_xml_index_id, 1) = 1 THEN 1 ELSE 0 END AS bit) AS is_primary,
                              ISNULL(xi2.name, N'') AS parent_index,
                              xi.secondary_type_desc
                        FROM sys.table_types AS t WITH(NOLOCK)
                        INNER JOIN sys.indexes AS i WITH(NOLOCK) ON (i.index_id > N'0' AND i.is_hypothetical = 0) AND (i.object_id = t.type_table_object_id )
                        LEFT JOIN sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                        LEFT JOIN sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
                        LEFT JOIN sys.stats AS s WITH(NOLOCK) ON s.stats_id = i.index_id AND s.object_id = i.object_id
                        LEFT JOIN sys.xml_indexes AS xi WITH(NOLOCK) ON xi.object_id = i.object_id AND xi.index_id = i.index_id
                        LEFT JOIN sys.xml_indexes AS xi2 WITH(NOLOCK) ON xi2.object_id = xi.object_id AND xi2.index_id = xi.using_xml_index_id
                        LEFT JOIN sys.key_constraints AS k WITH(NOLOCK) ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id
                        WHERE RTRIM(o.type) = ('TT') AND i.index_id > 0 AND i.is_hypothetical = 0
                        UNION
                        SELECT
                              schemas.name AS schema_name,
                              o.name AS parent_name,
                              c.name,
                              null AS index_id,
                              c.object_id,
                              c.schema_id,
                              c.parent_object_id,
                              RTRIM(c.type) AS type,
                              is_system_named,
                              is_not_for_replication,
                              is_disabled,
                              definition AS check_definition,
                              parent_column_id AS ck_column_id,
                              null AS is_unique,
                              null AS is_unique_constraint,
                              null AS is_clustered,
                              null AS is_spatial,
                              null AS is_xml,
                              null AS file_group,
                              0 AS is_default_filegroup,
                              null AS is_padded,
                              null AS fill_factor,
                              null AS is_ignore_dup_key,
                              null AS is_statistic_no_recompute,
                              null AS is_allow_row_locks,
                              null AS is_allow_page_locks,
                              null AS index_type,
                              null AS filter_definition,
                              null AS partition_scheme,
                              null AS filestream_filegroup,
                              null AS filestream_partitionscheme,
                              null AS is_primary,
                              null AS parent_index,
                              null AS secondary_type_desc
                          FROM sys.check_constraints AS c WITH(NOLOCK)
                          INNER JOIN sys.schemas AS schemas WITH(NOLOCK) ON c.schema_id = schemas.schema_id
                          INNER JOIN sys.objects AS o WITH(NOLOCK) ON c.parent_object_id = o.object_id
                          WHERE RTRIM(o.type) = ('TT')
                        ) AS c
                        WHERE ('{1}' = '' OR c.parent_object_id IN ('{2}')) AND ('{3}' = '' OR c.schema_id IN ('{4}'))
                        ORDER BY schema_name, parent_name, object_id";

    /// <summary>
    /// Same columns and order as UserTableTypeConstraints2008, with the database name at {0} before
    /// every catalog view. The filter markers stay at {1} to {4}, so this text and the
    /// current-database one take the same argument list apart from {0}.
    /// </summary>
    private const string UserDefinedTableConstraints2008Custom = @"SELECT
                      c.*,
                      null AS referenced_table,
                      null AS referenced_owner,
                      null AS referenced_constraint,
                      null AS delete_referential_action_desc,
                      null AS update_referential_action_desc
                  FROM (
                        SELECT
                              schemas.name AS schema_name,
                              o.name AS parent_name,
                              i.name,
                              i.index_id,
                              k.object_id,
                              schemas.schema_id,
                              i.object_id AS parent_object_id,
                              RTRIM(k.type) AS type,
                              CAST(ISNULL(k.is_system_named, 0) AS bit) AS is_system_named,
                              null AS is_not_for_replication,
                              i.is_disabled,
                              '' AS check_definition,
                              null AS ck_column_id,
                              i.is_unique,
                              i.is_unique_constraint,
                              CAST(CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS bit) AS is_clustered,
                              CAST(CASE WHEN i.type=4 THEN 1 ELSE 0 END AS bit) AS is_spatial,
                              CAST(CASE WHEN i.type = 3 THEN 1 ELSE 0 END AS bit) AS is_xml,
                              null AS file_group,
                              0 AS is_default_filegroup,
                              i.is_padded,
                              i.fill_factor,
                              i.ignore_dup_key AS is_ignore_dup_key,
                              s.no_recompute AS is_statistic_no_recompute,
                              i.allow_row_locks AS is_allow_row_locks,
                              i.allow_page_locks AS is_allow_page_locks,
                              -- REFERENCE index specific fields
                              RTRIM(i.type_desc) AS index_type,
                              i.filter_definition,
                              null AS partition_scheme,
                              null AS filestream_filegroup,
                              null AS filestream_partitionscheme,
                              -- XML index specific fields
                              CAST(CASE WHEN ISNULL(xi.using_xml_index_id, 1) = 1 THEN 1 ELSE 0 END AS bit) AS is_primary,
                              ISNULL(xi2.name, N'') AS parent_index,
                              xi.secondary_type_desc
                        FROM {0}.sys.table_types AS t WITH(NOLOCK)
                        INNER JOIN {0}.sys.indexes AS i WITH(NOLOCK) ON (i.index_id > N'0' AND i.is_hypothetical = 0) AND (i.object_id = t.type_table_object_id )
                        LEFT JOIN {0}.sys.objects AS o WITH(NOLOCK) ON i.object_id = o.object_id
                        LEFT JOIN {0}.sys.schemas AS schemas WITH(NOLOCK) ON o.schema_id = schemas.schema_id
                        LEFT JOIN {0}.sys.stats AS s WITH(NOLOCK) ON s.stats_id = i.index_id AND s.object_id = i.object_id
                        LEFT JOIN {0}.sys.xml_indexes AS xi WITH(NOLOCK) ON xi.object_id = i.object_id AND xi.index_id = i.index_id
                        LEFT JOIN {0}.sys.xml_indexes AS xi2 WITH(NOLOCK) ON xi2.object_id = xi.object_id AND xi2.index_id = xi.using_xml_index_id
                        LEFT JOIN {0}.sys.key_constraints AS k WITH(NOLOCK) ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id
                        WHERE RTRIM(o.type) = ('TT') AND i.index_id > 0 AND i.is_hypothetical = 0
                        UNION
                        SELECT
                              schemas.name AS schema_name,
                              o.name AS parent_name,
                              c.name,
                              null AS index_id,
                              c.object_id,
                              c.schema_id,
                              c.parent_object_id,
                              RTRIM(c.type) AS type,
                              is_system_named,
                              is_not_for_replication,
                              is_disabled,
                              definition AS check_definition,
                              parent_column_id AS ck_column_id,
                              null AS is_unique,
                              null AS is_unique_constraint,
                              null AS is_clustered,
                              null AS is_spatial,
                              null AS is_xml,
                              null AS file_group,
                              0 AS is_default_filegroup,
                              null AS is_padded,
                              null AS fill_factor,
                              null AS is_ignore_dup_key,
                              null AS is_statistic_no_recompute,
                              null AS is_allow_row_locks,
                              null AS is_allow_page_locks,
                              null AS index_type,
                              null AS filter_definition,
                              null AS partition_scheme,
                              null AS filestream_filegroup,
                              null AS filestream_partitionscheme,
                              null AS is_primary,
                              null AS parent_index,
                              null AS secondary_type_desc
                          FROM {0}.sys.check_constraints AS c WITH(NOLOCK)
                          INNER JOIN {0}.sys.schemas AS schemas WITH(NOLOCK) ON c.schema_id = schemas.schema_id
                          INNER JOIN {0}.sys.objects AS o WITH(NOLOCK) ON c.parent_object_id = o.object_id
                          WHERE RTRIM(o.type) = ('TT')
                        ) AS c
                        WHERE ('{1}' = '' OR c.parent_object_id IN ('{2}')) AND ('{3}' = '' OR c.schema_id IN ('{4}'))
                        ORDER BY schema_name, parent_name, object_id";

    #endregion
  }
}
