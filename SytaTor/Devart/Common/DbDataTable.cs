using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Runtime.Serialization;
using JallaRel.Data;

namespace Devart.Common
{
	/// <summary>
	/// A DataTable that reads itself through its SelectCommand (Fill, FillPage, Open) and saves its
	/// changes back through a data adapter (Update): the provider makes the adapter and the
	/// command builder, the base runs the fill and the save.
	/// </summary>
	public abstract class DbDataTable : DataTable, IDbDataTable
	{
		protected DbDataAdapter dataAdapter;
		protected DbCommandBuilder commandBuilder;
		protected IDataReader reader;
		IDataReader openReader;
		protected Hashtable readerMappings;
		protected DataTable schemaTable;
		protected PropertyDescriptorCollection propertyDescriptorsCache;
		protected bool hasComplexFields;
		protected DataTable dataTable;
		protected bool returnProviderSpecificTypesInternal;
		protected DbCommand currenSelectCommand;

		private DbConnection connection;
		private DbCommand insertCommand;
		private DbCommand updateCommand;
		private DbCommand deleteCommand;
		private readonly DataTableMapping tableMapping = new DataTableMapping();
		private object owner;
		private bool columnsCreated;

		protected DbDataTable()
		{
			dataTable = this;
			MissingSchemaAction = MissingSchemaAction.AddWithKey;
			FetchAll = true;
			ConflictOption = ConflictOption.CompareAllSearchableValues;
		}

		protected DbDataTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			dataTable = this;
			MissingSchemaAction = MissingSchemaAction.AddWithKey;
			FetchAll = true;
		}

		#region Settings

		public DbConnection Connection
		{
			get { return connection; }
			set
			{
				connection = value;
				if (currenSelectCommand != null && currenSelectCommand.Connection == null)
					currenSelectCommand.Connection = value;
			}
		}

		public DbCommand SelectCommand
		{
			get { return currenSelectCommand; }
			set
			{
				currenSelectCommand = value;
				if (value != null && value.Connection == null && connection != null)
					value.Connection = connection;
				dataAdapter = null;
				commandBuilder = null;
				columnsCreated = false;
				ClearSchemaTableCache();
			}
		}

		IDbCommandExtension IDbDataTable.SelectCommand
		{
			get { return SelectCommand as IDbCommandExtension; }
			set { SelectCommand = (DbCommand)value; }
		}

		public DbCommand InsertCommand { get { return insertCommand; } set { insertCommand = value; dataAdapter = null; } }

		public DbCommand UpdateCommand { get { return updateCommand; } set { updateCommand = value; dataAdapter = null; } }

		public DbCommand DeleteCommand { get { return deleteCommand; } set { deleteCommand = value; dataAdapter = null; } }

		public DataTableMapping TableMapping { get { return tableMapping; } }

		public bool ReturnProviderSpecificTypes
		{
			get { return returnProviderSpecificTypesInternal; }
			set { returnProviderSpecificTypesInternal = value; }
		}

		public MissingSchemaAction MissingSchemaAction { get; set; }

		/// <summary>
		/// Read all rows in one go.
		/// </summary>
		public bool FetchAll { get; set; }

		/// <summary>
		/// The changes wait for Update; otherwise each row goes to the server as it is edited, on
		/// a connection its RowUpdating handler gives.
		/// </summary>
		public bool CachedUpdates { get; set; }

		/// <summary>
		/// Which columns the generated UPDATE and DELETE compare.
		/// </summary>
		public ConflictOption ConflictOption { get; set; }

		/// <summary>
		/// Quote names in the generated commands.
		/// </summary>
		public bool Quoted { get; set; }

		/// <summary>
		/// Count the rows of the query (RecordCount) when filling.
		/// </summary>
		public bool QueryRecordCount { get; set; }

		public int RecordCount { get; private set; }

		public string UpdatingTable { get; set; }

		public string UpdatingKeyFields { get; set; }

		public string UpdatingFields { get; set; }

		public RefreshRowMode RefreshMode { get; set; }

		public string RefreshingFields { get; set; }

		/// <summary>
		/// Keep the schema the filling reader gave for the generated commands.
		/// </summary>
		protected bool CachedUpdateSchema { get; set; }

