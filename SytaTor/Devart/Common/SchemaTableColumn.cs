/*
 * Keeps the schema-table column names in one place, so code that fills the table and code that
 * reads it use identical strings. Each constant's value equals its name, and being const, the
 * values are copied into callers at build time.
 */
namespace Devart.Common
{
	/// <summary>
	/// Column names of the schema table that data readers return.
	/// </summary>
	public static class SchemaTableColumn
	{
		public const string ColumnName = "ColumnName";
		public const string ColumnOrdinal = "ColumnOrdinal";
		public const string ColumnSize = "ColumnSize";
		public const string NumericPrecision = "NumericPrecision";
		public const string NumericScale = "NumericScale";
		public const string DataType = "DataType";
		public const string ProviderType = "ProviderType";
		public const string IsLong = "IsLong";
		public const string AllowDBNull = "AllowDBNull";
		public const string IsUnique = "IsUnique";
		public const string IsKey = "IsKey";
		public const string BaseSchemaName = "BaseSchemaName";
		public const string BaseTableName = "BaseTableName";
		public const string BaseColumnName = "BaseColumnName";
		public const string IsExpression = "IsExpression";
		public const string IsAliased = "IsAliased";
	}
}
