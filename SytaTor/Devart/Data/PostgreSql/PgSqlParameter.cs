/*
 * Holds one command parameter: its name, value, direction, data-binding settings and the
 * PostgreSQL type the value is sent as. That type is either set explicitly, through PgSqlType or
 * through DbType mapped by its setter, or, while pgSqlType is null, worked out from the current
 * value by TypeOf on every read. DbType, PgSqlValue and ValueText all go through that resolved
 * type, and ResetDbType returns the parameter to following its value.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A parameter of a PgSqlCommand, named in the command text as :name. Its value goes to the
	/// server in text form; PgSqlType, when not set, follows the value's type.
	/// </summary>
	public sealed class PgSqlParameter : DbParameter, ICloneable
	{
		private string parameterName = string.Empty;
		private object value;
		/// <summary>
		/// Null means no type was set, so PgSqlType follows the value.
		/// </summary>
		private PgSqlType? pgSqlType;
		private ParameterDirection direction = ParameterDirection.Input;
		private string sourceColumn = string.Empty;
		private DataRowVersion sourceVersion = DataRowVersion.Current;

		public PgSqlParameter()
		{
		}

		public PgSqlParameter(string parameterName, object value)
		{
			ParameterName = parameterName;
			Value = value;
		}

		public PgSqlParameter(string parameterName, PgSqlType type)
		{
			ParameterName = parameterName;
			PgSqlType = type;
		}

		public PgSqlParameter(string parameterName, PgSqlType type, int size, string sourceColumn)
			: this(parameterName, type)
		{
			Size = size;
			SourceColumn = sourceColumn;
		}

		public override string ParameterName
		{
			get { return parameterName; }
			// A null name is stored as empty, so parameterName is never null and BareName can trim
			// it.
			set { parameterName = value ?? string.Empty; }
		}

		/// <summary>
		/// The name without its ':' or '@' prefix.
		/// </summary>
		internal string BareName
		{
			// Strips every leading ':' or '@', so ':p', '@p' and 'p' all give 'p'.
			get { return parameterName.TrimStart(':', '@'); }
		}

		public override object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		/// <summary>
		/// The value as a value of the parameter's type (numbers, booleans, dates read from text);
		/// InvalidCastException when it is not one.
		/// </summary>
		public object PgSqlValue
		{
			get
			{
				Type type;
				// With no explicit type, a string value resolves to VarChar and comes back
				// unchanged; conversion happens only once a numeric, boolean or date type is set.
				switch (PgSqlType)
				{
					case PgSqlType.SmallInt: type = typeof(short); break;
					case PgSqlType.Int: type = typeof(int); break;
					case PgSqlType.BigInt: type = typeof(long); break;
					case PgSqlType.Real: type = typeof(float); break;
					case PgSqlType.Double: type = typeof(double); break;
					case PgSqlType.Numeric: case PgSqlType.Money: type = typeof(decimal); break;
					case PgSqlType.Boolean: type = typeof(bool); break;
					case PgSqlType.Date: case PgSqlType.TimeStamp: case PgSqlType.TimeStampTZ: type = typeof(DateTime); break;
					default: return value;
				}
				// Null, DBNull and values already of the target type pass through untouched.
				if (value == null || value is DBNull || type.IsInstanceOfType(value))
					return value;
				try
				{
					// Uses the current culture, so under a comma-decimal culture "1,5" becomes 1.5
					// for Double; "abc" for Int raises FormatException, which is rethrown below as
					// InvalidCastException.
					return Convert.ChangeType(value, type, System.Globalization.CultureInfo.CurrentCulture);
				}
				catch (Exception ex) when (ex is FormatException || ex is OverflowException)
				{
					throw new InvalidCastException(ex.Message, ex);
				}
			}
		}

		public PgSqlType PgSqlType
		{
			get { return pgSqlType ?? TypeOf(value); }
			set { pgSqlType = value; }
		}

		public override DbType DbType
		{
			get
			{
				// Types without an entry here, such as Interval, Array, VarBit or VarChar, report
				// DbType.String.
				switch (PgSqlType)
				{
					case PgSqlType.Boolean: return DbType.Boolean;
					case PgSqlType.SmallInt: return DbType.Int16;
					case PgSqlType.Int: return DbType.Int32;
					case PgSqlType.BigInt: return DbType.Int64;
					case PgSqlType.Real: return DbType.Single;
					case PgSqlType.Double: return DbType.Double;
					case PgSqlType.Numeric: return DbType.Decimal;
					case PgSqlType.Money: return DbType.Currency;
					case PgSqlType.ByteA: return DbType.Binary;
					case PgSqlType.Date: return DbType.Date;
					case PgSqlType.Time: return DbType.Time;
					case PgSqlType.TimeStamp: return DbType.DateTime;
					case PgSqlType.TimeStampTZ: return DbType.DateTimeOffset;
					case PgSqlType.Uuid: return DbType.Guid;
					default: return DbType.String;
				}
			}
			set
			{
				// Goes through the PgSqlType setter, so the type becomes explicit and stops
				// following the value. The mapping widens where no exact type exists: Byte reads
				// back as Int16, UInt16 as Int32 and UInt32 as Int64, and other kinds such as
				// String or Xml become VarChar.
				switch (value)
				{
					case DbType.Boolean: PgSqlType = PgSqlType.Boolean; break;
					case DbType.Byte:
					case DbType.SByte:
					case DbType.Int16: PgSqlType = PgSqlType.SmallInt; break;
					case DbType.UInt16:
					case DbType.Int32: PgSqlType = PgSqlType.Int; break;
					case DbType.UInt32:
					case DbType.Int64:
					case DbType.UInt64: PgSqlType = PgSqlType.BigInt; break;
					case DbType.Single: PgSqlType = PgSqlType.Real; break;
					case DbType.Double: PgSqlType = PgSqlType.Double; break;
					case DbType.Decimal:
					case DbType.VarNumeric: PgSqlType = PgSqlType.Numeric; break;
					case DbType.Currency: PgSqlType = PgSqlType.Money; break;
					case DbType.Binary: PgSqlType = PgSqlType.ByteA; break;
					case DbType.Date: PgSqlType = PgSqlType.Date; break;
					case DbType.Time: PgSqlType = PgSqlType.Time; break;
					case DbType.DateTime:
					case DbType.DateTime2: PgSqlType = PgSqlType.TimeStamp; break;
					case DbType.DateTimeOffset: PgSqlType = PgSqlType.TimeStampTZ; break;
					case DbType.Guid: PgSqlType = PgSqlType.Uuid; break;
					default: PgSqlType = PgSqlType.VarChar; break;
				}
			}
		}

		/// <summary>
		/// Order matters: byte[] is also an Array, so testing it first sends byte arrays as ByteA
		/// rather than Array. Null, DBNull and any unlisted type give VarChar, and unsigned types
		/// widen to the next signed size.
		/// </summary>
		private static PgSqlType TypeOf(object value)
		{
			if (value is bool) return PgSqlType.Boolean;
			if (value is short || value is byte || value is sbyte) return PgSqlType.SmallInt;
			if (value is int || value is ushort) return PgSqlType.Int;
			if (value is long || value is uint || value is ulong) return PgSqlType.BigInt;
			if (value is float) return PgSqlType.Real;
			if (value is double) return PgSqlType.Double;
			if (value is decimal) return PgSqlType.Numeric;
			if (value is byte[]) return PgSqlType.ByteA;
			if (value is DateTime) return PgSqlType.TimeStamp;
			if (value is DateTimeOffset) return PgSqlType.TimeStampTZ;
			if (value is TimeSpan || value is PgSqlInterval) return PgSqlType.Interval;
			if (value is PgSqlTime) return PgSqlType.Time;
			if (value is PgSqlTimeStamp) return ((PgSqlTimeStamp)value).WithTimeZone ? PgSqlType.TimeStampTZ : PgSqlType.TimeStamp;
			if (value is Guid) return PgSqlType.Uuid;
			if (value is BitArray) return PgSqlType.VarBit;
			if (value is Array || value is PgSqlArray) return PgSqlType.Array;
			return PgSqlType.VarChar;
		}

		public override ParameterDirection Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		public override bool IsNullable { get; set; }

		public override int Size { get; set; }

		public override string SourceColumn
		{
			get { return sourceColumn; }
			set { sourceColumn = value ?? string.Empty; }
		}

		public override bool SourceColumnNullMapping { get; set; }

		public override DataRowVersion SourceVersion
		{
			get { return sourceVersion; }
			set { sourceVersion = value; }
		}

		public override void ResetDbType()
		{
			pgSqlType = null;
		}

		/// <summary>
		/// The value in the text form the server reads, null for NULL.
		/// </summary>
		internal string ValueText(System.Text.Encoding encoding)
		{
			// Passes the resolved PgSqlType, so a parameter with no explicit type is written
			// according to its value's type.
			return PgSqlUtils.ParamValueToStr(encoding, PgSqlType, value, false, false);
		}

		public object Clone()
		{
			// MemberwiseClone copies all fields; the value is cloned as well when it is
			// ICloneable, so an array value gets its own shallow copy. Strings are skipped because
			// they are immutable.
			PgSqlParameter copy = (PgSqlParameter)MemberwiseClone();
			ICloneable cloneable = value as ICloneable;
			if (cloneable != null && !(value is string))
				copy.value = cloneable.Clone();
			return copy;
		}

		public override string ToString()
		{
			return parameterName;
		}
	}
}
