/*
 * Represents a range of 64-bit integers on top of PgSqlRangeType<long>, supplying the hooks the
 * base class calls to parse text, build instances and mark unbounded ends. Parse hands text to the
 * base ParseRange, which calls ParseBoundValue for each bound and CreateRangeInstance for the
 * result. long.MinValue and long.MaxValue act as the sentinels for a missing lower or upper bound.
 */
using System;
namespace Devart.Data.PostgreSql
{
	[Serializable]
	public class PgSqlBigIntRange : PgSqlRangeType<long>
	{
		public static readonly PgSqlBigIntRange Null;

		public static readonly PgSqlBigIntRange Empty;

		static PgSqlBigIntRange()
		{
			Null = new PgSqlBigIntRange(isNull: true);
			// Both bounds are equal, which is exactly what IsEmpty tests, so this instance reports
			// empty.
			Empty = new PgSqlBigIntRange(0L, 0L);
		}

		/// <summary>
		/// Half-open by default: new PgSqlBigIntRange(1, 5) contains 1 through 4 but not 5.
		/// </summary>
		public PgSqlBigIntRange(long lowerBound, long upperBound)
			: this(lowerBound, isLowerBoundInclusive: true, upperBound, isUpperBoundInclusive: false)
		{
		}

		public PgSqlBigIntRange(long lowerBound, bool isLowerBoundInclusive, long upperBound, bool isUpperBoundInclusive)
			: base(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive)
		{
		}

		internal PgSqlBigIntRange(bool isNull)
			: base(isNull)
		{
		}

		public static PgSqlBigIntRange Parse(string val)
		{
			// This instance only gives access to the overridable parsing hooks; the returned
			// object comes from CreateRangeInstance or is the shared Null or Empty.
			PgSqlBigIntRange pgSqlBigIntRange = new PgSqlBigIntRange(isNull: false);
			return (PgSqlBigIntRange)pgSqlBigIntRange.ParseRange(val);
		}

		public override bool ContainsElement(long element)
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

		protected override long MinBoundValue => long.MinValue;

		protected override long MaxBoundValue => long.MaxValue;

		protected override PgSqlRangeType<long> GetNullValue()
		{
			return Null;
		}

		protected override PgSqlRangeType<long> GetEmptyValue()
		{
			return Empty;
		}

		protected override long ParseBoundValue(string value)
		{
			// long.Parse throws for text that is not an integer or lies outside the 64-bit range.
			return long.Parse(value);
		}

		protected override PgSqlRangeType<long> CreateRangeInstance(long lowerBound, bool isLowerBoundInclusive, long upperBound, bool isUpperBoundInclusive)
		{
			return new PgSqlBigIntRange(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive);
		}
	}
}
