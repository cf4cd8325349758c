/*
 * Gathers the static helpers that move values between the server's text forms and .NET. They map
 * an oid to a .NET or provider type, parse timestamp, time and simple array text, and write
 * parameter values as text or SQL literals. Smaller helpers read error severity, handle quoted
 * names and read or write xsi:nil markers in XML. The two type-mapping methods fall back on each
 * other, and ParamValueToStr does its formatting through ValueToText.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Conversions between PostgreSQL's text forms and .NET values, type mapping, names and errors.
	/// </summary>
	internal static class PgSqlUtils
	{
		private const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

		/// <summary>
		/// Errors of class 08 (connection exception) and FATAL or PANIC ones end the session.
		/// </summary>
		public static bool IsFatalError(PgSqlException ex)
		{
			if (ex == null)
				return false;
			if (ex.Severity == Severity.Fatal || ex.Severity == Severity.Panic)
				return true;
			// SQLSTATE codes have five characters, and the first two give the class. So "08006"
			// counts as fatal while "42601" does not.
			return ex.ErrorCode != null && ex.ErrorCode.StartsWith("08");
		}

		public static Severity StringToSeverity(string text)
		{
			// Matching is case-insensitive after trimming. "ERROR", an unknown word and null all
			// give Severity.Error.
			switch ((text ?? string.Empty).Trim().ToUpperInvariant())
			{
				case "FATAL": return Severity.Fatal;
				case "PANIC": return Severity.Panic;
				case "WARNING": return Severity.Warning;
				case "NOTICE": return Severity.Notice;
				case "DEBUG": return Severity.Debug;
				case "INFO": return Severity.Info;
				case "LOG": return Severity.Log;
				default: return Severity.Error;
			}
		}

		public static bool IsQuoted(string name)
		{
			return name != null && name.Length >= 2 && name[0] == '"' && name[name.Length - 1] == '"';
		}

		public static string UnQuoteName(string name)
		{
			if (!IsQuoted(name))
				return name;
			// Removes the outer quotes and turns each doubled quote into one, so a quoted a""b
			// becomes a"b. Names that are not fully quoted, null included, come back unchanged.
			return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
		}

		/// <summary>
		/// The connection itself when it is free; a closed copy (with the password) while it
		/// serves a reader.
		/// </summary>
		public static PgSqlConnection GetCloneIfConnectionIsBusy(PgSqlConnection connection)
		{
			if (!connection.IsBusy)
				return connection;
			return (PgSqlConnection)connection.Clone();
		}

		/// <summary>
		/// The .NET type a column of the oid reads as.
		/// </summary>
		public static Type PgSqlTypeToType(int oid, bool allowDateTimeOffset)
		{
			// These oids are tested before the general array check, so they read as int[] or
			// short[] rather than Array.
			if (oid == TypeMapper.OidVectorCompatibleOid || oid == 30 || oid == 1028)
				return typeof(int[]);
			if (oid == 22)
				return typeof(short[]);
			if (TypeMapper.IsArray(oid))
				return typeof(Array);
			switch (TypeMapper.GetDataType(oid, true))
			{
				case PgSqlType.Boolean: return typeof(bool);
				case PgSqlType.SmallInt: return typeof(short);
				case PgSqlType.Int: return typeof(int);
				case PgSqlType.BigInt: return typeof(long);
				case PgSqlType.Real: return typeof(float);
				case PgSqlType.Double: return typeof(double);
				case PgSqlType.Numeric:
				case PgSqlType.Money: return typeof(decimal);
				case PgSqlType.ByteA: return typeof(byte[]);
				case PgSqlType.Date:
				case PgSqlType.TimeStamp: return typeof(DateTime);
				case PgSqlType.TimeStampTZ: return allowDateTimeOffset ? typeof(DateTimeOffset) : typeof(DateTime);
				case PgSqlType.Time:
				case PgSqlType.TimeTZ:
				case PgSqlType.Interval: return typeof(TimeSpan);
				case PgSqlType.Uuid: return typeof(Guid);
				case PgSqlType.Bit:
				case PgSqlType.VarBit: return typeof(BitArray);
				case PgSqlType.Row: return typeof(PgSqlRow);
				// The default hands the oid to PgSqlTypeToPgSqlType, whose own default hands it
				// back here, so every data type must end in a case of one of the two switches.
				// This is how types with no plain .NET counterpart, such as Inet or Point, read as
				// provider types, and text types read as string.
				default:
					Type special = PgSqlTypeToPgSqlType(oid, null);
					return special == typeof(string) ? typeof(string) : special;
			}
		}

		/// <summary>
		/// The provider type a column of the oid reads as.
		/// </summary>
		public static Type PgSqlTypeToPgSqlType(int oid, string version)
		{
			if (TypeMapper.IsArray(oid) || oid == TypeMapper.OidVectorCompatibleOid)
				return typeof(PgSqlArray);
			// Types not listed here, such as the integers and bool, fall back to their .NET type
			// through the default.
			switch (TypeMapper.GetDataType(oid, true))
			{
				case PgSqlType.Date:
				case PgSqlType.TimeStamp:
				case PgSqlType.TimeStampTZ: return typeof(PgSqlTimeStamp);
				case PgSqlType.Time:
				case PgSqlType.TimeTZ: return typeof(PgSqlTime);
				case PgSqlType.Interval: return typeof(PgSqlInterval);
				case PgSqlType.MacAddr: return typeof(PgSqlMacAddr);
				case PgSqlType.Inet:
				case PgSqlType.CIdr: return typeof(PgSqlInet);
				case PgSqlType.Point: return typeof(PgSqlPoint);
				case PgSqlType.LSeg: return typeof(PgSqlLSeg);
				case PgSqlType.Line: return typeof(PgSqlLine);
				case PgSqlType.Box: return typeof(PgSqlBox);
				case PgSqlType.Path: return typeof(PgSqlPath);
				case PgSqlType.Polygon: return typeof(PgSqlPolygon);
				case PgSqlType.Circle: return typeof(PgSqlCircle);
				case PgSqlType.IntRange: return typeof(PgSqlIntRange);
				case PgSqlType.BigIntRange: return typeof(PgSqlBigIntRange);
				case PgSqlType.NumericRange: return typeof(PgSqlNumericRange);
				case PgSqlType.TimeStampRange: return typeof(PgSqlTimeStampRange);
				case PgSqlType.TimeStampTZRange: return typeof(PgSqlTimeStampTZRange);
				case PgSqlType.DateRange: return typeof(PgSqlDateRange);
				case PgSqlType.Row: return typeof(PgSqlRow);
				case PgSqlType.Text:
				case PgSqlType.VarChar:
				case PgSqlType.Char:
				case PgSqlType.Json:
				case PgSqlType.Xml: return typeof(string);
				default: return PgSqlTypeToType(oid, false);
			}
		}

		/// <summary>
		/// Reads a date, timestamp or timestamptz in ISO form ("2024-01-02 03:04:05.5+02", with
		/// "BC", or "infinity").
		/// </summary>
		public static PgSqlTimeStamp PgSqlTimeStampConvert(string text, PgSqlType type)
		{
			text = text.Trim();
			if (text == "infinity")
				return PgSqlTimeStamp.MaxValue;
			if (text == "-infinity")
				return PgSqlTimeStamp.MinValue;
			if (text.EndsWith(" BC"))
				throw new FormatException("Dates before Christ are not supported: " + text);
			// The date ends at the first space or 'T'. Example: "2024-01-02 03:04:05.5+02" splits
			// into "2024-01-02" and "03:04:05.5+02", and ParseTime returns 03:04:05.5 with a
			// +02:00 offset.
			int space = text.IndexOfAny(new char[] { ' ', 'T' });
			string datePart = space < 0 ? text : text.Substring(0, space);
			DateTime date = DateTime.ParseExact(datePart, "yyyy-MM-dd", CultureInfo.InvariantCulture);
			if (space < 0)
				return type == PgSqlType.TimeStampTZ ? new PgSqlTimeStamp(date, TimeSpan.Zero) : new PgSqlTimeStamp(date);
			TimeSpan offset;
			bool hasOffset;
			TimeSpan time = ParseTime(text.Substring(space + 1), out offset, out hasOffset);
			// For TimeStampTZ text without an offset, the offset stays at ParseTime's default of
			// zero.
			if (hasOffset || type == PgSqlType.TimeStampTZ)
				return new PgSqlTimeStamp(date + time, offset);
			return new PgSqlTimeStamp(date + time);
		}

		public static PgSqlTime PgSqlTimeConvert(string text, PgSqlType type)
		{
			TimeSpan offset;
			bool hasOffset;
			TimeSpan time = ParseTime(text.Trim(), out offset, out hasOffset);
			return hasOffset || type == PgSqlType.TimeTZ ? new PgSqlTime(time, offset) : new PgSqlTime(time);
		}

		/// <summary>
		/// Reads "HH:MM:SS[.ffffff][+HH[:MM[:SS]]]".
		/// </summary>
		private static TimeSpan ParseTime(string text, out TimeSpan offset, out bool hasOffset)
		{
			offset = TimeSpan.Zero;
			// The sign must come after at least one character, so a sign at position 0 is not
			// taken as an offset. The offset parts are hours, then optional minutes and seconds.
			int sign = text.IndexOfAny(new char[] { '+', '-' });
			hasOffset = sign > 0;
			if (hasOffset)
			{
				string[] zone = text.Substring(sign + 1).Split(':');
				offset = new TimeSpan(int.Parse(zone[0], CultureInfo.InvariantCulture), zone.Length > 1 ? int.Parse(zone[1], CultureInfo.InvariantCulture) : 0, zone.Length > 2 ? int.Parse(zone[2], CultureInfo.InvariantCulture) : 0);
				if (text[sign] == '-')
					offset = offset.Negate();
				text = text.Substring(0, sign);
			}
			string[] parts = text.Split(':');
			// Seconds are parsed as decimal and rounded to whole ticks: "03:04:05.5" gives 3
			// hours, 4 minutes and 55,000,000 ticks. The hour and minute products are long because
			// the tick constants are long.
			long ticks = int.Parse(parts[0], CultureInfo.InvariantCulture) * TimeSpan.TicksPerHour + int.Parse(parts[1], CultureInfo.InvariantCulture) * TimeSpan.TicksPerMinute;
			if (parts.Length > 2)
				ticks += (long)Math.Round(decimal.Parse(parts[2], CultureInfo.InvariantCulture) * TimeSpan.TicksPerSecond);
			return new TimeSpan(ticks);
		}

		/// <summary>
		/// Reads "{1,2,3}" or the space-separated vector form "1 2 3" into an array of the element type.
		/// </summary>
		public static Array ParseArrayType(string text, Type elementType)
		{
			text = text.Trim();
			// Braces are cut off and commas turned into spaces, so "{1,2,3}" and "1 2 3" both give
			// three elements and "{}" gives an empty array. Each element is converted with the
			// invariant culture.
			if (text.StartsWith("{"))
				text = text.Substring(1, text.Length - 2).Replace(',', ' ');
			string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Array result = Array.CreateInstance(elementType, parts.Length);
			for (int i = 0; i < parts.Length; i++)
				result.SetValue(Convert.ChangeType(parts[i], elementType, CultureInfo.InvariantCulture), i);
			return result;
		}

		/// <summary>
		/// The text form PostgreSQL reads for a value; with quoted set, as an SQL literal. Null and
		/// DBNull give null (or NULL when quoted).
		/// </summary>
		public static string ParamValueToStr(Encoding encoding, PgSqlType type, object value, bool quoted, bool unicode)
		{
			if (value == null || value == DBNull.Value)
				return quoted ? "NULL" : null;
			string text = ValueToText(type, value);
			if (!quoted)
				return text;
			// Booleans and integral or decimal numbers go into SQL bare, except a decimal for a
			// Money column. Everything else, double and float included, is wrapped in single
			// quotes with inner quotes doubled, so O'Brien becomes 'O''Brien'.
			if (value is bool || (IsNumber(value) && !(value is decimal && type == PgSqlType.Money)))
				return text;
			return "'" + text.Replace("'", "''") + "'";
		}

		private static bool IsNumber(object value)
		{
			return value is byte || value is sbyte || value is short || value is ushort || value is int || value is uint
				|| value is long || value is ulong || value is decimal;
		}

		private static string ValueToText(PgSqlType type, object value)
		{
			// The order of the tests matters: byte[] must come before the general Array case,
			// which would otherwise write it through PgSqlArray. The IFormattable fallback comes
			// after every type with its own text form.
			if (value is string)
				return (string)value;
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is byte[])
			{
				byte[] bytes = (byte[])value;
				// Writes the bytea hex form: the bytes 0x01 and 0xFF give \x01ff.
				StringBuilder hex = new StringBuilder("\\x", bytes.Length * 2 + 2);
				foreach (byte b in bytes)
					hex.Append(b.ToString("x2"));
				return hex.ToString();
			}
			if (value is DateTime)
			{
				DateTime date = (DateTime)value;
				if (type == PgSqlType.Date)
					return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				if (type == PgSqlType.Time)
					return date.ToString("HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.');
				string text = date.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.');
				// Only a TimeStampTZ value with a known kind gets an offset. Utc gives "+00"
				// through the product with 0, Local gives the local zone's offset at that date,
				// and Unspecified gets none.
				if (type == PgSqlType.TimeStampTZ && date.Kind != DateTimeKind.Unspecified)
					text += PgSqlTimeStamp.FormatOffset((int)TimeZoneInfo.Local.GetUtcOffset(date).TotalMinutes * (date.Kind == DateTimeKind.Utc ? 0 : 1));
				return text;
			}
			if (value is DateTimeOffset)
			{
				DateTimeOffset moment = (DateTimeOffset)value;
				// The wall time is written with its own offset, so the instant is kept whatever
				// the local zone is.
				return moment.DateTime.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.') + PgSqlTimeStamp.FormatOffset((int)moment.Offset.TotalMinutes);
			}
			if (value is PgSqlTimeStamp)
			{
				PgSqlTimeStamp stamp = (PgSqlTimeStamp)value;
				// Only finite stamps are cut to a date. The infinities keep "infinity" or
				// "-infinity".
				if (type == PgSqlType.Date && stamp.IsFinite)
					return stamp.ToString("yyyy-MM-dd");
				return stamp.ToString();
			}
			if (value is TimeSpan)
			{
				TimeSpan span = (TimeSpan)value;
				if (type == PgSqlType.Interval)
					return new PgSqlInterval(span).ToString();
				return new PgSqlTime(span).ToString();
			}
			// "R" keeps enough digits for the value to read back exactly.
			if (value is double)
				return ((double)value).ToString("R", CultureInfo.InvariantCulture);
			if (value is float)
				return ((float)value).ToString("R", CultureInfo.InvariantCulture);
			if (value is BitArray)
			{
				BitArray bits = (BitArray)value;
				StringBuilder text = new StringBuilder(bits.Length);
				// Bit 0 of the BitArray is written first.
				for (int i = 0; i < bits.Length; i++)
					text.Append(bits[i] ? '1' : '0');
				return text.ToString();
			}
			if (value is Array)
				return new PgSqlArray((Array)value, type).ToString();
			IFormattable formattable = value as IFormattable;
			// Covers the remaining numbers, Guid and other formattable values in the invariant
			// culture, so numbers always use a dot as decimal separator.
			if (formattable != null)
				return formattable.ToString(null, CultureInfo.InvariantCulture);
			return value.ToString();
		}

		/// <summary>
		/// An element marked xsi:nil is read past and reports a null value.
		/// </summary>
		public static bool ReadNullValueFromXml(XmlReader reader)
		{
			// The attribute is looked up in the XML Schema instance namespace, and
			// XmlConvert.ToBoolean accepts "true" and "1". Skip moves the reader past the whole
			// element, so the caller continues with the next one.
			string nil = reader.GetAttribute("nil", XsiNamespace);
			if (nil == null || !XmlConvert.ToBoolean(nil))
				return false;
			reader.Skip();
			return true;
		}

		public static void WriteNullValueToXml(XmlWriter writer)
		{
			// Adds an attribute, so it must be called while the element's start tag is still open,
			// before any content is written.
			writer.WriteAttributeString("xsi", "nil", XsiNamespace, "true");
		}
	}
}
