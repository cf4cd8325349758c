/*
 * Abstract base for typed ranges: it holds two bounds, their inclusivity and a null flag, and
 * implements equality, hashing, text formatting, parsing and XML serialization once for every
 * element type. Subclasses supply the sentinel values that mean "unbounded", the shared Null and
 * Empty instances, conversion of bound text, and a factory. ParseRange calls these hooks to turn
 * text such as "[1,5)" into a new subclass instance. ToString writes the same bracket-and-comma
 * form that ParseRange reads, which is also how the XML methods store values.
 */
using System;
using System.Data.SqlTypes;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Devart.Data.PostgreSql
{
	[Serializable]
	public abstract class PgSqlRangeType<T> : INullable, IXmlSerializable
	{
		protected const string Empty = "empty";

		private T lowerBound;

		private T upperBound;

		private bool isNull;

		private bool isUpperBoundInclusive;

		private bool isLowerBoundInclusive;

		protected abstract T MinBoundValue { get; }

		protected abstract T MaxBoundValue { get; }

		public T LowerBound => lowerBound;

		public T UpperBound => upperBound;

		/// <summary>
		/// An infinite lower bound always reports exclusive, whatever flag was stored, so ToString
		/// writes "(" for it and Equals compares the effective value.
		/// </summary>
		public bool IsLowerBoundInclusive
		{
			get
			{
				if (IsLowerBoundInfinity)
				{
					return false;
				}
				return isLowerBoundInclusive;
			}
			set
			{
				isLowerBoundInclusive = value;
			}
		}

		public bool IsUpperBoundInclusive
		{
			get
			{
				if (IsUpperBoundInfinity)
				{
					return false;
				}
				return isUpperBoundInclusive;
			}
			set
			{
				isUpperBoundInclusive = value;
			}
		}

		/// <summary>
		/// An unbounded end is encoded as a bound equal to the subclass sentinel; a null range
		/// reports neither end as infinite.
		/// </summary>
		public bool IsLowerBoundInfinity => !isNull && object.Equals(LowerBound, MinBoundValue);

		public bool IsUpperBoundInfinity => !isNull && object.Equals(UpperBound, MaxBoundValue);

		public bool IsNull => isNull;

		/// <summary>
		/// Any non-null range with equal bounds counts as empty, even if both ends are inclusive,
		/// so [5,5] is empty here.
		/// </summary>
		public bool IsEmpty => !isNull && object.Equals(LowerBound, UpperBound);

		public abstract bool ContainsElement(T element);

		public PgSqlRangeType(T lowerBound, T upperBound)
			: this(lowerBound, isLowerBoundInclusive: true, upperBound, isUpperBoundInclusive: true)
		{
		}

		public PgSqlRangeType(T lowerBound, bool isLowerBoundInclusive, T upperBound, bool isUpperBoundInclusive)
		{
			this.lowerBound = lowerBound;
			this.isLowerBoundInclusive = isLowerBoundInclusive;
			this.upperBound = upperBound;
			this.isUpperBoundInclusive = isUpperBoundInclusive;
			isNull = false;
		}

		internal PgSqlRangeType(bool isNull)
		{
			this.isNull = true;
		}

		/// <summary>
		/// Two nulls compare equal; with one null operand, the other's Equals receives null and
		/// returns false.
		/// </summary>
		public static bool operator ==(PgSqlRangeType<T> value1, PgSqlRangeType<T> value2)
		{
			if (!object.Equals(value1, null))
			{
				return value1.Equals(value2);
			}
			if (!object.Equals(value2, null))
			{
				return value2.Equals(value1);
			}
			return true;
		}

		public static bool operator !=(PgSqlRangeType<T> value1, PgSqlRangeType<T> value2)
		{
			if (!object.Equals(value1, null))
			{
				return !value1.Equals(value2);
			}
			if (!object.Equals(value2, null))
			{
				return !value2.Equals(value1);
			}
			return false;
		}

		public override bool Equals(object value)
		{
			// DBNull equals only a null range.
			if (value is DBNull)
			{
				return IsNull;
			}
			PgSqlRangeType<T> pgSqlRangeType = value as PgSqlRangeType<T>;
			if (object.Equals(pgSqlRangeType, null))
			{
				return false;
			}
			if (IsNull != pgSqlRangeType.IsNull)
			{
				return false;
			}
			if (IsNull && pgSqlRangeType.IsNull)
			{
				return true;
			}
			// All empty ranges are equal whatever their stored bounds; otherwise both bounds and
			// the effective inclusivity must match. Because the test is on PgSqlRangeType<T>, a
			// date range and a timestamp range with the same bounds compare equal.
			if (IsEmpty != pgSqlRangeType.IsEmpty)
			{
				return false;
			}
			if (IsEmpty && pgSqlRangeType.IsEmpty)
			{
				return true;
			}
			return object.Equals(LowerBound, pgSqlRangeType.LowerBound) && object.Equals(UpperBound, pgSqlRangeType.UpperBound) && IsLowerBoundInclusive == pgSqlRangeType.IsLowerBoundInclusive && IsUpperBoundInclusive == pgSqlRangeType.IsUpperBoundInclusive;
		}

		public override int GetHashCode()
		{
			// Null and empty get fixed hashes, matching Equals, which treats all null ranges alike
			// and all empty ranges alike.
			if (IsNull)
			{
				return 0;
			}
			if (IsEmpty)
			{
				return "empty".GetHashCode();
			}
			int num = 0;
			if (LowerBound != null)
			{
				num += LowerBound.GetHashCode() + IsLowerBoundInclusive.GetHashCode();
			}
			if (UpperBound != null)
			{
				num += UpperBound.GetHashCode() + IsUpperBoundInclusive.GetHashCode();
			}
			return num;
		}

		public override string ToString()
		{
			if (IsNull)
			{
				return string.Empty;
			}
			if (IsEmpty)
			{
				return "empty";
			}
			// Lower 1 inclusive and upper 5 exclusive give "[1, 5)"; an infinite lower end is left
			// blank and exclusive, as in "(, 5)".
			return string.Format((IsLowerBoundInclusive ? "[" : "(") + "{0}, {1}" + (IsUpperBoundInclusive ? "]" : ")"), IsLowerBoundInfinity ? "" : FormatBoundValue(LowerBound), IsUpperBoundInfinity ? "" : FormatBoundValue(UpperBound));
		}

		protected virtual string FormatBoundValue(T value)
		{
			if (value == null)
			{
				return "";
			}
			return value.ToString();
		}

		protected abstract PgSqlRangeType<T> GetNullValue();

		protected abstract PgSqlRangeType<T> GetEmptyValue();

		protected abstract T ParseBoundValue(string value);

		internal PgSqlRangeType<T> ParseRange(string text)
		{
			// Null or empty text and the word NULL give the shared Null instance, not a new
			// object.
			if (string.IsNullOrEmpty(text))
			{
				return GetNullValue();
			}
			text = text.Trim();
			if (string.Equals(text, "NULL", StringComparison.OrdinalIgnoreCase))
			{
				return GetNullValue();
			}
			if (string.Equals(text, "empty", StringComparison.OrdinalIgnoreCase))
			{
				return GetEmptyValue();
			}
			// For "[1,5)": '[' at 0 gives an inclusive lower end, the text becomes "1,5)", ')' at
			// index 3 gives an exclusive upper end, and "1,5" is split into "1" and "5".
			int num = text.IndexOf('[');
			bool isLowerBoundInclusive = true;
			if (num < 0)
			{
				num = text.IndexOf('(');
				if (num < 0)
				{
					throw new FormatException(GetType().Name);
				}
				isLowerBoundInclusive = false;
			}
			text = text.Substring(num + 1);
			num = text.IndexOf(']');
			bool isUpperBoundInclusive = true;
			if (num < 0)
			{
				num = text.IndexOf(')');
				if (num < 0)
				{
					throw new FormatException(GetType().Name);
				}
				isUpperBoundInclusive = false;
			}
			text = text.Remove(num, text.Length - num);
			// Only the first two comma-separated pieces are used as bounds.
			string[] array = text.Split(',');
			if (array.Length < 2)
			{
				throw new FormatException(GetType().Name);
			}
			string text2 = array[0].Trim();
			string text3 = array[1].Trim();
			// A blank or NULL bound becomes the sentinel, so "[,5)" produces an unbounded lower
			// end.
			T lowerBound = string.IsNullOrEmpty(text2) || string.Equals(text2, "NULL", StringComparison.OrdinalIgnoreCase) ? MinBoundValue : ParseBoundValue(text2);
			T upperBound = string.IsNullOrEmpty(text3) || string.Equals(text3, "NULL", StringComparison.OrdinalIgnoreCase) ? MaxBoundValue : ParseBoundValue(text3);
			return CreateRangeInstance(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive);
		}

		protected abstract PgSqlRangeType<T> CreateRangeInstance(T lowerBound, bool isLowerBoundInclusive, T upperBound, bool isUpperBoundInclusive);

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			// The XML reader fills this existing object rather than returning one, so the parsed
			// range's fields are copied onto it.
			if (PgSqlUtils.ReadNullValueFromXml(reader))
			{
				isNull = true;
				return;
			}
			PgSqlRangeType<T> pgSqlRangeType = ParseRange(reader.ReadElementString());
			lowerBound = pgSqlRangeType.lowerBound;
			// Set through the property, so an infinite lower bound stores exclusive, as the getter
			// reports.
			IsLowerBoundInclusive = pgSqlRangeType.IsLowerBoundInclusive;
			upperBound = pgSqlRangeType.upperBound;
			IsUpperBoundInclusive = pgSqlRangeType.IsUpperBoundInclusive;
			isNull = pgSqlRangeType.isNull;
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			// A null range is written as the null marker that ReadXml checks for first; other
			// ranges are written as the ToString text that ParseRange reads back.
			if (IsNull)
			{
				PgSqlUtils.WriteNullValueToXml(writer);
			}
			else
			{
				writer.WriteString(ToString());
			}
		}
	}
}
