/*
 * Represents a range of decimal values on PgSqlRangeType<decimal>, adding culture-independent text
 * conversion for bounds. ToString in the base class calls FormatBoundValue, which always writes
 * "." as the decimal separator, and ParseRange calls ParseBoundValue, which reads with invariant
 * formatting, so written text can be parsed back under any culture. decimal.MinValue and
 * decimal.MaxValue serve as the unbounded sentinels.
 */
using System;
using System.Globalization;

namespace Devart.Data.PostgreSql
{
	[Serializable]
	public class PgSqlNumericRange : PgSqlRangeType<decimal>
	{
		public static readonly PgSqlNumericRange Null;

		public static readonly PgSqlNumericRange Empty;

		static PgSqlNumericRange()
		{
			Null = new PgSqlNumericRange(isNull: true);
			Empty = new PgSqlNumericRange(0m, 0m);
		}

		/// <summary>
		/// Closed by default: new PgSqlNumericRange(1.5m, 2.5m) includes both 1.5 and 2.5.
		/// </summary>
		public PgSqlNumericRange(decimal lowerBound, decimal upperBound)
			: this(lowerBound, isLowerBoundInclusive: true, upperBound, isUpperBoundInclusive: true)
		{
		}

		public PgSqlNumericRange(decimal lowerBound, bool isLowerBoundInclusive, decimal upperBound, bool isUpperBoundInclusive)
			: base(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive)
		{
		}

		internal PgSqlNumericRange(bool isNull)
			: base(isNull)
		{
		}

		public static PgSqlNumericRange Parse(string val)
		{
			PgSqlNumericRange pgSqlRangeType = new PgSqlNumericRange(isNull: false);
			return (PgSqlNumericRange)pgSqlRangeType.ParseRange(val);
		}

		public override bool ContainsElement(decimal element)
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

		/// <summary>
		/// All 96 mantissa bits set with scale 0 gives decimal.MinValue here and decimal.MaxValue
		/// below; a bound equal to either is read as unbounded.
		/// </summary>
		protected override decimal MinBoundValue => new decimal(-1, -1, -1, isNegative: true, 0);

		protected override decimal MaxBoundValue => new decimal(-1, -1, -1, isNegative: false, 0);

		protected override PgSqlRangeType<decimal> GetNullValue()
		{
			return Null;
		}

		protected override PgSqlRangeType<decimal> GetEmptyValue()
		{
			return Empty;
		}

		protected override string FormatBoundValue(decimal value)
		{
			// The culture's NumberFormat can be read-only, so a clone is modified instead; with
			// "." forced, 1.5 is written as "1.5" even under a culture that uses a comma.
			NumberFormatInfo numberFormatInfo = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			numberFormatInfo.NumberDecimalSeparator = ".";
			return value.ToString(numberFormatInfo);
		}

		protected override decimal ParseBoundValue(string value)
		{
			// Invariant parsing matches the "." separator that FormatBoundValue writes.
			return decimal.Parse(value, NumberFormatInfo.InvariantInfo);
		}

		protected override PgSqlRangeType<decimal> CreateRangeInstance(decimal lowerBound, bool isLowerBoundInclusive, decimal upperBound, bool isUpperBoundInclusive)
		{
			return new PgSqlNumericRange(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive);
		}
	}
}
