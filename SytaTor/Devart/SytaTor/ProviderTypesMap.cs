using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor
{
	/// <summary>
	/// The base of a provider's types map: display formats by .NET type ("FormatDate",
	/// "FormatTime", "FormatBool", "FormatCurrency"), every type editable but the read-only columns
	/// of a result set, values read as .NET values.
	/// </summary>
	public abstract class ProviderTypesMap : IProviderTypesMap
	{
		protected ProviderTypesMap()
		{
		}

		protected ProviderTypesMap(IServerInformation serverInformation)
		{
			ServerInformation = serverInformation;
		}

		public IServerInformation ServerInformation { get; private set; }

		public abstract string GetColumnTypeName(DataRow schemaTableDescription, Type alternativeDataType = null);

		public virtual string MapType(Type type, DataRow schemaTableDescription)
		{
			if (type == typeof(DateTime))
				return "FormatDate";
			if (type == typeof(TimeSpan))
				return "FormatTime";
			if (type == typeof(bool))
				return "FormatBool";
			return null;
		}

		/// <summary>
		/// No format of its own: the column keeps its .NET type's.
		/// </summary>
		public virtual string MapType(IDbColumnType type)
		{
			return null;
		}

		public virtual bool IsTypeUpdatable(IDbColumnType type)
		{
			return true;
		}

		public virtual bool IsTypeUpdatable(Type type, DataRow schemaTableDescription)
		{
			return schemaTableDescription == null || !schemaTableDescription.Table.Columns.Contains(SchemaTableOptionalColumn.IsReadOnly)
				|| !true.Equals(schemaTableDescription[SchemaTableOptionalColumn.IsReadOnly]);
		}

		public abstract void SetType(IDbColumnType destination, OdbcType odbcType, int length, int precision, int scale);

		public abstract void SetType(IDbColumnType destination, Type type, int length, int precision, int scale);

		public abstract void SetType(IDbColumnType destination, OleDbType oleDbtype, int length, int precision, int scale);

		public virtual ReaderReturnType GetFetchType(DataRow schemaTableDescription)
		{
			return ReaderReturnType.Value;
		}

		public abstract IDbColumnType TypeToColumnType(DataRow row);

		public abstract IDbColumnType TypeToColumnType(OleDbType type, int length, int precision, int scale);

		public IDbColumnType GetTypeCode(Type type)
		{
			return GetTypeCodeCore(type);
		}

		protected abstract IDbColumnType GetTypeCodeCore(Type type);
	}
}