		protected CommandBehavior ExecuteCommBehavior
		{
			get { return (MissingSchemaAction & MissingSchemaAction.AddWithKey) == MissingSchemaAction.AddWithKey ? CommandBehavior.KeyInfo : CommandBehavior.Default; }
		}

		protected DbCommandBuilder CommandBuilderInternal
		{
			get
			{
				CheckDataAdapterCreated();
				return commandBuilder;
			}
		}

		public DataTable SchemaTable { get { return GetSchemaTable(); } }

		public event FillErrorEventHandler FillError;

		#endregion

		#region Filling

		/// <summary>
		/// Reads all rows of the SelectCommand (opening the connection for the while if closed).
		/// </summary>
		public void Fill()
		{
			FillPage(0, 0);
		}

		/// <summary>
		/// Reads maxRecords rows from startRecord on (all when maxRecords is 0).
		/// </summary>
		public void FillPage(int startRecord, int maxRecords)
		{
			if (openReader != null)
			{
				IDataReader source = openReader;
				openReader = null;
				try
				{
					for (int i = 0; i < startRecord && source.Read(); i++)
					{
					}
					LoadRows(source, maxRecords);
				}
				finally
				{
					source.Close();
				}
				return;
			}
			if (currenSelectCommand == null)
				throw new InvalidOperationException("SelectCommand is not set.");
			if (QueryRecordCount)
				RecordCount = CountRecords();
			FillPage(currenSelectCommand, startRecord, maxRecords);
		}

		/// <summary>
		/// Takes a reader already open (the SelectCommand's) as the source of the rows and makes the
		/// table's columns from it: the next Fill or FillPage reads the rows from it and closes it.
		/// </summary>
		public void Open(IDataReader dataReader)
		{
			reader = dataReader;
			try
			{
				CreateColumnsInternal(false);
				columnsCreated = true;
			}
			finally
			{
				reader = null;
			}
			openReader = dataReader;
		}

		/// <summary>
		/// Prepares the SelectCommand, first counting its rows (RecordCount) when asked; a failed
		/// count throws QueryRecordCountException.
		/// </summary>
		public void Prepare()
		{
			if (QueryRecordCount)
				try
				{
					RecordCount = CountRecords();
				}
				catch (Exception ex)
				{
					throw new JallaRel.Common.QueryRecordCountException(ex);
				}
			currenSelectCommand.Prepare();
		}

		private int CountRecords()
		{
			using (DbCommand count = currenSelectCommand.Connection.CreateCommand())
			{
				count.CommandText = "SELECT count(*) FROM (" + currenSelectCommand.CommandText.TrimEnd(' ', ';', '\r', '\n', '\t') + ") AS counted";
				foreach (DbParameter parameter in currenSelectCommand.Parameters)
					count.Parameters.Add(((ICloneable)parameter).Clone());
				return Convert.ToInt32(count.ExecuteScalar());
			}
		}

		protected abstract int FillPage(DbCommand command, int startRecord, int maxRecords);

		/// <summary>
		/// Runs the SelectCommand and fills the table from it.
		/// </summary>
		protected virtual void ExecuteCommand()
		{
			FillPage(currenSelectCommand, 0, 0);
		}

		/// <summary>
		/// Makes the columns on the first fill, then adds the reader's rows as unchanged ones.
		/// </summary>
		internal int LoadRows(IDataReader dataReader, int maxRecords = 0)
		{
			reader = dataReader;
			try
			{
				if (!columnsCreated || readerMappings == null)
				{
					CreateColumnsInternal(false);
					columnsCreated = true;
				}
				if (CachedUpdateSchema && commandBuilder != null)
					GetSchemaTable();
				int count = 0;
				BeginLoadData();
				try
				{
					while ((maxRecords <= 0 || count < maxRecords) && dataReader.Read())
					{
						DataRow row = NewRow();
						try
						{
							GetDataRow(row);
							Rows.Add(row);
							row.AcceptChanges();
							count++;
						}
						catch (Exception ex)
						{
							if (FillError == null)
								throw;
							FillErrorEventArgs args = new FillErrorEventArgs(this, row.ItemArray);
							args.Errors = ex;
							FillError(this, args);
							if (!args.Continue)
								throw;
						}
					}
				}
				finally
				{
					EndLoadData();
				}
				return count;
			}
			finally
			{
				reader = null;
			}
		}

