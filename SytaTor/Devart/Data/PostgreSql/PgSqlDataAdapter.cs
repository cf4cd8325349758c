using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Devart.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Fills DataSets and tables from PgSqlCommands and saves their changes back.
	/// </summary>
	public class PgSqlDataAdapter : DbDataAdapter, JallaRel.Data.IDbDataAdapterExtension
	{
		public PgSqlDataAdapter()
		{
		}

		public PgSqlDataAdapter(PgSqlCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public PgSqlDataAdapter(string selectCommandText, PgSqlConnection connection)
			: this(new PgSqlCommand(selectCommandText, connection))
		{
		}

		public new PgSqlCommand SelectCommand
		{
			get { return (PgSqlCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		public new PgSqlCommand InsertCommand
		{
			get { return (PgSqlCommand)base.InsertCommand; }
			set { base.InsertCommand = value; }
		}

		public new PgSqlCommand UpdateCommand
		{
			get { return (PgSqlCommand)base.UpdateCommand; }
			set { base.UpdateCommand = value; }
		}

		public new PgSqlCommand DeleteCommand
		{
			get { return (PgSqlCommand)base.DeleteCommand; }
			set { base.DeleteCommand = value; }
		}

		public event PgSqlRowUpdatingEventHandler RowUpdating;

		public event PgSqlRowUpdatedEventHandler RowUpdated;

		protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new PgSqlRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new PgSqlRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			if (RowUpdating != null)
				RowUpdating(this, (PgSqlRowUpdatingEventArgs)value);
		}

		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			if (RowUpdated != null)
				RowUpdated(this, (PgSqlRowUpdatedEventArgs)value);
		}

		/// <summary>
		/// Makes the table's columns for the reader's columns (reusing columns of the same name,
		/// through the mapping) and notes, per reader column, the table column it goes to (-1 for
		/// none) and the composite type of composite columns.
		/// </summary>
		internal static void FillTableSchemaFromReaderSchema(DataTable table, PgSqlDataReader reader, DataTableMapping mapping, bool providerSpecificTypes, Hashtable readerMappings, out Hashtable pgSqlTypes)
		{
			pgSqlTypes = Utils.CreateHashtable(true);
			for (int i = 0; i < reader.FieldCount; i++)
			{
				string name = reader.GetName(i);
				if (mapping != null && mapping.ColumnMappings.Contains(name))
					name = mapping.ColumnMappings[name].DataSetColumn;
				DataColumn column = table.Columns[name];
				if (column == null)
				{
					Type type = providerSpecificTypes ? reader.GetProviderSpecificFieldType(i) : reader.GetFieldType(i);
					column = table.Columns.Add(name, type);
				}
				readerMappings[i] = table.Columns.IndexOf(column);
				if (reader.GetColumnPgSqlType(i) == PgSqlType.Row)
					pgSqlTypes[name] = reader.GetPgSqlRowType(i);
			}
		}

		/// <summary>
		/// Adds the reader's rows to the table; the count added.
		/// </summary>
		internal int FillDataTable(DbDataTable table, PgSqlDataReader reader)
		{
			return table.LoadRows(reader);
		}
	}
}
