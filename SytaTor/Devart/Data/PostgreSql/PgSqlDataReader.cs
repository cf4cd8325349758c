using System;
using System.Collections;
using System.Text;
using Devart;
using System.Data;
using Devart.Common;
using Devart.Data;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Implementation of <b>IDataReader</b> interface for PostgreSQL client.
	/// </summary>
	/// <remarks>
	/// Overview of the class: <see cref="PostgreSql.PgSqlDataReader"/>.
	/// <para>
	/// No public constructor is available for this class.
	/// To create a new instance of <b>PgSqlDataReader</b>,
	/// use <see cref="PgSqlCommand.ExecuteReader()"/> method of <see cref="PgSqlCommand"/> class.
	/// </para>
	/// <para>
	/// It is recommended to always use the <b>Close</b> method when you have finished using the IDataReader object to avoid errors.
	/// </para>
	/// <para>
	/// Although the Dispose method closes the IDataReader object, it is recommended to explicitly call the Close method.
	/// </para>
	/// </remarks>
	public class PgSqlDataReader : DbDataReaderBase, IDataReader
	{
		private const int			OidTypeOid = 26;
		private const int			OidVectorTypeOid = 30;
		private const int			OidArrayTypeOid = 1028;
		private const int			IntervalCompatibleOid = 10000;
		private const int			OidVectorCompatibleOid = 10001;

		private PgSqlConnection		connection;
		private ConnectionContext	clientConnection;
		private CommandInfo			resultSet;
		
		private ArrayList			resultSchemas;
		private int					recordsAffected;
		private int					currentRow;
		private int					fetchSize;
		private string				commandText;
		private CommandType			commandType;
		private string[]			cursorNames;

		private WeakReference		command;
		private ColumnReader[]		columnValueTypes;

		private bool				beginOfData = true;
		private bool				closeCalled;
		private bool				firstTime = true;
		private int					internalFetchSize;
		

		// ReadSequential info
		private long				dataOffset;
		/// <summary>
		/// Sequential-read state for the current column. dataLength -1 means the length of the
		/// column is not yet known, and currentColumnLength -2 means its size has not been read
		/// from the stream; ResetSeiesInfo restores both markers.
		/// </summary>
		private long				dataLength = -1;
		private int					currentColumnIndex;
		/// <summary>
		/// -2 means the column size header has not been read yet. -1, as returned by SizeOf, marks
		/// a NULL value, and any other value is the byte length of the column.
		/// </summary>
		private int					currentColumnLength = -2;

		/// <summary>
		/// The command is held only weakly, so the reader does not keep it alive. Settings the
		/// reader needs are copied out here.
		/// </summary>
		internal PgSqlDataReader(PgSqlCommand command, CommandInfo resultSet, CommandBehavior behavior) 
            : base(behavior)
		{
			this.commandText = command.CommandText;
			this.resultSet = resultSet;
			this.commandType = command.CommandType;
			this.fetchSize = command.FetchSize;
			this.connection = command.Connection;
			this.clientConnection = connection.GetInnerConnection();
			this.resultSchemas = new ArrayList();
			this.currentRow = -1;
			this.command = new WeakReference(command, false);
		}

		/// <summary>
		/// Readers made straight from a connection context have no PgSqlConnection. Failover,
		/// key-info queries and catalog names that use the connection do not apply to them.
		/// </summary>
		internal PgSqlDataReader(ConnectionContext clientConnection, CommandInfo resultSet)	
            : base(CommandBehavior.Default)
		{
			this.resultSet = resultSet;
			this.fetchSize = 100;
			this.connection = null;
			this.clientConnection = clientConnection;
			this.resultSchemas = new ArrayList();
			this.currentRow = -1;
		}

		~PgSqlDataReader()
		{
			Dispose(false);
		}

		void IDisposable.Dispose()
		{
			Dispose(true);
		}


		internal PgSqlConnection Connection
		{
			get { return this.connection; }
		}

		internal CommandInfo ResultSet
		{
			get { return this.resultSet; }
		}

		private void CheckColumnIndex(int columnIndex)
		{
			if (closed)
				throw new InvalidOperationException(string.Format(ErrorMessages.GetString("DataReaderClosed"), "access column"));
			if ((this.resultSet == null) || 
				(columnIndex >= this.resultSet.GetFieldCount()))
				throw new IndexOutOfRangeException();
		}

		private void CheckColumnIndex(int columnIndex, string operation)
		{
			if (closed)
				throw new InvalidOperationException(string.Format(ErrorMessages.GetString("DataReaderClosed"), operation));
			if ((this.resultSet == null) || 
				(columnIndex >= this.resultSet.GetFieldCount()))
				throw new IndexOutOfRangeException();
			if ((this.resultSet == null) || 
				(this.resultSet.IsEmpty()))
				throw new InvalidOperationException(ErrorMessages.GetString("DataReaderNoData"));
		}

		internal void ReadFirstBatch()
		{
			FetchResults(0);
		}

		/// <summary>
		/// Prepares fetching and receives results of the batch.
		/// </summary>
		/// <param name="fetchSize">Count of rows to fetch in batch.</param>
		internal void FetchResults(int fetchSize)
		{
			try
			{
                // Fetch settings are fixed only on the first fetch of an unprepared result set. A
                // prepared result set keeps its earlier values, apart from the row count set
                // below.
                if (!this.resultSet.IsPrepared())
                {
                    this.internalFetchSize = 0;

					if (this.resultSet.IsFetchAll())
						this.fetchSize = 0;
					else
						this.fetchSize = fetchSize;

					// SchemaOnly needs only column descriptions, so text format and a single row
					// are requested.
					if (IsCommandBehavior(CommandBehavior.SchemaOnly))
					{
						this.resultSet.SetBinary(false);
						this.fetchSize = 1;

						resultSet.SetRowsFetching(1);
					}
                }

				this.resultSet.SetRowsFetching(this.fetchSize);
	
				this.resultSet.SetSequentialAccess(IsSequentialAccess());
				this.resultSet.ReceiveResultsIfNeed();
			}
			catch (Exception ex)
			{
				this.resultSet.GetClientConnection().CheckError();
				// CheckError runs first so that an error from the connection is raised in
				// preference to the original exception. Only if it does not throw is the original
				// rethrown. Because this uses "throw ex", the stack trace restarts here.
				throw ex;
			}
            // Column readers are rebuilt after every fetch, because the descriptions arrive
            // together with the results.
            columnValueTypes = CreateColumnTypes(resultSet.GetColumnDescriptions());

			this.recordsAffected = this.resultSet.GetRecordsAffected();
			this.closed = false;
            this.beginOfData = false;
		}

		/// <summary>
		/// Returns whether columns are read sequentially.
		/// </summary>
		private bool IsSequentialAccess()
		{
			// SchemaOnly returns no rows, so sequential access is switched off for it even when
			// requested.
			return IsCommandBehavior(CommandBehavior.SequentialAccess) && !IsCommandBehavior(CommandBehavior.SchemaOnly);
		}

		private ColumnReader[] CreateColumnTypes(FieldDescriptor[] columns)
		{
			ColumnReader[] columnValueTypes = null;

			if (columns != null)
			{
				// Plain string comparison on the zero-padded version string, for example "09.04"
				// >= "08.01". It relies on ServerVersionString always producing a two-digit major
				// part.
				bool compatiblePgSql85 = connection != null && connection.InnerConnection.ServerVersion() != null && string.Compare(connection.InnerConnection.ServerVersionString(), "08.01") >= 0;

				columnValueTypes = new ColumnReader[columns.Length];
				for (int i = 0; i < columns.Length; i++)
				{
					if (compatiblePgSql85)
					{
						// On these servers, oidvector and oid[] columns are read with one shared
						// compatible reader, and interval with another. The column descriptor is
						// rewritten in place, so later GetColumn calls see the substituted oid.
						if (columns[i].typeOid == OidVectorTypeOid || columns[i].typeOid == OidArrayTypeOid)
							columns[i].typeOid = OidVectorCompatibleOid;
						else if (columns[i].typeOid == (int)PgSqlType.Interval)
							columns[i].typeOid = IntervalCompatibleOid;
					}
					// formatCode 0 marks text format. Any other format code makes the reader
					// decode the value as binary.
					columnValueTypes[i] = ColumnReader.Create(connection, TypeMapper.FindByValue(columns[i].typeOid, connection)
					    , columns[i].sourceTypeOid, columns[i].formatCode == 0, clientConnection);
				}
			}
			return columnValueTypes;
		}

		internal void ResetRowIndex()
		{
			this.currentRow = -1;
		}

        /// <summary>
        /// Closes reader, if underlying PgSqlCommand was created via PgSqlCommand.ExecuteReader(CommandBehavior.CloseConnection) - also closes connection.
        /// Otherwise just releases all reader resources allowing to create new reader in PgSqlConnection.
        /// </summary>
		public override void Close()
		{
            // Row state is reset even on a second Close, so that reads after Close see no current
            // row.
            columnValueTypes = null;
			this.currentRow = -1;
			this.beginOfData = true;

			// closed is also set once the rows are read; Close releases the reader once.
			if (closeCalled)
				return;

			this.closeCalled = true;
			this.closed = true;

			if (this.resultSet != null)
				this.resultSet.Dispose();

            if (connection != null)
            {
                connection.CloseReader(this);

                // Guard against user closing wrong reader with CommandBehavior.CloseConnection
                if (IsCommandBehavior(CommandBehavior.CloseConnection))
                    connection.Close();
            }
            else
            {
                // A reader created without a PgSqlConnection belongs to the inner connection's
                // cache, so it is released there instead.
                if (clientConnection != null)
                    clientConnection.CloseCachedReader();
            }
        }

		/// <summary>
		/// Advances the reader to the next record.
		/// <para>
		/// Overrides <see cref="System.Data.IDataReader.Read"/>.
		/// </para>
		/// </summary>
		/// <returns><b>true</b> if there are more rows; otherwise, <b>false</b>.</returns>
		public override bool Read()
		{
			if (this.Connection != null)
			{
				// On read we have to mark connection as busy during fetching next record.
				using (Connection.LocalFailoverManager.StartUse())
				{
					return ReadInternal();
				}
			}
			else
			{
				return ReadInternal();
			}
		}

		/// <summary>
		/// Reads the next row.
		/// </summary>
		/// <returns></returns>
		private bool ReadInternal()
		{
			// SchemaOnly readers never expose rows.
			if ((this.CommandBehavior & CommandBehavior.SchemaOnly) != 0)
			{
				return false;
			}

			if (IsSequentialAccess())
			{
				// Each new row in sequential mode starts again at column 0 with an unread size
				// header.
				this.currentColumnIndex = 0;
				ResetSeiesInfo();
			}

			bool hasData = false;

			try
			{
				base.Read();

				if (this.resultSet.IsEmpty())
					return false;

				// If we have prefetched record in the buffer.
				if (this.currentRow < resultSet.GetRecordsReceived() - 1)
				{
					this.currentRow++;
					hasData = true;
				}
				else if (IsSequentialAccess() && (firstTime || resultSet.HasMoreRows()))
				{
					hasData = true;
				}
				else if (this.resultSet.IsFetchAll())
				{
					hasData = false;
				}
				// We need to fetch more rows.
				else
				{
					int curFetchSize = this.fetchSize;
					// If fetch size is not defined
					if (curFetchSize == 0)
					{
						this.internalFetchSize++;
						curFetchSize = this.internalFetchSize * 100;

						if (curFetchSize > 1000)
							curFetchSize = 1000;
					}

					// After a refetch the buffer holds only the new batch, so the row index
					// restarts at its first row.
					currentRow = 0;
					this.resultSet.SetRowsFetching(curFetchSize);
					try
					{
						hasData = this.resultSet.ReceiveRow();
					}
					catch (PgSqlException ex)
					{
						// SQLSTATE 34000 (invalid cursor name) is treated as the end of data
						// rather than as an error.
						if (ex.Error.ErrorCode == "34000")
							// error with code 34000 has a message "invalid cursor name"
							hasData = false;
						else
							throw;
					}
				}
			}
		    catch (Exception ex)
			{
				// Every failure is reported to the monitor and to the connection's error check
				// before failover events run. The exception is then rethrown unchanged.
				PgSqlMonitor.Enter(ex, this.clientConnection);
				PgSqlException pgSqlEx = ex as PgSqlException;
				this.clientConnection.CheckError(ex);
				if (Connection != null)
				{
					Connection.LocalFailoverManager.DoLocalFailoverEvent(this, ConnectionLostCause.Reading, RetryMode.Automatic, ex);
					if (pgSqlEx != null)
						connection.OnError(this, pgSqlEx.Error);
				}
				throw;
			}

			// If read successful.
			this.closed = !hasData;
			// firstTime only affects the first sequential Read of each result set; NextResult sets
			// it again.
			this.firstTime = false;
			return hasData;
		}

		/// <summary>
		/// Advances the reader to the next result set, if many selects have returned.
		/// <para>
		/// Overrides <see cref="System.Data.IDataReader.NextResult"/>.
		/// </para>
		/// </summary>
		/// <returns><b>true</b> if there are more result sets; otherwise, <b>false</b>.</returns>
		public override bool NextResult()
		{
			if (this.Connection != null)
			{
				// On read we have to mark connection as busy during fetching next result set.
				using (Connection.LocalFailoverManager.StartUse())
				{
					return NextResultInternal();
				}
			}
			else
			{
				return NextResultInternal();
			}
		}

		/// <summary>
		/// Gets next result set from underlying batch.
		/// </summary>
		/// <returns></returns>
		private bool NextResultInternal()
		{
			// base.NextResult runs before the result set moves forward, so the base class resets
			// its own state first.
			base.NextResult();
			
			try 
			{
				bool hasData = this.resultSet.NextResult();

				if (hasData)
				{
					this.closed = false;
					this.firstTime = true;
					this.currentRow = -1;

                    // Each result set has its own column descriptions, so the readers must be
                    // rebuilt here.
                    this.columnValueTypes = CreateColumnTypes(resultSet.GetColumnDescriptions());
				}
			
				return hasData;
			}
			catch (Exception ex)
			{
				if (Connection != null)
				{
					Connection.LocalFailoverManager.DoLocalFailoverEvent(this, ConnectionLostCause.Reading, RetryMode.Automatic, ex);
					if (ex is PgSqlException)
						connection.OnError(this, ((PgSqlException)ex).Error);
				}
				throw;
			}
		}

		/// <summary>
		/// Returns <b>DataTable</b> that describes the column metadata of the <b>PgSqlDataReader</b>.
		/// <para>
		/// Overrides <see cref="System.Data.IDataReader.GetSchemaTable"/>.
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// If type of command is CommandType.StoredProcedure, the server returns 
		/// an empty result set. So the client gets schema from internal command text (procedure name)
		/// or from command.CommandText based on PgSqlRead.
		/// </para>
		/// </remarks>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <returns>A <see cref="DataTable"/> that describes the column metadata.</returns>
		public override DataTable GetSchemaTable()
		{
			return BuildSchemaTable(true);
		}

        internal DataTable BuildSchemaTable(bool loadSchemaInfo)
		{
			// Schema tables are cached per result number in resultSchemas. This works only because
			// they are added in result order, one per result, at the end of this method.
			if (resultSchemas.Count > resultSet.GetResultNumber())
				return (DataTable)resultSchemas[resultSet.GetResultNumber()];

			DataTable schemaTable = new DataTable("SchemaTable");
			DataColumnCollection columns = schemaTable.Columns;

			DataColumn ColumnName = columns.Add(SchemaTableColumn.ColumnName, typeof(string));
			DataColumn ColumnOrdinal = columns.Add(SchemaTableColumn.ColumnOrdinal, typeof(int));
			DataColumn ColumnSize = columns.Add(SchemaTableColumn.ColumnSize, typeof(int));
			DataColumn NumericPrecision = columns.Add(SchemaTableColumn.NumericPrecision, typeof(short));
			DataColumn NumericScale = columns.Add(SchemaTableColumn.NumericScale, typeof(short));
			DataColumn DataType = columns.Add(SchemaTableColumn.DataType, typeof(object));
			DataColumn ProviderType = columns.Add(SchemaTableColumn.ProviderType, typeof(int));
			DataColumn IsLong = columns.Add(SchemaTableColumn.IsLong, typeof(bool));
			DataColumn AllowDBNull = columns.Add(SchemaTableColumn.AllowDBNull, typeof(bool));
			DataColumn IsReadOnly = columns.Add(SchemaTableOptionalColumn.IsReadOnly, typeof(bool));
			DataColumn IsRowVersion = columns.Add(SchemaTableOptionalColumn.IsRowVersion, typeof(bool));
			DataColumn IsUnique = columns.Add(SchemaTableColumn.IsUnique, typeof(bool));
			DataColumn IsKey = columns.Add(SchemaTableColumn.IsKey, typeof(bool));
			DataColumn IsAutoIncrement = columns.Add(SchemaTableOptionalColumn.IsAutoIncrement, typeof(bool));
			DataColumn BaseSchemaName = columns.Add(SchemaTableColumn.BaseSchemaName, typeof(string));
			DataColumn BaseCatalogName = columns.Add(SchemaTableOptionalColumn.BaseCatalogName, typeof(string));
			DataColumn BaseTableName = columns.Add(SchemaTableColumn.BaseTableName, typeof(string));
			DataColumn BaseColumnName = columns.Add(SchemaTableColumn.BaseColumnName, typeof(string));
			DataColumn IsExpression = columns.Add(SchemaTableColumn.IsExpression, typeof(bool));
			columns.Add(SchemaTableColumn.IsAliased, typeof(string));
			DataColumn DefaultValue = columns.Add(SchemaTableOptionalColumn.DefaultValue, typeof(string));
			DataColumn ProviderSpecificDataType = columns.Add(SchemaTableOptionalColumn.ProviderSpecificDataType, typeof(Type));

			PgSqlSelectStatement select = new PgSqlSelectStatement();
			SelectTableCollection tables = null;
			SelectColumnCollection columnsOnly = null;

			string version = clientConnection.ServerVersionString();

			// For non-text commands the command text holds qualified object names.
			if (commandType != CommandType.Text)
			{
				// For non-text commands, the command text is split on ';' and each part is taken
				// as the object name for the result with the same index.
				if (cursorNames == null)
					cursorNames = commandText.Split(new char[1]{';'});

				if (cursorNames == null)
					return null;

				tables = new SelectTableCollection(select, "from ");
				columnsOnly = new SelectColumnCollection(select, "select ", true);

				if (cursorNames[resultSet.GetResultNumber()] == null)
					return null;

				// For a name like "a.b.c", only the last two parts are used, as schema and table.
				string[] qualifiedName = cursorNames[resultSet.GetResultNumber()].Split('.');
				SelectTable t = new SelectTable(null, null, null);
				SelectColumn c = new SelectColumn(string.Empty, null, null, null, string.Empty, null, 0, 0);

				if (qualifiedName.Length == 1)
					t.Name = PgSqlUtils.UnQuoteName(qualifiedName[0]);
				else
				{
					t.Schema = PgSqlUtils.UnQuoteName(qualifiedName[qualifiedName.Length - 2]);
					t.Name = PgSqlUtils.UnQuoteName(qualifiedName[qualifiedName.Length - 1]);
					c.Schema = t.Schema;
				}
				t.Alias = t.Alias;
				c.Table = t.Name;
				c.Name = "*";
		
				tables.Add(t);
				columnsOnly.Add(c);
			}
			else		
			{
				PgSqlSelectStatement sel = null;

				// FETCH, WITH and EXECUTE statements are not parsed. Key info therefore comes only
				// from the result columns, handled further below.
				if (!(commandText.StartsWith("FETCH ALL FROM ", StringComparison.InvariantCultureIgnoreCase) ||
					commandText.TrimStart(new char[] {}).StartsWith("WITH ", StringComparison.InvariantCultureIgnoreCase) ||
					commandText.TrimStart(new char[] {}).StartsWith("EXECUTE ", StringComparison.InvariantCultureIgnoreCase)))
				{
					if (cursorNames == null)
						LoadCommandStatements();

				    if (cursorNames == null)
						return null;

					string text = cursorNames[resultSet.GetResultNumber()];
					try
					{
                        // A parse failure only means no table information is available. The schema
                        // then falls back to the result column descriptions.
                        if (commandType != CommandType.StoredProcedure)
                            sel = PgSqlSelectStatement.Parse(text, ParserBehavior.All);
                        else
                            sel = null;
					}
                    catch
                    {
                        sel = null;
                    }
				}
				if (sel != null)
				{
					tables = sel.Tables;
					columnsOnly = sel.Columns;

					//Lowercase only non-quoted tables
					for (int i = 0; i < tables.Count; i++)
					{
						if ((PgSqlUtils.IsQuoted(tables[i].Name) || tables[i].Name == null)) 
							tables[i].Name = PgSqlUtils.UnQuoteName(tables[i].Name);
						else
							tables[i].Name = tables[i].Name.ToLower();

						if ((PgSqlUtils.IsQuoted(tables[i].Schema) || tables[i].Schema == null)) 
							tables[i].Schema = PgSqlUtils.UnQuoteName(tables[i].Schema);
						else
							tables[i].Schema = tables[i].Schema.ToLower();

						if ((PgSqlUtils.IsQuoted(tables[i].Alias) || tables[i].Alias == null)) 
							tables[i].Alias = PgSqlUtils.UnQuoteName(tables[i].Alias);
						else
							tables[i].Alias = tables[i].Alias.ToLower();

						if ((PgSqlUtils.IsQuoted(tables[i].Database) || tables[i].Database == null)) 
							tables[i].Database = PgSqlUtils.UnQuoteName(tables[i].Database);
						else
							tables[i].Database = tables[i].Database.ToLower();
					}

					for (int i = 0; i < columnsOnly.Count; i++)
					{
						if ((PgSqlUtils.IsQuoted(columnsOnly[i].Name) || columnsOnly[i].Name == null))
							columnsOnly[i].Name = PgSqlUtils.UnQuoteName(columnsOnly[i].Name);
						else
							columnsOnly[i].Name = columnsOnly[i].Name.ToLower();

						if ((PgSqlUtils.IsQuoted(columnsOnly[i].Schema) || columnsOnly[i].Schema == null)) 
							columnsOnly[i].Schema = PgSqlUtils.UnQuoteName(columnsOnly[i].Schema);
						else
							columnsOnly[i].Schema = columnsOnly[i].Schema.ToLower();

						if ((PgSqlUtils.IsQuoted(columnsOnly[i].Alias) || columnsOnly[i].Alias == null)) 
							columnsOnly[i].Alias = PgSqlUtils.UnQuoteName(columnsOnly[i].Alias);
						else
							columnsOnly[i].Alias = columnsOnly[i].Alias.ToLower();

						if ((PgSqlUtils.IsQuoted(columnsOnly[i].Database) || columnsOnly[i].Database == null)) 
							columnsOnly[i].Database = PgSqlUtils.UnQuoteName(columnsOnly[i].Database);
						else
							columnsOnly[i].Database = columnsOnly[i].Database.ToLower();
					}

					// Can't do anything because information about schema is unavaliable
					if (sel.Tables.Count == 0 || sel.Columns.Count == 0)
					{
						tables = null;
						columnsOnly = null;
					}
				}
			}

			// Key information is queried from the catalog only when KeyInfo was requested, tables
			// are known and the server is 7.3 or later. Stored procedures are skipped.
			if(IsCommandBehavior(CommandBehavior.KeyInfo) && tables != null &&
				version.CompareTo("07.03") >= 0 && commandType != CommandType.StoredProcedure)		
			{
				// Try get info using SQL.

				#region Try get info using SQL.
				const string sqlFormatBeforePgSql_7_3 = 
					"SELECT " + 
					"DISTINCT " + 
					"a.attname as fieldname, " + 
					"a.attnum  as fieldordinal, " + 
					"a.atttypid as datatype, " + 
					"a.atttypmod as fieldmod," + 
					"a.attnotnull as isnull, " + 
					"c.relname as tablename, " +
					"n.nspname as schema,  " +
					"false as iskey, " +
					"false as isunique, " +
					"d.adsrc  as defvalue, " +
					"a.atttypid as basetype  " + 
					"FROM " +
					"pg_namespace n inner join pg_class c " +
					" on c.relnamespace = n.oid " +
					"inner join pg_attribute a on c.oid = a.attrelid " +
					"left join pg_attrdef d on d.adrelid = a.attrelid and d.adnum =a.attnum  " + 
					"WHERE " +
					" a.attisdropped = false " +
					" AND c.relkind = 'r' " +
					" AND a.attnum > 0 AND ";

				const string sqlFormatAfterPgSql_7_3 =
					"SELECT " + 
					"c.relname, " + 
					"i.indkey, " + 
					"i.indisprimary, " + 
					"i.indisunique\n" + 
					"FROM " + 
					"pg_class c " + 
					"INNER JOIN pg_index i " + 
					"ON i.indrelid = c.oid\n" + 
					"WHERE "; 

				const string sqlFormatAfterPgSql_7_4 = 
					"SELECT " +
					"a.attname as fieldname, " + 
					"a.attnum  as fieldordinal, " + 
					"a.atttypid as datatype, " + 
					"a.atttypmod as fieldmod, " + 
					"a.attnotnull as isnull, " +
					"c.relname as tablename,"+
					"n.nspname as schema, " + 
					"CASE WHEN exists(select null from pg_constraint c1 where c1.conrelid = c.oid and c1.contype = 'p' " +
					"and a.attnum = ANY (c1.conkey)) THEN true ELSE false END as iskey, " + 
					"CASE WHEN exists(select null from pg_constraint c1 where c1.conrelid = c.oid and c1.contype = 'u' " +
					"and a.attnum = ANY (c1.conkey)) THEN true ELSE false END as isunique, " +
					"pg_get_expr(d.adbin, d.adrelid) as defvalue, " + 
					"CASE WHEN t.typtype = 'd' THEN t.typbasetype ELSE a.atttypid END as basetype " +
					"FROM   " +
					"pg_namespace n inner join pg_class c " +
					" on c.relnamespace = n.oid " +
					"inner join pg_attribute a on c.oid = a.attrelid " +
					" left join pg_attrdef d on d.adrelid = a.attrelid and d.adnum =a.attnum " + 
					" left join pg_type t on t.oid = a.atttypid  " + 
					"WHERE " +
					" a.attisdropped = false AND c.relkind = 'r' " +
					" AND a.attnum > 0 AND ";

				StringBuilder sql;
				// Servers before 7.4 get the simpler query. Key and unique flags are then filled
				// in by the second index query further below.
				if (string.Compare(version, "07.04") < 0)
					sql = new StringBuilder(sqlFormatBeforePgSql_7_3);
				else
					sql = new StringBuilder(sqlFormatAfterPgSql_7_4);

				const string tablefilter = "(c.relname LIKE '{0}' AND n.nspname LIKE {1})";
				string filter = String.Empty;			
	
				for (int i = 0; i < tables.Count; i++)
				{
					SelectTable table = tables[i];

					// A table without a schema is matched against the session's current_schema().
					string schemaFilter = Utils.IsEmpty(table.Schema) ? "current_schema()" : "'" + EscapeLiteral(table.Schema) + "'";

                    if (filter != String.Empty)
						filter += " OR ";

				    // Table and schema names are placed in SQL literals, so quotes are doubled.
				    // LIKE wildcard characters in names are not escaped.
				    filter += String.Format(tablefilter, EscapeLiteral(table.Name), schemaFilter);
				}

				// For metadata sorting
				filter = "(" + filter + ") ORDER BY tablename, fieldordinal;";

				sql.Append(filter);

				// The catalog query may run on a clone when the connection is busy with this
				// reader's own results.
				PgSqlConnection clonedConnection = PgSqlUtils.GetCloneIfConnectionIsBusy(connection);

				PgSqlDataAdapter clonedDataAdapter = null;
				PgSqlCommand clonedCommand = null;
				DataTable metaInfo = null;

				ConnectionState lastState = clonedConnection.State;

				try 
				{
					if (clonedConnection.State != ConnectionState.Open)
						clonedConnection.Open();
		
					clonedCommand = clonedConnection.CreateCommand();		
					clonedCommand.CommandText = sql.ToString();
		
					clonedDataAdapter = new PgSqlDataAdapter(clonedCommand);
		
					metaInfo = new DataTable();
					metaInfo.CaseSensitive = true;
		
					clonedCommand.Prepare();
					clonedDataAdapter.Fill(metaInfo);
				}
				catch
				{
					return schemaTable;
				}
				finally
				{
					// The command, adapter and clone are disposed here only for 7.4 and later.
					// Older servers still need the command for the index query further below and
					// dispose it there.
					if (string.Compare(version, "07.04") >= 0)
					{
						if (clonedDataAdapter != null)
							clonedDataAdapter.Dispose();
						if (clonedCommand != null)
							clonedCommand.Dispose();

						clonedConnection.State = lastState;
						clonedConnection = null;
					}
				}

				int ordinal = 0;

				// Processing information for columns from table filter.
				for (int i = 0; i < columnsOnly.Count; i++)
				{
					SelectColumn column = columnsOnly[i];
					DataRow[] foundRows = null;

					// Support * in select list
					if (column.Name == "*")
					{
						string selectfilter = "";
						if (column.Table == "")
						{
							// All fields in all tables
							foreach (SelectTable t in tables)
							{
								if (selectfilter != "")
									selectfilter += " OR ";

								// Table names go into a DataTable filter without quote escaping.
								selectfilter += String.Format("tablename = '{0}'", t.Name);
							}
						}
						else
						{
							// Only fields in nominated table
							foreach (SelectTable t in tables)
							{
								// A qualified '*' matches its table by alias or by name, ignoring
								// case; the first match wins.
								if (string.Compare(t.Alias, column.Table, true) == 0 || string.Compare(t.Name, column.Table, true) == 0)
								{
									selectfilter = String.Format("tablename = '{0}'", t.Name);
									break;
								}
							}
						}
						foundRows = metaInfo.Select(selectfilter);
					}
					else
					{
						// Column names go into a DataTable filter without quote escaping.
						string selectfilter = String.Format("fieldname = '{0}'", column.Name);
						if (!Utils.IsEmpty(column.Table))
						{
							// Only a field in nominated table
							foreach (SelectTable t in tables)
							{
								if (string.Compare(t.Alias, column.Table, true) == 0 || string.Compare(t.Name, column.Table, true) == 0)
								{
									selectfilter += String.Format(" and tablename = '{0}'", t.Name);
									break;
								}
							}
						}
						foundRows = metaInfo.Select(selectfilter);
					}
		
					foreach (DataRow row4 in foundRows)
					{
						DataRow schemaTableRow = schemaTable.NewRow();

						int fieldType = Convert.ToInt32(row4["basetype"]);

						// Geometry columns are reported as bytea.
						if (clientConnection != null && fieldType == clientConnection.GeometryTypeOid())
							fieldType = (int)PgSqlType.ByteA;

						// Convert typeoid, typemod to precision, scale, size.
						int precision, scale, size;
						SplitTypeOidAndTypeMod(fieldType, (int)row4["fieldmod"], out precision, out scale, out size);		
		
						// An alias overrides the catalog column name.
						schemaTableRow[ColumnName] = column.Alias != String.Empty ? column.Alias : row4["fieldname"];
						schemaTableRow[ColumnOrdinal] = ordinal++;
						schemaTableRow[ColumnSize] = size;
						schemaTableRow[NumericPrecision] = precision;
						schemaTableRow[NumericScale] = scale; ;
						bool retyInfo = false;
						if (clientConnection != null)
							retyInfo = clientConnection.GetControlParams().IsCommandBuilderMode();
                        schemaTableRow[DataType] = PgSqlUtils.PgSqlTypeToType(fieldType, retyInfo);
						schemaTableRow[ProviderType] = (int)TypeMapper.GetDbTypeById(Convert.ToInt32(row4["datatype"]), true);
						schemaTableRow[IsLong] = ((PgSqlType)fieldType == PgSqlType.ByteA);
						schemaTableRow[AllowDBNull] = !(bool)row4["isnull"];
						// Rows from a multi-table select, and oid columns, are reported read-only.
						schemaTableRow[IsReadOnly] = (fieldType == OidTypeOid || tables != null && tables.Count > 1);
						schemaTableRow[IsRowVersion] = (fieldType == OidTypeOid);
						schemaTableRow[IsUnique] = row4["isunique"];
						schemaTableRow[IsKey] = row4["iskey"];
						schemaTableRow[BaseSchemaName] = row4["schema"];
						schemaTableRow[BaseCatalogName] = connection.Database;
						schemaTableRow[BaseTableName] = row4["tablename"];
						schemaTableRow[BaseColumnName] = row4["fieldname"];
						schemaTableRow[IsExpression] = column.Expression != null && column.Expression != String.Empty;
						schemaTableRow[SchemaTableColumn.IsAliased] = column.Alias != String.Empty;
						// A default value is kept only if it parses as a value of the column's
						// type. Expression defaults therefore become DBNull.
						if (loadSchemaInfo && row4["defvalue"] != null && row4["defvalue"] != System.DBNull.Value)
						{
							if (IsValueCorrectForType(row4["defvalue"].ToString(), (PgSqlType)fieldType))
								schemaTableRow[DefaultValue] = row4["defvalue"];
							else
								schemaTableRow[DefaultValue] = System.DBNull.Value;
						}
						else
							schemaTableRow[DefaultValue] = row4["defvalue"];
						schemaTableRow[IsAutoIncrement] = false;
                        schemaTableRow[ProviderSpecificDataType] = PgSqlUtils.PgSqlTypeToPgSqlType(fieldType, version);

						schemaTable.Rows.Add(schemaTableRow);
					}
				}

				if (string.Compare(version, "07.04") < 0)
				{
					try
					{
						// For pre gre-7.4 info about key and unique columns option
						string keyFilter = String.Empty;

						const string keyTableFilter = "c.relname LIKE '{0}'";
	
						for (int i = 0; i < tables.Count; i++)
						{
							SelectTable table = tables[i];

							if (keyFilter != String.Empty)
								keyFilter += " OR ";

							keyFilter += String.Format(keyTableFilter, EscapeLiteral(table.Name));
						}

						keyFilter = "(" + keyFilter + ")";
						clonedCommand.CommandText = sqlFormatAfterPgSql_7_3 + keyFilter;

						clonedDataAdapter = new PgSqlDataAdapter(clonedCommand);

						metaInfo = new DataTable();
						clonedDataAdapter.Fill(metaInfo);
					}
					catch
					{
						return null;
					}
					finally
					{
						if (clonedDataAdapter != null)
							clonedDataAdapter.Dispose();
						if (clonedCommand != null)
							clonedCommand.Dispose();
						if (!resultSet.IsFetchAll())
							clonedConnection.Close();
					}

					foreach (DataRow row5 in metaInfo.Rows)
					{
						string tableName = (string)row5["relname"];
						// For pre-7.4 servers, a primary or unique index marks its columns as key,
						// but only non-primary unique indexes mark them unique.
						bool iskey = (bool)row5["indisprimary"] || (bool)row5["indisunique"];
						bool isunique = !(bool)row5["indisprimary"] && (bool)row5["indisunique"];

						Array indKey = null;
						if (string.Compare(version, "07.04") < 0)
						{
							// On these servers indkey arrives as a short array and is widened to
							// int so that Array.IndexOf can match against boxed ints.
							short[] shortValues = (short[])row5["indkey"];
							indKey = Array.CreateInstance(typeof(int), shortValues.Length);
							for (int j = 0; j < shortValues.Length; j++)
								indKey.SetValue(shortValues[j], j);
						}
						else
							indKey = PgSqlUtils.ParseArrayType((string)row5["indkey"], typeof(int));

						foreach (DataRow newRow in schemaTable.Rows)
						{
							// Indkey equals Ordinal + 1.
							if ((string)newRow[BaseTableName] == tableName && Array.IndexOf(indKey, (int)newRow[ColumnOrdinal] + 1, 0, indKey.Length) != -1)
							{
								newRow[IsUnique] = isunique;
								newRow[IsKey] = iskey;
							}
						}
					}
				}
				#endregion
			}

			int unnamedCounter = 1;
			// If the catalog gave fewer rows than the result has columns, the schema is rebuilt
			// from the result column descriptions, reusing catalog rows where the name and type
			// match.
			if ((schemaTable.Rows.Count < FieldCount) && (commandType != CommandType.StoredProcedure))
			{
				// If no select_cs list, get fields from filter(if possible)
				// or take info from resulSet

				#region Get info from filter
				string tableName = null;
				string schemaName = null;

				string text;

				if (cursorNames == null)
					text = commandText;
				else
					text = cursorNames[resultSet.GetResultNumber()];

				if (this.commandType == CommandType.TableDirect)
					text = "SELECT * FROM " + commandText;

				//If many tables in list (statement not a select_cs) - we don't have a schema info. 
				PgSqlSelectStatement schemaSelect;
				try
				{
					schemaSelect = PgSqlSelectStatement.Parse(text, ParserBehavior.Tables);
				}
				catch
				{
					schemaSelect = null;
				}

				if (schemaSelect != null && schemaSelect.Tables.Count == 1)
				{
					schemaName = PgSqlUtils.UnQuoteName(schemaSelect.Tables[0].Schema);
					tableName = PgSqlUtils.UnQuoteName(schemaSelect.Tables[0].Name);
					// A single table without a schema is reported under "public".
					if (tableName != String.Empty && tableName != null && (schemaName == null || schemaName == String.Empty))
						schemaName = "public";
				}
				else
				{
					schemaName = "";
					tableName = "";
				}

				ArrayList schemaTableRowItems = new ArrayList();

				for (int index = 0; index < schemaTable.Rows.Count; index++)
				{
					schemaTableRowItems.Add(schemaTable.Rows[index].ItemArray);
				}

				// Catalog rows are held aside and added back in result order, each with its result
				// ordinal. Unmatched catalog rows are dropped.
				schemaTable.Rows.Clear();

				int ColumnNameIndex = schemaTable.Columns.IndexOf(ColumnName.ColumnName);
				int ProviderTypeIndex = schemaTable.Columns.IndexOf(ProviderType.ColumnName);
				int ColumnOrdinalIndex = schemaTable.Columns.IndexOf(ColumnOrdinal.ColumnName);

				for (int i = 0; i < this.FieldCount; i++)
				{
					string fieldName			= GetName(i);
					int dataTypeLength			= resultSet.GetColumn(i).dataTypeModifier;
					int dataType				= resultSet.GetColumn(i).typeOid;
					int tableOid				= resultSet.GetColumn(i).tableOid;

					PgSqlType fieldType			= (PgSqlType)dataType;
					int providerType			= (int)TypeMapper.GetDbTypeById((int)fieldType, true);
					Type providerSpecificType	= PgSqlUtils.PgSqlTypeToPgSqlType(dataType, version);

					int precision;
					int scale;
					int size;

					SplitTypeOidAndTypeMod(dataType, dataTypeLength, out precision, out scale, out size);		
			
					DataRow item = null;
					bool found = false;
					for (int j = 0; j < schemaTableRowItems.Count; j++)
					{
						object[] row1 = (object[])schemaTableRowItems[j];		
						// A catalog row is matched by case-insensitive name and equal provider
						// type. Each catalog row is used at most once, so duplicate names pair up
						// in order.
						if (String.Compare((string)row1[ColumnNameIndex], fieldName, true) == 0 && (int)row1[ProviderTypeIndex] == providerType)
						{
							row1[ColumnOrdinalIndex] = i;
							schemaTable.Rows.Add(row1);
							schemaTableRowItems.RemoveAt(j);
							found = true;
							break;
						}
					}

					if (!found)
					{
						item = schemaTable.NewRow();

						item[ColumnName]		= fieldName;
						item[ColumnOrdinal]		= i;
						item[NumericPrecision]	= precision;
						item[NumericScale]		= scale;
						item[ColumnSize]		= size;		
						item[DataType]			= GetFieldType(i);		
						item[ProviderType]		= providerType;
						item[IsLong]			= (fieldType == PgSqlType.ByteA);
						item[AllowDBNull]		= true;
						item[IsReadOnly]		= ((int)fieldType == OidTypeOid);
						item[IsRowVersion]		= ((int)fieldType == OidTypeOid);
						item[IsUnique]			= false;
						item[IsKey]				= false;
						item[IsAutoIncrement]	= false;
						item[BaseCatalogName]	= connection.Database;
						item[BaseTableName]		= tableName;
						item[BaseSchemaName]	= schemaName;
						item[BaseColumnName]	= fieldName;
                        item[IsExpression]      = false;
						item[DefaultValue]      = System.DBNull.Value;
						item[ProviderSpecificDataType] = providerSpecificType;
				
						// Unnamed expressions, columns without a source table, and results without
						// a single table get empty base names and are read-only. Protocol 2.0 does
						// not report table oids, so a table oid of 0 is not used to judge that
						// case.
						if (fieldName.Trim() == "?column?" || tableOid == 0 && clientConnection.GetProtocolVersion() != ProtocolVersion.Ver20 ||
							(schemaName == String.Empty && tableName == String.Empty))
						{
							if (fieldName.Trim() == "?column?")
							{
								// Unnamed columns are numbered ?column1?, ?column2?, and so on, so
								// each has a distinct name in the schema table.
								item[ColumnName] = String.Format("?column{0}?", unnamedCounter);
								unnamedCounter++;
							}
							item[BaseCatalogName]	= "";
							item[BaseTableName]		= "";
							item[BaseSchemaName]	= "";
							item[BaseColumnName]	= "";
							item[IsReadOnly]		= true;
						}
						schemaTable.Rows.Add(item);
					}
				}
				#endregion
			}
			else if (schemaTable.Rows.Count < FieldCount)
			{
				for (int i = 0; i < this.FieldCount; i++)
				{
					string fieldName			= GetName(i);
					int dataTypeLength			= resultSet.GetColumn(i).dataTypeModifier;
					int dataType				= resultSet.GetColumn(i).typeOid;
					int tableOid				= resultSet.GetColumn(i).tableOid;

					PgSqlType fieldType			= (PgSqlType)dataType;
					int providerType			= (int)TypeMapper.GetDbTypeById((int)fieldType, true);
					Type providerSpecificType	= PgSqlUtils.PgSqlTypeToPgSqlType(dataType, version);

					int precision;
					int scale;
					int size;

					SplitTypeOidAndTypeMod(dataType, dataTypeLength, out precision, out scale, out size);		
			
					DataRow item = null;

					item = schemaTable.NewRow();
					
					item[ColumnName]		= fieldName;
					item[ColumnOrdinal]		= i;
					item[NumericPrecision]	= precision;
					item[NumericScale]		= scale;
					item[ColumnSize]		= size;	
					item[DataType]			= GetFieldType(i);	
					item[ProviderType]		= providerType;
					item[IsLong]			= (fieldType == PgSqlType.ByteA);
					item[AllowDBNull]		= true;
					item[IsReadOnly]		= ((int)fieldType == OidTypeOid);
					item[IsRowVersion]		= ((int)fieldType == OidTypeOid);
					item[IsUnique]			= false;
					item[IsKey]				= false;
					item[IsAutoIncrement]	= false;
					item[BaseCatalogName]	= connection.Database;
					item[BaseTableName]		= "";
					item[BaseSchemaName]	= "";
					item[BaseColumnName]	= fieldName;
                    item[IsExpression]      = false;
					item[DefaultValue]      = System.DBNull.Value;
					item[ProviderSpecificDataType] = providerSpecificType;
				
					if (fieldName.Trim() == "?column?" || tableOid == 0 && clientConnection.GetProtocolVersion() != ProtocolVersion.Ver20)
					{
						if (fieldName.Trim() == "?column?")
						{
							item[ColumnName] = String.Format("?column{0}?", unnamedCounter);
							unnamedCounter++;
						}
						item[BaseCatalogName]	= "";
						item[BaseTableName]		= "";
						item[BaseSchemaName]	= "";
						item[BaseColumnName]	= "";
						item[IsReadOnly]		= true;
					}
					schemaTable.Rows.Add(item);
				}
			}


			// The table is cached only after a full build. The early null and catch returns above
			// are not cached.
			this.resultSchemas.Add(schemaTable);

			return schemaTable;
		}

		/// <summary>
		/// Doubles single quotes so that the value may be placed into a string literal.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Checks whether the specified string is correct for the specified type.
		/// </summary>
		/// <param name="value">A string to be checked.</param>
		/// <param name="type">A type of specified value.</param>
		/// <returns>true if string is correct for type; otherwise, false</returns>
		private bool IsValueCorrectForType(string value, PgSqlType type)
		{
			try
			{
				if ((type == PgSqlType.Boolean))
				{
					bool b;
					return bool.TryParse(value, out b);
				}
				if ((type == PgSqlType.Int))
				{
					int i;
					return int.TryParse(value, out i);
				}
				if ((type == PgSqlType.SmallInt))
				{
					short i;
					return short.TryParse(value, out i);
				}
				if ((type == PgSqlType.BigInt))
				{
					long i;
					return long.TryParse(value, out i);
				}
				if (type == PgSqlType.Double)
				{
					Convert.ToDouble(value);
					return true;
				}
				if ((type == PgSqlType.Char) || (type == PgSqlType.VarChar) || (type == PgSqlType.ByteA)
					|| (type == PgSqlType.Json) || (type == PgSqlType.Xml))
				{
					Convert.ToString(value);
					return true;
				}
				if ((type == PgSqlType.TimeStamp) || (type == PgSqlType.Date) 
					|| (type == PgSqlType.TimeStampTZ))
				{
					PgSqlUtils.PgSqlTimeStampConvert(value, type);
					return true;
				}
				if ((type == PgSqlType.Time) || (type == PgSqlType.TimeTZ))
				{
					PgSqlUtils.PgSqlTimeConvert(value, type);
					return true;
				}
				if ((type == PgSqlType.Numeric) || (type == PgSqlType.Money))
				{
					Convert.ToDecimal(value);
					return true;
				}
				if (type == PgSqlType.Interval)
				{
					PgSqlInterval.Parse(value);
					return true;
				}
				if (type == PgSqlType.LSeg)
				{
					PgSqlLSeg.Parse(value);
					return true;
				}
				if (type == PgSqlType.Line)
				{
					// From server 9.4 the line type is parsed as a line. Before that it is parsed
					// as a line segment.
					if (clientConnection.ServerVersionString().CompareTo("09.04") >= 0)
						PgSqlLine.Parse(value);
					else
						PgSqlLSeg.Parse(value);
					return true;
				}
				if (type == PgSqlType.Path)
				{
					PgSqlPath.Parse(value);
					return true;
				}
				if (type == PgSqlType.Point)
				{
					PgSqlPoint.Parse(value);
					return true;
				}
				if (type == PgSqlType.Polygon)
				{
					PgSqlPolygon.Parse(value);
					return true;
				}
				if (type == PgSqlType.Box)
				{
					PgSqlBox.Parse(value);
					return true;
				}
				if (type == PgSqlType.Circle)
				{
					PgSqlCircle.Parse(value);
					return true;
				}
				if (type == PgSqlType.Bit || type == PgSqlType.VarBit)
				{
					ColumnReader.ParseBits(value);
					return true;
				}
				if (type == PgSqlType.MacAddr)
				{
					PgSqlMacAddr.Parse(value);
					return true;
				}
				if (type == PgSqlType.CIdr || type == PgSqlType.Inet)
				{
					PgSqlInet.Parse(value);
					return true;
				}
				if (type == PgSqlType.Uuid)
				{
					new Guid(value);
					return true;
				}
				if (type == PgSqlType.Real)
				{
					Convert.ToSingle(value);
					return true;
				}
				// Row types never count as a valid default value.
				if (type == PgSqlType.Row)
					return false;
				if (type == PgSqlType.IntRange)
				{
					PgSqlIntRange.Parse(value);
					return true;
				}
				if (type == PgSqlType.BigIntRange)
				{
					PgSqlBigIntRange.Parse(value);
					return true;
				}
				if (type == PgSqlType.NumericRange)
				{
					PgSqlNumericRange.Parse(value);
					return true;
				}
				if (type == PgSqlType.TimeStampRange)
				{
					PgSqlTimeStampRange.Parse(value);
					return true;
				}
				if (type == PgSqlType.TimeStampTZRange)
				{
					PgSqlTimeStampTZRange.Parse(value);
					return true;
				}
				if (type == PgSqlType.DateRange)
				{
					PgSqlDateRange.Parse(value);
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}


		/// <summary>
		/// Splits type oid and type modifier into separated parameters
		/// </summary>
		/// <param name="typeoid">Type oid</param>
		/// <param name="typelen">Type modifier</param>
		/// <param name="precision">Total number of digits in data.</param>
		/// <param name="scale">Number of decimal digits in data.</param>
		/// <param name="size">Column size of the column.</param>
		private void SplitTypeOidAndTypeMod(int typeoid, int typelen, out int precision, out int scale, out int size)
		{
			precision	= 0;
			scale		= 0;
			size		= -1;

			switch (typeoid)
			{
				case (int)PgSqlType.Numeric:
				{
					// A typmod of -1 means no modifier was declared. Precision and scale then stay
					// 0 and size stays -1.
					if (typelen <= -1)
						break;

					// The typmod of a numeric column packs precision into the high 16 bits and
					// scale into the low 16 bits after a 4-byte offset. For example, numeric(10,2)
					// has typmod (10 << 16 | 2) + 4 = 655366, so 655362 >> 16 = 10 and 655362 &
					// 0xFFFF = 2.
					precision	= ((typelen - 4) >> 16) & ushort.MaxValue;
					scale		= (typelen - 4) & ushort.MaxValue;

					break;
				}
				case (int)PgSqlType.Text:
				case (int)PgSqlType.Json:
				case (int)PgSqlType.Xml:
				case (int)PgSqlType.Char:
                case (int)PgSqlType.VarChar:
				{
					if (typelen <= -1)
						break;

					// For character types the typmod is the declared length plus 4, so varchar(50)
					// arrives as 54 and yields a size of 50.
					size = typelen - 4;
					break;
				}
				case (int)PgSqlType.Time:
				case (int)PgSqlType.TimeTZ:
				case (int)PgSqlType.TimeStamp:
				case (int)PgSqlType.TimeStampTZ:
				{
					if (typelen <= -1)
						break;

					precision = typelen;
					break;
				}
				case (int)PgSqlType.Interval:
				case IntervalCompatibleOid:
				{
					if (typelen <= -1)
						break;

					// Only the low 16 bits of an interval typmod are used as precision.
					precision = typelen & ushort.MaxValue;
					break;
				}
				case (int)PgSqlType.Bit:
				case (int)PgSqlType.VarBit:
				{
					if (typelen <= -1)
						break;

					size = typelen;

					break;
				}
				default:
				{
					break;
				}
			}
		}

		/// <summary>
		/// Gets the Type that is the data type of the object.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetFieldType(int)"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of field in reader.</param>
		/// <returns>The Type that is the data type of the object.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">If columnIndex is invalid.</exception>
		public override Type GetProviderSpecificFieldType(int columnIndex)
		{
			CheckColumnIndex(columnIndex);

			return columnValueTypes[columnIndex].GetResultType();
		}

		/// <summary>
		/// Gets provider-specific value of specified column.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve.</param>
		/// <returns>Provider-specific value of column.</returns>
		/// <exception cref="InvalidOperationException">Reader closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Invalid column index or no data avalibale.</exception>
		public override object GetProviderSpecificValue(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetProviderSpecificValue");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			return columnValueTypes[columnIndex].Deserialize(data, offset, length);
		}

		/// <summary>
		/// Gets all provider-specific attributes in the collection for the current row.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetValues"/>.
		/// </para>
		/// </summary>
		/// <remarks>
		/// <para>
		/// <b>GetProviderSpecificValues</b> populates 
		/// an array of objects with the column values of the current row. 
		/// </para>
		/// <para>
		/// The array can have fewer elements than the number of columns in the result set. When this happens, 
		/// only the first columns are populated. Because of this, you can fetch only part of the columns.  
		/// </para>
		/// </remarks>
		/// <param name="values">An array of Object to copy the attribute fields into.</param>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="InvalidOperationException">There is no current row ( <see cref="PgSqlDataReader.Read"/> has not been called or ended on false ). </exception>
		/// <returns>An array of objects that contains provider-spacific attribute.</returns>
		public override int GetProviderSpecificValues(object[] values)
		{
			AssertReaderIsOpen("GetProviderSpecificValues");
			AssertReaderHasData();

			int count = FieldCount;
			if (values.Length < count)
				count = values.Length;

			for (int pos = 0; pos < count; pos++)
				values[pos] = GetProviderSpecificValue(pos);

			// Unlike GetValues, this returns values.Length even when the array is longer than
			// FieldCount.
			return values.Length;
		}

		/// <summary>
		/// Gets the value of the specified column as a <b>String</b> object.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The column index name of columnIndex.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">
		/// Invalid column index.
		/// </exception>
		public override string GetName(int columnIndex)
		{
			CheckColumnIndex(columnIndex);

			return resultSet.GetColumn(columnIndex).name;
		}

		/// <summary>
		/// Gets the value of the specified column as a <b>Type</b> object.
		/// <para>The value of DbType property for the correponding <see cref="PgSqlCommand"/> object determines what CLI type will be returned.</para>
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetFieldType"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The Type of column specified columnIndex. </returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">
		/// Invalid column index.
		/// </exception>
		public override Type GetFieldType(int columnIndex)
		{
			CheckColumnIndex(columnIndex);

			bool retyInfo = false;
			if (clientConnection != null)
				retyInfo = clientConnection.GetControlParams().IsCommandBuilderMode();

			return PgSqlUtils.PgSqlTypeToType(resultSet.GetColumn(columnIndex).typeOid, retyInfo);
		}

		internal PgSqlType GetColumnPgSqlType(int columnIndex)
		{
			CheckColumnIndex(columnIndex);

			return columnValueTypes[columnIndex].GetSqlType();
		}

		/// <summary>
		/// Gets the name of the back-end data type in the data source.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetDataTypeName"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve data type name.</param>
		/// <returns>The name of the back-end data type.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Invalid column index.</exception>
		public override string GetDataTypeName(int columnIndex)
		{
			CheckColumnIndex(columnIndex);

			int fieldType = resultSet.GetColumn(columnIndex).sourceTypeOid;
			if (clientConnection != null && fieldType == clientConnection.GeometryTypeOid())
				return "GEOMETRY";
			// Known types print their enum name in upper case. Other oids are looked up by name
			// through TypeMapper.
			if (Enum.IsDefined(typeof(PgSqlType), fieldType))
				return ((PgSqlType)fieldType).ToString().ToUpper();
			else
				return TypeMapper.GetName(fieldType);
		}

		/// <summary>
		/// Returns <b>true</b> if batch contains ref cursors only. Changes
		/// reader behavior to enable sequential access to multiple cursors in a single batch.
		/// Use this method before calling <see cref="Read()"/> method.
		/// </summary>
		/// <returns>Returns <b>true</b> if batch contains ref cursors only.</returns>
		public bool SetCursorFetchModeIfOnlyRefcursorsResultSet()
		{
            // When the batch contains only ref cursors, the cursor names replace the command text
            // as the source for each result's schema.
            if (this.resultSet.HasOnlyRefcursors())
            {
                this.cursorNames = this.resultSet.GetCursorNames();
                return true;
            }

			return false;
		}

		#region Private Methods

		/// <summary>
		/// Returns database row value with its offset and value length.
		/// </summary>
		/// <param name="columnIndex">Number of column in reader.</param>
		/// <param name="offset">An offset of the value in returned data.</param>
		/// <param name="length">A value length of column in rows.</param>
		/// <returns>Database value from received row.</returns>
		private byte[] GetData(int columnIndex, out int offset, out int length)
		{
			byte[] data = null;

			if (IsSequentialAccess())
			{
				CheckColumnAvailable(columnIndex);

				length = currentColumnLength;

				data = this.resultSet.ReadColumn(length, out offset);

                // After a full value is read, the stream sits at the start of the next column, so
                // the series state is cleared and the index advances by one. A second read of the
                // same column then fails in CheckColumnAvailable.
                ResetSeiesInfo();
				currentColumnIndex++;
			}
			else
				data = resultSet.GetRow(currentRow, columnIndex, out offset, out length);

			return data;
		}

		/// <summary>
		/// Checks whether the specified column may be read.
		/// </summary>
		/// <param name="columnIndex">column index to check.</param>
		private void CheckColumnAvailable(int columnIndex)
		{
			// In sequential mode the stream is forward-only, so a column before the current one
			// can no longer be read.
			if (columnIndex < currentColumnIndex)
			{
				throw new InvalidOperationException(ErrorMessages.GetString("NonSequentialColumnAccess", columnIndex, currentColumnIndex));
			}

			if (columnIndex > currentColumnIndex)
			{
				// Skipping ahead discards the columns between the current column and the requested
				// one. If the current column's size was already read (dataLength >= 0), it counts
				// as part of the shift, so one fewer Shift is issued and the series state is
				// reset.
				int shift = columnIndex - currentColumnIndex;
				currentColumnIndex += shift;

				if (dataLength >= 0)
				{
					shift--;
					ResetSeiesInfo();
				}

				resultSet.Shift(shift);
			}

			// The size of the column is read from the stream only once per column. dataLength
			// treats a NULL (-1) as zero bytes, while currentColumnLength keeps the -1 so IsDBNull
			// can detect it.
			if (currentColumnLength == -2)
			{
				currentColumnLength = resultSet.SizeOf();
				dataLength = currentColumnLength;
				if (dataLength == -1)
					dataLength = 0;
			}
		}

		/// <summary>
		/// Gets the value of the specified column as an OID vector.
		/// </summary>
		/// <remarks>
		/// An OID vector is array of OIDs in form of "10 234 23 1".
		/// </remarks>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The OID vector value of the column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="InvalidCastException">The specified cast is not valid.</exception>
		internal int[] GetOidVector(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetOidVector");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			// A length of -1 marks a NULL value.
			if (length == -1)
				return null;

			return columnValueTypes[columnIndex].OidvectorfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as an Int2 vector.
		/// </summary>
		/// <remarks>
		/// An Int2 vector is array of Int16 in form of "10 234 23 1".
		/// </remarks>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The Int2 vector value of the column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="InvalidCastException">The specified cast is not valid.</exception>
		internal short[] GetInt2Vector(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetInt2Vector");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1)
				return null;

			return columnValueTypes[columnIndex].Int2VectorfromDb(data, offset, length);
		}

		#endregion

		/// <summary>
		/// Gets the value of the specified column as a <b>String</b>.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetString"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override string GetString(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetString");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			// Null data is also treated as NULL for strings.
			if (length == -1 || data == null)
				return null;

			return columnValueTypes[columnIndex].StringfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a <b>Int16</b>.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetInt16"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override short GetInt16(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetInt16");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			// NULL and zero-length values both return the type's default value instead of
			// throwing.
			if (length == -1 || length == 0)
				return 0;

			return columnValueTypes[columnIndex].Int16fromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a 32-bit signed integer.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetInt32"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override int GetInt32(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetInt32");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return 0;

			return columnValueTypes[columnIndex].Int32fromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a 64-bit signed integer.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetInt64"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override long GetInt64(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetInt64");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return 0;

			return columnValueTypes[columnIndex].Int64fromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a double-precision float point number.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetDouble"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override double GetDouble(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetDouble");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return 0;

			return columnValueTypes[columnIndex].DoublefromDb(data, offset, length);		
		}

		/// <summary>
		/// Gets the value of the specified column as a single-precision float point number.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetFloat"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override float GetFloat(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetFloat");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return 0;

			return columnValueTypes[columnIndex].FloatfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a <b>Decimal</b> object.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetDecimal"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override decimal GetDecimal(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetDecimal");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return decimal.Zero;

			return columnValueTypes[columnIndex].DecimalfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a <b>DateTime</b> object.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetDateTime"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override DateTime GetDateTime(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetDateTime");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return DateTime.MinValue;

			return columnValueTypes[columnIndex].DateTimefromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a <b>TimeSpan</b> object.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public TimeSpan GetTimeSpan(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetTimeSpan");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return TimeSpan.Zero;

			return columnValueTypes[columnIndex].TimeSpanfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a <b>TimeSpan</b> object.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public TimeSpan GetTimeSpan(string name)
		{
			return GetTimeSpan(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a <b>Byte</b> object.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetByte"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override byte GetByte(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetByte");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return 0;

			return columnValueTypes[columnIndex].BytefromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a character.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetChar"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override char GetChar(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetChar");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return '\0';

			return columnValueTypes[columnIndex].CharfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a <b>Boolean</b> object.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetBoolean"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override bool GetBoolean(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetBoolean");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return false;

			return columnValueTypes[columnIndex].BooleanfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a Globally Unique Identifier.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetGuid"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override Guid GetGuid(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetGuid");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return Guid.Empty;

			return columnValueTypes[columnIndex].GuidfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a <b>DateTimeOffset</b> object.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override DateTimeOffset GetDateTimeOffset(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetDateTimeOffset");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return DateTimeOffset.MinValue;

			return columnValueTypes[columnIndex].DateTimeOffsetfromDb(data, offset, length);
		}

		/// <summary>
		/// Reads a stream of bytes from the specified column offset into the buffer as an array, starting at the given buffer offset. 
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetBytes"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">The zero-based column ordinal.</param>
		/// <param name="fieldOffset">The index within the field from which to begin the read operation.</param>
		/// <param name="buffer">The buffer into which to read the stream of bytes.</param>
		/// <param name="bufferOffset">The index for buffer to begin the read operation.</param>
		/// <param name="length">The maximum length to copy into the buffer.</param>
		/// <returns>The actual number of bytes read.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public override long GetBytes(int columnIndex, long fieldOffset, byte[] buffer, int bufferOffset, int length)
		{
			CheckColumnIndex(columnIndex, "GetBytes");

			if (IsSequentialAccess())
			{
				if (columnValueTypes[columnIndex].GetSqlType() != PgSqlType.ByteA)
					throw new InvalidCastException(ErrorMessages.GetString("NonBlobColumn", GetName(columnIndex)));
				return GetBytesSequential(columnIndex, fieldOffset, buffer, bufferOffset, length);
			}

			// Random access.

			int offset;
			int dataLength;
			byte[] data = GetData(columnIndex, out offset, out dataLength);

			if (dataLength == -1 || dataLength == 0)
				return 0;

			// A prepared result set keeps values in a form that must be decoded into a full byte
			// array before copying. Otherwise the bytes are decoded straight from the row buffer
			// into the caller's buffer.
			if (this.ResultSet.IsPrepared())
			{
				data = columnValueTypes[columnIndex].ByteafromDb(data, offset, dataLength);
				int size = data.Length;

				if (length <= 0)
					return size;
				if (buffer == null)
					return size;
				
				// The copy is limited to the bytes left after fieldOffset. For example, with size
				// 10, offset 8 and length 5, only 2 bytes are copied.
				if (fieldOffset + length > size)
					length = size - (int)fieldOffset;

				// A buffer too small for the limited copy returns 0 instead of throwing.
				if (buffer.Length - bufferOffset < length)
					return 0;

				Buffer.BlockCopy(data, (int)fieldOffset, buffer, bufferOffset, length);
			}
			else
			{
				int size = dataLength;
				if (length <= 0)
					return size;
				if (buffer == null)
					return size;

				if (fieldOffset + length > size)
					length = size - (int)fieldOffset;

				if (buffer.Length - bufferOffset < length)
					return 0;

				columnValueTypes[columnIndex].ByteafromDb(data, offset + (int)fieldOffset, buffer, bufferOffset, length);
			}

			return length;
		}

		public override long GetChars(int columnIndex, long fieldOffset, char[] buffer, int bufferOffset, int length)
		{
			CheckColumnIndex(columnIndex, "GetChars");

			if (IsSequentialAccess())
			{
				if (columnValueTypes[columnIndex].GetSqlType() != PgSqlType.Text && columnValueTypes[columnIndex].GetSqlType() != PgSqlType.Char && columnValueTypes[columnIndex].GetSqlType() != PgSqlType.VarChar)
					throw new InvalidCastException(ErrorMessages.GetString("NonCharColumn", GetName(columnIndex)));
				return GetCharsSequential(columnIndex, fieldOffset, buffer, bufferOffset, length);
			}

			// Random access.

			int offset;
			int dataLength;
			byte[] data = GetData(columnIndex, out offset, out dataLength);
			data = columnValueTypes[columnIndex].ByteafromDb(data, offset, dataLength);
			// The chars come from the whole value under the connection encoding.
			char[] chars = clientConnection.GetSettings().GetEncoding().GetChars(data);
			int dataSize = chars.Length;

			if (buffer == null || length <= 0)
				return dataSize;
			
			if (fieldOffset + length > dataSize)
				length = dataSize - (int)fieldOffset;

			Array.Copy(chars, (int)fieldOffset, buffer, bufferOffset, length);

			return length;
		}

		/// <summary>
		/// Gets the value of the specified column as a rowtype.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlRowType GetPgSqlRowType(int columnIndex)
		{
			CheckColumnIndex(columnIndex);

			return PgSqlRowType.Create(resultSet.GetColumn(columnIndex).typeOid, connection);
		}

		/// <summary>
		/// Gets the value of the specified column as a rowtype.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlRowType GetPgSqlRowType(string name)
		{
			return GetPgSqlRowType(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlBlob.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlBlob GetPgSqlBlob(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlBlob");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return null;

			return new PgSqlBlob(columnValueTypes[columnIndex].ByteafromDb(data, offset, length));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlBlob.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlBlob GetPgSqlBlob(string name)
		{
			return GetPgSqlBlob(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlText.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlText GetPgSqlText(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlText");
			
			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return null;

			return new PgSqlText(columnValueTypes[columnIndex].StringfromDb(data, offset, length));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlText.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlText GetPgSqlText(string name)
		{
			return GetPgSqlText(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlBox.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlBox GetPgSqlBox(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlBox");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlBox.Null;

			return columnValueTypes[columnIndex].PgSqlBoxfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlBox.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlBox GetPgSqlBox(string name)
		{
			return GetPgSqlBox(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlCircle.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlCircle GetPgSqlCircle(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlCircle");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlCircle.Null;

			return columnValueTypes[columnIndex].PgSqlCirclefromDb(data, offset, length);
		}
		/// <summary>
		/// Gets the value of the specified column as a PgSqlCircle.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlCircle GetPgSqlCircle(string name)
		{
			return GetPgSqlCircle(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlInterval.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlInterval GetPgSqlInterval(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlInterval");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlInterval.Null;

			return columnValueTypes[columnIndex].PgSqlIntervalfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlInterval.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlInterval GetPgSqlInterval(string name)
		{
			return GetPgSqlInterval(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlTimeStamp.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlTimeStamp GetPgSqlTimeStamp(string name)
		{
			return GetPgSqlTimeStamp(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlTimeStamp.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlTimeStamp GetPgSqlTimeStamp(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlTimeStamp");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlTimeStamp.Null;

			return columnValueTypes[columnIndex].PgSqlTimeStampfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlTime.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlTime GetPgSqlTime(string name)
		{
			return GetPgSqlTime(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlTime.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlTime GetPgSqlTime(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlTime");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlTime.Null;

			return columnValueTypes[columnIndex].PgSqlTimefromDb(data, offset, length);
		}
		/// <summary>
		/// Gets the value of the specified column as a PgSqlLSeg.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlLSeg GetPgSqlLSeg(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlLSeg");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlLSeg.Null;

			return columnValueTypes[columnIndex].PgSqlLSegfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlLSeg.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlLSeg GetPgSqlLSeg(string name)
		{
			return GetPgSqlLSeg(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlLine.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlLine GetPgSqlLLine(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlLLine");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlLine.Null;

			return columnValueTypes[columnIndex].PgSqlLinefromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlLine.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlLine GetPgSqlLine(string name)
		{
			return GetPgSqlLLine(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a BitArray.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public BitArray GetBitArray(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetBitArray");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return null;

			return columnValueTypes[columnIndex].BitfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a BitArray.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public BitArray GetBitArray(string name)
		{
			return GetBitArray(GetOrdinal(name));
		}


		/// <summary>
		/// Gets the value of the specified column as a PgSqlPath.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlPath GetPgSqlPath(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlPath");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlPath.Null;

			return columnValueTypes[columnIndex].PgSqlPathfromDb(data, offset, length);
		}
		/// <summary>
		/// Gets the value of the specified column as a PgSqlPath.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlPath GetPgSqlPath(string name)
		{
			return GetPgSqlPath(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlRow.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlRow GetPgSqlRow(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlRow");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return null;

			return columnValueTypes[columnIndex].PgSqlRowfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlRow.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlRow GetPgSqlRow(string name)
		{
			return GetPgSqlRow(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlCursor.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlCursor GetPgSqlCursor(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlCursor");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return null;

			return new PgSqlCursor(columnValueTypes[columnIndex].StringfromDb(data, offset, length), connection);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlCursor.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlCursor GetPgSqlCursor(string name)
		{
			return GetPgSqlCursor(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlPoint.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlPoint GetPgSqlPoint(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlPoint");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlPoint.Null;

			return columnValueTypes[columnIndex].PgSqlPointfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlPoint.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlPoint GetPgSqlPoint(string name)
		{
			return GetPgSqlPoint(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlPolygon.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlPolygon GetPgSqlPolygon(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlPolygon");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlPolygon.Null;

			return columnValueTypes[columnIndex].PgSqlPolygonfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlPolygon.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlPolygon GetPgSqlPolygon(string name)
		{
			return GetPgSqlPolygon(GetOrdinal(name));
		}


		/// <summary>
		/// Gets the value of the specified column as a PgSqlMacAddr.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlMacAddr GetPgSqlMacAddr(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "PgSqlMacAddr");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlMacAddr.Null;

			return columnValueTypes[columnIndex].PgSqlMacAddrfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlMacAddr.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlMacAddr GetPgSqlMacAddr(string name)
		{
			return GetPgSqlMacAddr(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlInet.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlInet GetPgSqlInet(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "PgSqlInet");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlInet.Null;

			return columnValueTypes[columnIndex].PgSqlInetfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlInet.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlInet GetPgSqlInet(string name)
		{
			return GetPgSqlInet(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlIntRange.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlIntRange GetPgSqlIntRange(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlIntRange");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlIntRange.Null;

			return columnValueTypes[columnIndex].PgSqlIntRangefromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlIntRange.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlIntRange GetPgSqlIntRange(string name)
		{
			return GetPgSqlIntRange(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlBigIntRange.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlBigIntRange GetPgSqlBigIntRange(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "PgSqlBigIntRange");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlBigIntRange.Null;

			return columnValueTypes[columnIndex].PgSqlBigIntRangefromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlBigIntRange.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlBigIntRange GetPgSqlBigIntRange(string name)
		{
			return GetPgSqlBigIntRange(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlNumericRange.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlNumericRange GetPgSqlNumericRange(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "PgSqlNumericRange");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlNumericRange.Null;

			return columnValueTypes[columnIndex].PgSqlNumericRangefromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlNumericRange.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlNumericRange GetPgSqlNumericRange(string name)
		{
			return GetPgSqlNumericRange(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlTimeStampRange.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlTimeStampRange GetPgSqlTimeStampRange(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "PgSqlTimeStampRange");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlTimeStampRange.Null;

			return columnValueTypes[columnIndex].PgSqlTimeStampRangefromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlTimeStampRange.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlTimeStampRange GetPgSqlTimeStampRange(string name)
		{
			return GetPgSqlTimeStampRange(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlTimeStampTZRange.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlTimeStampTZRange GetPgSqlTimeStampTZRange(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "PgSqlTimeStampTZRange");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlTimeStampTZRange.Null;

			return columnValueTypes[columnIndex].PgSqlTimeStampTZRangefromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlTimeStampTZRange.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlTimeStampTZRange GetPgSqlTimeStampTZRange(string name)
		{
			return GetPgSqlTimeStampTZRange(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlDateRange.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlDateRange GetPgSqlDateRange(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "PgSqlDateRange");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlDateRange.Null;

			return columnValueTypes[columnIndex].PgSqlDateRangefromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlDateRange.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlDateRange GetPgSqlDateRange(string name)
		{
			return GetPgSqlDateRange(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlArray.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlArray GetPgSqlArray(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlArray");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlArray.Null;

			return columnValueTypes[columnIndex].PgSqlArrayfromDb(data, offset, length);
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlArray.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlArray GetPgSqlArray(string name)
		{
			return GetPgSqlArray(GetOrdinal(name));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlLargeObject.
		/// </summary>
		/// <param name="columnIndex">The index of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlLargeObject GetPgSqlLargeObject(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetPgSqlLargeObject");

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || length == 0)
				return PgSqlLargeObject.Null;
			
			return new PgSqlLargeObject(connection, columnValueTypes[columnIndex].Int32fromDb(data, offset, length));
		}

		/// <summary>
		/// Gets the value of the specified column as a PgSqlLargeObject.
		/// </summary>
		/// <param name="name">The name of column to retrieve value.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		/// <exception cref="InvalidCastException">In the case if an invalid cast operation.</exception>
		public PgSqlLargeObject GetPgSqlLargeObject(string name)
		{
			return GetPgSqlLargeObject(GetOrdinal(name));
		}

		/// <summary>
		/// Gets value of the specified column as <b>Object</b>.
		/// Throws <b>PgSqlException</b> if it was not possible 
		/// to convet the value to the specific type.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetValue"/>.
		/// </para>
		/// </summary>
		/// <param name="columnIndex">Zero-relative column number.</param>
		/// <returns>The value of specified column.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="PgSqlException">If it was not possible to convet the value to the specific type. See the Converting Data Types in .NET Data Provider for PostgreSQL section in the help.</exception>
		/// <exception cref="IndexOutOfRangeException">Wrong columnIndex.</exception>
		public override object GetValue(int columnIndex)
		{
			CheckColumnIndex(columnIndex, "GetValue");

			// Without column readers there is no conversion for the value, so this fails with
			// CannotConvert.
			if (columnValueTypes == null || columnValueTypes.Length == 0)
				throw new PgSqlException(ErrorMessages.GetString("CannotConvert"));

			int offset;
			int length;
			byte[] data = GetData(columnIndex, out offset, out length);

			if (length == -1 || data == null)
				return DBNull.Value;

			object res = columnValueTypes[columnIndex].ObjectfromDb(data, offset, length);
			if (res == null)
				return DBNull.Value;

			return res;
		}

		/// <summary>
		/// Retrieves the column values in the current row.
		/// Values are converted to standard .Net Framework types.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.GetValues"/>.
		/// </para>
		/// </summary>
		/// <remarks>
		/// GetValues populates 
		/// an array of objects with the column values of the current row.
		/// The array can have fewer elements than the number of columns in the result set. When this happens, 
		/// only the first columns are populated. Because of this, you can fetch only part of the columns.  
		/// </remarks>
		/// <param name="values">An array of Object to copy the attribute fields into.</param>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		/// <exception cref="InvalidOperationException">There is no current row ( <see cref="PgSqlDataReader.Read"/> has not been called or ended on false ). </exception>
		/// <returns>An array of objects that contains attribute values.</returns>
		public override int GetValues(object[] values)
		{
			AssertReaderIsOpen("GetValues");
			AssertReaderHasData();

			int count = FieldCount;
			if (values.Length < count)
				count = values.Length;

			for (int pos = 0; pos < count; pos++)
				values[pos] = GetValue(pos);

			return count;
		}

		/// <summary>
		/// Returns whether there are more rows in the <b>PgSqlDataReader</b> object.
		/// </summary>
		protected override bool IsValidRow
		{
			// A result set with no rows is not a valid row even after Read.
			get { return !resultSet.IsEmpty(); }
		}

		/// <summary>
		/// Returns the number of rows changed, inserted, or deleted by execution of the SQL statement.
		/// <para>
		/// Overrides <see cref="System.Data.IDataReader.RecordsAffected"/>.
		/// </para>
		/// </summary>
		/// <returns>The number of rows changed, inserted, or deleted by execution of the SQL statement. </returns>
		public override int RecordsAffected
		{
			get { return this.recordsAffected; }
		}

		/// <summary>
		/// Returns whether the <b>PgSqlDataReader</b> contains one or more rows.
		/// </summary>
		/// <returns><b>True</b> if the reader contains one or more rows, otherwise <b>false</b>. </returns>
		public override bool HasRows
		{
			get { return !resultSet.IsEmpty(); }
		}

		/// <summary>
		/// Gets a value indicating whether the current result set has been completely read.
		/// </summary>
		/// <returns><b>True</b> if the current result set has been completely read, otherwise <b>false</b>.</returns>
		public override bool EndOfData
		{
			// The reader is at end of data before its first fetch, when closed, or when no rows
			// were received.
			get { return IsClosed || resultSet.GetRecordsReceived() == 0 || beginOfData; }
		}

		/// <summary>
		/// Gets the number of columns in the current rows.
		/// </summary>
		/// <returns>The number of columns in the current row.</returns>
		/// <exception cref="InvalidOperationException">The PgSqlDataReader is closed.</exception>
		public override int FieldCount
		{
			get 
			{
				AssertReaderIsOpen("FieldCount");
				return resultSet.GetFieldCount();
			}
		}

		/// <summary>
		/// Returns a value indicating whether the field contains nonexistent or missing values.
		/// <para>
		/// Overrides <see cref="System.Data.IDataRecord.IsDBNull"/>.
		/// </para>
		/// </summary>
		/// <param name="ordinal">column index.</param>
		/// <returns><b>True</b> if there is nonexistent or missing values, otherwise <b>false</b>. </returns>
		public override bool IsDBNull(int ordinal)
		{
			// In sequential mode, IsDBNull reads the size header of the column, which moves the
			// stream forward. After that, only this column or later columns may be read.
			if (IsSequentialAccess())
			{
				AssertReaderIsOpen("IsDBNull");
				AssertReaderHasData();
				CheckColumnAvailable(ordinal);

				return currentColumnLength == -1;
			}
			else
				return base.IsDBNull(ordinal);
		}

		/// <summary>
		/// Splits text into queries array.
		/// </summary>
		internal void LoadCommandStatements()
		{
            SqlTokenizer lexer = new SqlTokenizer(commandText, TokenizerDefaults.Locale, TokenizerDefaults.Dialect, TokenizerOptions.Default | TokenizerOptions.ParseComments);
			
			SqlToken lex;

			string statement = string.Empty;
			ArrayList res = new ArrayList();
			bool insideFromClause = false;

			do
			{
				lex = lexer.Next();

				// end of statement ';' ? 
				if (lex.Code == 1010)
				{
					insideFromClause = false;
					if (statement != string.Empty)
					{
						res.Add(statement);
						statement = String.Empty;
					}
				}

				// FROM clause
				if (lex.Code == 2028)
				{
					insideFromClause = true;
					statement += lex.Text;
				}
				else if (insideFromClause)
					statement += lex.Text; 
				
			} while (lex.Kind != TokenKind.End);

			bool lastselect = (statement != string.Empty);
			// A trailing statement without a ';' still counts, so single-statement text yields one
			// entry.
			if (res.Count >= 1 | lastselect)
			{
				if (statement != string.Empty)
                    res.Add(statement);
				cursorNames = new string[res.Count];
				res.CopyTo(cursorNames, 0);
			}
		}


		/// <summary>
		/// Fills byte array with portion of data from current column.
		/// </summary>
		/// <param name="columnOrdinal">index of column to read from.</param>
		/// <param name="fieldOffset">index of byte in column value from which to start reading.</param>
		/// <param name="buffer">array to fill.</param>
		/// <param name="bufferOffset">start position in the target array to put data.</param>
		/// <param name="length">number of bytes to read.</param>
		/// <returns></returns>
		private long GetBytesSequential(int columnOrdinal, long fieldOffset, byte[] buffer, int bufferOffset, int length)
		{
			if (length < 0)
				throw new IndexOutOfRangeException(ErrorMessages.GetString("InvalidDataLength", length));

			// A null buffer is allowed here only to query the length. Such calls still pass this
			// check, because bufferOffset >= buffer.Length is tested only when the buffer is not
			// null.
			if (bufferOffset < 0 || (buffer != null && bufferOffset >= buffer.Length))
				throw new ArgumentOutOfRangeException(ErrorMessages.GetString("InvalidDestinationBufferIndexOrOffset", buffer.Length, bufferOffset), "bufferOffset");

			if ((buffer != null) && (length + bufferOffset) > buffer.Length)
				throw new IndexOutOfRangeException(ErrorMessages.GetString("InvalidBufferSizeOrIndex", length, bufferOffset));

			// A column before the current one cannot be read again on a forward-only stream.
			if (currentColumnIndex > columnOrdinal)
			{
				throw new InvalidOperationException(ErrorMessages.GetString("NonSequentialColumnAccess", columnOrdinal, currentColumnIndex));
			}

			long res;

			if (currentColumnIndex < columnOrdinal)
			{
				int shift = columnOrdinal - currentColumnIndex;
				resultSet.Shift(shift);
				
				currentColumnIndex += shift;
				ResetSeiesInfo();
			}
			
			if (dataLength == -1)
			{
				if (currentColumnLength == -2)
				{
					dataLength = resultSet.SizeOf();
					currentColumnLength = (int)dataLength;
				}

				// When the size header was already read, for example by IsDBNull, the cached
				// currentColumnLength is reused instead of reading the stream again.
				dataLength = currentColumnLength;
				if (dataLength == -1)
					dataLength = 0;
			}

			if (dataLength == 0)
				return 0;

			if (buffer == null)
				return dataLength;

			// Bytes already consumed cannot be read again. fieldOffset must be at or beyond the
			// bytes of this column already returned.
			if (fieldOffset < dataOffset)
			{
				throw new InvalidOperationException(ErrorMessages.GetString("NonSeqByteAccess", fieldOffset, dataOffset, "GetBytes"));
			}

			long dataIndex = fieldOffset - dataOffset;

			// If source array index is greater than length of
			// column value and column value is -1, so
			// length of column value is unknown, return just 0.
			if (dataIndex > dataLength && dataLength > -1)
				return 0;

			if (dataIndex > 0)
			{
				// Skip bytes as we are forward-only stream.

				int realRead;
				// SkipBytes returns how far the position moved, and realRead holds how many bytes
				// were consumed. The first advances dataOffset and the second reduces the bytes
				// remaining.
				dataIndex = resultSet.SkipBytes((int)dataIndex, out realRead);

				dataOffset += dataIndex;
				dataLength -= realRead;
			}

			// The read is limited to the bytes left in the column. For example, with 10 bytes left
			// and length 4096, only 10 are requested.
			res = dataLength < length ? dataLength : length;

			res = resultSet.Read(buffer, bufferOffset, (int)res);

			dataOffset += res;
            dataLength -= res;

			return res;
		}

		/// <summary>
		/// Fills char array with portion of data from current column.
		/// </summary>
		/// <param name="columnOrdinal">index of column to read from.</param>
		/// <param name="fieldOffset">index of char in column value from which to start reading.</param>
		/// <param name="buffer">array to fill.</param>
		/// <param name="bufferOffset">start position in the target array to put data.</param>
		/// <param name="length">number of chars to read.</param>
		/// <returns></returns>
		private long GetCharsSequential(int columnOrdinal, long fieldOffset, char[] buffer, int bufferOffset, int length)
		{
			if (length < 0)
				throw new IndexOutOfRangeException(ErrorMessages.GetString("InvalidDataLength", length));

			if (bufferOffset < 0 || (buffer != null && bufferOffset >= buffer.Length))
				throw new ArgumentOutOfRangeException(ErrorMessages.GetString("InvalidDestinationBufferIndexOrOffset", buffer.Length, bufferOffset), "bufferOffset");

			if ((buffer != null) && (length + bufferOffset) > buffer.Length)
				throw new IndexOutOfRangeException(ErrorMessages.GetString("InvalidBufferSizeOrIndex", length, bufferOffset));

			if (currentColumnIndex > columnOrdinal)
			{
				throw new InvalidOperationException(ErrorMessages.GetString("NonSequentialColumnAccess", columnOrdinal, currentColumnIndex));
			}


			long res;

			int realRead;

			if (currentColumnIndex < columnOrdinal)
			{
				int shift = columnOrdinal - currentColumnIndex;
				resultSet.Shift(shift);
				
				currentColumnIndex += shift;
				ResetSeiesInfo();
			}
			
			if (dataLength == -1)
			{
				if (currentColumnLength == -2)
				{
					dataLength = resultSet.SizeOf();
					currentColumnLength = (int)dataLength;
				}
				else
					dataLength = currentColumnLength;

				if (dataLength == -1)
					dataLength = 0;
			}

			if (dataLength == 0)
				return 0;

			if (buffer == null)
				return dataLength;

			if (fieldOffset < dataOffset)
			{
				throw new InvalidOperationException(ErrorMessages.GetString("NonSeqByteAccess", fieldOffset, dataOffset, "GetChars"));
			}

			long dataIndex = fieldOffset - dataOffset;

			// If source array index is greater than length of
			// column value and column value is -1, so
			// length of column value is unknown, return just 0.
			if (dataIndex > dataLength && dataLength > -1)
				return 0;

			if (dataIndex > 0)
			{
				// Skip bytes as we are forward-only stream.
				dataIndex = resultSet.SkipCharacters((int)dataIndex);
				dataOffset += dataIndex;				
			}

			res = resultSet.ReadChars(buffer, bufferOffset, length, out realRead);

			dataOffset += res;
            // When ReadChars consumes nothing, the column is treated as exhausted, so later calls
            // return 0 through the dataLength == 0 check.
            if (res == 0 && realRead == 0)
                dataLength = 0;
            else
                dataLength -= realRead;			

			return res;
		}

		/// <summary>
		/// Resets series variable.
		/// </summary>
		private void ResetSeiesInfo()
		{
			// These marker values must stay in step with the checks in CheckColumnAvailable,
			// GetBytesSequential and GetCharsSequential, which compare against -1 and -2 to decide
			// whether SizeOf must be called.
			dataOffset = 0;
			dataLength = -1;
			currentColumnLength = -2;
		}
	}
}
