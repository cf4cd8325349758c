/*
 * Translates between the library's SqlType enum and ADO.NET's DbType, SqlDbType and OleDbType
 * codes, and moves values between plain CLR values, System.Data.SqlTypes values and the library's
 * own INativeConvertible wrappers. Type mapping uses switch tables. Value conversion runs through
 * one shared test, IsSupportedFrameworkValue, which lets ordinary CLR values, arrays and
 * table-like objects pass through unchanged. PrepareParameterValue and GetNativeNull build wrapped
 * parameter values. PrepareValue and ChangeType unwrap a value and coerce it to the CLR type that
 * matches its SqlType. GetSqlType infers a SqlType from a value or a Type when none is given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Xml;
using JallaRel.SqlDirect.SqlTypes;
using JallaRel.Common;

namespace JallaRel.SqlDirect
{
	/// <summary>
	/// Stateless static helpers; the only members besides methods are constants.
	/// </summary>
	internal class SqlDbTypeUtils
	{
		/// <summary>
		/// Sentinel outside the enum's named values: PrepareValue returns its input untouched, even
		/// null, when given this type.
		/// </summary>
		public const SqlType SqlTypeAssignByValue = (SqlType)(-1);

		/// <summary>
		/// Used as case labels in FromOleDbType, which maps these two codes to SqlType.Udt and
		/// SqlType.Xml.
		/// </summary>
		private const System.Data.OleDb.OleDbType OleDbTypeUdt = (System.Data.OleDb.OleDbType)132;
		private const System.Data.OleDb.OleDbType OleDbTypeXml = (System.Data.OleDb.OleDbType)141;

		/// <summary>
		/// The mapping is many-to-one and does not round-trip through FromDbType: SmallMoney gives
		/// Currency, and Currency maps back to Money. Text gives AnsiString, which maps back to
		/// VarChar.
		/// </summary>
		internal static DbType ToDbType(SqlType sqlType)
		{
			switch (sqlType)
			{
				case SqlType.BigInt:
					return DbType.Int64;
				case SqlType.Binary:
					return DbType.Binary;
				case SqlType.Bit:
					return DbType.Boolean;
				case SqlType.Char:
					return DbType.AnsiStringFixedLength;
				case SqlType.DateTime:
					return DbType.DateTime;
				case SqlType.Decimal:
					return DbType.Decimal;
				case SqlType.Float:
					return DbType.Double;
				case SqlType.Image:
					return DbType.Binary;
				case SqlType.Int:
					return DbType.Int32;
				case SqlType.Money:
					return DbType.Currency;
				case SqlType.NChar:
					return DbType.StringFixedLength;
				case SqlType.NText:
					return DbType.String;
				case SqlType.NVarChar:
					return DbType.String;
				case SqlType.Real:
					return DbType.Single;
				case SqlType.UniqueIdentifier:
					return DbType.Guid;
				case SqlType.SmallDateTime:
					return DbType.DateTime;
				case SqlType.SmallInt:
					return DbType.Int16;
				case SqlType.SmallMoney:
					return DbType.Currency;
				case SqlType.Text:
					return DbType.AnsiString;
				case SqlType.Timestamp:
					return DbType.Binary;
				case SqlType.TinyInt:
					return DbType.Byte;
				case SqlType.VarBinary:
					return DbType.Binary;
				case SqlType.VarChar:
					return DbType.AnsiString;
				case SqlType.Variant:
					return DbType.String;
				case SqlType.Xml:
					return DbType.Xml;
				case SqlType.Date:
					return DbType.Date;
				case SqlType.DateTime2:
					return DbType.DateTime2;
				case SqlType.Time:
					return DbType.Time;
				case SqlType.DateTimeOffset:
					return DbType.DateTimeOffset;
				// Structured and Udt have no DbType of their own and are both reported as Binary.
				case SqlType.Structured:
					return DbType.Binary;
				case SqlType.Udt:
					return DbType.Binary;
				// Any SqlType without a case, such as SqlTypeAssignByValue, throws
				// NotSupportedException.
				default:
					throw new NotSupportedException((sqlType).ToString());
			}
		}

		/// <summary>
		/// Unsigned and signed-byte types widen to the next larger SQL integer, so the whole range
		/// fits, except UInt64, which also gets BigInt. For example, SByte gives SmallInt and
		/// UInt16 gives Int.
		/// </summary>
		internal static SqlType FromDbType(DbType dbType)
		{
			switch (dbType)
			{
				case DbType.AnsiString:
					return SqlType.VarChar;
				case DbType.Binary:
					return SqlType.Binary;
				case DbType.Byte:
					return SqlType.TinyInt;
				case DbType.Boolean:
					return SqlType.Bit;
				case DbType.Currency:
					return SqlType.Money;
				case DbType.DateTime:
					return SqlType.DateTime;
				case DbType.Decimal:
					return SqlType.Decimal;
				case DbType.Double:
					return SqlType.Float;
				case DbType.Guid:
					return SqlType.UniqueIdentifier;
				case DbType.Int16:
					return SqlType.SmallInt;
				case DbType.Int32:
					return SqlType.Int;
				case DbType.Int64:
					return SqlType.BigInt;
				// Object is the only DbType that yields Udt here.
				case DbType.Object:
					return SqlType.Udt;
				case DbType.SByte:
					return SqlType.SmallInt;
				case DbType.Single:
					return SqlType.Real;
				case DbType.String:
					return SqlType.NVarChar;
				case DbType.UInt16:
					return SqlType.Int;
				case DbType.UInt32:
					return SqlType.BigInt;
				case DbType.UInt64:
					return SqlType.BigInt;
				case DbType.VarNumeric:
					return SqlType.Decimal;
				case DbType.AnsiStringFixedLength:
					return SqlType.Char;
				case DbType.StringFixedLength:
					return SqlType.NChar;
				case DbType.Xml:
					return SqlType.Xml;
				case DbType.Date:
					return SqlType.Date;
				case DbType.DateTime2:
					return SqlType.DateTime2;
				case DbType.Time:
					return SqlType.Time;
				case DbType.DateTimeOffset:
					return SqlType.DateTimeOffset;
				default:
					throw new NotSupportedException(dbType.ToString());
			}
		}

		/// <summary>
		/// Null becomes DBNull.Value. Values that IsSupportedFrameworkValue accepts, which includes
		/// any IList, are returned unchanged. A wrapper converts itself for the given SqlType.
		/// Other objects are kept only for Udt and otherwise give null.
		/// </summary>
		public static object ToNativeValue(object frameworkValue, SqlType sqlType)
		{
			if (frameworkValue == null)
				return DBNull.Value;
			if (IsSupportedFrameworkValue(frameworkValue))
				return frameworkValue;
			if (frameworkValue is INativeConvertible)
				return ((INativeConvertible)frameworkValue).ToNativeValue(sqlType);
			else if (sqlType == SqlType.Udt)
				return frameworkValue;
			else
				return null;
		}

		/// <summary>
		/// Rewraps a System.Data.SqlTypes value as the library type of the same name, keeping its
		/// null state. Unlisted types, and plain CLR values, come back unchanged.
		/// </summary>
		public static object ToFrameworkValue(object nativeValue)
		{
			// A C# null is rejected here, unlike ToNativeValue, which turns null into DBNull.
			JallaRel.Common.Utils.CheckArgumentNull(nativeValue, nameof(nativeValue));

			if (IsSupportedFrameworkValue(nativeValue))
				return nativeValue;

			// Every System.Data.SqlTypes type handled below implements INullable, so isNull is
			// reliable for each branch. For any other value it stays false and is not read.
			System.Data.SqlTypes.INullable nullable = nativeValue as System.Data.SqlTypes.INullable;

			bool isNull = false;
			if (nullable != null)
				isNull = nullable.IsNull;

			// Branches test exact type equality, so the order of the branches does not matter.
			Type valueType = nativeValue.GetType();
			if (valueType == typeof(System.Data.SqlTypes.SqlBinary))
			{
				if (!isNull)
					return new SqlBinary(((System.Data.SqlTypes.SqlBinary) nativeValue).Value);
				else
					return SqlBinary.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlBoolean))
			{
				if (!isNull)
					return new SqlBoolean(((System.Data.SqlTypes.SqlBoolean) nativeValue).Value);
				else
					return SqlBoolean.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlByte))
			{
				if (!isNull)
					return new SqlByte(((System.Data.SqlTypes.SqlByte) nativeValue).Value);
				else
					return SqlByte.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlDateTime))
			{
				if (!isNull)
					return new SqlDateTime(((System.Data.SqlTypes.SqlDateTime) nativeValue).Value);
				else
					return SqlDateTime.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlDecimal))
			{
				// Unlike the other branches, the decimal is rebuilt from its ToString text, with
				// '.' passed to the parse, rather than from its Value.
				if (!isNull)
					return SqlDecimal.Parse(nativeValue.ToString(), '.');
				else
					return SqlDecimal.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlDouble))
			{
				if (!isNull)
					return new SqlDouble(((System.Data.SqlTypes.SqlDouble) nativeValue).Value);
				else
					return SqlDouble.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlGuid))
			{
				if (!isNull)
					return new SqlGuid(((System.Data.SqlTypes.SqlGuid) nativeValue).Value);
				else
					return SqlGuid.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlInt16))
			{
				if (!isNull)
					return new SqlInt16(((System.Data.SqlTypes.SqlInt16) nativeValue).Value);
				else
					return SqlInt16.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlInt32))
			{
				if (!isNull)
					return new SqlInt32(((System.Data.SqlTypes.SqlInt32) nativeValue).Value);
				else
					return SqlInt32.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlInt64))
			{
				if (!isNull)
					return new SqlInt64(((System.Data.SqlTypes.SqlInt64) nativeValue).Value);
				else
					return SqlInt64.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlMoney))
			{
				if (!isNull)
					return new SqlMoney(((System.Data.SqlTypes.SqlMoney) nativeValue).Value);
				else
					return SqlMoney.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlSingle))
			{
				if (!isNull)
					return new SqlSingle(((System.Data.SqlTypes.SqlSingle) nativeValue).Value);
				else
					return SqlSingle.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlString))
			{
				if (!isNull)
					return new SqlString(((System.Data.SqlTypes.SqlString) nativeValue).Value);
				else
					return SqlString.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlXml))
			{
				// The new value is built from a reader created over the source XML, not from a
				// copied string.
				if (!isNull)
					return new SqlXml(((System.Data.SqlTypes.SqlXml) nativeValue).CreateReader());
				else
					return SqlXml.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlBytes))
			{
				if (!isNull)
					return new SqlBytes(((System.Data.SqlTypes.SqlBytes) nativeValue).Value);
				else
					return SqlBytes.Null;
			}
			else if (valueType == typeof(System.Data.SqlTypes.SqlChars))
			{
				if (!isNull)
					return new SqlChars(((System.Data.SqlTypes.SqlChars) nativeValue).Value);
				else
					return SqlChars.Null;
			}

			// Reached for any value whose type matches none of the branches above.
			return nativeValue;
		}

		/// <summary>
		/// Returns true for DBNull, the numeric primitives, char, string, char[], byte[], DateTime,
		/// Guid and TimeSpan. It also returns true for anything SqlServer2008Support recognises as
		/// DateTimeOffset and for anything IsTableType accepts. Every caller in this class handles
		/// null before calling it.
		/// </summary>
		private static bool IsSupportedFrameworkValue(object value)
		{
			if (value is DBNull)
				return true;

			if (value is bool)
				return true;

			if (value is short)
				return true;

			if (value is int)
				return true;

			if (value is long)
				return true;

			if (value is ushort)
				return true;

			if (value is uint)
				return true;

			if (value is ulong)
				return true;

			if (value is float)
				return true;

			if (value is double)
				return true;

			if (value is decimal)
				return true;

			if (value is byte)
				return true;

			if (value is sbyte)
				return true;

			if (value is char)
				return true;

			if (value is string)
				return true;

			if (value is char[])
				return true;

			if (value is byte[])
				return true;

			if (value is DateTime)
				return true;

			if (value is Guid)
				return true;

			if (value is TimeSpan)
				return true;

			// DateTimeOffset is tested through SqlServer2008Support by type rather than with an
			// `is` check.
			if (SqlServer2008Support.Instance.IsDateTimeOffset(value?.GetType()))
				return true;

			// Table types include every IList, so arbitrary arrays and lists count as supported
			// values.
			if (IsTableType(value))
				return true;

			return false;
		}


		/// <summary>
		/// A plain numeric cast: each SqlType member maps to the SqlDbType member with the same
		/// underlying number, and the reverse holds in ToSqlDbType.
		/// </summary>
		internal static SqlType FromSqlDbType(System.Data.SqlDbType sqlDbType)
		{
			return (SqlType)sqlDbType;
		}

		internal static System.Data.SqlDbType ToSqlDbType(SqlType sqlDbType)
		{
			return (System.Data.SqlDbType)sqlDbType;
		}

		/// <summary>
		/// typeName is used only to tell apart SQL types that share one OLE DB code. The
		/// comparisons are exact and case-sensitive, so for Currency, "money" gives Money but
		/// "MONEY" or "smallmoney" gives SmallMoney.
		/// </summary>
		internal static SqlType FromOleDbType(short oleDbType, string typeName)
		{
        	System.Data.OleDb.OleDbType oleType = (System.Data.OleDb.OleDbType) oleDbType;
			switch (oleType)
			{
				case System.Data.OleDb.OleDbType.SmallInt:
				case System.Data.OleDb.OleDbType.UnsignedSmallInt:
					return SqlType.SmallInt;
				case System.Data.OleDb.OleDbType.Integer:
					return SqlType.Int;
				case System.Data.OleDb.OleDbType.Single:
					return SqlType.Real;
				case System.Data.OleDb.OleDbType.Double:
					return SqlType.Float;
				case System.Data.OleDb.OleDbType.Currency:
					return typeName == "money" ? SqlType.Money : SqlType.SmallMoney;
				case System.Data.OleDb.OleDbType.Date:
				case System.Data.OleDb.OleDbType.Filetime:
					// Only the exact name "smalldatetime" selects SmallDateTime; every other name,
					// including null, gives DateTime.
					switch (typeName)
					{
						case "smalldatetime":
							return SqlType.SmallDateTime;
						default:
							return SqlType.DateTime;
					}
				case System.Data.OleDb.OleDbType.BSTR:
				case System.Data.OleDb.OleDbType.WChar:
				case System.Data.OleDb.OleDbType.VarWChar:
					// For character codes, "nchar" gives NChar and every other name gives
					// NVarChar.
					return typeName == "nchar" ? SqlType.NChar : SqlType.NVarChar;
				case System.Data.OleDb.OleDbType.IDispatch:
				case System.Data.OleDb.OleDbType.Error:
				case System.Data.OleDb.OleDbType.IUnknown:
				case System.Data.OleDb.OleDbType.UnsignedInt:
					return SqlType.Variant;
				case System.Data.OleDb.OleDbType.Boolean:
					return SqlType.Bit;
				case System.Data.OleDb.OleDbType.Variant:
					return SqlType.Variant;
				case System.Data.OleDb.OleDbType.Decimal:
				case System.Data.OleDb.OleDbType.Numeric:
					return SqlType.Decimal;
				case System.Data.OleDb.OleDbType.TinyInt:
				case System.Data.OleDb.OleDbType.UnsignedTinyInt:
					return SqlType.TinyInt;
				case System.Data.OleDb.OleDbType.BigInt:
					return SqlType.BigInt;
				case System.Data.OleDb.OleDbType.Guid:
					return SqlType.UniqueIdentifier;
				case System.Data.OleDb.OleDbType.Binary:
				case System.Data.OleDb.OleDbType.VarBinary:
					// For example, typeName "varbinary" with OleDbType.Binary still yields
					// VarBinary, because only "binary" selects Binary.
					return typeName == "binary" ? SqlType.Binary : SqlType.VarBinary;
				case System.Data.OleDb.OleDbType.Char:
				case System.Data.OleDb.OleDbType.VarChar:
					return typeName == "char" ? SqlType.Char : SqlType.VarChar;
				// Codes with no case fall back to Variant instead of throwing, unlike ToDbType and
				// FromDbType.
				default:
					return SqlType.Variant;
				// Case order does not matter in a C# switch, so the labels after default are still
				// matched before the default applies.
				case OleDbTypeUdt:
					return SqlType.Udt;
				case System.Data.OleDb.OleDbType.DBDate:
				case System.Data.OleDb.OleDbType.DBTime:
					return SqlType.Variant;
				case System.Data.OleDb.OleDbType.DBTimeStamp:
					switch (typeName)
					{
						case "smalldatetime":
							return SqlType.SmallDateTime;
						default:
							return SqlType.DateTime;
					}

				case OleDbTypeXml:
					return SqlType.Xml;
				case System.Data.OleDb.OleDbType.LongVarChar:
					return SqlType.Text;
				case System.Data.OleDb.OleDbType.LongVarWChar:
					return SqlType.NText;
				case System.Data.OleDb.OleDbType.LongVarBinary:
					return SqlType.Image;
			}
		}

		/// <summary>
		/// Returns the library's typed null used as a template by PrepareParameterValue. Variant,
		/// Structured, Time, DateTimeOffset and Udt return null to mean there is no wrapper. Date
		/// and DateTime2 share SqlDateTime.Null.
		/// </summary>
		internal static INativeConvertible GetNativeNull(SqlType sqlType)
		{
			switch (sqlType)
			{
				case SqlType.BigInt:
					return SqlInt64.Null;
				case SqlType.Binary:
					return SqlBinary.Null;
				case SqlType.Bit:
					return SqlBoolean.Null;
				case SqlType.Char:
					return SqlString.Null;
				case SqlType.DateTime:
					return SqlDateTime.Null;
				case SqlType.Decimal:
					return SqlDecimal.Null;
				case SqlType.Float:
					return SqlDouble.Null;
				case SqlType.Image:
					return SqlBinary.Null;
				case SqlType.Int:
					return SqlInt32.Null;
				case SqlType.Money:
					return SqlMoney.Null;
				case SqlType.NChar:
					return SqlString.Null;
				case SqlType.NText:
					return SqlString.Null;
				case SqlType.NVarChar:
					return SqlString.Null;
				case SqlType.Real:
					return SqlSingle.Null;
				case SqlType.UniqueIdentifier:
					return SqlGuid.Null;
				case SqlType.SmallDateTime:
					return SqlDateTime.Null;
				case SqlType.SmallInt:
					return SqlInt16.Null;
				case SqlType.SmallMoney:
					return SqlMoney.Null;
				case SqlType.Text:
					return SqlString.Null;
				case SqlType.Timestamp:
					return SqlBinary.Null;
				case SqlType.TinyInt:
					return SqlByte.Null;
				case SqlType.VarBinary:
					return SqlBinary.Null;
				case SqlType.VarChar:
					return SqlString.Null;
				case SqlType.Variant:
					return null;
				case SqlType.Xml:
					return SqlXml.Null;
				case SqlType.Date:
				case SqlType.DateTime2:
					return SqlDateTime.Null;
				case SqlType.Structured:
				case SqlType.Time:
				case SqlType.DateTimeOffset:
					return null;
				case SqlType.Udt:
					return null;
				default:
					throw new NotSupportedException((sqlType).ToString());
			}
		}

		/// <summary>
		/// Udt values and values already wrapped pass unchanged. Otherwise the typed null for
		/// sqlType either stands in for a null or DBNull input, or builds a wrapper from the value.
		/// For example, 5 with SqlType.Int goes through SqlInt32.Null.CreateFromFrameworkValue.
		/// </summary>
		internal static object PrepareParameterValue(object value, SqlType sqlType)
		{
			if (sqlType == SqlType.Udt)
				return value;

			INativeConvertible nativeConvertible = value as INativeConvertible;
			if (nativeConvertible != null)
				return nativeConvertible;

			INativeConvertible nativeNull = GetNativeNull(sqlType);
			if (nativeNull != null)
			{
				if (value == null || value == DBNull.Value)
					return nativeNull;

				return nativeNull.CreateFromFrameworkValue(value);
			}

			// Reached only for types without a wrapper, such as Variant or Time, so even a null
			// input is returned as null here.
			return value;
		}

		/// <summary>
		/// Unwraps a value to a plain CLR value. Null stays null, while null SQL values become
		/// DBNull.Value.
		/// </summary>
		internal static object GetFrameworkValue(object value)
		{
			if (value == null)
				return null;

			if (IsSupportedFrameworkValue(value))
				return value;

			System.Data.SqlTypes.INullable nullable = value as System.Data.SqlTypes.INullable;
			// Any value that is not a supported CLR value and not INullable also becomes
			// DBNull.Value here. A Stream or a custom object, for example, is returned as DBNull.
			if (nullable == null || nullable.IsNull)
				return DBNull.Value;

			if (nullable != null)
			{
				// A non-null INullable that is not a library wrapper, such as a
				// System.Data.SqlTypes.SqlInt32, is returned unchanged below.
				INativeConvertible nativeConvertible = value as INativeConvertible;
				if (nativeConvertible != null)
					return nativeConvertible.GetFrameworkValue();
			}

			return value;
		}

		/// <summary>
		/// Maps each System.Data.SqlTypes type to the same-named type in the library's SqlTypes
		/// namespace. Null gives null, and any other type is returned as given.
		/// </summary>
		internal static Type GetNativeType(Type type)
		{
			if (type == null)
				return null;

			if (type == typeof(System.Data.SqlTypes.SqlBinary))
				return typeof(SqlBinary);
			if (type == typeof(System.Data.SqlTypes.SqlBoolean))
				return typeof(SqlBoolean);
			if (type == typeof(System.Data.SqlTypes.SqlByte))
				return typeof(SqlByte);
			if (type == typeof(System.Data.SqlTypes.SqlBytes))
				return typeof(SqlBytes);
			if (type == typeof(System.Data.SqlTypes.SqlChars))
				return typeof(SqlChars);
			if (type == typeof(System.Data.SqlTypes.SqlDateTime))
				return typeof(SqlDateTime);
			if (type == typeof(System.Data.SqlTypes.SqlDecimal))
				return typeof(SqlDecimal);
			if (type == typeof(System.Data.SqlTypes.SqlDouble))
				return typeof(SqlDouble);
			if (type == typeof(System.Data.SqlTypes.SqlGuid))
				return typeof(SqlGuid);
			if (type == typeof(System.Data.SqlTypes.SqlInt16))
				return typeof(SqlInt16);
			if (type == typeof(System.Data.SqlTypes.SqlInt32))
				return typeof(SqlInt32);
			if (type == typeof(System.Data.SqlTypes.SqlInt64))
				return typeof(SqlInt64);
			if (type == typeof(System.Data.SqlTypes.SqlMoney))
				return typeof(SqlMoney);
			if (type == typeof(System.Data.SqlTypes.SqlSingle))
				return typeof(SqlSingle);
			if (type == typeof(System.Data.SqlTypes.SqlString))
				return typeof(SqlString);
			if (type == typeof(System.Data.SqlTypes.SqlXml))
				return typeof(SqlXml);
			return type;
		}

		/// <summary>
		/// Infers a SqlType when none is set: anything Utils.IsNull reports as null gives VarChar,
		/// and a wrapper reports its own SqlDbType. Table types give Structured. Everything else is
		/// decided by its runtime type.
		/// </summary>
		public static SqlType GetSqlType(object value)
		{
			if (Utils.IsNull(value))
				return SqlType.VarChar;

			INativeConvertible nativeConvertible = value as INativeConvertible;
			if (nativeConvertible != null)
				return nativeConvertible.SqlDbType;

			// This test comes before the type lookup. Arrays implement IList, so array values
			// other than byte[] and char[] are reported as Structured here.
			if (IsTableType(value) && !(value is byte[]) && !(value is char[]))
			{
				return SqlType.Structured;
			}

			return GetSqlType(value.GetType());
		}

		/// <summary>
		/// Matches exact types only, so subclasses miss their base entry. A MemoryStream is not
		/// typeof(Stream), so it falls through to VarChar. Unsigned types widen like FromDbType,
		/// except that ushort, uint and ulong map to Int, BigInt and BigInt.
		/// </summary>
		public static SqlType GetSqlType(Type type)
		{
			if (type == typeof(sbyte))
			{
				return SqlType.SmallInt;
			}
			if (type == typeof(byte))
			{
				return SqlType.TinyInt;
			}
			if (type == typeof(byte[]))
			{
				return SqlType.Binary;
			}
			if (type == typeof(char))
			{
				return SqlType.NChar;
			}
			if (type == typeof(char[]))
			{
				return SqlType.NChar;
			}
			if (type == typeof(long))
			{
				return SqlType.BigInt;
			}
			if (type == typeof(int))
			{
				return SqlType.Int;
			}
			if (type == typeof(short))
			{
				return SqlType.SmallInt;
			}
			if (type == typeof(ulong))
			{
				return SqlType.BigInt;
			}
			if (type == typeof(uint))
			{
				return SqlType.BigInt;
			}
			if (type == typeof(ushort))
			{
				return SqlType.Int;
			}
			if (type == typeof(bool))
			{
				return SqlType.Bit;
			}
			if (type == typeof(decimal))
			{
				return SqlType.Decimal;
			}
			if (type == typeof(string))
			{
				return SqlType.NVarChar;
			}
			if (type == typeof(Guid))
			{
				return SqlType.UniqueIdentifier;
			}
			if (type == typeof(DateTime))
			{
				return SqlType.DateTime;
			}
			if (type == typeof(double))
			{
				return SqlType.Float;
			}
			if (type == typeof(float))
			{
				return SqlType.Real;
			}
			if (type == typeof(Stream))
			{
				return SqlType.Binary;
			}
			if (type == typeof(TimeSpan))
				return SqlType.Time;
			if (SqlServer2008Support.Instance.IsDateTimeOffset(type))
				return SqlType.DateTimeOffset;
			// The fallback also covers enums, and DateTimeOffset when SqlServer2008Support does
			// not recognise the type.
			return SqlType.VarChar;
		}

		/// <summary>
		/// Any IList counts, including byte[] and char[]. This is why GetSqlType(object) excludes
		/// those two before returning Structured.
		/// </summary>
		private static bool IsTableType(object value)
		{
			if (value is DataTable || value is DbDataReader || value is System.Collections.IList)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unwraps the value, then coerces it to the CLR type for sqlType. Null and null SQL values
		/// short-circuit to DBNull.Value before ChangeType runs. A non-null INullable that is not a
		/// wrapper reaches ChangeType as it is.
		/// </summary>
		internal static object PrepareValue(object value, SqlType sqlType)
		{
			if (sqlType == SqlTypeAssignByValue)
				return value;
			object newValue;
			if (value == null)
				newValue = DBNull.Value;
			else
				newValue = value;

			System.Data.SqlTypes.INullable nullableValue = value as System.Data.SqlTypes.INullable;
			if (nullableValue != null)
			{
				if (nullableValue.IsNull)
				{
					newValue = DBNull.Value;
				}
				else
				{
					// The wrapper is unwrapped only when it is not null; its null case was settled
					// just above.
					INativeConvertible nativeConvertibleValue = value as INativeConvertible;
					if (nativeConvertibleValue != null)
						newValue = nativeConvertibleValue.GetFrameworkValue();
				}
			}

			// Without this return, ChangeType would try to convert DBNull, and calls such as
			// Convert.ToInt64 throw on it.
			if (newValue == DBNull.Value)
				return DBNull.Value;

			return ChangeType(newValue, sqlType);
		}

		/// <summary>
		/// Numeric and date conversions use invariant format info, so "12.5" becomes 12.5m for
		/// Decimal under any current culture. Bit, TinyInt and the string targets pass no provider.
		/// Convert rounds halves to even, so 2.5 becomes 2 for Int, and out-of-range input such as
		/// 40000 for SmallInt throws OverflowException.
		/// </summary>
		private static object ChangeType(object value, SqlType sqlType)
		{
			switch (sqlType)
			{
				case SqlType.BigInt:
					return System.Convert.ToInt64(value, NumberFormatInfo.InvariantInfo);
				case SqlType.Binary:
					// The binary types use a direct cast, so any value that is not a byte[], such
					// as a Stream, throws InvalidCastException.
					return (byte[])value;
				case SqlType.Bit:
					return System.Convert.ToBoolean(value);
				case SqlType.Char:
					return System.Convert.ToString(value);
				case SqlType.DateTime:
					return System.Convert.ToDateTime(value, DateTimeFormatInfo.InvariantInfo);
				case SqlType.Decimal:
					return System.Convert.ToDecimal(value, NumberFormatInfo.InvariantInfo);
				case SqlType.Float:
					return System.Convert.ToDouble(value, NumberFormatInfo.InvariantInfo);
				case SqlType.Image:
					return (byte[])value;
				case SqlType.Int:
					return System.Convert.ToInt32(value, NumberFormatInfo.InvariantInfo);
				case SqlType.Money:
					return System.Convert.ToDecimal(value, NumberFormatInfo.InvariantInfo);
				case SqlType.NChar:
					return System.Convert.ToString(value);
				case SqlType.NText:
					return System.Convert.ToString(value);
				case SqlType.NVarChar:
					return System.Convert.ToString(value);
				case SqlType.Real:
					return System.Convert.ToSingle(value, NumberFormatInfo.InvariantInfo);
				// Strings are parsed into a Guid. Any other value must already be a boxed Guid, or
				// the unboxing cast throws.
				case SqlType.UniqueIdentifier:
					if (value is string)
						return new Guid(System.Convert.ToString(value));
					else
						return (Guid)value;
				case SqlType.SmallDateTime:
					return System.Convert.ToDateTime(value, DateTimeFormatInfo.InvariantInfo);
				case SqlType.SmallInt:
					return System.Convert.ToInt16(value, NumberFormatInfo.InvariantInfo);
				case SqlType.SmallMoney:
					return System.Convert.ToDecimal(value, NumberFormatInfo.InvariantInfo);
				case SqlType.Text:
					return System.Convert.ToString(value);
				case SqlType.Timestamp:
					return (byte[])value;
				case SqlType.TinyInt:
					return System.Convert.ToByte(value);
				case SqlType.VarBinary:
					return (byte[])value;
				case SqlType.VarChar:
					return System.Convert.ToString(value);
				// Variant, Xml and Udt values are passed through with no conversion.
				case SqlType.Variant:
					return value;
				case SqlType.Xml:
					return value;
				case SqlType.Udt:
					return value;
				// Date and DateTime2 both become a DateTime; no date-only value is produced.
				case SqlType.Date:
				case SqlType.DateTime2:
					return System.Convert.ToDateTime(value, DateTimeFormatInfo.InvariantInfo);
				case SqlType.Time:
					return ConvertToTimeSpan(value);
				case SqlType.DateTimeOffset:
					return ConvertToDateTimeOffset(value);
				case SqlType.Structured:
					return ConvertToStructured(value);
				default:
					throw new NotSupportedException((sqlType).ToString());
			}
		}

		/// <summary>
		/// Accepts a TimeSpan, a string, or a long or int tick count. For example, 10000000 ticks
		/// is one second. Other inputs, such as a DateTime, throw InvalidCastException.
		/// </summary>
		private static object ConvertToTimeSpan(object value)
		{
			JallaRel.Common.Utils.CheckArgumentNull(value, nameof(value));

			if (value is TimeSpan)
				return value;

			string stringValue = value as string;
			if (stringValue != null)
			{
				// TimeSpan.Parse without a provider uses the current culture, unlike the invariant
				// conversions in ChangeType.
				return TimeSpan.Parse(stringValue);
			}

			if (value is long)
			{
				return new TimeSpan((long)value);
			}

			if (value is int)
			{
				return new TimeSpan((int)value);
			}

			throw new InvalidCastException("Can not convert value to TimeSpan");
		}

		/// <summary>
		/// The conversion is delegated entirely to SqlServer2008Support, which is also used to
		/// detect DateTimeOffset elsewhere in this class.
		/// </summary>
		private static object ConvertToDateTimeOffset(object value)
		{
			return SqlServer2008Support.Instance.ConvertToDateTimeOffset(value);
		}

		/// <summary>
		/// Only table-like values (DataTable, DbDataReader or IList) are accepted, and they are
		/// returned unchanged. Anything else throws InvalidCastException.
		/// </summary>
		private static object ConvertToStructured(object value)
		{
			JallaRel.Common.Utils.CheckArgumentNull(value, nameof(value));

			if (IsTableType(value))
				return value;

			throw new InvalidCastException("Can't convert value to SqlType.Structured");
		}
	}
}
