/*
 * Holds PostgreSQL query results in memory as a DbDataTable that builds its own PgSqlDataAdapter
 * and update command builder, derives columns, keys and unique constraints from the reader's
 * schema table, and re-raises the adapter's row update events as its own. Row-typed values
 * (PgSqlRow) are presented in one of three ways chosen by ObjectView and SplitObjects: as whole
 * objects, as real dot-named columns filled by flattening each value, or as virtual dot-named
 * binding properties over the whole object. In split mode, fill flattens through GetDataRow,
 * GetField and ExportPgSqlRow, and on update BeforeUpdatingRow rebuilds each object from its
 * columns while AfterUpdatingRow clears it again. The pgSqlTypes map, keyed by column name and
 * replaced each time columns are created, is how the update, new-row and binding code find a
 * column's row type. Schema is read lazily by GetSchemaTable and cached until
 * ClearSchemaTableCache, which also resets the command builder's copy.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Data.Common;
using System.Drawing.Design;
using System.Runtime.Serialization;
using Devart.Common;
using SchemaTableColumn = Devart.Common.SchemaTableColumn;
using SchemaTableOptionalColumn = Devart.Common.SchemaTableOptionalColumn;

namespace Devart.Data.PostgreSql
{
  /// <summary>
  /// Represents a table stored in memory and contains collections of data and schema.
  /// </summary>
  /// <remarks>
  /// <para>The role of <b>PgSqlDataTable</b> is similar to the <b>DataTable</b> class.</para>
  /// <para>Instances of <see cref="PgSqlDataAdapter"/> use <b>PgSqlDataTable</b> to exchange data and update data source.</para>
  /// </remarks>
[ToolboxItem(true)]
  [DesignTimeVisible(true)]
  [Serializable]
  [DesignerSerializer("Devart.Data.PostgreSql.Design.PgSqlDataTableSerializer, Devart.Data.PostgreSql.Design", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
  [Designer("Devart.Data.PostgreSql.Design.PgSqlDataTableDesigner, Devart.Data.PostgreSql.Design")]  
  [DescriptionKey("DbDataTable_Description")]
public class PgSqlDataTable : DbDataTable, ISupportInitialize
  {
    /// <summary>
    /// When true, each PgSqlRow column is exposed and bound as one whole object; when false,
    /// SplitObjects picks between real split columns and virtual dotted properties.
    /// </summary>
    private bool objectView;
    /// <summary>
    /// Only has effect while objectView is false: true stores each attribute of a row value in its
    /// own dot-named DataColumn, false exposes them only as binding properties.
    /// </summary>
    private bool splitObjects;
    /// <summary>
    /// Maps a column name to its PgSqlRowType; it is replaced wholesale by the out parameter when
    /// columns are built from a PgSqlDataReader.
    /// </summary>
    internal Hashtable pgSqlTypes;

    /// <summary>
    /// Each flag is ORed into the matching ShouldSerialize method, so a property can be written by
    /// the designer even while it is null; both constructors start them at false.
    /// </summary>
    private bool shouldSerializeConnection;
    private bool shouldSerializeSelectCommand;
    private bool shouldSerializeUpdateCommand;
    private bool shouldSerializeInsertCommand;
    private bool shouldSerializeDeleteCommand;

    /// <summary>
    /// ObjectView starts as true to match its DefaultValue attribute, so a new table shows row
    /// values as whole objects until told otherwise.
    /// </summary>
    public PgSqlDataTable()
    {
      objectView = true;
      pgSqlTypes = Utils.CreateHashtable(true);

      this.shouldSerializeConnection = false;
      this.shouldSerializeSelectCommand = false;
      this.shouldSerializeUpdateCommand = false;
      this.shouldSerializeInsertCommand = false;
      this.shouldSerializeDeleteCommand = false;
    }

    /// <summary>
    /// Follows the ShouldSerializeXxx naming pattern that the designer and property descriptors
    /// look up by reflection; the connection is written out only when it is set or its flag is on.
    /// </summary>
    private bool ShouldSerializeConnection()
    {
      return this.shouldSerializeConnection || Connection != null;
    }

    private bool ShouldSerializeSelectCommand()
    {
      return this.shouldSerializeSelectCommand || SelectCommand != null;
    }

    private bool ShouldSerializeUpdateCommand()
    {
      return this.shouldSerializeUpdateCommand || UpdateCommand != null;
    }

    private bool ShouldSerializeInsertCommand()
    {
      return this.shouldSerializeInsertCommand || InsertCommand != null;
    }

    private bool ShouldSerializeDeleteCommand()
    {
      return this.shouldSerializeDeleteCommand || DeleteCommand != null;
    }

    /// <summary>
    /// A mapping is worth serializing only when it holds something: at least one column mapping, a
    /// non-empty DataSetTable, or a non-null SourceTable.
    /// </summary>
    private bool ShouldSerializeTableMapping()
    {
      return TableMapping != null &&
        (TableMapping.ColumnMappings.Count > 0 || TableMapping.DataSetTable != "" || TableMapping.SourceTable != null);
    }

    public PgSqlDataTable(string tableName)
      : this()
    {
      TableName = tableName;
    }

    public PgSqlDataTable(PgSqlCommand selectCommand)
      : this()
    {
      SelectCommand = selectCommand;
    }

    public PgSqlDataTable(PgSqlCommand selectCommand, PgSqlConnection connection)
      : this()
    {
      SelectCommand = selectCommand;
      Connection = connection;
    }

    /// <summary>
    /// The command is bound to the given connection and the table's Connection is set too, so both
    /// point to the same object.
    /// </summary>
    public PgSqlDataTable(string selectCommandText, PgSqlConnection connection)
      : this()
    {
      SelectCommand = new PgSqlCommand(selectCommandText, connection);
      Connection = connection;
    }

    /// <summary>
    /// The connection is created first because the select command is built on the Connection
    /// property; the table owns both new objects.
    /// </summary>
    public PgSqlDataTable(string selectCommandText, string connectionString)
      : this()
    {
      Connection = new PgSqlConnection(connectionString);
      SelectCommand = new PgSqlCommand(selectCommandText, Connection);
    }

    /// <summary>
    /// Deserialization does not chain to the parameterless constructor, so the same defaults are
    /// set again here after the base restores its state.
    /// </summary>
    protected PgSqlDataTable(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      objectView = true;
      pgSqlTypes = Utils.CreateHashtable(true);

      this.shouldSerializeConnection = false;
      this.shouldSerializeSelectCommand = false;
      this.shouldSerializeUpdateCommand = false;
      this.shouldSerializeInsertCommand = false;
      this.shouldSerializeDeleteCommand = false;
    }

    /// <summary>
    /// Each call replaces the adapter; the old one's table mappings are cleared first, and the new
    /// adapter takes currenSelectCommand as its select command and gets a fresh command builder.
    /// </summary>
    protected override void CreateDataAdapter()
    {
      if (dataAdapter != null)
      {
        dataAdapter.TableMappings.Clear();
      }

      dataAdapter = new PgSqlDataAdapter();
      ((PgSqlDataAdapter)dataAdapter).SelectCommand = (PgSqlCommand)currenSelectCommand;
      commandBuilder = new PgSqlUpdateCommandBuilder((PgSqlDataAdapter)dataAdapter); 
      ((PgSqlDataAdapter)dataAdapter).RowUpdated += new PgSqlRowUpdatedEventHandler(OnRowUpdated);
      ((PgSqlDataAdapter)dataAdapter).RowUpdating += new PgSqlRowUpdatingEventHandler(OnRowUpdating);

      // The base runs last so that it works on the adapter and builder created above.
      base.CreateDataAdapter();
    }

    /// <summary>
    /// Passes the adapter as sender and the adapter's own event args to subscribers of RowUpdating;
    /// nothing happens when there are none.
    /// </summary>
    private void OnRowUpdating(object sender, PgSqlRowUpdatingEventArgs e)
    {
      if (rowUpdating != null)
        rowUpdating(sender, e);
    }

    private void OnRowUpdated(object sender, PgSqlRowUpdatedEventArgs e)
    {
      if (rowUpdated != null)
        rowUpdated(sender, e);
    }

    protected override void SetOwner(object value)
    {
      this.SetOwnerReal(value);
    }

    /// <summary>
    /// The schema cache is cleared first so columns are always built from a freshly read schema
    /// table rather than one left from an earlier command.
    /// </summary>
    protected override void CreateColumnsInternal(bool throwOnEmptySchemaTable)
    {
      ClearSchemaTableCache();
      DataTable schemaTable = GetSchemaTable();

      PgSqlDataReader pgsqlReader = reader as PgSqlDataReader;

      if (schemaTable == null)
      {
        // With no schema available the caller decides whether that is an error or simply leaves
        // the table without new columns.
        if (throwOnEmptySchemaTable)
          throw new ArgumentNullException("schemaTable");
        return;
      }

      if (pgsqlReader != null)
      {
        // readerMappings is rebuilt here: for each reader ordinal it holds the index of the
        // DataColumn that receives the field, or a negative value when the field is not mapped.
        readerMappings = new Hashtable();
        PgSqlDataAdapter.FillTableSchemaFromReaderSchema(this, pgsqlReader, TableMapping, ReturnProviderSpecificTypes, readerMappings, out pgSqlTypes);

        if (schemaTable != null)
        {
          int rowCount = schemaTable.Rows.Count;
          ArrayList keys = new ArrayList();
          string baseTableName = null;

          bool isKeyAllowDBNull = false;

          for (int i = 0; i < rowCount; i++)
          {
            // Schema rows follow reader ordinals, so the same index i looks up both the schema row
            // and its target column; unmapped fields get no key, uniqueness or nullability
            // settings.
            int j = (int)readerMappings[i];
            if (j < 0)
              continue;
            DataRow schemaRow = schemaTable.Rows[i];
            DataColumn dataColumn = Columns[j];

            string schemaBaseTableName = schemaRow[SchemaTableColumn.BaseTableName] as string;

            // Keys are kept only while every column with a base table name comes from one table.
            // Example: names "orders","orders" keep keys; "orders","items" set baseTableName to ""
            // and drop them; a first column with no name drops them at once, while an empty name
            // after a named one changes nothing.
            if (baseTableName == null)
            {
              if (string.IsNullOrEmpty(schemaBaseTableName))
              {
                baseTableName = "";
                keys = null;
              }
              else
                baseTableName = schemaBaseTableName;
            }
            else if (!string.IsNullOrEmpty(schemaBaseTableName))
            {
              if (baseTableName != schemaBaseTableName)
              {
                baseTableName = "";
                keys = null;
              }
            }

            object schemaIsKey = schemaRow[SchemaTableColumn.IsKey];
            // A column counts toward the key only when MissingSchemaAction includes AddWithKey and
            // IsKey holds the boolean true; DBNull or other values are ignored.
            if (keys != null && (MissingSchemaAction & MissingSchemaAction.AddWithKey) == MissingSchemaAction.AddWithKey &&
              schemaIsKey is bool && ((bool?)schemaIsKey).GetValueOrDefault() == true)
            {
              keys.Add(dataColumn);
              // One nullable key column is enough to make the whole key nullable, so the check
              // stops once the flag is set.
              if (!isKeyAllowDBNull)
              {
                object schemaAllowDBNull = schemaRow[SchemaTableColumn.AllowDBNull];
                if (schemaAllowDBNull is bool && ((bool?)schemaAllowDBNull).GetValueOrDefault() == true)
                  isKeyAllowDBNull = true;
              }
            }

            object schemaIsUnique = schemaRow[SchemaTableColumn.IsUnique];
            if ((MissingSchemaAction & MissingSchemaAction.AddWithKey) == MissingSchemaAction.AddWithKey &&
              schemaIsUnique is bool && ((bool?)schemaIsUnique).GetValueOrDefault() == true)
            {
              // Uniqueness is applied only to columns that are not themselves key columns, since
              // keys get their constraint after the loop.
              if (!(schemaIsKey is bool) || ((bool?)schemaIsKey).GetValueOrDefault() == false)
                dataColumn.Unique = true;
            }

            // Read-only and nullability are copied from the schema for every mapped column,
            // whether or not MissingSchemaAction adds keys.
            dataColumn.ReadOnly = (bool)schemaRow[SchemaTableOptionalColumn.IsReadOnly];
            dataColumn.AllowDBNull = (bool)schemaRow[SchemaTableColumn.AllowDBNull];
          }

          if (keys != null && keys.Count > 0)
          {
            // A primary key in ADO.NET cannot contain nulls, so when any key column allows DBNull
            // the key is added as a unique constraint instead.
            if (!isKeyAllowDBNull)
              SetPrimaryKey((DataColumn[])keys.ToArray(typeof(DataColumn)));
            else
            {
              UniqueConstraint uniqueConstraint = new UniqueConstraint("", (DataColumn[])keys.ToArray(typeof(DataColumn)));
              ConstraintCollection constraintCollection = Constraints;

              // An equal constraint already in the collection, for example from an earlier fill,
              // prevents adding a duplicate.
              for (int j = 0; j < constraintCollection.Count; j++)
              {
                if (uniqueConstraint.Equals(constraintCollection[j]))
                {
                  uniqueConstraint = null;
                  break;
                }
              }

              if (uniqueConstraint != null)
                constraintCollection.Add(uniqueConstraint);
            }
          }
        }
      }
      else
      {
        ((PgSqlDataAdapter)DataAdapter).FillSchema(this, SchemaType.Mapped);
        return;
      }
    }
    
    /// <summary>
    /// Appends the filter as a plain WHERE clause; e.g. "SELECT * FROM t" with "id = 1" gives
    /// "SELECT * FROM t WHERE id = 1", so the text must not already contain a WHERE.
    /// </summary>
    protected override string AddWhere(string commandText, string whereText)
    {
      return commandText + " WHERE " + whereText;
    }

    #region Export data to objects

    /// <summary>
    /// Flattens a row value into dot-named columns of one DataRow: column "addr" with attribute
    /// "city" fills "addr.city", and a nested attribute "geo" with attribute "lat" fills
    /// "addr.geo.lat".
    /// </summary>
    private void ExportPgSqlRow(string path, PgSqlRow pgSqlRow, DataRow row, PgSqlAttributeCollection attributes)
    {
      for (int i = 0; i < attributes.Count; i++)
      {
        PgSqlAttribute attribute = attributes[i];
        int columnInd = Columns.IndexOf(path + attribute.Name);
        // Attributes with no matching column are skipped; leaf values are stored either as plain
        // .NET values or as provider-specific values, following ReturnProviderSpecificTypes.
        if (columnInd >= 0 && attribute.RowType == null)
        {
          if (!ReturnProviderSpecificTypes)
            row[columnInd] = pgSqlRow[attribute];
          else
            row[columnInd] = pgSqlRow.GetPgSqlValue(attribute);
        }
        if (attribute.RowType != null)
        {
          PgSqlType objColumnType = attribute.SqlType;
          if (objColumnType == PgSqlType.Row)
          {
            PgSqlRow pgSqlRow1 = pgSqlRow[attribute] as PgSqlRow;
            // A null nested row leaves all of its sub-columns untouched instead of writing DBNull
            // into them.
            if (pgSqlRow1 != null)
              ExportPgSqlRow(path + attribute.Name + ".", pgSqlRow1, row, attribute.RowType.Attributes);
          }
        }
      }
    }

    /// <summary>
    /// Reads one reader field into the row, choosing provider-specific or plain values by
    /// returnProviderSpecificTypesInternal.
    /// </summary>
    protected override void GetField(DataRow row, int rowInd, IDataReader reader, int readerInd)
    {
      PgSqlDataReader pgSqlReader = (PgSqlDataReader)reader;
      PgSqlType columnType = pgSqlReader.GetColumnPgSqlType(readerInd);

      object result;
      if (returnProviderSpecificTypesInternal)
        result = pgSqlReader.GetProviderSpecificValue(readerInd);
      else
        result = pgSqlReader.GetValue(readerInd);

      // In split mode a row value is not stored in its own column; it is spread over the dot-named
      // columns whose prefix is the column mapped to this reader ordinal.
      if (columnType == PgSqlType.Row && !objectView && splitObjects)
      {
        PgSqlRow resPgSqlRow = result as PgSqlRow;
        if (resPgSqlRow != null)
        {
          ExportPgSqlRow(Columns[(int)readerMappings[readerInd]].ColumnName + ".", resPgSqlRow, row, resPgSqlRow.RowType.Attributes);
          return;
        }
      }
      else
        row[rowInd] = result;
    }

    protected override void GetDataRow(DataRow row)
    {
      // Outside split mode nothing needs flattening, so the base fill of each field is used.
      if (objectView || !splitObjects)
      {
        base.GetDataRow(row);
        return;
      }

      // In split mode every mapped reader field is passed on; unmapped ones, which get -1 as
      // their column index, are skipped.
      int fieldsCount = reader.FieldCount;
      for (int readerIndex = 0; readerIndex < fieldsCount; readerIndex++)
      {
        int dataColumnIndex = -1;
        object value = readerMappings[readerIndex];
        // A reader ordinal with no entry in readerMappings is treated as unmapped.
        if (value != null)
          dataColumnIndex = (int)value;
        if (dataColumnIndex >= 0)
          GetField(row, dataColumnIndex, reader, readerIndex);
      }
    }  
    
    #endregion

    #region Import data to objects

    /// <summary>
    /// Rebuilds a row value from the dot-named columns that ExportPgSqlRow fills; every leaf
    /// attribute needs a matching column, since DataRow's name indexer throws for unknown column
    /// names.
    /// </summary>
    private void ImportPgSqlRow(string path, PgSqlRow pgSqlRow, DataRow row)
    {
      PgSqlAttributeCollection attributes = pgSqlRow.RowType.Attributes;
      for (int i = 0; i < attributes.Count; i++)
      {
        PgSqlAttribute attribute = attributes[i];
        string columnName = path + attribute.Name; 
        if (attribute.RowType == null)
        {
          pgSqlRow[attribute] = row[columnName];
        }
        else
        {
          // Each nested attribute gets a new PgSqlRow filled recursively, even when all of its
          // columns hold DBNull.
          PgSqlRow newPgSqlRow = new PgSqlRow(attribute.RowType);
          ImportPgSqlRow(columnName + ".", newPgSqlRow, row);
          pgSqlRow[attribute] = newPgSqlRow;
        }
      }
    }

    /// <summary>
    /// In split mode the object column is empty after fill, so before an added or modified row is
    /// sent, each empty PgSqlRow column whose row type is known is rebuilt from its split columns
    /// for the update commands to use.
    /// </summary>
    protected override void BeforeUpdatingRow(DataRow row)
    {
      if (objectView || !splitObjects)
        return;

      if (row.RowState != DataRowState.Added && row.RowState != DataRowState.Modified)
        return;

      for (int i = 0; i < Columns.Count; i++)
      {
        DataColumn column = Columns[i];
        if (column.DataType == typeof(PgSqlRow) && row[column] == DBNull.Value)
        {
          PgSqlRowType pgSqlRowType = pgSqlTypes[column.ColumnName] as PgSqlRowType;
          if (pgSqlRowType != null)
          {
            PgSqlRow pgSqlRow = new PgSqlRow(pgSqlRowType);
            ImportPgSqlRow(column.ColumnName + ".", pgSqlRow, row);
            row[column] = pgSqlRow;
          }
        }
      }
    }

    /// <summary>
    /// Undoes BeforeUpdatingRow by setting object columns back to DBNull, so the table returns to
    /// its split shape and the next update rebuilds the objects from current values.
    /// </summary>
    protected override void AfterUpdatingRow(DataRow row)
    {
      if (objectView || !splitObjects)
        return;

      // Deleted rows are skipped because reading current values of a deleted DataRow throws.
      if (row.RowState == DataRowState.Deleted)
        return;

      for (int i = 0; i < Columns.Count; i++)
      {
        DataColumn column = Columns[i];
        if (column.DataType == typeof(PgSqlRow) && row[column] != DBNull.Value)
          row[column] = DBNull.Value;
      }
    }

    #endregion    

    /// <summary>
    /// The base clone is cast to PgSqlDataTable, and SplitObjects is carried over to it.
    /// </summary>
    public override DataTable Clone()
    {
      PgSqlDataTable table = (PgSqlDataTable)base.Clone();
      table.SplitObjects = this.SplitObjects;
      return table;
    }

    /// <summary>
    /// For nested binding, when the first accessor names a column, properties are taken from the
    /// row type of that column's value in the first row that is not deleted.
    /// </summary>
    protected override PropertyDescriptorCollection GetProperties(PropertyDescriptor[] listAccessors)
    {
      if (listAccessors == null || listAccessors.Length == 0 || Columns.IndexOf(listAccessors[0].Name) < 0)
        return base.GetProperties(listAccessors);

      PropertyDescriptorCollection retPD = new PropertyDescriptorCollection(null);
      PropertyDescriptor prop = listAccessors[0];
      DataRow row = null;
      for (int i = 0; i < Rows.Count; i++)
      {
        DataRow r = Rows[i];
        if (r.RowState != DataRowState.Deleted)
        {
          row = r;
          break;
        }
      }

      // An empty table, or one where every row is deleted, yields an empty collection, as does a
      // value that is not a PgSqlRow.
      if (row == null)
        return retPD;
      object value = row[prop.Name];
      if (value is PgSqlRow)
        PgSqlRowView.GetProperties(retPD, ((PgSqlRow)value).RowType, listAccessors, 1);
      else
        retPD.Clear();
      return retPD;
    }

    /// <summary>
    /// Row values are wrapped in PgSqlRowView so bound controls can browse and edit their
    /// attributes; GetPropertyType reports the matching wrapper type.
    /// </summary>
    protected override object GetPropertyValue(object obj, Type objType, IEditableObject objectItemView, PropertyDescriptor property)
    {
      if (objType == typeof(PgSqlRow))
        return new PgSqlRowView((PgSqlRow)obj, objectItemView, property);
      return base.GetPropertyValue(obj, objType, objectItemView, property);
    }

    protected override Type GetPropertyType(Type objType)
    {
      if (objType == typeof(PgSqlRow))
        return typeof(PgSqlRowView);
      return objType;
    }

    /// <summary>
    /// After base initialization, a new row gets an empty PgSqlRow of the recorded row type in each
    /// PgSqlRow column still holding DBNull, but only when objects are not split into columns.
    /// </summary>
    protected override void InitNewRow(DataRow newRow)
    {
      base.InitNewRow(newRow);
      foreach (DataColumn column in dataTable.Columns)
      {
        if (newRow[column.ColumnName] == DBNull.Value)
        {
          PgSqlRowType rowType = (PgSqlRowType)pgSqlTypes[column.ColumnName];
          if (column.DataType == typeof(PgSqlRow))                         
            if (objectView || !splitObjects)
              newRow[column.ColumnName] = new PgSqlRow(rowType);
        }
      }
    }

    /// <summary>
    /// A closed connection is opened here and the behavior is set to CloseConnection, so closing
    /// the reader in the finally block also closes the connection it opened.
    /// </summary>
    protected override int FillPage(DbCommand command, int startRecord, int maxRecords)
    {
      CommandBehavior commBehavior = ExecuteCommBehavior;
      if (command.Connection != null && command.Connection.State == System.Data.ConnectionState.Closed)
      {
        command.Connection.Open();
        commBehavior = CommandBehavior.CloseConnection;
      }

      // The CacheGetSchemaTable override below is empty, so this call has no effect in this class.
      CacheGetSchemaTable();

      PgSqlDataReader pgSqlreader = ((PgSqlCommand)command).ExecutePageReader(commBehavior, startRecord, maxRecords);
      try
      {
        return ((PgSqlDataAdapter)DataAdapter).FillDataTable(this, pgSqlreader);
      }
      finally
      {
        pgSqlreader.Close();
      }   
    }

    #region Serialization

    /// <summary>
    /// Adds one property descriptor per leaf attribute, named by its dotted path, and recurses into
    /// nested row types; names already in the collection are left as they are.
    /// </summary>
    private void UpdatePropertyDescriptor(string path, PropertyDescriptorCollection properties, PgSqlAttributeCollection attributes)
    {
      for (int i = 0; i < attributes.Count; i++)
      {
        PgSqlAttribute attribute = attributes[i];

        string propertyName = path + attribute.Name;

        if (attribute.RowType == null)
        {
          if (properties[propertyName] == null)
          {
            Type propertyType;
            // A leaf attribute whose SqlType is Row but has no RowType is typed as int when
            // objectView is off, which is always the case on the path from AddPropertyDescriptor.
            if (objectView || attribute.SqlType != PgSqlType.Row)
              propertyType = PgSqlUtils.PgSqlTypeToType((int)attribute.SqlType, attribute.AllowDateTimeOffset);
            else
              propertyType = typeof(int);

            PropertyDescriptor prop = null;
            // A descriptor with the same name in propertyDescriptorsCache is reused before a new
            // RowViewPropertyDescriptor is made.
            if (propertyDescriptorsCache != null)
              prop = propertyDescriptorsCache.Find(propertyName, false);
            if (prop == null)
              prop = new RowViewPropertyDescriptor(propertyType, propertyName);
            properties.Add(prop);
          }
        }
        else
        {
          if (attribute.SqlType == PgSqlType.Row)
            UpdatePropertyDescriptor(propertyName + ".", properties, attribute.RowType.Attributes);
        }
      }      
    }

    /// <summary>
    /// With both options off, a column with a known row type is replaced by its virtual dotted
    /// properties; with split on, the PgSqlRow column is hidden because its data lives in real
    /// columns; otherwise the base descriptor is added.
    /// </summary>
    protected override void AddPropertyDescriptor(PropertyDescriptorCollection propertyDescriptors, DataColumn dataColumn)
    {
      if (!objectView && !splitObjects)
      {
        PgSqlRowType pgSqlRowType = (PgSqlRowType)pgSqlTypes[dataColumn.ColumnName];
        if (pgSqlRowType != null)
        {
          UpdatePropertyDescriptor(dataColumn.ColumnName + ".", propertyDescriptors, pgSqlRowType.Attributes);
          return;
        }
      }

      if (!objectView && splitObjects && (dataColumn.DataType == typeof(PgSqlRow)))
        return;
 
      base.AddPropertyDescriptor(propertyDescriptors, dataColumn);
    }
    #endregion

    #region Properties

    /// <summary>
    /// CheckDataAdapterCreated is called before the field is returned, so code that reads this
    /// property gets the adapter built by CreateDataAdapter.
    /// </summary>
    internal DbDataAdapter DataAdapter
    {
      get 
      {
        CheckDataAdapterCreated();
        return dataAdapter;
      }
    }

    private void ClearTableMapping()
    {
      TableMapping.DataSetTable = "";
      TableMapping.SourceTable = "";
      TableMapping.ColumnMappings.Clear();
    }

    internal object GetModifiedObjectTree(DbDataRowView rowView, object value, PropertyDescriptor property)
    {
      return MakeModifiedObjectTree(rowView, value, property);
    }

    /// <summary>
    /// Redeclared with a PostgreSQL type and designer attributes; the getter casts the base value,
    /// so a non-PgSqlConnection stored there would cause an InvalidCastException.
    /// </summary>
    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Behavior")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionEditor, Devart.Data.PostgreSql.Design", typeof(UITypeEditor))]
    [TypeConverter("Devart.Common.Design.ParentTypeConverter, Devart.Data.Design")]
    [DescriptionKey("DbTable_Connection")]
    [MergableProperty(false)]
    public new PgSqlConnection Connection
    {
      get
      {
        return (PgSqlConnection)base.Connection;
      }
      set
      {
        base.Connection = value;
      }
    }

    /// <summary>
    /// Same pattern for the command properties: typed casts over the base values, with designer
    /// editors attached.
    /// </summary>
    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Fill")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlCommandEditor, Devart.Data.PostgreSql.Design", typeof(UITypeEditor))]
    [TypeConverter("Devart.Common.Design.ParentTypeConverter, Devart.Data.Design")]
    [DescriptionKey("DbTable_SelectCommand")]
    [MergableProperty(false)]
    public new PgSqlCommand SelectCommand
    {
      get
      {
        return (PgSqlCommand)base.SelectCommand;
      }
      set
      {
        base.SelectCommand = value;
      }
    }

    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Update")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlCommandEditor, Devart.Data.PostgreSql.Design", typeof(UITypeEditor))]
    [TypeConverter("Devart.Common.Design.ParentTypeConverter, Devart.Data.Design")]
    [DescriptionKey("DbTable_InsertCommand")]
    [MergableProperty(false)]
    public new PgSqlCommand InsertCommand
    {
      get
      {
        return (PgSqlCommand)base.InsertCommand;
      }
      set
      {
        base.InsertCommand = value;
      }
    }

    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Update")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlCommandEditor, Devart.Data.PostgreSql.Design", typeof(UITypeEditor))]
    [TypeConverter("Devart.Common.Design.ParentTypeConverter, Devart.Data.Design")]
    [DescriptionKey("DbTable_UpdateCommand")]
    [MergableProperty(false)]
    public new PgSqlCommand UpdateCommand
    {
      get
      {
        return (PgSqlCommand)base.UpdateCommand;
      }
      set
      {
        base.UpdateCommand = value;
      }
    }

    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Update")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlCommandEditor, Devart.Data.PostgreSql.Design", typeof(UITypeEditor))]
    [TypeConverter("Devart.Common.Design.ParentTypeConverter, Devart.Data.Design")]
    [DescriptionKey("DbTable_DeleteCommand")]
    [MergableProperty(false)]
    public new PgSqlCommand DeleteCommand
    {
      get
      {
        return (PgSqlCommand)base.DeleteCommand;
      }
      set
      {
        base.DeleteCommand = value;
      }
    }

    [Category("Mapping")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlDataTableMappingEditor, Devart.Data.PostgreSql.Design", typeof(UITypeEditor))]
    [TypeConverter("Devart.Common.Design.DataTableMappingConverter, Devart.Data.Design")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DescriptionKey("DbTable_TableMapping")]
    [MergableProperty(false)]
    public new DataTableMapping TableMapping
    {
      get
      {
        return base.TableMapping;
      }
    }

    /// <summary>
    /// Changing ObjectView or SplitObjects does not rebuild existing columns; the values are read
    /// during fill, update, new-row setup and binding.
    /// </summary>
    [DefaultValue(true)]
    [Category("Fill")]
    [DescriptionKey("PgSqlDataTable_ObjectView")]
    public bool ObjectView
    {
      get
      {
        return objectView;
      }
      set
      {
        objectView = value;
      }
    }

    [Category("Fill")]
    [DefaultValue(false)]
    [DescriptionKey("PgSqlDataTable_SplitObjects")]
    public bool SplitObjects
    {
      get
      {
        return splitObjects;
      }
      set
      {
        splitObjects = value;
      }
    }

    /// <summary>
    /// Backing delegate raised by OnRowUpdating; callers reach it through the RowUpdating event.
    /// </summary>
    PgSqlRowUpdatingEventHandler rowUpdating;

    [DescriptionKey("DbDataAdapter_RowUpdating")]
    public event PgSqlRowUpdatingEventHandler RowUpdating
    {
      add
      {
        this.rowUpdating += value;           
      }
      remove
      {
        this.rowUpdating -= value;           
      }
    }

    PgSqlRowUpdatedEventHandler rowUpdated;

    [DescriptionKey("DbDataAdapter_RowUpdated")]
    public event PgSqlRowUpdatedEventHandler RowUpdated
    {
      add
      {
        this.rowUpdated += value;
      }
      remove
      {
        this.rowUpdated -= value;
      }
    }

    //internal properties
    internal bool HasComplexFields
    {
      set
      {
        this.hasComplexFields = value;
      }
    }

    /// <summary>
    /// Exposes the reader-ordinal-to-column map built while columns are created.
    /// </summary>
    internal Hashtable ReaderMappings
    {
      get
      {
        return readerMappings;
      }
    }
    #endregion

    #region Schema

    /// <summary>
    /// Runs the schema cache hook before the base executes the command.
    /// </summary>
    protected override void ExecuteCommand()
    {
      CacheGetSchemaTable();
      base.ExecuteCommand();
    }

    /// <summary>
    /// Left empty: the schema is not pre-read here but fetched on demand by GetSchemaTable.
    /// </summary>
    protected override void CacheGetSchemaTable()
    {
    }

    /// <summary>
    /// Returns the cached schema table; on a miss it is read from the open reader, or else from a
    /// SchemaOnly execution of SelectCommand when the behavior requests KeyInfo, and stays null
    /// when neither applies.
    /// </summary>
    protected override DataTable GetSchemaTable()
    {
      if (schemaTable == null)
      {
        if (reader != null)
          schemaTable = reader.GetSchemaTable();
        else if (SelectCommand != null &&
          SelectCommand.Connection != null &&
          (ExecuteCommBehavior & CommandBehavior.KeyInfo) == CommandBehavior.KeyInfo)
        {
          // A connection opened just to read the schema is closed again once the read is done.
          bool needOpen = SelectCommand.Connection.State == System.Data.ConnectionState.Closed;
          if (needOpen) 
            SelectCommand.Connection.Open();
          try
          {
            using (PgSqlDataReader pgsqlreader = SelectCommand.ExecuteReader(ExecuteCommBehavior | CommandBehavior.SchemaOnly | CommandBehavior.SequentialAccess))
              schemaTable = pgsqlreader.GetSchemaTable();
          }
          catch
          {
            if (needOpen)
              currenSelectCommand.Connection.Close();
            throw;
          }
          if (needOpen)
            SelectCommand.Connection.Close();
        }

        // Only on the first fetch after the cache is cleared, and only with a reader open, does
        // the command builder receive the reader so update commands can use its schema.
        if (CachedUpdateSchema && reader != null)
          ((PgSqlUpdateCommandBuilder)CommandBuilderInternal).SetUpdateCommandsSchema(reader);
      }
      return schemaTable;
    }

    /// <summary>
    /// The command builder keeps its own schema copy, which is cleared along with the table's so
    /// the two caches cannot disagree; before an adapter exists there is no builder to clear.
    /// </summary>
    protected override void ClearSchemaTableCache()
    {
      base.ClearSchemaTableCache();

      if (commandBuilder != null)
        ((PgSqlUpdateCommandBuilder)commandBuilder).ClearUpdateCommandsSchema();
    }

    #endregion

    #region Update

    /// <summary>
    /// The update properties are typed redeclarations that pass straight to the base, adding only
    /// category, editor and description attributes.
    /// </summary>
    [Category("Update")]
    [DefaultValue("")]
    [Editor("Devart.Common.Design.DbDataTableUpdatingTableEditor, Devart.Data.Design", typeof(UITypeEditor))]
    [DescriptionKey("DbDataTable_UpdatingTable")]
    public new string UpdatingTable
    {
      get
      {
        return base.UpdatingTable;
      }
      set
      {
        base.UpdatingTable = value;
      }
    }

    [Category("Update")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlDataTableKeyFieldsEditor, Devart.Data.PostgreSql.Design", typeof(UITypeEditor))]
    [MergableProperty(false)]
    [DescriptionKey("DbDataTable_KeyFields")]
    public new string UpdatingKeyFields
    {
      get
      {
        return base.UpdatingKeyFields;
      }
      set
      {
        base.UpdatingKeyFields = value;
      }
    }

    [Category("Update")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlDataTableUpdatingFieldsEditor, Devart.Data.PostgreSql.Design", typeof(UITypeEditor))]
    [DescriptionKey("DbDataTable_UpdatingFields")]
    public new string UpdatingFields
    {
      get
      {
        return base.UpdatingFields;
      }
      set
      {
        base.UpdatingFields = value;
      }
    }

    [DefaultValue(Common.RefreshRowMode.None)]
    [Category("Update")]
    [DescriptionKey("PgSqlDataTable_RefreshMode")]
    public new Devart.Common.RefreshRowMode RefreshMode
    {
      get
      {
        return base.RefreshMode;
      }
      set
      {
        base.RefreshMode = value;
      }
    }

    [Category("Update")]
    [Editor("Devart.Data.PostgreSql.Design.PgSqlDataTableRefreshingFieldsEditor, Devart.Data.PostgreSql.Design", typeof(UITypeEditor))]
    public new string RefreshingFields
    {
      get
      {
        return base.RefreshingFields;
      }
      set
      {
        base.RefreshingFields = value;
      }
    }

    #endregion
  }
}