		protected abstract void CreateColumnsInternal(bool throwOnEmptySchemaTable);

		/// <summary>
		/// Copies the reader's fields into the row, each to its mapped column.
		/// </summary>
		protected virtual void GetDataRow(DataRow row)
		{
			for (int i = 0; i < reader.FieldCount; i++)
			{
				object mapped = readerMappings[i];
				if (mapped != null && (int)mapped >= 0)
					GetField(row, (int)mapped, reader, i);
			}
		}

		protected virtual void GetField(DataRow row, int rowInd, IDataReader dataReader, int readerInd)
		{
			row[rowInd] = dataReader.GetValue(readerInd);
		}

		protected virtual void CacheGetSchemaTable()
		{
		}

		protected virtual DataTable GetSchemaTable()
		{
			if (schemaTable == null && reader != null)
				schemaTable = reader.GetSchemaTable();
			return schemaTable;
		}

		protected virtual void ClearSchemaTableCache()
		{
			schemaTable = null;
		}

		protected void SetPrimaryKey(DataColumn[] keys)
		{
			PrimaryKey = keys;
		}

		protected virtual void InitNewRow(DataRow newRow)
		{
		}

		protected override void OnTableNewRow(DataTableNewRowEventArgs e)
		{
			InitNewRow(e.Row);
			base.OnTableNewRow(e);
		}

		#endregion

		#region Saving

		/// <summary>
		/// Saves the added, changed and deleted rows; the count saved.
		/// </summary>
		public int Update()
		{
			CheckDataAdapterCreated();
			DataRow[] changed = Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted);
			foreach (DataRow row in changed)
				BeforeUpdatingRow(row);
			int count;
			try
			{
				count = dataAdapter.Update(changed);
			}
			finally
			{
				foreach (DataRow row in changed)
					if (row.RowState != DataRowState.Detached)
						AfterUpdatingRow(row);
			}
			return count;
		}

		/// <summary>
		/// The provider makes its adapter and builder, then the base gives it the commands set on the table.
		/// </summary>
		protected virtual void CreateDataAdapter()
		{
			if (insertCommand != null)
				dataAdapter.InsertCommand = insertCommand;
			if (updateCommand != null)
				dataAdapter.UpdateCommand = updateCommand;
			if (deleteCommand != null)
				dataAdapter.DeleteCommand = deleteCommand;
			if (commandBuilder != null)
				commandBuilder.ConflictOption = ConflictOption;
		}

		protected void CheckDataAdapterCreated()
		{
			if (dataAdapter == null)
				CreateDataAdapter();
		}

		protected virtual void BeforeUpdatingRow(DataRow row)
		{
		}

		protected virtual void AfterUpdatingRow(DataRow row)
		{
		}

		protected virtual string AddWhere(string commandText, string whereText)
		{
			return commandText + " WHERE " + whereText;
		}

		#endregion

		#region Binding

		protected virtual void SetOwner(object value)
		{
			owner = value;
		}

		protected void SetOwnerReal(object value)
		{
			owner = value;
		}

		protected virtual PropertyDescriptorCollection GetProperties(PropertyDescriptor[] listAccessors)
		{
			PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
			foreach (DataColumn column in Columns)
				AddPropertyDescriptor(properties, column);
			return properties;
		}

		protected virtual void AddPropertyDescriptor(PropertyDescriptorCollection propertyDescriptors, DataColumn dataColumn)
		{
			PropertyDescriptor descriptor = ((ITypedList)DefaultView).GetItemProperties(null)[dataColumn.ColumnName];
			if (descriptor != null)
				propertyDescriptors.Add(descriptor);
		}

		protected virtual object GetPropertyValue(object obj, Type objType, IEditableObject objectItemView, PropertyDescriptor property)
		{
			return obj;
		}

		protected virtual Type GetPropertyType(Type objType)
		{
			return objType;
		}

		protected object MakeModifiedObjectTree(DbDataRowView rowView, object value, PropertyDescriptor property)
		{
			return value;
		}

		#endregion
	}
}
