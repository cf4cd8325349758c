/*
 * Represents a range of 32-bit integers on PgSqlRangeType<int>, filling in the parsing, sentinel
 * and factory hooks the base class relies on. Text goes through the base ParseRange, which calls
 * ParseBoundValue per bound and CreateRangeInstance to build the result. int.MinValue and
 * int.MaxValue stand for an unbounded lower or upper end.
 */
using System;
namespace Devart.Data.PostgreSql
{
	[Serializable]
	public class PgSqlIntRange : PgSqlRangeType<int>
	{
		public static readonly PgSqlIntRange Null;

		public static readonly PgSqlIntRange Empty;

		static PgSqlIntRange()
		{
			Null = new PgSqlIntRange(isNull: true);
			// Any range with matching bounds counts as empty, so (0, 0) serves as the shared empty
			// value.
			Empty = new PgSqlIntRange(0, 0);
		}

		/// <summary>
		/// Half-open: new PgSqlIntRange(0, 3) holds 0, 1 and 2.
		/// </summary>
		public PgSqlIntRange(int lowerBound, int upperBound)
			: this(lowerBound, isLowerBoundInclusive: true, upperBound, isUpperBoundInclusive: false)
		{
		}

		public PgSqlIntRange(int lowerBound, bool isLowerBoundInclusive, int upperBound, bool isUpperBoundInclusive)
			: base(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive)
		{
		}

		internal PgSqlIntRange(bool isNull)
			: base(isNull)
		{
		}

		public static PgSqlIntRange Parse(string val)
		{
			// Used only to reach the virtual parsing hooks; the result is a separate object or the
			// shared Null or Empty.
			PgSqlIntRange pgSqlIntRange = new PgSqlIntRange(isNull: false);
			return (PgSqlIntRange)pgSqlIntRange.ParseRange(val);
		}

		public override bool ContainsElement(int element)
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

		protected override int MinBoundValue => int.MinValue;

		protected override int MaxBoundValue => int.MaxValue;

		protected override PgSqlRangeType<int> GetNullValue()
		{
			return Null;
		}

		protected override PgSqlRangeType<int> GetEmptyValue()
		{
			return Empty;
		}

		protected override int ParseBoundValue(string value)
		{
			// Throws for non-numeric text or values outside the int range, for example
			// "3000000000".
			return int.Parse(value);
		}

		protected override PgSqlRangeType<int> CreateRangeInstance(int lowerBound, bool isLowerBoundInclusive, int upperBound, bool isUpperBoundInclusive)
		{
			return new PgSqlIntRange(lowerBound, isLowerBoundInclusive, upperBound, isUpperBoundInclusive);
		}
	}
}
