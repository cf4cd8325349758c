/*
 * Represents a range of timestamps on PgSqlRangeType<PgSqlTimeStamp>, writing each finite bound as
 * a quoted timestamp and reading bounds back with the quote stripped. The base ParseRange calls
 * ParseBoundValue for each bound and CreateRangeInstance for the result, and
 * PgSqlTimeStamp.MinValue and MaxValue mark unbounded ends. The two-argument constructor makes a
 * closed range, unlike the date range.
 */
using System;
using System.Text;

namespace Devart.Data.PostgreSql
{
	[Serializable]
	public class PgSqlTimeStampRange : PgSqlRangeType<PgSqlTimeStamp>
	{
		public static readonly PgSqlTimeStampRange Null;

		public static readonly PgSqlTimeStampRange Empty;

		/// <summary>
		/// Used both to wrap finite bounds in output and to trim them from input, so changing it
		/// affects both directions.
		/// </summary>
		protected char quote = '"';

		static PgSqlTimeStampRange()
		{
			Null = new PgSqlTimeStampRange(isNull: true);
			// Equal bounds make this instance report empty through IsEmpty.
			Empty = new PgSqlTimeStampRange(PgSqlTimeStamp.Null, PgSqlTimeStamp.Null);
		}

		/// <summary>
		/// Both ends are inclusive, so a value equal to either bound is contained.
		/// </summary>
		public PgSqlTimeStampRange(PgSqlTimeStamp lowerBound, PgSqlTimeStamp upperBound)
			: this(lowerBound, isLowerBoundInclusive: true, upperBound, isUpperBoundInclusive: true)
		{
		}

		public PgSqlTimeStampRange(PgSqlTimeStamp lowerBound, bool isLowerBoundInclusive, PgSqlTimeStamp upperBound, bool isUpperBoundInclusive)
			: base(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive)
		{
		}

		internal PgSqlTimeStampRange(bool isNull)
			: base(isNull)
		{
		}

		public static PgSqlTimeStampRange Parse(string val)
		{
			// Serves only to reach the parsing hooks; the result is built by CreateRangeInstance
			// or is the shared Null or Empty.
			PgSqlTimeStampRange pgSqlTimeStampRange = new PgSqlTimeStampRange(isNull: false);
			return (PgSqlTimeStampRange)pgSqlTimeStampRange.ParseRange(val);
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
			// Non-finite values are written without quotes; finite ones are formatted as a
			// timestamp and wrapped in the quote character.
			if (!value.IsFinite)
			{
				return PgSqlUtils.ParamValueToStr(Encoding.Unicode, PgSqlType.TimeStamp, value, false, false);
			}
			return quote + PgSqlUtils.ParamValueToStr(Encoding.Unicode, PgSqlType.TimeStamp, value, false, false) + quote;
		}

		protected override PgSqlTimeStamp ParseBoundValue(string value)
		{
			// Quote characters are trimmed from both ends before the text is converted as a
			// timestamp.
			return PgSqlUtils.PgSqlTimeStampConvert(value.Trim(quote), PgSqlType.TimeStamp);
		}

		protected override PgSqlRangeType<PgSqlTimeStamp> CreateRangeInstance(PgSqlTimeStamp lowerBound, bool isLowerBoundInclusive, PgSqlTimeStamp upperBound, bool isUpperBoundInclusive)
		{
			return new PgSqlTimeStampRange(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive);
		}
	}
}
