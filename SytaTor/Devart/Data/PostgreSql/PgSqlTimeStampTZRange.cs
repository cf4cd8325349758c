/*
 * Represents a range of timestamps with time zone on PgSqlRangeType<PgSqlTimeStamp>, using
 * time-zone-aware formatting and conversion for finite bounds. Text passes through the base
 * ParseRange, which strips nothing itself but calls ParseBoundValue, where the quote character is
 * trimmed before conversion. PgSqlTimeStamp.MinValue and MaxValue mark unbounded ends, and the
 * two-argument constructor makes a closed range.
 */
using System;
using System.Text;

namespace Devart.Data.PostgreSql
{
	[Serializable]
	public class PgSqlTimeStampTZRange : PgSqlRangeType<PgSqlTimeStamp>
	{
		public static readonly PgSqlTimeStampTZRange Null;

		public static readonly PgSqlTimeStampTZRange Empty;

		/// <summary>
		/// Wraps finite bounds in output and is trimmed from bound text on input, so both sides
		/// must agree on it.
		/// </summary>
		protected char quote = '"';

		static PgSqlTimeStampTZRange()
		{
			Null = new PgSqlTimeStampTZRange(isNull: true);
			// The bounds are identical, so IsEmpty treats this instance as empty.
			Empty = new PgSqlTimeStampTZRange(PgSqlTimeStamp.Null, PgSqlTimeStamp.Null);
		}

		/// <summary>
		/// Closed by default: both the lower and the upper timestamp are contained.
		/// </summary>
		public PgSqlTimeStampTZRange(PgSqlTimeStamp lowerBound, PgSqlTimeStamp upperBound)
			: this(lowerBound, isLowerBoundInclusive: true, upperBound, isUpperBoundInclusive: true)
		{
		}

		public PgSqlTimeStampTZRange(PgSqlTimeStamp lowerBound, bool isLowerBoundInclusive, PgSqlTimeStamp upperBound, bool isUpperBoundInclusive)
			: base(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive)
		{
		}

		internal PgSqlTimeStampTZRange(bool isNull)
			: base(isNull)
		{
		}

		public static PgSqlTimeStampTZRange Parse(string val)
		{
			// Only a handle to the virtual parsing hooks; the returned range is a different object
			// or the shared Null or Empty.
			PgSqlTimeStampTZRange pgSqlTimeStampTZRange = new PgSqlTimeStampTZRange(isNull: false);
			return (PgSqlTimeStampTZRange)pgSqlTimeStampTZRange.ParseRange(val);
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
			// Non-finite values use plain timestamp formatting without quotes; finite values use
			// time-zone formatting inside quotes.
			if (!value.IsFinite)
			{
				return PgSqlUtils.ParamValueToStr(Encoding.Unicode, PgSqlType.TimeStamp, value, false, false);
			}
			return quote + PgSqlUtils.ParamValueToStr(Encoding.Unicode, PgSqlType.TimeStampTZ, value, false, false) + quote;
		}

		protected override PgSqlTimeStamp ParseBoundValue(string value)
		{
			// Quotes are trimmed from the ends and the rest is converted with time-zone rules,
			// matching the format FormatBoundValue writes.
			return PgSqlUtils.PgSqlTimeStampConvert(value.Trim(quote), PgSqlType.TimeStampTZ);
		}

		protected override PgSqlRangeType<PgSqlTimeStamp> CreateRangeInstance(PgSqlTimeStamp lowerBound, bool isLowerBoundInclusive, PgSqlTimeStamp upperBound, bool isUpperBoundInclusive)
		{
			return new PgSqlTimeStampTZRange(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive);
		}
	}
}
