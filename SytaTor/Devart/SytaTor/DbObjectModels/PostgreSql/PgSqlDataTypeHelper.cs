/*
 * Maps PostgreSQL type codes to SQL type names and fills a data type model's size, range,
 * precision and scale from its name and the parameter list given with it. GetTypeName first checks
 * a PgSqlType code against the library's named members, then against the InternalTypes codes, and
 * passes anything else to the array overload. CreateTypeInternal builds a model named by the last
 * part of a qualified name. IsSystemType looks that name up in the base class's typesMap after
 * removing trailing [] pairs. SetTypeParameters reads numeric arguments through the GetValue
 * override, which treats 0 and -1 as absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Devart.Data.PostgreSql;
using Devart.SytaTor;
using Devart.SytaTor.Utils;
using Devart.Shell;
namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
	public sealed class PgSqlDataTypeHelper : DataTypeHelper
	{
		/// <summary>
		/// GetTypeName reads these codes by casting a PgSqlType value to this enum; Character is
		/// also cast the other way, into PgSqlType, inside GetTypeName's first switch.
		/// </summary>
		public enum InternalTypes
		{
			Oid = 26,

			Cid = 29,

			OidVector = 30,

			Int2Vector = 22,

			Name = 19,

			TimeStampTZ = 702,

			Float4 = 188,

			Character = 18,

			Interval12 = 10000,

			oidVector = 1028,

			OidVector801 = 10001,

			Cursor = 1790,

			JsonB = 3802,

			Unknown = 705
		}

		public const int MaxLength = 8000;

		/// <summary>
		/// Same spelling as the literal the array overload of GetTypeName returns for
		/// PgSqlArrayType.Aclitem; unlike most constants here it carries no DataType attribute.
		/// </summary>
		public const string Aclitem = "aclitem";

		/// <summary>
		/// Each DataType attribute gives a literal (0, 0.0, '' or NULL), then either null or a
		/// '{0}' pattern that wraps a value in single quotes, then category names. Every type
		/// marked TextAssignedCategory is one given the '{0}' pattern, while bytea and array are
		/// HexAssignableCategory with a null pattern.
		/// </summary>
		[DataTypeHelper.DataType("0", null, new string[]
		{
			"IntegerCategory"
		})]
		public const string SmallInt = "smallint";

		[DataTypeHelper.DataType("0", null, new string[]
		{
			"IntegerCategory"
		})]
		public const string Int = "integer";

		[DataTypeHelper.DataType("0", null, new string[]
		{
			"IntegerCategory"
		})]
		public const string BigInt = "bigint";

		/// <summary>
		/// The serial spellings carry no DataType attribute, and SetTypeParameters has no branch
		/// for them, so their names go to base.SetTypeParameters.
		/// </summary>
		public const string SmallSerial = "smallserial";

		public const string Serial = "serial";

		public const string BigSerial = "bigserial";

		[DataTypeHelper.DataType("0", null, new string[]
		{
			"FloatCategory"
		})]
		public const string Numeric = "numeric";

		[DataTypeHelper.DataType("0.0", null, new string[]
		{
			"FloatCategory"
		})]
		public const string Real = "real";

		[DataTypeHelper.DataType("0.0", null, new string[]
		{
			"FloatCategory"
		})]
		public const string Double = "double precision";

		[DataTypeHelper.DataType("0", null, new string[]
		{
			"MoneyCategory"
		})]
		public const string Money = "money";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"BlobCategory",
			"StringCategory",
			"SizableCategory",
			"TextAssignedCategory"
		})]
		public const string VarChar = "character varying";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"BlobCategory",
			"StringCategory",
			"SizableCategory",
			"TextAssignedCategory"
		})]
		public const string Character = "character";

		[DataTypeHelper.DataType("NULL", "'{0}'", new string[]
		{
			"BlobCategory",
			"TextCategory",
			"BlobCategory",
			"TextAssignedCategory"
		})]
		public const string Text = "text";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"StringCategory",
			"TextAssignedCategory"
		})]
		public const string Name = "name";

		/// <summary>
		/// The double quotes belong to the name: GetTypeName returns this exact spelling for
		/// InternalTypes.Character, and SetTypeParameters only matches it with the quotes in place.
		/// </summary>
		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"StringCategory",
			"TextAssignedCategory"
		})]
		public const string QuotedChar = "\"char\"";

		[DataTypeHelper.DataType("NULL", null, new string[]
		{
			"BlobCategory",
			"BinaryCategory",
			"SizableCategory",
			"HexAssignableCategory"
		})]
		public const string Bytea = "bytea";

		[DataTypeHelper.DataType("NULL", null, new string[]
		{
			"OtherCategory",
			"SizableCategory",
			"HexAssignableCategory"
		})]
		public const string Array = "array";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"DateTimeCategory",
			"TextAssignedCategory"
		})]
		public const string Timestamp = "timestamp without time zone";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"DateTimeCategory",
			"TextAssignedCategory"
		})]
		public const string TimestampWithTimeZone = "timestamp with time zone";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"DateTimeCategory",
			"TextAssignedCategory"
		})]
		public const string Date = "date";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"DateTimeCategory",
			"TextAssignedCategory"
		})]
		public const string Time = "time without time zone";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"DateTimeCategory",
			"TextAssignedCategory"
		})]
		public const string TimeWithTimeZone = "time with time zone";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"DateTimeCategory",
			"TextAssignedCategory"
		})]
		public const string Interval = "interval";

		[DataTypeHelper.DataType("NULL", null, new string[]
		{
			"OtherCategory"
		})]
		public const string Boolean = "boolean";

		[DataTypeHelper.DataType("NULL", null, new string[]
		{
			"OtherCategory"
		})]
		public const string Point = "point";

		[DataTypeHelper.DataType("NULL", null, new string[]
		{
			"OtherCategory"
		})]
		public const string Line = "line";

		[DataTypeHelper.DataType("NULL", null, new string[]
		{
			"OtherCategory"
		})]
		public const string LineSegment = "lseg";

		[DataTypeHelper.DataType("NULL", null, new string[]
		{
			"OtherCategory"
		})]
		public const string Box = "box";

		[DataTypeHelper.DataType("NULL", null, new string[]
		{
			"OtherCategory"
		})]
		public const string Path = "path";

		[DataTypeHelper.DataType("NULL", null, new string[]
		{
			"OtherCategory"
		})]
		public const string Polygon = "polygon";

		[DataTypeHelper.DataType("NULL", null, new string[]
		{
			"OtherCategory"
		})]
		public const string Circle = "circle";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"BlobCategory",
			"StringCategory",
			"TextAssignedCategory"
		})]
		public const string BitString = "bit";

		[DataTypeHelper.DataType("''", "'{0}'", new string[]
		{
			"BlobCategory",
			"StringCategory",
			"TextAssignedCategory"
		})]
		public const string VarBitString = "bit varying";

		[DataTypeHelper.DataType("NULL", "'{0}'", new string[]
		{
			"BlobCategory",
			"StringCategory",
			"TextAssignedCategory"
		})]
		public const string Xml = "xml";

		[DataTypeHelper.DataType("NULL", "'{0}'", new string[]
		{
			"StringCategory",
			"TextAssignedCategory"
		})]
		public const string Network = "cidr";

		[DataTypeHelper.DataType("NULL", "'{0}'", new string[]
		{
			"StringCategory",
			"TextAssignedCategory"
		})]
		public const string HostAndNetwork = "inet";

		[DataTypeHelper.DataType("NULL", "'{0}'", new string[]
		{
			"StringCategory",
			"TextAssignedCategory"
		})]
		public const string MacAddress = "macaddr";

		[DataTypeHelper.DataType("NULL", "'{0}'", new string[]
		{
			"StringCategory",
			"TextAssignedCategory"
		})]
		public const string Uuid = "uuid";

		[DataTypeHelper.DataType("NULL", "'{0}'", new string[]
		{
			"StringCategory",
			"TextAssignedCategory"
		})]
		public const string Json = "json";

		/// <summary>
		/// Only forwards the container to DataTypeHelper; the class adds no fields of its own.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlDataTypeHelper(IIocContainer container) : base(container)
		{
		}

		/// <summary>
		/// The names returned here are separate string literals, not the constants above, so
		/// changing a constant's text also means changing the matching literals here and in
		/// SetTypeParameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTypeName(PgSqlType type)
		{
			// Each case here returns a name or throws, so only codes without a case reach the
			// InternalTypes lookup below.
			switch (type)
			{
			case PgSqlType.Int:
				return "integer";
			case PgSqlType.VarChar:
				return "character varying";
			case PgSqlType.Char:
				return "character";
			case (PgSqlType)InternalTypes.Character:
				return "\"char\"";
			case PgSqlType.Boolean:
				return "boolean";
			case PgSqlType.Money:
				return "money";
			case PgSqlType.Numeric:
				return "numeric";
			case PgSqlType.Real:
				return "real";
			case PgSqlType.Double:
				return "double precision";
			case PgSqlType.SmallInt:
				return "smallint";
			case PgSqlType.TimeStamp:
				return "timestamp without time zone";
			case PgSqlType.Date:
				return "date";
			case PgSqlType.Time:
				return "time without time zone";
			case PgSqlType.Interval:
				return "interval";
			case PgSqlType.Text:
				return "text";
			case PgSqlType.Xml:
				return "xml";
			case PgSqlType.BigInt:
				return "bigint";
			case PgSqlType.TimeStampTZ:
				return "timestamp with time zone";
			case PgSqlType.TimeTZ:
				return "time with time zone";
			case PgSqlType.ByteA:
				return "bytea";
			case PgSqlType.VarBit:
				return "bit varying";
			case PgSqlType.Bit:
				return "bit";
			case PgSqlType.Inet:
				return "inet";
			case PgSqlType.CIdr:
				return "cidr";
			case PgSqlType.MacAddr:
				return "macaddr";
			case PgSqlType.Point:
				return "point";
			case PgSqlType.Line:
				return "line";
			case PgSqlType.LSeg:
				return "lseg";
			case PgSqlType.Path:
				return "path";
			case PgSqlType.Polygon:
				return "polygon";
			case PgSqlType.Circle:
				return "circle";
			case PgSqlType.Box:
				return "box";
			case PgSqlType.Array:
				return "array";
			case PgSqlType.Uuid:
				return "uuid";
			case PgSqlType.Json:
				return "json";
			// These two codes throw NotSupportedException instead of giving a name, so callers
			// resolving column types must be ready for the exception.
			case (PgSqlType)2275:
			case (PgSqlType)InternalTypes.Unknown:
				throw new NotSupportedException(string.Format("The '{0}' data type is not supported.", type));
			}
			// Codes not caught above are reread as InternalTypes and checked in three nested
			// groups, each default arm passing the code on to the next group.
			InternalTypes internalTypes = (InternalTypes)type;
			switch (internalTypes)
			{
			case InternalTypes.Oid:
				return "oid";
			case InternalTypes.Cid:
				return "cid";
			case InternalTypes.OidVector:
				break;
			case InternalTypes.Int2Vector:
				return "int2vector";
			default:
				switch (internalTypes)
				{
				case InternalTypes.Character:
					return "character";
				case InternalTypes.Interval12:
					return "interval";
				case InternalTypes.JsonB:
					return "jsonb";
				case InternalTypes.oidVector:
					break;
				default:
					switch (internalTypes)
					{
					case InternalTypes.Name:
						return "name";
					case InternalTypes.Float4:
						return "float4";
					case InternalTypes.OidVector801:
						break;
					case InternalTypes.Cursor:
						return "cursor";
					case InternalTypes.TimeStampTZ:
						return "timestamptz";
					default:
						if (internalTypes != InternalTypes.Unknown)
						{
							// A code that matches nothing is taken for an array type code; one
							// that names no array type gives its number.
							return PgSqlDataTypeHelper.GetTypeName((PgSqlArrayType)type);
						}
						return "unknown";
					}
					break;
				}
				break;
			}
			// Reached only through the break arms for OidVector, oidVector and OidVector801; every
			// other arm returns or throws.
			return "oidvector";
		}

		/// <summary>
		/// Returns a base type name with no [] suffix for each array code that has a case;
		/// PgSqlArrayType.Char and PgSqlArrayType.Character both give "character".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTypeName(PgSqlArrayType type)
		{
			switch (type)
			{
			case PgSqlArrayType.Xml:
				return "xml";
			case PgSqlArrayType.Line:
				return "line";
			case PgSqlArrayType.Network:
				return "cidr";
			case PgSqlArrayType.Circle:
				return "circle";
			case PgSqlArrayType.Money:
				return "money";
			case PgSqlArrayType.Boolean:
				return "boolean";
			case PgSqlArrayType.ByteA:
				return "bytea";
			case PgSqlArrayType.Char:
				return "character";
			case PgSqlArrayType.Name:
				return "name";
			case PgSqlArrayType.BigInt:
				return "bigint";
			case PgSqlArrayType.SmallInt:
				return "smallint";
			case PgSqlArrayType.Int:
				return "integer";
			case PgSqlArrayType.Text:
				return "text";
			case PgSqlArrayType.Character:
				return "character";
			case PgSqlArrayType.CharacterVarying:
				return "character varying";
			case PgSqlArrayType.Point:
				return "point";
			case PgSqlArrayType.LineSegment:
				return "lseg";
			case PgSqlArrayType.Path:
				return "path";
			case PgSqlArrayType.Box:
				return "box";
			case PgSqlArrayType.Real:
				return "real";
			case PgSqlArrayType.Double:
				return "double precision";
			case PgSqlArrayType.Polygon:
				return "polygon";
			case PgSqlArrayType.Aclitem:
				return "aclitem";
			case PgSqlArrayType.MacAddress:
				return "macaddr";
			case PgSqlArrayType.Inet:
				return "inet";
			case PgSqlArrayType.Date:
				return "date";
			case PgSqlArrayType.Time:
				return "time without time zone";
			case PgSqlArrayType.Timestamp:
				return "timestamp without time zone";
			case PgSqlArrayType.TimestampWithTimeZone:
				return "timestamp with time zone";
			case PgSqlArrayType.Interval:
				return "interval";
			case PgSqlArrayType.TimeWithTimeZone:
				return "time with time zone";
			case PgSqlArrayType.Bit:
				return "bit";
			case PgSqlArrayType.BitVarying:
				return "bit varying";
			case PgSqlArrayType.Numeric:
				return "numeric";
			case PgSqlArrayType.Uuid:
				return "uuid";
			default:
				return type.ToString();
			}
		}

		/// <summary>
		/// Returns false for every type. The quoted "char" spelling that SetTypeParameters compares
		/// against matches only while its double quotes are kept.
		/// </summary>
		protected override bool ShouldClearQuotesForType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Strips trailing [] pairs one at a time while more than one pair's length remains. For
		/// example, "integer[][]" becomes "integer[]" and then "integer", "[][]" becomes "[]", and
		/// "[]" stays as it is. A suffix holding a size, such as "[3]", is left in place, and a
		/// null value throws on Length.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ClearDimensions(string value)
		{
			while (value.Length > "[]".Length && value.Substring(value.Length - "[]".Length) == "[]")
			{
				value = value.Remove(value.Length - "[]".Length);
			}
			return value;
		}

		/// <summary>
		/// Only looks at the end of the name, so "integer[3]" does not count as an array here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TypeIsArray(string typeName)
		{
			return typeName.EndsWith("[]");
		}

		/// <summary>
		/// Keeps only the last part of the qualified name and drops the earlier parts; an empty
		/// fullName makes Last throw InvalidOperationException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DataTypeModel CreateTypeInternal(IList<string> fullName, DbObjectType type)
		{
			PgSqlDataTypeModel result = new PgSqlDataTypeModel(type, null);
			result.Name = fullName.Last<string>();
			return result;
		}

		/// <summary>
		/// Lower-cases the last name part and removes array suffixes before the lookup, so
		/// "INTEGER[]" is checked as "integer". An empty key returns false with no lookup, and the
		/// result otherwise depends on the keys the base class placed in typesMap.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool IsSystemType(IList<string> fullName)
		{
			string key = fullName.Last<string>().ToLower();
			if (PgSqlDataTypeHelper.TypeIsArray(key))
			{
				key = PgSqlDataTypeHelper.ClearDimensions(key);
			}
			return !string.IsNullOrEmpty(key) && this.typesMap.ContainsKey(key);
		}

		/// <summary>
		/// Picks a branch by exact, case-sensitive comparison of dataType.Name and sets fixed sizes
		/// or reads parameters through GetValue. Each branch returns at once, so
		/// base.SetTypeParameters runs only for names that no branch matches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void SetTypeParameters(DataTypeModel dataType, IList<string> parameters)
		{
			string name = dataType.Name;
			if (name == "smallint")
			{
				// Range and byte length follow two-, four- and eight-byte signed integers, and
				// Precision counts the decimal digits of the largest value: 32767 has 5.
				dataType.MinValue = -32768m;
				dataType.MaxValue = 32767m;
				dataType.Precision = new int?(5);
				dataType.Scale = new int?(0);
				dataType.Length = new int?(2);
				return;
			}
			if (name == "integer")
			{
				dataType.MinValue = -2147483648m;
				dataType.MaxValue = 2147483647m;
				dataType.Precision = new int?(10);
				dataType.Scale = new int?(0);
				dataType.Length = new int?(4);
				return;
			}
			if (name == "bigint")
			{
				dataType.MinValue = -9223372036854775808m;
				dataType.MaxValue = 9223372036854775807m;
				dataType.Precision = new int?(19);
				dataType.Scale = new int?(0);
				dataType.Length = new int?(8);
				return;
			}
			if (name == "numeric")
			{
				// Length and Precision both come from the first parameter and Scale from the
				// second. For example ("10","2") gives Length 10, Precision 10 and Scale 2, while
				// a missing or "0" first parameter leaves Length 0 and Precision null.
				dataType.Length = this.GetValue<int?>(new int?(0), parameters, 0);
				dataType.Precision = this.GetValue<int?>(null, parameters, 0);
				dataType.Scale = this.GetValue<int?>(null, parameters, 1);
				return;
			}
			if (name == "real")
			{
				dataType.Length = new int?(4);
				return;
			}
			if (name == "double precision")
			{
				dataType.Length = new int?(8);
				return;
			}
			if (name == "money")
			{
				dataType.Length = new int?(8);
				return;
			}
			if (name == "character")
			{
				// GetValue<int> turns a missing, "0" or "-1" length into the default 1, so a
				// character type written without a length gets length 1.
				dataType.Length = new int?(this.GetValue<int>(1, parameters, 0));
				return;
			}
			if (name == "character varying")
			{
				// The -1 default marks a missing length, which the next line turns into 0. No
				// parameter gives 0 and "255" gives 255; "0" or "-1" fall back to the -1 default
				// and so also end as 0.
				int? value = this.GetValue<int?>(new int?(-1), parameters, 0);
				dataType.Length = (value >= 0) ? value : new int?(0);
				return;
			}
			if (name == "text")
			{
				dataType.Length = this.GetValue<int?>(new int?(0), parameters, 0);
				return;
			}
			if (name == "\"char\"")
			{
				dataType.Length = this.GetValue<int?>(new int?(1), parameters, 0);
				return;
			}
			if (name == "name")
			{
				dataType.Length = new int?(this.GetValue<int>(64, parameters, 0));
				return;
			}
			if (name == "date")
			{
				dataType.MinValue = 0m;
				// Date and timestamp limits are kept in ticks, from 0 up to
				// DateTime.MaxValue.Ticks.
				dataType.MaxValue = DateTime.MaxValue.Ticks;
				dataType.Length = new int?(4);
				return;
			}
			if (name == "time without time zone")
			{
				dataType.MinValue = 0m;
				// 864000000000 equals 24 × 3600 × 10,000,000, which is one day in the
				// 100-nanosecond ticks DateTime uses, so time values span 0 to a full day.
				dataType.MaxValue = 864000000000m;
				dataType.Precision = this.GetValue<int?>(null, parameters, 0);
				dataType.Length = new int?(8);
				return;
			}
			if (name == "time with time zone")
			{
				dataType.MinValue = 0m;
				dataType.MaxValue = 864000000000m;
				dataType.Precision = this.GetValue<int?>(null, parameters, 0);
				dataType.Length = new int?(12);
				return;
			}
			if (name == "timestamp without time zone" || name == "timestamp with time zone")
			{
				dataType.MinValue = 0m;
				dataType.MaxValue = DateTime.MaxValue.Ticks;
				dataType.Precision = this.GetValue<int?>(null, parameters, 0);
				dataType.Length = new int?(8);
				return;
			}
			if (name == "interval")
			{
				dataType.MinValue = -2147483648m;
				dataType.MaxValue = 2147483647m;
				dataType.Precision = this.GetValue<int?>(null, parameters, 0);
				dataType.Length = new int?(12);
				return;
			}
			if (name == "point")
			{
				dataType.Length = new int?(16);
				return;
			}
			if (name == "line" || name == "lseg" || name == "box")
			{
				dataType.Length = new int?(32);
				return;
			}
			if (name == "path")
			{
				// path and polygon take their length from the first parameter and fall back to 16
				// and 40 when it is missing, 0 or -1.
				dataType.Length = this.GetValue<int?>(new int?(16), parameters, 0);
				return;
			}
			if (name == "polygon")
			{
				dataType.Length = this.GetValue<int?>(new int?(40), parameters, 0);
				return;
			}
			if (name == "circle")
			{
				dataType.Length = new int?(24);
				return;
			}
			if (name == "boolean")
			{
				dataType.Length = new int?(1);
				return;
			}
			if (name == "bytea")
			{
				dataType.Length = new int?(4);
				return;
			}
			if (name == "bit" || name == "bit varying")
			{
				// bit and bit varying keep length 0 unless a usable length parameter is given.
				dataType.Length = new int?(this.GetValue<int>(0, parameters, 0));
				return;
			}
			if (name == "cidr" || name == "inet")
			{
				// cidr and inet default to 7, macaddr to 6 and uuid to 32 when no usable parameter
				// is given.
				dataType.Length = new int?(this.GetValue<int>(7, parameters, 0));
				return;
			}
			if (name == "macaddr")
			{
				dataType.Length = new int?(this.GetValue<int>(6, parameters, 0));
				return;
			}
			// xml returns without touching the model, so it neither gets a length nor falls
			// through to the base handler.
			if (name == "xml")
			{
				return;
			}
			if (name == "uuid")
			{
				dataType.Length = new int?(this.GetValue<int>(32, parameters, 0));
				return;
			}
			// Names with no branch here, such as json, jsonb or the serial names, are left to
			// DataTypeHelper.
			base.SetTypeParameters(dataType, parameters);
		}

		/// <summary>
		/// Returns defaultValue when the base reports the index as unusable. Otherwise it converts
		/// the string to TResult, or to the underlying type for Nullable&lt;T&gt;. For example
		/// GetValue&lt;int&gt;(64, ["0"], 0) gives 64 and GetValue&lt;int?&gt;(null, ["12"], 0)
		/// gives 12. A non-numeric parameter makes Convert.ChangeType throw FormatException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override TResult GetValue<TResult>(TResult defaultValue, IList<string> parameters, int index)
		{
			if (base.IsParametersInvalid(parameters, index))
			{
				return defaultValue;
			}
			Type typeFromHandle = typeof(TResult);
			TResult result = (typeFromHandle.IsGenericType && typeFromHandle.GetGenericTypeDefinition() == typeof(Nullable<>)) ? ((TResult)Convert.ChangeType(parameters[index], Nullable.GetUnderlyingType(typeFromHandle))) : ((TResult)Convert.ChangeType(parameters[index], typeFromHandle));
			// Because 0 and -1 are compared as boxed ints, these checks match int and int?
			// results, so a zero or -1 parameter counts as no parameter at all.
			if (result == null || result.Equals(0) || result.Equals(-1))
			{
				return defaultValue;
			}
			return result;
		}
	}
}
