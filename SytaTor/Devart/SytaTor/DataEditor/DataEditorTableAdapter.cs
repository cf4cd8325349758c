using System;
using System.Data;
using Devart.Shell;
using Devart.Shell.Controls;
using DevExpress.XtraEditors.Repository;
using JallaRel.Data;

namespace Devart.SytaTor.DataEditor
{
	/// <summary>
	/// A dialect's rules for the data grids: which columns and filter commands it allows, and
	/// which editor each column gets. PrepareTable gives a data table its schema ("Schema") and its
	/// columns their editors ("Editor"); ConvertToProviderValue turns an edited value into what the
	/// provider stores, through the column's editor.
	/// </summary>
	public abstract class DataEditorTableAdapter : IRepositoryItemFactory
	{
		protected readonly IIocContainer container;

		protected DataEditorTableAdapter(IIocContainer container)
		{
			this.container = container;
		}

		public virtual bool CheckIfColumnCanBeFiltered(Type columnType)
		{
			return true;
		}

		public virtual bool CheckCommandSupportedForType(Type columnType, string command)
		{
			return true;
		}

		/// <summary>
		/// The schema of the table's query, a row per column.
		/// </summary>
		public abstract DataTable RetrieveSchemaTable(IDbDataTable table);

		/// <summary>
		/// The condition that picks the table out of the dialect's catalog; null for none.
		/// </summary>
		protected virtual string GetTableFilter(string databaseName, string schemaName, string tableName)
		{
			return null;
		}

		public void PrepareTable(IDbDataTable table)
		{
			table.ExtendedProperties["Schema"] = RetrieveSchemaTable(table);
			CreateCustomEditors(table);
		}

		public object ConvertToProviderValue(DataColumn column, object value)
		{
			IProviderValueConverter converter = column.ExtendedProperties["Editor"] as IProviderValueConverter;
			return converter != null ? converter.ConvertToProviderValue(value) : value;
		}

		/// <summary>
		/// The plain editors: text, check box, spin, date, date and time, and the LOB editors for
		/// long text and bytes. Other kinds have none here.
		/// </summary>
		public virtual object CreateRepositoryEditor(RepositoryEditorType editorType, Type columnType)
		{
			switch (editorType)
			{
				case RepositoryEditorType.TextBox:
					return new RepositoryItemTextEdit();
				case RepositoryEditorType.CheckBox:
					return new RepositoryItemCheckEdit();
				case RepositoryEditorType.SpinEdit:
					return new RepositoryItemSpinEdit();
				case RepositoryEditorType.Date:
					return new RepositoryItemDateEdit();
				case RepositoryEditorType.Time:
					return new RepositoryItemDateTimeEdit();
				case RepositoryEditorType.Text:
				case RepositoryEditorType.TextEdit:
				case RepositoryEditorType.Memo:
					return new RepositoryItemClobEdit();
				case RepositoryEditorType.ByteArray:
					return new RepositoryItemLobEdit();
			}
			return null;
		}

		/// <summary>
		/// Byte columns that have no editor yet get the LOB editor.
		/// </summary>
		protected virtual void CreateCustomEditors(IDbDataTable dataTable)
		{
			foreach (DataColumn column in dataTable.Columns)
				if (column.DataType == typeof(byte[]) && column.ExtendedProperties["Editor"] == null)
					column.ExtendedProperties["Editor"] = CreateRepositoryEditor(RepositoryEditorType.ByteArray, column.DataType);
		}
	}
}
