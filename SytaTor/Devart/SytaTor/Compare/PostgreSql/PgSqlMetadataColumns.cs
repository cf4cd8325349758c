/*
 * Column names that the PostgreSQL metadata readers expose, grouped by object kind.
 * CreateObjectModelHelper looks each up with GetOrdinal, so every metadata query must alias its
 * output columns to exactly these strings, including their spelling.
 */
using System;
using System.Runtime.CompilerServices;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.PostgreSql;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// Columns read for more than one object kind, such as name, schema, definition and the
	/// deferrable flags of constraints and triggers.
	/// </summary>
	public class PgMetadataCommonColumns
	{
		public const string Name = "object_name";
		public const string SchemaName = "schema_name";
		public const string TableName = "table_name";
		public const string ViewName = "view_name";
		public const string OwnerName = "owner_name";
		public const string TableSpace = "tablespace";
		public const string Enabled = "enabled";
		public const string Definition = "definition";
		public const string Defferable = "defferable";
		public const string Deffered = "deffered";
		public const string ColumnNumbers = "column_numbers";
	}

	public class PgMetadataTableColumns
	{		
	}

	public class PgMetadataViewColumns
	{		
	}

	/// <summary>
	/// Columns read only by CreateColumn. owner_type and type_type are read as single characters.
	/// </summary>
	public class PgMetadataColumnsColumns
	{
		public const string FormatedType = "formatedtype";		
		public const string Position = "column_position";
		public const string DimensionsNumber = "dimensions_number";		
		public const string IsNotNull = "is_not_null";
		public const string TypeType = "type_type";		
		public const string OwnerType = "owner_type";
		public const string IsSerial = "isSerial";
	}

	public class PgMetadataTriggerColumns
	{
		/// <summary>
		/// tabletype is compared against "v" to choose a view or table target, and internal is read
		/// only on servers supporting TriggerSource.
		/// </summary>
		public const string TableType = "tabletype";
		public const string Internal = "internal";
	}

	public class PgMetadataIndexColumns
	{
		public const string IsUnique = "is_unique";
		public const string IsPrimary = "is_primary";
	}

	public class PgMetadataConstraintColumns
	{
		public const string Type = "constr_type";
		/// <summary>
		/// constr_rel_index is read only when the server reports SupportExclusionConstraint. The
		/// referenced_table_* columns are read only for foreign keys.
		/// </summary>
		public const string Index = "constr_rel_index";
		public const string ReferencedTableName = "referenced_table_name";
		public const string ReferencedTableSchema = "referenced_table_schema";
	}
}
