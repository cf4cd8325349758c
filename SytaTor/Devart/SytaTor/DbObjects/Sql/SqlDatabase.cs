/*
 * Models one SQL Server database as a DbObject and loads its schema objects from metadata queries.
 * Five child collections (tables, views, procedures, functions, triggers) are each given a
 * Get*Content delegate. That delegate builds an unfiltered query with a Get*QueryText helper and
 * passes the resulting reader to the base InternalCreateSchemaObjects. GetObjectsQuery turns a
 * group name into query text, and CreateSchemaObjects turns the same group name into a typed
 * InternalCreateObjects call that maps each row to a cached or new object. Group names are
 * compared ordinally, so the strings in schemaInfoGroups, ItemType, GetObjectsQuery and
 * CreateSchemaObjects have to match exactly.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Text;
using JallaRel.Data;
using Devart.SytaTor;
using Devart.SytaTor.MsSql;
using Devart.SytaTor.Utils;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.Sql
{
  public class SqlDatabase : DbObject
  {
    /// <summary>
    /// The five groups reported by GetSchemaInfoGroups. ClrType, UserDataType, UserTableType and
    /// XmlSchemaCollection are handled by GetObjectsQuery and CreateSchemaObjects but are not
    /// listed here. The same static array instance is handed to every caller.
    /// </summary>
    private static string[] schemaInfoGroups = new string[]
    {
      "Table",
      "View",
      "Procedure",
      "Function",
      "Trigger"
    };
    /// <summary>
    /// Set only from the collation_name column in InitializeFromReader, and carried over by CopyTo.
    /// </summary>
    private string collationName;
    private readonly DbObjectCollection tables;
    private readonly DbObjectCollection views;
    private readonly DbObjectCollection procedures;
    private readonly DbObjectCollection functions;
    private readonly DbObjectCollection triggers;
    /// <summary>
    /// Reset to false by GetObjectState whenever existence is not confirmed, and copied by CopyTo.
    /// </summary>
    private bool areAggregatesLoaded;

    /// <summary>
    /// The database is passed to the base with empty strings for the two remaining name parts, and
    /// it becomes the parent of all five collections built below.
    /// </summary>
    public SqlDatabase(string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(name, string.Empty, string.Empty, connectionSupport, serverInformation)
    {
      // One comparer instance is shared by all five collections.
      IComparer comparer = (IComparer) new DbObjectFullNameComparer();
      // Each collection gets this database as parent, a localized caption, and the Get*Content
      // method that fills it. The ItemType set on the next line uses the same string as the
      // matching group name in GetObjectsQuery.
      this.tables = new DbObjectCollection((DbObject) this, GlossaryRes.Tables, new CreateObjectsDelegate(this.GetTablesContent), comparer, true);
      this.tables.ItemType = "Table";
      this.views = new DbObjectCollection((DbObject) this, GlossaryRes.Views, new CreateObjectsDelegate(this.GetViewsContent), comparer, true);
      this.views.ItemType = "View";
      this.procedures = new DbObjectCollection((DbObject) this, GlossaryRes.Procedures, new CreateObjectsDelegate(this.GetProceduresContent), comparer, true);
      this.procedures.ItemType = "Procedure";
      this.functions = new DbObjectCollection((DbObject) this, GlossaryRes.Functions, new CreateObjectsDelegate(this.GetFunctionsContent), comparer, true);
      this.functions.ItemType = "Function";
      this.triggers = new DbObjectCollection((DbObject) this, GlossaryRes.Triggers, new CreateObjectsDelegate(this.GetTriggersContent), comparer, true);
      this.triggers.ItemType = "Trigger";
    }

    public override string ObjectType
    {
      get
      {
        return "Database";
      }
    }

    [ReadOnly(true)]
    public string CollationName
    {
      get
      {
        return this.collationName;
      }
      private set
      {
        this.collationName = value;
      }
    }

    [Browsable(false)]
    public DbObjectCollection Tables
    {
      get
      {
        return tables;
      }
    }

    [Browsable(false)]
    public DbObjectCollection Views
    {
      get
      {
        return views;
      }
    }

    [Browsable(false)]
    public DbObjectCollection Procedures
    {
      get
      {
        return procedures;
      }
    }

    [Browsable(false)]
    public DbObjectCollection Functions
    {
      get
      {
        return functions;
      }
    }

    [Browsable(false)]
    public DbObjectCollection Triggers
    {
      get
      {
        return triggers;
      }
    }

    /// <summary>
    /// Overridden only to add Browsable(false), which hides the property from property grids. The
    /// value still comes from the base.
    /// </summary>
    [Browsable(false)]
    public override string Owner
    {
      get
      {
        return base.Owner;
      }
    }

    /// <summary>
    /// Only the database name is used, with no schema or server prefix. It is passed through
    /// SqlNameConverter using the QuoteIfReservedOrNotRegular option, the same form that is
    /// substituted into every query template below.
    /// </summary>
    [Browsable(false)]
    public override string FullName
    {
      get
      {
        return SqlNameConverter.Instance.Validate(this.Name, ValidateOptions.QuoteIfReservedOrNotRegular);
      }
    }

    /// <summary>
    /// Columns are looked up by name, so any reader passed here must expose name, database_id and
    /// collation_name. GetString and GetInt32 do not accept NULL values in these columns.
    /// </summary>
    public override void InitializeFromReader(IDataReader reader, bool isReaderComplex)
    {
      base.InitializeFromReader(reader, isReaderComplex);
      this.Name = reader.GetString(reader.GetOrdinal("name"));
      this.ObjectId = reader.GetInt32(reader.GetOrdinal("database_id"));
      this.CollationName = reader.GetString(reader.GetOrdinal("collation_name"));
    }

    /// <summary>
    /// Returns Exists only when sys.databases still has a row with this ObjectId, and Unknown
    /// otherwise; it never reports a missing state. The finally block resets areAggregatesLoaded
    /// both when no row is found and when the query throws. In the throwing case the exception
    /// still reaches the caller.
    /// </summary>
    public override DbObjectState GetObjectState()
    {
      DbObjectState dbObjectState = DbObjectState.Unknown;
      try
      {
        // The invariant culture keeps the integer free of culture-specific formatting. For
        // example, ObjectId 7 produces "... WHERE database_id = 7".
        string queryText = string.Format((IFormatProvider) CultureInfo.InvariantCulture, "SELECT name FROM sys.databases WITH(NOLOCK) WHERE database_id = {0}", (object) this.ObjectId);
        if (QueryHelper.ExecuteScalar(this.ConnectionSupport, queryText) != null)
          dbObjectState = DbObjectState.Exists;
      }
      finally
      {
        if (dbObjectState != DbObjectState.Exists)
          this.areAggregatesLoaded = false;
      }
      return dbObjectState;
    }

    public override string[] GetSchemaInfoGroups()
    {
      return schemaInfoGroups;
    }

    /// <summary>
    /// Unknown or differently cased names, such as "table", fall through and return null. Triggers
    /// ignore schemaCriteria, and the last four groups ignore both kinds of criteria and are
    /// filtered only by database name.
    /// </summary>
    protected override string GetObjectsQuery(string groupName, SchemaType schemaType, object[] criteria, string schemaCriteria)
    {
      string groupName1 = groupName;
      if (string.Equals(groupName1, "Table", StringComparison.Ordinal))
        return this.GetSqlTablesQueryText(schemaType, criteria, schemaCriteria);
      if (string.Equals(groupName1, "View", StringComparison.Ordinal))
        return this.GetSqlViewsQueryText(schemaType, criteria, schemaCriteria);
      if (string.Equals(groupName1, "Procedure", StringComparison.Ordinal))
        return this.GetSqlProceduresQueryText(schemaType, criteria, schemaCriteria);
      if (string.Equals(groupName1, "Function", StringComparison.Ordinal))
        return this.GetSqlFunctionsQueryText(schemaType, criteria, schemaCriteria);
      if (string.Equals(groupName1, "Trigger", StringComparison.Ordinal))
        return this.GetSqlTriggersQueryText(schemaType, criteria);
      if (string.Equals(groupName1, "ClrType", StringComparison.Ordinal))
        return this.GetSqlClrTypesQueryText(schemaType);
      if (string.Equals(groupName1, "UserDataType", StringComparison.Ordinal))
        return this.GetSqlUDTsQueryText(schemaType);
      if (string.Equals(groupName1, "UserTableType", StringComparison.Ordinal))
        return this.GetSqlUTTsQueryText(schemaType);
      if (string.Equals(groupName1, "XmlSchemaCollection", StringComparison.Ordinal))
        return this.GetSqlXmlSchemaCollectionsQueryText(schemaType);
      return (string) null;
    }

    /// <summary>
    /// AnalyzeCriteria returns one value and sets nameSqlPattern through its out parameter.
    /// AnalyzeSchemaCriteria does the same for the schema. The template then receives them as {0}
    /// name value, {1} name pattern, {2} schema value, {3} owner pattern and {4} quoted database
    /// name. The view, procedure and function builders use the same layout.
    /// </summary>
    private string GetSqlTablesQueryText(SchemaType schemaType, object[] criteria, string schemaCriteria)
    {
      string nameSqlPattern;
      string str1 = DbObject.AnalyzeCriteria(criteria, out nameSqlPattern, (SchemaObjectNameConverter) null);
      string ownerSqlPattern;
      string str2 = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out ownerSqlPattern);
      string format = SqlMetadataSql.GetTablesSqlText(this.ServerInformation, schemaType);
      return string.Format((IFormatProvider) CultureInfo.InvariantCulture, format, (object) str1, (object) nameSqlPattern, (object) str2, (object) ownerSqlPattern, (object) SqlNameConverter.Instance.Validate(this.Name, ValidateOptions.QuoteIfReservedOrNotRegular));
    }

    private string GetSqlViewsQueryText(SchemaType schemaType, object[] criteria, string schemaCriteria)
    {
      string nameSqlPattern;
      string str1 = DbObject.AnalyzeCriteria(criteria, out nameSqlPattern, (SchemaObjectNameConverter) null);
      string ownerSqlPattern;
      string str2 = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out ownerSqlPattern);
      string format = SqlMetadataSql.GetViewsSqlText(this.ServerInformation, schemaType);
      return string.Format((IFormatProvider) CultureInfo.InvariantCulture, format, (object) str1, (object) nameSqlPattern, (object) str2, (object) ownerSqlPattern, (object) SqlNameConverter.Instance.Validate(this.Name, ValidateOptions.QuoteIfReservedOrNotRegular));
    }

    private string GetSqlProceduresQueryText(SchemaType schemaType, object[] criteria, string schemaCriteria)
    {
      string nameSqlPattern;
      string str1 = DbObject.AnalyzeCriteria(criteria, out nameSqlPattern, (SchemaObjectNameConverter) null);
      string ownerSqlPattern;
      string str2 = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out ownerSqlPattern);
      // Passing true asks GetRoutinesSqlText for procedures; GetSqlFunctionsQueryText passes false
      // for functions.
      string format = SqlMetadataSql.GetRoutinesSqlText(this.ServerInformation, schemaType, true);
      return string.Format((IFormatProvider) CultureInfo.InvariantCulture, format, (object) str1, (object) nameSqlPattern, (object) str2, (object) ownerSqlPattern, (object) SqlNameConverter.Instance.Validate(this.Name, ValidateOptions.QuoteIfReservedOrNotRegular));
    }

    private string GetSqlFunctionsQueryText(SchemaType schemaType, object[] criteria, string schemaCriteria)
    {
      string nameSqlPattern;
      string str1 = DbObject.AnalyzeCriteria(criteria, out nameSqlPattern, (SchemaObjectNameConverter) null);
      string ownerSqlPattern;
      string str2 = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out ownerSqlPattern);
      string format = SqlMetadataSql.GetRoutinesSqlText(this.ServerInformation, schemaType, false);
      return string.Format((IFormatProvider) CultureInfo.InvariantCulture, format, (object) str1, (object) nameSqlPattern, (object) str2, (object) ownerSqlPattern, (object) SqlNameConverter.Instance.Validate(this.Name, ValidateOptions.QuoteIfReservedOrNotRegular));
    }

    private string GetSqlTriggersQueryText(SchemaType schemaType, object[] criteria)
    {
      // When the server does not report SupportsSystemView, the query text is an empty string
      // rather than null.
      if (!this.ServerInformation.IsPropertySupported("SupportsSystemView"))
        return string.Empty;
      string nameSqlPattern;
      string str = DbObject.AnalyzeCriteria(criteria, out nameSqlPattern, (SchemaObjectNameConverter) null);
      string nameTemplate = SqlMetadataSql.GetTriggersSqlText(this.ServerInformation, schemaType, true);
      // The trigger template takes only three arguments, {0} name value, {1} name pattern and {2}
      // quoted database name, because triggers have no schema filter.
      return string.Format((IFormatProvider) CultureInfo.InvariantCulture, nameTemplate, (object) str, (object) nameSqlPattern, (object) SqlNameConverter.Instance.Validate(this.Name, ValidateOptions.QuoteIfReservedOrNotRegular));
    }

    private string GetSqlClrTypesQueryText(SchemaType schemaType)
    {
      string nameTemplate = SqlMetadataSql.GetCLRTypesSqlText(this.ServerInformation, schemaType);
      return string.Format((IFormatProvider) CultureInfo.InvariantCulture, nameTemplate, (object) SqlNameConverter.Instance.Validate(this.Name, ValidateOptions.QuoteIfReservedOrNotRegular));
    }

    private string GetSqlUDTsQueryText(SchemaType schemaType)
    {
      string nameTemplate = SqlMetadataSql.GetUDTsSqlText(this.ServerInformation, schemaType);
      return string.Format((IFormatProvider) CultureInfo.InvariantCulture, nameTemplate, (object) SqlNameConverter.Instance.Validate(this.Name, ValidateOptions.QuoteIfReservedOrNotRegular));
    }

    private string GetSqlXmlSchemaCollectionsQueryText(SchemaType schemaType)
    {
      string nameTemplate = SqlMetadataSql.GetXmlSchemaCollectionSqlText(this.ServerInformation, schemaType);
      // This template uses two placeholders: {0} is the quoted database name and {1} is the quoted
      // SchemaName of this object.
      return string.Format((IFormatProvider) CultureInfo.InvariantCulture, nameTemplate, (object) SqlNameConverter.Instance.Validate(this.Name, ValidateOptions.QuoteIfReservedOrNotRegular), (object) SqlNameConverter.Instance.Validate(this.SchemaName, ValidateOptions.QuoteIfReservedOrNotRegular));
    }

    private string GetSqlUTTsQueryText(SchemaType schemaType)
    {
      string nameTemplate = SqlMetadataSql.GetUTTsSqlText(this.ServerInformation, schemaType);
      return string.Format((IFormatProvider) CultureInfo.InvariantCulture, nameTemplate, (object) SqlNameConverter.Instance.Validate(this.Name, ValidateOptions.QuoteIfReservedOrNotRegular));
    }

    /// <summary>
    /// For each group, one prototype object is built and reused for every row. A factory lambda
    /// looks up or creates the real object through GetObject, keyed by the prototype's FullName,
    /// and an optional clear handler empties the child collections of a reused object. The argument
    /// array passed to GetObject follows the same order as the prototype's constructor call. Groups
    /// not listed return without touching the list or the reader.
    /// </summary>
    protected override void CreateSchemaObjects(string groupName, IDataReader reader, IList list, IAsyncOperation asyncOperation, bool isReaderComplex, bool refreshObjectCollection, bool cacheObjects)
    {
      string groupName1 = groupName;
      if (string.Equals(groupName1, "Table", StringComparison.Ordinal))
      {
        // The database name is passed in the second constructor slot, the same slot NewTable fills
        // with its owner argument.
        this.InternalCreateObjects<SqlTable>(new SqlTable(string.Empty, this.Name, string.Empty, this.ConnectionSupport, this.ServerInformation), reader, list, asyncOperation, cacheObjects, isReaderComplex, (DbObjectFactory) ((t, a) =>
        {
          SqlTable sqlTable = (SqlTable) t;
          string fullName = sqlTable.FullName;
          string tableName = sqlTable.Name;
          string databaseName = this.Name;
          string schemaName = sqlTable.SchemaName;
          // The factory ignores its second parameter and uses the captured cacheObjects. It reads
          // name and schema from the prototype, which InternalCreateObjects has just initialized
          // from the current row.
          return (object) (SqlTable) this.GetObject(cacheObjects, fullName, typeof (SqlTable), new object[5]{ (object) tableName, (object) databaseName, (object) schemaName, (object) this.ConnectionSupport, (object) this.ServerInformation });
        }), (ClearObjectHandler<SqlTable>) (tableObject =>
        {
          // This runs only on objects that InternalCreateObjects has re-initialized. It empties
          // the columns, constraints, indexes and triggers loaded earlier.
          tableObject.Columns.Clear();
          tableObject.Constraints.Clear();
          tableObject.Indexes.Clear();
          tableObject.Triggers.Clear();
        }));
      }
      else if (string.Equals(groupName1, "View", StringComparison.Ordinal))
      {
        this.InternalCreateObjects<SqlView>(new SqlView(string.Empty, this.Name, string.Empty, this.ConnectionSupport, this.ServerInformation), reader, list, asyncOperation, cacheObjects, isReaderComplex, (DbObjectFactory) ((t, a) =>
        {
          SqlView sqlView = (SqlView) t;
          string fullName = sqlView.FullName;
          string viewName = sqlView.Name;
          string databaseName = this.Name;
          string schemaName = sqlView.SchemaName;
          return (object) (SqlView) this.GetObject(cacheObjects, fullName, typeof (SqlView), new object[5]{ (object) viewName, (object) databaseName, (object) schemaName, (object) this.ConnectionSupport, (object) this.ServerInformation });
        }), (ClearObjectHandler<SqlView>) (viewObject =>
        {
          // Each child collection of the view is cleared only when it has items.
          if (viewObject.Columns.Count > 0)
            viewObject.Columns.Clear();
          if (viewObject.Indexes.Count > 0)
            viewObject.Indexes.Clear();
          if (viewObject.Triggers.Count <= 0)
            return;
          viewObject.Triggers.Clear();
        }));
      }
      else if (string.Equals(groupName1, "Procedure", StringComparison.Ordinal) || string.Equals(groupName1, "Function", StringComparison.Ordinal))
      {
        // This flag is captured by both the prototype and the factory, so a cached object is
        // requested with the same procedure-or-function flag it was created with.
        bool isFunction = string.Equals(groupName, "Function", StringComparison.Ordinal);
        this.InternalCreateObjects<SqlProcedure>(new SqlProcedure(string.Empty, this.Name, string.Empty, isFunction, this.ConnectionSupport, this.ServerInformation), reader, list, asyncOperation, cacheObjects, isReaderComplex, (DbObjectFactory) ((t, a) =>
        {
          SqlProcedure sqlProcedure = (SqlProcedure) t;
          string fullName = sqlProcedure.FullName;
          string procedureName = sqlProcedure.Name;
          string databaseName = this.Name;
          string schemaName = sqlProcedure.SchemaName;
          // Six arguments are passed here because SqlProcedure takes the isFunction flag between
          // the schema name and the connection.
          return (object) (SqlProcedure) this.GetObject(cacheObjects, fullName, typeof (SqlProcedure), new object[6]{ (object) procedureName, (object) databaseName, (object) schemaName, (object) isFunction, (object) this.ConnectionSupport, (object) this.ServerInformation });
        }), (ClearObjectHandler<SqlProcedure>) null);
      }
      else if (string.Equals(groupName1, "Trigger", StringComparison.Ordinal))
      {
        // For triggers the database name goes in the third slot, after the trigger name and an
        // empty table name, which matches NewTrigger's argument order.
        this.InternalCreateObjects<SqlTrigger>(new SqlTrigger(string.Empty, string.Empty, this.Name, this.ConnectionSupport, this.ServerInformation), reader, list, asyncOperation, cacheObjects, isReaderComplex, (DbObjectFactory) ((t, a) =>
        {
          SqlTrigger sqlTrigger = (SqlTrigger) t;
          string fullName = sqlTrigger.FullName;
          string triggerName = sqlTrigger.Name;
          // The table name comes from the row just read into the prototype, so each trigger is
          // requested with its own table.
          string tableName = sqlTrigger.TableName;
          string databaseName = this.Name;
          IDataConnectionSupport connectionSupport = this.ConnectionSupport;
          IServerInformation serverInformation = this.ServerInformation;
          return (object) (SqlTrigger) this.GetObject(cacheObjects, fullName, typeof (SqlTrigger), new object[5]{ (object) triggerName, (object) tableName, (object) databaseName, (object) connectionSupport, (object) serverInformation });
        }), (ClearObjectHandler<SqlTrigger>) null);
      }
      else if (string.Equals(groupName1, "ClrType", StringComparison.Ordinal))
      {
        this.InternalCreateObjects<SqlClrType>(new SqlClrType(string.Empty, this.Name, this.ConnectionSupport, this.ServerInformation), reader, list, asyncOperation, cacheObjects, isReaderComplex, (DbObjectFactory) ((t, a) =>
        {
          SqlClrType sqlClrType = (SqlClrType) t;
          string fullName = sqlClrType.FullName;
          string referenceName = sqlClrType.Name;
          string databaseName = this.Name;
          IDataConnectionSupport connectionSupport = this.ConnectionSupport;
          IServerInformation serverInformation = this.ServerInformation;
          // Types and XML schema collections have no schema argument, so the array holds four
          // items: name, database, connection and server information.
          return (object) (SqlClrType) this.GetObject(cacheObjects, fullName, typeof (SqlClrType), new object[4]{ (object) referenceName, (object) databaseName, (object) connectionSupport, (object) serverInformation });
        }), (ClearObjectHandler<SqlClrType>) null);
      }
      else if (string.Equals(groupName1, "UserDataType", StringComparison.Ordinal))
      {
        this.InternalCreateObjects<SqlUserDataType>(new SqlUserDataType(string.Empty, this.Name, this.ConnectionSupport, this.ServerInformation), reader, list, asyncOperation, cacheObjects, isReaderComplex, (DbObjectFactory) ((t, a) =>
        {
          SqlUserDataType userDataType = (SqlUserDataType) t;
          string fullName = userDataType.FullName;
          string referenceName = userDataType.Name;
          string databaseName = this.Name;
          IDataConnectionSupport connectionSupport = this.ConnectionSupport;
          IServerInformation serverInformation = this.ServerInformation;
          return (object) (SqlUserDataType) this.GetObject(cacheObjects, fullName, typeof (SqlUserDataType), new object[4]{ (object) referenceName, (object) databaseName, (object) connectionSupport, (object) serverInformation });
        }), (ClearObjectHandler<SqlUserDataType>) null);
      }
      else if (string.Equals(groupName1, "UserTableType", StringComparison.Ordinal))
      {
        this.InternalCreateObjects<SqlUserTableType>(new SqlUserTableType(string.Empty, this.Name, this.ConnectionSupport, this.ServerInformation), reader, list, asyncOperation, cacheObjects, isReaderComplex, (DbObjectFactory) ((t, a) =>
        {
          SqlUserTableType sqlUserTableType = (SqlUserTableType) t;
          string fullName = sqlUserTableType.FullName;
          string referenceName = sqlUserTableType.Name;
          string databaseName = this.Name;
          IDataConnectionSupport connectionSupport = this.ConnectionSupport;
          IServerInformation serverInformation = this.ServerInformation;
          return (object) (SqlUserTableType) this.GetObject(cacheObjects, fullName, typeof (SqlUserTableType), new object[4]{ (object) referenceName, (object) databaseName, (object) connectionSupport, (object) serverInformation });
        }), (ClearObjectHandler<SqlUserTableType>) (tempObject =>
        {
          tempObject.Columns.Clear();
          tempObject.Constraints.Clear();
          tempObject.Indexes.Clear();
        }));
      }
      else
      {
        // Any other group name leaves the list and the reader untouched.
        if (!string.Equals(groupName1, "XmlSchemaCollection", StringComparison.Ordinal))
          return;
        this.InternalCreateObjects<SqlXmlSchemaCollection>(new SqlXmlSchemaCollection(string.Empty, this.Name, this.ConnectionSupport, this.ServerInformation), reader, list, asyncOperation, cacheObjects, isReaderComplex, (DbObjectFactory) ((t, a) =>
        {
          SqlXmlSchemaCollection xmlSchemaCollection = (SqlXmlSchemaCollection) t;
          string fullName = xmlSchemaCollection.FullName;
          string referenceName = xmlSchemaCollection.Name;
          string databaseName = this.Name;
          IDataConnectionSupport connectionSupport = this.ConnectionSupport;
          IServerInformation serverInformation = this.ServerInformation;
          return (object) (SqlXmlSchemaCollection) this.GetObject(cacheObjects, fullName, typeof (SqlXmlSchemaCollection), new object[4]{ (object) referenceName, (object) databaseName, (object) connectionSupport, (object) serverInformation });
        }), (ClearObjectHandler<SqlXmlSchemaCollection>) null);
      }
    }

    /// <summary>
    /// The loop is do/while, so the reader must already be positioned on the first row; this method
    /// must not be called for an empty result. Before each row the prototype is filled with basic
    /// columns only (isReaderComplex false), then the factory returns the cached or new object for
    /// that name. An object that does not equal the prototype is re-read with the caller's
    /// isReaderComplex value, cleared, and marked Stable in the cache. One list entry is added per
    /// row.
    /// </summary>
    private void InternalCreateObjects<TDbObject>(TDbObject tempObject, IDataReader reader, IList list, IAsyncOperation asyncOperation, bool cacheObjects, bool isReaderComplex, DbObjectFactory getObjectHandler, ClearObjectHandler<TDbObject> clearObjectsHandler) where TDbObject : DbObject
    {
      // The object manager is fetched only when caching is on, and it is used only under the same
      // flag further down.
      IDbObjectManager dbObjectManager = !cacheObjects ? (IDbObjectManager) null : this.ConnectionSupport.DbObjectManager;
      do
      {
        // Cancellation is checked before every row. Rows already added stay in the list when
        // OperationAbortedException is thrown.
        if (asyncOperation != null && asyncOperation.CancelRequested)
          throw new OperationAbortedException();
        tempObject.InitializeFromReader(reader, false);
        TDbObject dbObject = (TDbObject) getObjectHandler((DbObject) tempObject, cacheObjects);
        if (!tempObject.Equals((object) dbObject))
        {
          // The row is read a second time into the returned object, now with the full
          // isReaderComplex flag.
          dbObject.InitializeFromReader(reader, isReaderComplex);
          if (clearObjectsHandler != null)
            clearObjectsHandler(dbObject);
          // After caching, the object is marked Stable so the object manager records it as freshly
          // loaded.
          if (cacheObjects)
            dbObjectManager.SetObjectCacheState((IDbObject) dbObject, CacheItemState.Stable);
        }
        list.Add((object) dbObject);
      }
      while (reader.Read());
    }

    /// <summary>
    /// This is the delegate the Tables collection uses to fill itself. Null criteria and a null
    /// schema give an unfiltered query for the whole database, and each reader goes to the base
    /// with the "Table" group. The four Get*Content methods below follow the same pattern.
    /// </summary>
    private void GetTablesContent(IList list, IDbCommandExtension command, SchemaType schemaType, IAsyncOperation asyncOperation)
    {
      this.GetSchemaInfo(this.GetSqlTablesQueryText(schemaType, (object[]) null, (string) null), command, asyncOperation, new ReaderReadDelegate(reader => this.InternalCreateSchemaObjects("Table", reader, list, asyncOperation, false, true)));
    }

    private void GetViewsContent(IList list, IDbCommandExtension command, SchemaType schemaType, IAsyncOperation asyncOperation)
    {
      this.GetSchemaInfo(this.GetSqlViewsQueryText(schemaType, (object[]) null, (string) null), command, asyncOperation, new ReaderReadDelegate(reader => this.InternalCreateSchemaObjects("View", reader, list, asyncOperation, false, true)));
    }

    private void GetProceduresContent(IList list, IDbCommandExtension command, SchemaType schemaType, IAsyncOperation asyncOperation)
    {
      this.GetSchemaInfo(this.GetSqlProceduresQueryText(schemaType, (object[]) null, (string) null), command, asyncOperation, new ReaderReadDelegate(reader => this.InternalCreateSchemaObjects("Procedure", reader, list, asyncOperation, false, true)));
    }

    private void GetFunctionsContent(IList list, IDbCommandExtension command, SchemaType schemaType, IAsyncOperation asyncOperation)
    {
      this.GetSchemaInfo(this.GetSqlFunctionsQueryText(schemaType, (object[]) null, (string) null), command, asyncOperation, new ReaderReadDelegate(reader => this.InternalCreateSchemaObjects("Function", reader, list, asyncOperation, false, true)));
    }

    private void GetTriggersContent(IList list, IDbCommandExtension command, SchemaType schemaType, IAsyncOperation asyncOperation)
    {
      // On servers without SupportsSystemView, the query built here is an empty string, and
      // GetSchemaInfo receives it unchanged.
      this.GetSchemaInfo(this.GetSqlTriggersQueryText(schemaType, (object[]) null), command, asyncOperation, new ReaderReadDelegate(reader => this.InternalCreateSchemaObjects("Trigger", reader, list, asyncOperation, false, true)));
    }

    /// <summary>
    /// The new table is marked IsNotCreated. Server information is taken from connectionSupport, so
    /// a null connectionSupport throws before the object is built.
    /// </summary>
    public static SqlTable NewTable(string tableName, string owner, string schema, IDataConnectionSupport connectionSupport)
    {
      return new SqlTable(tableName, owner, schema, connectionSupport, connectionSupport.ServerInformation)
      {
        IsNotCreated = true
      };
    }

    public static SqlView NewView(string viewName, string owner, string schema, IDataConnectionSupport connectionSupport)
    {
      return new SqlView(viewName, owner, schema, connectionSupport, connectionSupport.ServerInformation)
      {
        IsNotCreated = true
      };
    }

    public static SqlProcedure NewProcedure(string procedureName, string owner, string schema, IDataConnectionSupport connectionSupport)
    {
      return new SqlProcedure(procedureName, owner, schema, false, connectionSupport, connectionSupport.ServerInformation)
      {
        IsNotCreated = true
      };
    }

    /// <summary>
    /// Passing true builds a function; NewProcedure passes false. This matches the isFunction flag
    /// used in CreateSchemaObjects.
    /// </summary>
    public static SqlProcedure NewFunction(string functionName, string owner, string schema, IDataConnectionSupport connectionSupport)
    {
      return new SqlProcedure(functionName, owner, schema, true, connectionSupport, connectionSupport.ServerInformation)
      {
        IsNotCreated = true
      };
    }

    public static SqlTrigger NewTrigger(string triggerName, string owner, IDataConnectionSupport connectionSupport)
    {
      // Triggers are created with an empty table name, and the owner goes in the third constructor
      // slot.
      return new SqlTrigger(triggerName, string.Empty, owner, connectionSupport, connectionSupport.ServerInformation)
      {
        IsNotCreated = true
      };
    }

    /// <summary>
    /// The clone gets its own new child collections from the constructor. On top of base.CopyTo, it
    /// receives only CollationName and areAggregatesLoaded.
    /// </summary>
    public override object Clone()
    {
      SqlDatabase sqlDatabase = new SqlDatabase(this.Name, this.ConnectionSupport, this.ServerInformation);
      this.CopyTo((DbObject) sqlDatabase);
      return (object) sqlDatabase;
    }

    /// <summary>
    /// The base copy runs first, then the SQL Server fields are copied. Passing a DbObject that is
    /// not a SqlDatabase throws InvalidCastException at the cast.
    /// </summary>
    public override void CopyTo(DbObject o)
    {
      base.CopyTo(o);
      SqlDatabase sqlDatabase = (SqlDatabase) o;
      sqlDatabase.CollationName = this.CollationName;
      sqlDatabase.areAggregatesLoaded = this.areAggregatesLoaded;
    }

    /// <summary>
    /// Does nothing here. Database details come from InitializeFromReader, and its contents come
    /// through the five collections.
    /// </summary>
    protected override void DoDescribe(bool force)
    {
    }
  }
}
