/*
 * Turns one column's raw bytes, given as a buffer slice, into values. Most types are decoded to
 * text with the connection's encoding and parsed with the invariant culture, while bytea bytes are
 * copied as they are. ObjectfromDb picks a .NET value by the column's PgSqlType and oid,
 * Deserialize picks a provider type by the mapped result type, and most typed XxxfromDb methods
 * convert ObjectfromDb's result. Arrays build a second reader for their element type and feed it
 * each element. Row values cache their row type on first use, so one reader serves every row of
 * the column.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Decodes the values of one result column. Values come in PostgreSQL's text form (bytea
	/// raw); each XxxfromDb reads one as the asked type.
	/// </summary>
	internal sealed class ColumnReader
	{
		private readonly PgSqlConnection connection;
		private readonly ConnectionContext context;
		private readonly PgSqlType type;
		private readonly int oid;
		private readonly bool allowDateTimeOffset;
		private PgSqlRowType rowType;

		private ColumnReader(PgSqlConnection connection, PgSqlType type, int oid, ConnectionContext context)
		{
			this.connection = connection;
			this.type = type;
			this.oid = oid;
			this.context = context;
			// DateTimeOffset results are allowed only with a context whose control parameters
			// report IsCommandBuilderMode; without a context they never are.
			allowDateTimeOffset = context != null && context.GetControlParams().IsCommandBuilderMode();
		}

		/// <param name="text">The column comes in text form (the only form but for bytea).</param>
		public static ColumnReader Create(PgSqlConnection connection, PgSqlType type, int sourceOid, bool text, ConnectionContext context)
		{
			return new ColumnReader(connection, type, sourceOid, context);
		}

		private Encoding Encoding
		{
			// Without a context, text is decoded as UTF-8.
			get { return context != null ? context.GetSettings().GetEncoding() : Encoding.UTF8; }
		}

		private string Text(byte[] data, int offset, int length)
		{
			return Encoding.GetString(data, offset, length);
		}

		public PgSqlType GetSqlType() { return type; }

		public Type GetResultType() { return PgSqlUtils.PgSqlTypeToPgSqlType(oid, null); }

		/// <summary>
		/// The value as the provider type (PgSqlTimeStamp, PgSqlInterval, PgSqlArray, ...).
		/// </summary>
		public object Deserialize(byte[] data, int offset, int length)
		{
			// A null buffer or a negative length gives DBNull here, while ObjectfromDb gives null.
			if (data == null || length < 0)
				return DBNull.Value;
			// Time stamps, times, intervals and arrays keep their provider types; every other
			// result type falls back to the plain .NET value.
			Type result = GetResultType();
			if (result == typeof(PgSqlTimeStamp)) return PgSqlTimeStampfromDb(data, offset, length);
			if (result == typeof(PgSqlTime)) return PgSqlTimefromDb(data, offset, length);
			if (result == typeof(PgSqlInterval)) return PgSqlIntervalfromDb(data, offset, length);
			if (result == typeof(PgSqlArray)) return PgSqlArrayfromDb(data, offset, length);
			return ObjectfromDb(data, offset, length);
		}

		/// <summary>
		/// The value as its .NET type (see PgSqlUtils.PgSqlTypeToType).
		/// </summary>
		public object ObjectfromDb(byte[] data, int offset, int length)
		{
			if (data == null || length < 0)
				return null;
			// Bytea is checked before anything is decoded as text, because its bytes are kept raw.
			if (type == PgSqlType.ByteA)
				return ByteafromDb(data, offset, length);
			// The oids listed here bypass the type switch and go to the vector readers, which give
			// int[] or short[].
			if (oid == TypeMapper.OidVectorCompatibleOid || oid == 30 || oid == 1028)
				return OidvectorfromDb(data, offset, length);
			if (oid == 22)
				return Int2VectorfromDb(data, offset, length);
			string text = Text(data, offset, length);
			switch (type)
			{
				// Only "t" and "true" count as true; any other text, "f" included, is false.
				case PgSqlType.Boolean: return text == "t" || text == "true";
				case PgSqlType.SmallInt: return short.Parse(text, CultureInfo.InvariantCulture);
				case PgSqlType.Int: return int.Parse(text, CultureInfo.InvariantCulture);
				case PgSqlType.BigInt: return long.Parse(text, CultureInfo.InvariantCulture);
				case PgSqlType.Real: return float.Parse(text, CultureInfo.InvariantCulture);
				case PgSqlType.Double: return double.Parse(text, CultureInfo.InvariantCulture);
				// NumberStyles.Float also accepts an exponent, so "1.5e3" gives 1500.
				case PgSqlType.Numeric: return decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
				case PgSqlType.Money: return ParseMoney(text);
				case PgSqlType.Date:
				case PgSqlType.TimeStamp:
					return PgSqlTimeStampfromDb(data, offset, length).Value;
				case PgSqlType.TimeStampTZ:
					PgSqlTimeStamp stamp = PgSqlTimeStampfromDb(data, offset, length);
					// A DateTimeOffset is returned only when allowed and the stamp is finite; an
					// infinite stamp falls back to its Value.
					if (allowDateTimeOffset && stamp.IsFinite)
						return stamp.ToDateTimeOffset();
					return stamp.Value;
				case PgSqlType.Time:
				case PgSqlType.TimeTZ: return PgSqlTimefromDb(data, offset, length).Value;
				case PgSqlType.Interval: return PgSqlIntervalfromDb(data, offset, length).Value;
				case PgSqlType.Uuid: return new Guid(text);
				case PgSqlType.Bit:
				case PgSqlType.VarBit: return ParseBits(text);
				case PgSqlType.Point: return PgSqlPoint.Parse(text);
				case PgSqlType.LSeg: return PgSqlLSeg.Parse(text);
				case PgSqlType.Line: return PgSqlLine.Parse(text);
				case PgSqlType.Box: return PgSqlBox.Parse(text);
				case PgSqlType.Path: return PgSqlPath.Parse(text);
				case PgSqlType.Polygon: return PgSqlPolygon.Parse(text);
				case PgSqlType.Circle: return PgSqlCircle.Parse(text);
				case PgSqlType.Inet:
				case PgSqlType.CIdr: return PgSqlInet.Parse(text);
				case PgSqlType.MacAddr: return PgSqlMacAddr.Parse(text);
				case PgSqlType.IntRange: return PgSqlIntRange.Parse(text);
				case PgSqlType.BigIntRange: return PgSqlBigIntRange.Parse(text);
				case PgSqlType.NumericRange: return PgSqlNumericRange.Parse(text);
				case PgSqlType.TimeStampRange: return PgSqlTimeStampRange.Parse(text);
				case PgSqlType.TimeStampTZRange: return PgSqlTimeStampTZRange.Parse(text);
				case PgSqlType.DateRange: return PgSqlDateRange.Parse(text);
				case PgSqlType.Array: return PgSqlArrayfromDb(data, offset, length).Value;
				case PgSqlType.Row: return PgSqlRowfromDb(data, offset, length);
				// Any unmatched type is returned as the decoded string.
				default: return text;
			}
		}

		/// <summary>
		/// Money prints with the server's currency sign and group separators; "-$1,234.50" gives -1234.50.
		/// </summary>
		private static decimal ParseMoney(string text)
		{
			// Every character other than digits, '.' and '-' is dropped, spaces included. Text
			// left empty or malformed makes decimal.Parse throw.
			StringBuilder digits = new StringBuilder();
			foreach (char c in text)
				if (char.IsDigit(c) || c == '.' || c == '-')
					digits.Append(c);
			return decimal.Parse(digits.ToString(), CultureInfo.InvariantCulture);
		}

		public static BitArray ParseBits(string text)
		{
			// Bit i comes from character i, so "101" gives true, false, true; an empty string
			// gives an empty array.
			BitArray bits = new BitArray(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] != '0' && text[i] != '1')
					throw new FormatException("Invalid bit string: " + text);
				bits[i] = text[i] == '1';
			}
			return bits;
		}

		public string StringfromDb(byte[] data, int offset, int length)
		{
			if (type == PgSqlType.ByteA)
				return PgSqlUtils.ParamValueToStr(Encoding, type, ByteafromDb(data, offset, length), false, false);
			return Text(data, offset, length);
		}

		/// <summary>
		/// These typed getters decode through ObjectfromDb and then convert. Null data gives null
		/// there, which Convert turns into 0, or into false for BooleanfromDb.
		/// </summary>
		public short Int16fromDb(byte[] data, int offset, int length) { return Convert.ToInt16(ObjectfromDb(data, offset, length), CultureInfo.InvariantCulture); }
		public int Int32fromDb(byte[] data, int offset, int length) { return Convert.ToInt32(ObjectfromDb(data, offset, length), CultureInfo.InvariantCulture); }
		public long Int64fromDb(byte[] data, int offset, int length) { return Convert.ToInt64(ObjectfromDb(data, offset, length), CultureInfo.InvariantCulture); }
		public double DoublefromDb(byte[] data, int offset, int length) { return Convert.ToDouble(ObjectfromDb(data, offset, length), CultureInfo.InvariantCulture); }
		public float FloatfromDb(byte[] data, int offset, int length) { return Convert.ToSingle(ObjectfromDb(data, offset, length), CultureInfo.InvariantCulture); }
		public decimal DecimalfromDb(byte[] data, int offset, int length) { return Convert.ToDecimal(ObjectfromDb(data, offset, length), CultureInfo.InvariantCulture); }
		public byte BytefromDb(byte[] data, int offset, int length) { return Convert.ToByte(ObjectfromDb(data, offset, length), CultureInfo.InvariantCulture); }
		public bool BooleanfromDb(byte[] data, int offset, int length) { return Convert.ToBoolean(ObjectfromDb(data, offset, length), CultureInfo.InvariantCulture); }

		public char CharfromDb(byte[] data, int offset, int length)
		{
			string text = Text(data, offset, length);
			// Empty text gives '\0'; otherwise only the first character is kept.
			return text.Length == 0 ? '\0' : text[0];
		}

		public Guid GuidfromDb(byte[] data, int offset, int length) { return new Guid(Text(data, offset, length)); }

		public DateTime DateTimefromDb(byte[] data, int offset, int length)
		{
			object value = ObjectfromDb(data, offset, length);
			// A time-zone stamp that came back as a DateTimeOffset is reduced to its clock time,
			// dropping the offset.
			if (value is DateTimeOffset)
				return ((DateTimeOffset)value).DateTime;
			return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
		}

		public DateTimeOffset DateTimeOffsetfromDb(byte[] data, int offset, int length)
		{
			PgSqlTimeStamp stamp = PgSqlTimeStampfromDb(data, offset, length);
			// A stamp without a time zone gets the offset that its DateTime Kind implies.
			return stamp.WithTimeZone ? stamp.ToDateTimeOffset() : new DateTimeOffset(stamp.Value);
		}

		public TimeSpan TimeSpanfromDb(byte[] data, int offset, int length)
		{
			// Interval columns parse as intervals; every other type is read as a time.
			if (type == PgSqlType.Interval)
				return PgSqlIntervalfromDb(data, offset, length).Value;
			return PgSqlTimefromDb(data, offset, length).Value;
		}

		/// <summary>
		/// The value's bytes: bytea values are kept raw, others give their text's bytes.
		/// </summary>
		public byte[] ByteafromDb(byte[] data, int offset, int length)
		{
			// Copies exactly length bytes starting at offset, so offset plus length must lie
			// within data.
			byte[] result = new byte[length];
			Buffer.BlockCopy(data, offset, result, 0, length);
			return result;
		}

		public void ByteafromDb(byte[] data, int offset, byte[] buffer, int bufferOffset, int length)
		{
			// The caller's buffer must have room for length bytes from bufferOffset.
			Buffer.BlockCopy(data, offset, buffer, bufferOffset, length);
		}

		/// <summary>
		/// Each of these readers decodes the slice as text and passes it to the target type's own
		/// parser.
		/// </summary>
		public PgSqlTimeStamp PgSqlTimeStampfromDb(byte[] data, int offset, int length) { return PgSqlUtils.PgSqlTimeStampConvert(Text(data, offset, length), type); }
		public PgSqlTime PgSqlTimefromDb(byte[] data, int offset, int length) { return PgSqlUtils.PgSqlTimeConvert(Text(data, offset, length), type); }
		public PgSqlInterval PgSqlIntervalfromDb(byte[] data, int offset, int length) { return PgSqlInterval.Parse(Text(data, offset, length)); }
		public PgSqlBox PgSqlBoxfromDb(byte[] data, int offset, int length) { return PgSqlBox.Parse(Text(data, offset, length)); }
		public PgSqlCircle PgSqlCirclefromDb(byte[] data, int offset, int length) { return PgSqlCircle.Parse(Text(data, offset, length)); }
		public PgSqlLSeg PgSqlLSegfromDb(byte[] data, int offset, int length) { return PgSqlLSeg.Parse(Text(data, offset, length)); }
		public PgSqlLine PgSqlLinefromDb(byte[] data, int offset, int length) { return PgSqlLine.Parse(Text(data, offset, length)); }
		public PgSqlPath PgSqlPathfromDb(byte[] data, int offset, int length) { return PgSqlPath.Parse(Text(data, offset, length)); }
		public PgSqlPoint PgSqlPointfromDb(byte[] data, int offset, int length) { return PgSqlPoint.Parse(Text(data, offset, length)); }
		public PgSqlPolygon PgSqlPolygonfromDb(byte[] data, int offset, int length) { return PgSqlPolygon.Parse(Text(data, offset, length)); }
		public PgSqlMacAddr PgSqlMacAddrfromDb(byte[] data, int offset, int length) { return PgSqlMacAddr.Parse(Text(data, offset, length)); }
		public PgSqlInet PgSqlInetfromDb(byte[] data, int offset, int length) { return PgSqlInet.Parse(Text(data, offset, length)); }
		public PgSqlIntRange PgSqlIntRangefromDb(byte[] data, int offset, int length) { return PgSqlIntRange.Parse(Text(data, offset, length)); }
		public PgSqlBigIntRange PgSqlBigIntRangefromDb(byte[] data, int offset, int length) { return PgSqlBigIntRange.Parse(Text(data, offset, length)); }
		public PgSqlNumericRange PgSqlNumericRangefromDb(byte[] data, int offset, int length) { return PgSqlNumericRange.Parse(Text(data, offset, length)); }
		public PgSqlTimeStampRange PgSqlTimeStampRangefromDb(byte[] data, int offset, int length) { return PgSqlTimeStampRange.Parse(Text(data, offset, length)); }
		public PgSqlTimeStampTZRange PgSqlTimeStampTZRangefromDb(byte[] data, int offset, int length) { return PgSqlTimeStampTZRange.Parse(Text(data, offset, length)); }
		public PgSqlDateRange PgSqlDateRangefromDb(byte[] data, int offset, int length) { return PgSqlDateRange.Parse(Text(data, offset, length)); }
		public BitArray BitfromDb(byte[] data, int offset, int length) { return ParseBits(Text(data, offset, length)); }

		/// <summary>
		/// Array elements are read by a reader of the element type.
		/// </summary>
		public PgSqlArray PgSqlArrayfromDb(byte[] data, int offset, int length)
		{
			string text = Text(data, offset, length);
			// Vector oids reuse ObjectfromDb and wrap its result as an Int array.
			if (oid == TypeMapper.OidVectorCompatibleOid || oid == 30 || oid == 22)
				return new PgSqlArray(ObjectfromDb(data, offset, length) as Array, PgSqlType.Int);
			int elementOid = TypeMapper.ElementOid(oid);
			// When ElementOid gives 0, the elements are read as text.
			PgSqlType elementType = elementOid == 0 ? PgSqlType.Text : TypeMapper.GetDataType(elementOid, true);
			ColumnReader element = new ColumnReader(connection, elementType, elementOid == 0 ? (int)PgSqlType.Text : elementOid, context);
			Type netType = PgSqlUtils.PgSqlTypeToType(element.oid, allowDateTimeOffset);
			// An element type that maps to Array is passed on as object.
			if (netType == typeof(Array))
				netType = typeof(object);
			// The encoding is read once and captured, so every element reuses it.
			Encoding encoding = Encoding;
			return PgSqlArray.Parse(text, elementType, netType, item =>
			{
				// Bytea elements arrive as hex text and are turned into bytes. Other elements are
				// re-encoded so the element reader can decode them like a column value.
				byte[] bytes = elementType == PgSqlType.ByteA ? HexToBytes(item) : encoding.GetBytes(item);
				return element.ObjectfromDb(bytes, 0, bytes.Length);
			});
		}

		internal static byte[] HexToBytes(string text)
		{
			// A leading backslash-x is skipped, so \x0aff gives 0x0A, 0xFF; an odd final digit is
			// dropped by the integer division.
			int start = text.StartsWith("\\x") ? 2 : 0;
			byte[] result = new byte[(text.Length - start) / 2];
			for (int i = 0; i < result.Length; i++)
				result[i] = byte.Parse(text.Substring(start + i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			return result;
		}

		public int[] OidvectorfromDb(byte[] data, int offset, int length)
		{
			Array values = PgSqlUtils.ParseArrayType(Text(data, offset, length), typeof(long));
			int[] result = new int[values.Length];
			for (int i = 0; i < result.Length; i++)
				result[i] = unchecked((int)(long)values.GetValue(i));
			return result;
		}

		public short[] Int2VectorfromDb(byte[] data, int offset, int length)
		{
			return (short[])PgSqlUtils.ParseArrayType(Text(data, offset, length), typeof(short));
		}

		public PgSqlRow PgSqlRowfromDb(byte[] data, int offset, int length)
		{
			// The row type is built once from the oid and reused for later rows.
			if (rowType == null)
				rowType = PgSqlRowType.Create(oid, connection);
			return PgSqlRow.Parse(Text(data, offset, length), rowType, connection, context);
		}
	}
}
