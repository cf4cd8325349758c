/*
 * Compares table data between two PostgreSQL databases, adding a schema-to-schema mapping to the
 * shared data comparison pipeline. The constructor links one schema mapping object to this
 * comparison and to the object mapper, and describing, mapping, remapping, clearing, saving,
 * loading and copying each act on that mapping beside the base work. Row counts come from COUNT(*)
 * queries, and per-type column weights feed the progress estimate. A describer class builds one
 * asynchronous describe operation per side and turns reader errors into message errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Xml;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Data;
using Devart.SytaTor.Data.PostgreSql;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.DbObjectModels.Describe;
using Devart.SytaTor.PostgreSql;
using Devart.SytaTor.Utils;
using JallaRel.Data;

namespace Devart.SytaTor.Compare.PostgreSql
{
  /// <summary>
  /// Adds schema mapping and PostgreSQL-specific row counting, row weighing and validation queries
  /// to the base data comparison.
  /// </summary>
  public class PgSqlDataComparison : DataComparison, ISchemaMappingProvider
  {
    /// <summary>
    /// The schema mapping shared with the object mapper; it is replaced only through CopyTo's
    /// target or the SchemaMapping setter.
    /// </summary>
    private SchemaMapping<DataComparisonObject> _schemaMapping = null;
    private Dictionary<int, string> _srcTriggerColumnsView = null;
    private Dictionary<int, string> _dstTriggerColumnsView = null;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PgSqlDataComparison(IIocContainer container)
      : base(container)
    {
      // The base constructor has already run here, so Mapper exists; the cast below throws
      // InvalidCastException unless it is a PgSqlComparisonObjectMapper.
      _schemaMapping = new PgSqlSchemaMapping(container);
      _schemaMapping.DatabaseComparison = this;
      ((PgSqlComparisonObjectMapper)base.Mapper).SchemaMapping = _schemaMapping;
    }

    public override string ComparisonOptionsId
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return "PgSqlDataComparison";
      }
    }

    protected override string SyncOptionsId
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return "PgSqlDataSynchronization";
      }
    }

    /// <summary>
    /// Exposes the schema mapping for ISchemaMappingProvider.
    /// </summary>
    public ISchemaMapping SchemaMapping
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _schemaMapping;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        // Any ISchemaMapping that is not a SchemaMapping<DataComparisonObject> makes this cast
        // throw InvalidCastException.
        _schemaMapping = (SchemaMapping<DataComparisonObject>)value;
      }
    }

    protected override bool CanCalculateRowsInSource
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return true;
      }
    }

    protected override bool CanCalculateRowsInTarget
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return true;
      }
    }

    protected override string[] GroupNames
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        // Builds a new array on each call so the base list is never changed; "Trigger" always
        // comes last.
        var groupNames = new List<string>(base.GroupNames);
        groupNames.Add("Trigger");
        return groupNames.ToArray();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool CheckProperties()
    {
      // Base checks run first; a failure there ends the check before the providers are inspected.
      if (!base.CheckProperties())
        return false;

      DatabaseMetadataProvider source = this.SourceProvider as DatabaseMetadataProvider;
      DatabaseMetadataProvider target = this.TargetProvider as DatabaseMetadataProvider;
      // Comparison is refused when source and target read one database through the same
      // connection. When either side is not a DatabaseMetadataProvider, this check passes by default.
      return source == null || target == null || !source.IsSameConnection(target);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void CopyTo(DatabaseComparison<DataComparisonObject> comp)
    {
      // Base state is copied first, then the schema mapping and trigger-column views are layered
      // on top.
      base.CopyTo(comp);

      if (comp != null)
      {
        // Throws InvalidCastException when comp is a comparison of another type.
        PgSqlDataComparison comparision = (PgSqlDataComparison)comp;

        // The target's schema map is emptied first so no pairs from its earlier state survive.
        comparision.SchemaMapping.MappingData.SchemasMap.Clear();
        foreach (var schemaMappedObjects in _schemaMapping.MappingData.SchemasMap.Values)
        {
          // Only the first mapping entry of each source schema is copied, keyed by that entry's
          // SourceSchema; any further entries in a list are dropped.
          var mappedObjects = new List<SchemaMappingObject>();
          mappedObjects.Add(new SchemaMappingObject(schemaMappedObjects[0]));
          comparision.SchemaMapping.MappingData.SchemasMap[schemaMappedObjects[0].SourceSchema] = mappedObjects;
        }

        // Runs after the SchemasMap rebuild, so it works on the target's freshly copied entries.
        _schemaMapping.CopyTo(comparision._schemaMapping);
        // Each side is reset to null or given its own dictionary copy, so the two comparisons
        // never share one trigger-column dictionary.
        comparision._srcTriggerColumnsView = null;
        if (_srcTriggerColumnsView != null)
          comparision._srcTriggerColumnsView = new Dictionary<int, string>(_srcTriggerColumnsView);

        comparision._dstTriggerColumnsView = null;
        if (_dstTriggerColumnsView != null)
          comparision._dstTriggerColumnsView = new Dictionary<int, string>(_dstTriggerColumnsView);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void SaveMapping(XmlTextWriter writer)
    {
      // The schema mapping is written before the base mapping; LoadMapping reads in the same
      // order, and the sequential reader needs the two orders to match.
      _schemaMapping.SaveMapping(writer);
      base.SaveMapping(writer);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void LoadMapping(XmlReader reader)
    {
      _schemaMapping.LoadMapping(reader);
      base.LoadMapping(reader);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string[] GenerateSelectForFilterValidation(string tableName, string filter)
    {
      // An empty or null table name yields no queries at all.
      if (string.IsNullOrEmpty(tableName))
        return new string[0];

      // The first query checks that the filter parses against the table while returning no rows
      // through LIMIT 0; the second evaluates the filter as a boolean column over at most one row.
      return new string[]
       {
          string.Format(CultureInfo.CurrentCulture, "SELECT * FROM {0} WHERE {1} LIMIT 0", tableName, filter),
          string.Format(CultureInfo.CurrentCulture, "SELECT *, CASE WHEN ({1}) THEN 1 ELSE 0 END as Match FROM {0} LIMIT 1", tableName, filter)
       };
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string[] GenerateSelectForCustomQueryValidation(string query)
    {
      // An empty or null query yields no validation statements.
      if (string.IsNullOrEmpty(query))
        return new string[0];

      // Wrapping the query in a derived table with the always-false WHERE (1 = 2) checks its
      // syntax and columns without fetching rows.
      return new string[]
       {
          string.Format(CultureInfo.CurrentCulture, "SELECT t.* FROM ({0}) t WHERE (1 = 2)", query)
       };
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void DoDescribe()
    {
      base.OutputStatusBarMessage(string.Format(CultureInfo.CurrentCulture, PgSqlSR.Comparison_DescribingSchemas, GetMessage(ComparisonMessageType.PreparingComparisonData)), false);

      base.DoDescribe();

      // Schemas are described only after the base describe finishes and only when cancellation was
      // not requested.
      if (!IsCancelRequested)
      {
        _schemaMapping.DescribeSchemas(false);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override DataComparer CreateDataComparer(CompareHelper compareHelper, IAsyncOperation asyncOperation)
    {
      return new PgSqlDataComparer(compareHelper, true, asyncOperation, base.Options);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void PreCompareObject(DataComparisonObject currentDataComparisonObject)
    {
      base.PreCompareObject(currentDataComparisonObject);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override RowsInfo GetRowsInfo(DataComparisonObject comparisonObject, bool source)
    {
      // An unfiltered side is counted directly with a COUNT(*) query; the `as` cast throws
      // NullReferenceException on ConnectionSupport if the provider is not a
      // DatabaseMetadataProvider.
      if (source && !comparisonObject.IsSourceFiltered)
        return new RowsInfo(GetRowsCount(SourceCommand, comparisonObject.Source, (SourceProvider as DatabaseMetadataProvider).ConnectionSupport), GetRowWeight(comparisonObject, source, false));
      if (!source && !comparisonObject.IsTargetFiltered)
        return new RowsInfo(GetRowsCount(TargetCommand, comparisonObject.Target, (TargetProvider as DatabaseMetadataProvider).ConnectionSupport), GetRowWeight(comparisonObject, source, false));
      // Filtered sides fall back to the base calculation, which can take the filter into account.
      return base.GetRowsInfo(comparisonObject, source);
    }

    /// <summary>
    /// Totals the estimated work for all comparable objects while filling per-side row info,
    /// skipping each side that has a filter.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override long GetAllRowsInfo(out Dictionary<DataComparisonObject, RowsInfo> allSourceRows, out Dictionary<DataComparisonObject, RowsInfo> allTargetRows)
    {
      long allRowsWeight = 0;

      // Both maps are pre-sized to the object count; objects that fail IsObjectComparable or are
      // filtered get no entry.
      allSourceRows = new Dictionary<DataComparisonObject, RowsInfo>(Result.ComparisonObjects.Count);
      allTargetRows = new Dictionary<DataComparisonObject, RowsInfo>(Result.ComparisonObjects.Count);

      // Providers are resolved once here rather than per object as in GetRowsInfo.
      IDataConnectionSupport sourceConnection = (SourceProvider as DatabaseMetadataProvider).ConnectionSupport;
      IDataConnectionSupport targetConnection = (TargetProvider as DatabaseMetadataProvider).ConnectionSupport;

      foreach (var comparisonObject in Result.ComparisonObjects)
      {
        if (!IsObjectComparable(comparisonObject))
          continue;

        if (!comparisonObject.IsSourceFiltered)
        {
          int rowWeight = GetRowWeight(comparisonObject, true, false);

          // Runs one COUNT(*) round trip per unfiltered object and side.
          long rows = GetRowsCount(SourceCommand, comparisonObject.Source, sourceConnection);

          long readerWeight = 0;
          // An empty table keeps a zero reader weight and no 10 percent extra row weight.
          if (rows > 0)
          {
            long allWeight = rows * GetRowWeight(comparisonObject, true, true);
            // Reader weight is key weight times rows, scaled by its base-10 log; for 1000 rows
            // with an integer key, allWeight is 8000, and 8000 × 3.903 gives 31224.
            readerWeight = (long)(allWeight * Math.Log10(allWeight));
            rowWeight += rowWeight / 10; // +10 percents weight
          }

          // For the same table with an integer key and a text(100) column, rowWeight is 108 plus
          // 10, so 118.
          RowsInfo rowInfo = new RowsInfo(rows, rowWeight);
          rowInfo.ReaderWeight = readerWeight;

          allSourceRows.Add(comparisonObject, rowInfo);

          // Each side adds both its total row weight and its reader weight to the running sum.
          allRowsWeight += rowInfo.TotalWeight + rowInfo.ReaderWeight;
        }

        if (!comparisonObject.IsTargetFiltered)
        {
          int rowWeight = GetRowWeight(comparisonObject, false, false);

          long rows = GetRowsCount(TargetCommand, comparisonObject.Target, targetConnection);

          long readerWeight = 0;
          if (rows > 0)
          {
            long allWeight = rows * GetRowWeight(comparisonObject, false, true);
            readerWeight = (long)(allWeight * Math.Log10(allWeight));
            rowWeight += rowWeight / 10; // +10 percents weight
          }

          RowsInfo rowInfo = new RowsInfo(rows, rowWeight);
          rowInfo.ReaderWeight = readerWeight;

          allTargetRows.Add(comparisonObject, rowInfo);

          allRowsWeight += rowInfo.TotalWeight + rowInfo.ReaderWeight;
        }
      }

      // The sum spans source and target sides of every counted object.
      return allRowsWeight;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private string CalculateLength(IDataTypeHelper dataTypeHelper, IColumnModel model, DmlColumnInfo columnInfo)
    {
      IEnumerable<string> columnTypeCategories = dataTypeHelper.GetCategories(columnInfo.ConvertType);

      string columnType = PgSqlDataTypeHelper.ClearDimensions(columnInfo.ConvertType);

      string columnNameEscaped = model.DataType.Object.IsArray || columnType == "xml" ?
        string.Format("CAST({0} AS VARCHAR)", model.ModelName.ValidName) :
        model.ModelName.ValidName;

      string lengthFunction = columnType != "bit" && (columnTypeCategories != null && columnTypeCategories.Contains("StringCategory")) ? "OCTET_LENGTH" : "LENGTH";

      return string.Format(CultureInfo.InvariantCulture, "{0}({1})", lengthFunction, columnNameEscaped);
    }

    /// <summary>
    /// Returns the row count of a table or a custom query, and 0 when the query returns no row.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private long GetRowsCount(IDbCommandExtension execSupport, IDbTable dmlTable, IDataConnectionSupport connectionSupport)
    {
      string query = string.Empty;

      if (dmlTable.ObjectType == "CustomQuery")
      {
        string commandText = (dmlTable as DbCustomQuery).SourceTextInternal;

        // A custom query containing "EXEC" anywhere in its text (case-sensitive) is not run, and
        // its count is reported as 0.
        if (commandText.Contains("EXEC"))
          return 0;

        // The custom query is wrapped as a derived table so that any SELECT it returns can be
        // counted.
        query = string.Format("SELECT count(*) as c from ({0}) as CountQuery", commandText);
      }
      else
      {
        query = string.Format(CultureInfo.InvariantCulture, "SELECT COUNT(*) FROM {0}", dmlTable.Model.ModelName.ValidFullName);
      }

      IDataReader reader = null;
      try
      {
        reader = ExecuteReader(execSupport, connectionSupport, query);

        // GetInt64 matches the bigint type that PostgreSQL's count returns.
        if (reader != null && (reader.Read()))
          return reader.GetInt64(0);
      }
      finally
      {
        // The reader is closed even when reading throws, so the connection is not left with an
        // open reader.
        if (reader != null && !reader.IsClosed)
          reader.Close();
      }

      return 0;
    }

    /// <summary>
    /// Estimates the width of one row by summing fixed per-type weights from the chosen side's
    /// column models; with keysOnly it sums only the first KeyColumns.Count entries of
    /// CompareColumns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static int GetRowWeight(DataComparisonObject dataComparisonObject, bool source, bool keysOnly)
    {
      int weight = 0;
      for (int columnIndex = 0; columnIndex < dataComparisonObject.CompareColumns.Count; columnIndex++)
      {
        ColumnComparisonObject columnComparisonObject = dataComparisonObject.CompareColumns[columnIndex];
        if (keysOnly && columnIndex >= dataComparisonObject.KeyColumns.Count)
          break;

        IColumnModel model = (IColumnModel)(source ? columnComparisonObject.Source.Model : columnComparisonObject.Target.Model);
        string columnTypeName = model.DataType.Name;

        // The switch is on the exact type name, so a name with a modifier, such as a length
        // suffix, falls through to default.
        switch (columnTypeName)
        {
          // Integer, serial and money types all weigh 8, the same as boolean below.
          case "smallint":
          case "integer":
          case "bigint":
          case "serial":
          case "bigserial":
          case "money":
            weight += 8;
            break;

          case "boolean":
            weight += 8;
            break;

          case "date":
          case "time without time zone":
          case "timestamp without time zone":
          case "timestamp with time zone":
          case "time with time zone":
          case "interval":
            weight += 10;
            break;

          case "line":
          case "lseg":
          case "point":
          case "polygon":
          case "path":
          case "circle":
          case "box":
            weight += 20;
            break;

          case "real":
          case "double precision":
          case "numeric":
            weight += 15;
            break;

          case "bytea":
            // The weight is the column's declared length, none (0) when no length is declared.
            weight += model.DataType.Object.Length.GetValueOrDefault();
            break;

          // String and bit types weigh their declared length, so an unbounded text column adds
          // nothing.
          case "character":
          case "\"char\"":
          case "character varying":
          case "text":
          case "name":
          case "bit":
          case "bit varying":
            weight += model.DataType.Object.Length.GetValueOrDefault();
            break;

          case "xml":
          case "array":
          case "json":
            weight += 50;
            break;

          case "cidr":
          case "inet":
          case "macaddr":
            weight += 20;
            break;

          // uuid also weighs its declared length, 0 when none is given.
          case "uuid":
            weight += model.DataType.Object.Length.GetValueOrDefault();
            break;

          default:
            // Enum user types get a fixed weight of 30, any other type not listed that of a json
            // value.
            if (model.DataType.Type.Contains(DbObjectType.UserDataType) && (model.DataType.BaseType as PgSqlUserDefinedTypeModel).IsEnum)
              weight += 30;
            else
              weight += 50;
            break;
        }
      }
      return weight;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void ClearMap()
    {
      // The schema mapping is cleared before the base map.
      _schemaMapping.Clear();
      base.ClearMap();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void DoMapping()
    {
      // A full reset remaps schemas from scratch (true); any other reset type passes false.
      if (Mapper.ResetMapType == ResetMapType.Full)
        _schemaMapping.MapSchemas(true);
      else
        _schemaMapping.MapSchemas(false);
      base.DoMapping();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void DoRemapping()
    {
      // Unlike DoMapping, only the Full and Mapping reset types touch schemas here; any other
      // reset type leaves the schema mapping as it is before the base remap.
      if (Mapper.ResetMapType == ResetMapType.Full)
        _schemaMapping.MapSchemas(true);
      else if (Mapper.ResetMapType == ResetMapType.Mapping)
        _schemaMapping.MapSchemas(false);
      base.DoRemapping();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Dictionary<string, List<ITableModel>> SortObjectsBySchema(IList<IDbObjectModel> initialObjects, ICollection<string> schemas, IList<IDbObjectModel> unmappedObjects)
    {
      Dictionary<string, List<ITableModel>> result = new Dictionary<string, List<ITableModel>>();
      int count = initialObjects.Count;
      for (int i = 0; i < count; i++)
      {
        string schemaName = ModelUtils.GetSchemaName(initialObjects[i]);
        if (schemas.Contains(schemaName))
        {
          if (!result.ContainsKey(schemaName))
            result.Add(schemaName, new List<ITableModel>());

          result[schemaName].Add((ITableModel)initialObjects[i]);
        }
        else
        {
          unmappedObjects.Add(initialObjects[i]);
          ProgressInfo.ObjectsProcessed++;
          OnProgress(null);
        }
      }
      return result;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void OnSourceStorageChanged()
    {
      // A new source storage discards schema pairs made against the previous one.
      _schemaMapping.Clear();
      base.OnSourceStorageChanged();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void OnTargetStorageChanged()
    {
      // A new target storage discards schema pairs made against the previous one.
      _schemaMapping.Clear();
      base.OnTargetStorageChanged();
    }
  }

  /// <summary>
  /// Builds the metadata describe operations for both sides of a PostgreSQL data comparison.
  /// </summary>
  public class PgSqlDataComparisonDescriber : DataComparisonDescriber
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PgSqlDataComparisonDescriber(IIocContainer container)
      : base(container)
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void InitializeOperations()
    {
      // The source operation is added before the target one, so Operations holds them in that
      // order.
      InitOperation(true);
      InitOperation(false);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitOperation(bool source)
    {
      // The `as` cast gives null for a provider of another type, and the next line then throws
      // NullReferenceException.
      DatabaseMetadataProvider provider = (source ? SourceProvider : TargetProvider) as DatabaseMetadataProvider;

      // Each side gets its own connection bound to that provider's schema name.
      ServerObjectSourceConnection connection = new ServerObjectSourceConnection(Container, provider.ConnectionSupport, provider.SchemaName);

      PgSqlDataAsyncDescriber describer = new PgSqlDataAsyncDescriber(Container);
      describer.Initialize(connection, Options);
      Operations.Add(describer);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void OperationFailed(AsyncExceptionEventArgs e)
    {
      // A DbReaderException is passed on as a MessageException carrying only its message text,
      // with its flag set to true; the original exception object is not forwarded.
      if (e.Exception is DbReaderException)
      {
        base.OperationFailed(new AsyncExceptionEventArgs(e.AsyncOperation, new MessageException(e.Exception.Message, true)));
        return;
      }

      // Every other failure reaches the base handler unchanged.
      base.OperationFailed(e);
    }
  }
}
