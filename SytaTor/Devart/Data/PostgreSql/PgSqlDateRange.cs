/*
 * Represents a range of dates held as PgSqlTimeStamp values, reusing the base range logic and
 * writing each finite bound as a quoted date. When text is parsed, the quote character is stripped
 * from each bound before it is converted as a date. PgSqlTimeStamp.MinValue and MaxValue mark
 * unbounded ends. Unlike the two timestamp ranges, the two-argument constructor makes a half-open
 * range.
 */
using System;
using System.Text;

namespace Devart.Data.PostgreSql
{
	[Serializable]
	public class PgSqlDateRange : PgSqlRangeType<PgSqlTimeStamp>
	{
		public static readonly PgSqlDateRange Null;

		public static readonly PgSqlDateRange Empty;

		/// <summary>
		/// The same character wraps finite bounds in ToString output and is trimmed from bound text
		/// before conversion, so both directions depend on it matching.
		/// </summary>
		protected char quote = '"';

		static PgSqlDateRange()
		{
			Null = new PgSqlDateRange(isNull: true);
			// Both bounds are the same value, so the equal-bounds test in IsEmpty marks this
			// instance as empty.
			Empty = new PgSqlDateRange(PgSqlTimeStamp.Null, PgSqlTimeStamp.Null);
		}

		/// <summary>
		/// Includes the lower date and excludes the upper one.
		/// </summary>
		public PgSqlDateRange(PgSqlTimeStamp lowerBound, PgSqlTimeStamp upperBound)
			: this(lowerBound, isLowerBoundInclusive: true, upperBound, isUpperBoundInclusive: false)
		{
		}

		public PgSqlDateRange(PgSqlTimeStamp lowerBound, bool isLowerBoundInclusive, PgSqlTimeStamp upperBound, bool isUpperBoundInclusive)
			: base(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive)
		{
		}

		internal PgSqlDateRange(bool isNull)
			: base(isNull)
		{
		}

		public static PgSqlDateRange Parse(string val)
		{
			PgSqlDateRange pgSqlDateRange = new PgSqlDateRange(isNull: false);
			return (PgSqlDateRange)pgSqlDateRange.ParseRange(val);
		}

		public override bool ContainsElement(PgSqlTimeStamp element)
		{
			if (IsNull || IsEmpty)
			{
				return false;
			}
			if (IsLowerBoundInfinity || (IsLowerBoundInclusive ? (element >= LowerBound) : (element > LowerBound)))
			{
				if (IsUpperBoundInfinity || (IsUpperBoundInclusive ? (element <= UpperBound) : (element < UpperBound)))
				{
					return true;
				}
				return false;
			}
			return false;
		}

		protected override PgSqlTimeStamp MinBoundValue => PgSqlTimeStamp.MinValue;

		protected override PgSqlTimeStamp MaxBoundValue => PgSqlTimeStamp.MaxValue;

		protected override PgSqlRangeType<PgSqlTimeStamp> GetNullValue()
		{
			return Null;
		}

		protected override PgSqlRangeType<PgSqlTimeStamp> GetEmptyValue()
		{
			return Empty;
		}

		protected override string FormatBoundValue(PgSqlTimeStamp value)
		{
			// Non-finite values are written with timestamp formatting and no quotes; finite values
			// are formatted as a date and wrapped in the quote character.
			if (!value.IsFinite)
			{
				return PgSqlUtils.ParamValueToStr(Encoding.Unicode, PgSqlType.TimeStamp, value, false, false);
			}
			return quote + PgSqlUtils.ParamValueToStr(Encoding.Unicode, PgSqlType.Date, value, false, false) + quote;
		}

		protected override PgSqlTimeStamp ParseBoundValue(string value)
		{
			// Trim removes quote characters only at the ends, so a quoted bound such as one
			// written by FormatBoundValue reaches the date conversion unquoted.
			return PgSqlUtils.PgSqlTimeStampConvert(value.Trim(quote), PgSqlType.Date);
		}

		protected override PgSqlRangeType<PgSqlTimeStamp> CreateRangeInstance(PgSqlTimeStamp lowerBound, bool isLowerBoundInclusive, PgSqlTimeStamp upperBound, bool isUpperBoundInclusive)
		{
			return new PgSqlDateRange(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive);
		}
	}
}
