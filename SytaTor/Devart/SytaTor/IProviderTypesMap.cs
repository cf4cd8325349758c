using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor
{
	/// <summary>
	/// A provider's data types: the type of a result-set column (a schema table row), the type
	/// for a .NET, ODBC or OLE DB type, the display format of a type and whether grids may edit it.
	/// </summary>
	public interface IProviderTypesMap
	{
		string GetColumnTypeName(DataRow schemaTableDescription, Type alternativeDataType = null);

		string MapType(Type type, DataRow schemaTableDescription);

		string MapType(IDbColumnType type);

		bool IsTypeUpdatable(IDbColumnType type);

		bool IsTypeUpdatable(Type type, DataRow schemaTableDescription);

		void SetType(IDbColumnType destination, OdbcType odbcType, int length, int precision, int scale);

		void SetType(IDbColumnType destination, Type type, int length, int precision, int scale);

		void SetType(IDbColumnType destination, OleDbType oleDbtype, int length, int precision, int scale);

		ReaderReturnType GetFetchType(DataRow schemaTableDescription);

		IDbColumnType TypeToColumnType(DataRow row);

		IDbColumnType TypeToColumnType(OleDbType type, int length, int precision, int scale);

		IDbColumnType GetTypeCode(Type type);
	}
}
