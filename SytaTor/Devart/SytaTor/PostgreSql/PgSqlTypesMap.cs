/*
 * Translates column type descriptions into PostgreSQL type names, grid format keys and
 * updatability flags. Input comes from data-reader schema rows, .NET types, ODBC types or OLE DB
 * types. A schema row is turned into a name from its ProviderType cell, and that name is cast to
 * PgSqlColumnType so the name-based overloads make the decision. ODBC and OLE DB enums are first
 * looked up in switch tables, and the private SetType then keeps only the size fields that fit the
 * resulting type. A .NET type goes through the public SetType, which writes a name with fixed
 * defaults.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using Devart.Data.PostgreSql;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.PostgreSql;
using Devart.Shell;

namespace Devart.SytaTor.PostgreSql
{
	/// <summary>
	/// Maps .NET, ODBC and OLE DB types to PostgreSQL column types and display formats.
	/// </summary>
	public class PgSqlTypesMap : ProviderTypesMap
	{
		/// <summary>
		/// Marked obsolete; unlike the other constructor, it hands no server information to the
		/// base class.
		/// </summary>
		[Obsolete]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlTypesMap()
		{
		}

		/// <summary>
		/// Passes the server information on to the base map unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlTypesMap(IServerInformation serverInformation)
			: base(serverInformation)
		{
		}

		/// <summary>
		/// Ignores alternativeDataType, so the name depends only on the row's ProviderType cell,
		/// which must hold a PgSqlType value for the cast to succeed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetColumnTypeName(DataRow schemaTableDescription, Type alternativeDataType = null)
		{
			return PgSqlDataTypeHelper.GetTypeName((PgSqlType)schemaTableDescription["ProviderType"]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string MapType(Type type, DataRow schemaTableDescription)
		{
			// Without a schema row there is no provider type to read, so the base mapping decides.
			if (schemaTableDescription == null)
			{
				return base.MapType(type, schemaTableDescription);
			}
			// The type name string is cast to PgSqlColumnType, so the name-based overload below
			// picks the format key.
			PgSqlColumnType val = (PgSqlColumnType)GetColumnTypeName(schemaTableDescription);
			return MapType(val);
		}

		/// <summary>
		/// Compares the whole name exactly, so only these four names get a PostgreSQL-specific
		/// format key. For example, "time with time zone" matches none of them and goes to the base
		/// mapping.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string MapType(IDbColumnType type)
		{
			if (type.Name == "time without time zone")
			{
				return "FormatTime";
			}
			if (type.Name == "date")
			{
				return "FormatDate";
			}
			if (type.Name == "money")
			{
				return "FormatCurrency";
			}
			if (type.Name == "boolean")
			{
				return "FormatBool";
			}
			return base.MapType(type);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsTypeUpdatable(IDbColumnType type)
		{
			// Serial columns take their values from a sequence, so grids treat them as read-only.
			// Only these two exact names are caught here.
			if (type.Name == "bigserial" || type.Name == "serial")
			{
				return false;
			}
			return base.IsTypeUpdatable(type);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsTypeUpdatable(Type type, DataRow schemaTableDescription)
		{
			// With no schema row the base rule applies. Otherwise the decision goes through the
			// name-based overload above, so the serial rule also covers result-set columns.
			if (schemaTableDescription == null)
			{
				return base.IsTypeUpdatable(type, schemaTableDescription);
			}
			PgSqlColumnType val = (PgSqlColumnType)GetColumnTypeName(schemaTableDescription);
			return IsTypeUpdatable(val);
		}

		/// <summary>
		/// An ODBC type missing from FromOdbcType yields a null name, which is still passed on to
		/// the private overload. For example, Decimal with precision 18 and scale 2 becomes "double
		/// precision", and those numbers are kept only if that type reports as numeric.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetType(IDbColumnType destination, OdbcType odbcType, int length, int precision, int scale)
		{
			// Length, scale and precision are passed in the order the private overload declares
			// them, not in this method's order.
			SetType((PgSqlColumnType)destination, FromOdbcType(odbcType), length, scale, precision);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetType(IDbColumnType destination, Type type, int length, int precision, int scale)
		{
			// Nothing is reset first, so a .NET type absent from the list keeps the destination's
			// current name and sizes before positive arguments are applied on top. For example,
			// decimal with precision 18 and scale 2 gives double precision 18,2, while scale 0
			// leaves the default 3.
			PgSqlColumnType val = (PgSqlColumnType)destination;
			// The .NET type sets defaults first. Afterwards only positive arguments override them,
			// so a zero or negative length keeps the default. For example, string with length 0
			// stays 4000.
			SetType(val, type);
			if (length > 0)
			{
				val.Length = length;
			}
			if (precision > 0)
			{
				val.Precision = precision;
			}
			if (scale > 0)
			{
				val.Scale = scale;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetType(IDbColumnType destination, OleDbType oleDbtype, int length, int precision, int scale)
		{
			// A GUID in hyphenated text form is 36 characters long. The length is kept only if the
			// target type reports as string or binary.
			int typeLength = ((oleDbtype == OleDbType.Guid) ? 36 : length);
			// As on the ODBC path, scale is passed before precision to match the private overload.
			SetType((PgSqlColumnType)destination, FromOleDbType(oleDbtype), typeLength, scale, precision);
		}

		/// <summary>
		/// Matches by exact type equality, so nullable or derived types such as int? match no
		/// branch and leave the column untouched. All small integer types, including uint, become
		/// integer with precision 11, and float, double and decimal all become double precision
		/// 10,3. Returns true only if the name changed, so calling it with int on a column already
		/// named "integer" returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetType(PgSqlColumnType columnType, Type type)
		{
			string name = columnType.Name;
			if (type == typeof(short) || type == typeof(ushort) || type == typeof(byte) || type == typeof(int) || type == typeof(uint))
			{
				columnType.Name = "integer";
				columnType.Length = 0;
				columnType.Scale = 0;
				columnType.Precision = 11;
			}
			else if (type == typeof(long) || type == typeof(ulong))
			{
				columnType.Name = "bigint";
				columnType.Length = 0;
				columnType.Scale = 0;
				columnType.Precision = 20;
			}
			else if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
			{
				columnType.Name = "double precision";
				columnType.Length = 0;
				columnType.Scale = 3;
				columnType.Precision = 10;
			}
			else if (type == typeof(string[]))
			{
				columnType.Name = "array";
				columnType.Length = 0;
				columnType.Scale = 0;
				columnType.Precision = 0;
			}
			else if (type == typeof(string))
			{
				columnType.Name = "character varying";
				columnType.Length = 4000;
				columnType.Scale = 0;
				columnType.Precision = 0;
			}
			else if (type == typeof(DateTime))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "date";
			}
			else if (type == typeof(TimeSpan))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "time without time zone";
			}
			else if (type == typeof(DateTimeOffset))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "time with time zone";
			}
			else if (type == typeof(PgSqlTimeStamp))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "timestamp with time zone";
			}
			else if (type == typeof(PgSqlInterval))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "interval";
			}
			else if (type == typeof(byte[]))
			{
				columnType.Name = "bytea";
				columnType.Length = 0;
				columnType.Scale = 0;
				columnType.Precision = 0;
			}
			else if (type == typeof(bool))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "boolean";
			}
			else if (type == typeof(PgSqlBlob))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "bytea";
			}
			else if (type == typeof(BitArray))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "bit";
			}
			else if (type == typeof(PgSqlInet))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "cidr";
			}
			else if (type == typeof(PgSqlMacAddr))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "macaddr";
			}
			else if (type == typeof(PgSqlBox))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "box";
			}
			else if (type == typeof(PgSqlCircle))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "circle";
			}
			else if (type == typeof(PgSqlPath))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "path";
			}
			else if (type == typeof(PgSqlLSeg))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "lseg";
			}
			else if (type == typeof(PgSqlPolygon))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "polygon";
			}
			else if (type == typeof(PgSqlPoint))
			{
				columnType.Scale = 0;
				columnType.Precision = 0;
				columnType.Length = 0;
				columnType.Name = "point";
			}
			// Only the name is compared, so resetting length, scale or precision alone does not
			// count as a change.
			return name != columnType.Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ReaderReturnType GetFetchType(DataRow schemaTableDescription)
		{
			// Adds nothing to the base behavior.
			return base.GetFetchType(schemaTableDescription);
		}

		/// <summary>
		/// Builds a fresh column type from one schema row, taking the name from ProviderType and
		/// the sizes from the standard schema columns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IDbColumnType TypeToColumnType(DataRow row)
		{
			PgSqlColumnType val = new PgSqlColumnType();
			val.Name = GetColumnTypeName(row);
			// The as-cast gives null when the cell is DBNull or is not a short, so precision stays
			// null rather than 0.
			short? precision = row[SchemaTableColumn.NumericPrecision] as short?;
			val.Precision = precision.HasValue ? (int?)precision.Value : null;
			// Unlike precision and scale, ColumnSize is cast rather than read with as, so the cell
			// must hold an int, and only a null reference leads to length 0.
			int? size = (int?)row[SchemaTableColumn.ColumnSize];
			val.Length = size ?? 0;
			short? scale = row[SchemaTableColumn.NumericScale] as short?;
			val.Scale = scale.HasValue ? (int?)scale.Value : null;
			return val;
		}

		/// <summary>
		/// Fills a new column through the OLE DB SetType, which handles the GUID length and the
		/// precision and scale order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IDbColumnType TypeToColumnType(OleDbType type, int length, int precision, int scale)
		{
			PgSqlColumnType val = new PgSqlColumnType();
			SetType(val, type, length, precision, scale);
			return val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override IDbColumnType GetTypeCodeCore(Type type)
		{
			// The name converter comes from the PostgreSQL provider container. The name is then
			// set from the .NET type, so an unlisted type keeps the converter's default.
			PgSqlColumnType val = new PgSqlColumnType(ServiceManager.GetContainer(Constants.PgSqlProviderId).Resolve<ISchemaObjectNameConverter>(new object[0]));
			SetType(val, type);
			return val;
		}

		/// <summary>
		/// Starts from zero length, precision and scale and copies only the Name from the converted
		/// string. Numeric types keep both precision and scale when either is positive: for
		/// example, numeric with precision 0 and scale 2 ends as 0,2. String and binary types keep
		/// a positive length, and every other type keeps zeros.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetType(PgSqlColumnType columnType, string typeName, int length, int scale, int precision)
		{
			columnType.Length = 0;
			columnType.Precision = 0;
			columnType.Scale = 0;
			PgSqlColumnType val = (PgSqlColumnType)typeName;
			columnType.Name = val.Name;
			if (columnType.IsNumeric && (precision > 0 || scale > 0))
			{
				columnType.Precision = precision;
				columnType.Scale = scale;
			}
			else if ((columnType.IsString || columnType.IsBinary) && length > 0)
			{
				columnType.Length = length;
			}
		}

		/// <summary>
		/// Several ODBC types share one target name: Binary, Image, VarBinary and UniqueIdentifier
		/// all become bytea, and Double maps to real while Decimal maps to double precision.
		/// Unlisted values return null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string FromOdbcType(OdbcType odbcType)
		{
			switch (odbcType)
			{
			case OdbcType.BigInt:
				return "bigint";
			case OdbcType.Binary:
				return "bytea";
			case OdbcType.Bit:
				return "boolean";
			case OdbcType.Char:
				return "character";
			case OdbcType.Date:
				return "date";
			case OdbcType.DateTime:
				return "date";
			case OdbcType.Decimal:
				return "double precision";
			case OdbcType.Double:
				return "real";
			case OdbcType.Image:
				return "bytea";
			case OdbcType.Int:
				return "integer";
			case OdbcType.NChar:
				return "character varying";
			case OdbcType.NText:
				return "text";
			case OdbcType.NVarChar:
				return "character varying";
			case OdbcType.Numeric:
				return "numeric";
			case OdbcType.Real:
				return "real";
			case OdbcType.SmallDateTime:
				return "date";
			case OdbcType.SmallInt:
				return "smallint";
			case OdbcType.Text:
				return "text";
			case OdbcType.Time:
				return "time without time zone";
			case OdbcType.Timestamp:
				return "timestamp without time zone";
			case OdbcType.TinyInt:
				return "smallint";
			case OdbcType.UniqueIdentifier:
				return "bytea";
			case OdbcType.VarBinary:
				return "bytea";
			case OdbcType.VarChar:
				return "character varying";
			default:
				return null;
			}
		}

		/// <summary>
		/// Unsigned OLE DB types take the signed name of the same listed width; for example,
		/// UnsignedBigInt becomes bigint. Empty and any unlisted value return null, and COM object
		/// and variant types fall to bytea.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string FromOleDbType(OleDbType oleDbType)
		{
			switch (oleDbType)
			{
			case OleDbType.BSTR:
				return "character varying";
			case OleDbType.BigInt:
				return "bigint";
			case OleDbType.Binary:
				return "bytea";
			case OleDbType.Boolean:
				return "boolean";
			case OleDbType.Char:
				return "character";
			case OleDbType.Currency:
				return "double precision";
			case OleDbType.DBDate:
				return "date";
			case OleDbType.DBTime:
				return "time without time zone";
			case OleDbType.DBTimeStamp:
				return "date";
			case OleDbType.Date:
				return "date";
			case OleDbType.Decimal:
				return "double precision";
			case OleDbType.Double:
				return "real";
			case OleDbType.Empty:
				return null;
			case OleDbType.Error:
				return "text";
			case OleDbType.Filetime:
				return "date";
			case OleDbType.Guid:
				return "bytea";
			case OleDbType.IDispatch:
				return "bytea";
			case OleDbType.IUnknown:
				return "bytea";
			case OleDbType.Integer:
				return "integer";
			case OleDbType.LongVarBinary:
				return "bytea";
			case OleDbType.LongVarChar:
				return "text";
			case OleDbType.LongVarWChar:
				return "text";
			case OleDbType.Numeric:
				return "numeric";
			case OleDbType.PropVariant:
				return "bytea";
			case OleDbType.Single:
				return "real";
			case OleDbType.SmallInt:
				return "smallint";
			case OleDbType.TinyInt:
				return "smallint";
			case OleDbType.UnsignedBigInt:
				return "bigint";
			case OleDbType.UnsignedInt:
				return "integer";
			case OleDbType.UnsignedSmallInt:
				return "smallint";
			case OleDbType.UnsignedTinyInt:
				return "smallint";
			case OleDbType.VarBinary:
				return "bytea";
			case OleDbType.VarChar:
				return "character varying";
			case OleDbType.VarNumeric:
				return "double precision";
			case OleDbType.VarWChar:
				return "character varying";
			case OleDbType.Variant:
				return "bytea";
			case OleDbType.WChar:
				return "character";
			default:
				return null;
			}
		}
	}
}
