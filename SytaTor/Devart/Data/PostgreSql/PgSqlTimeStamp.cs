/*
 * Stores a timestamp as the raw DateTime ticks of the wall time, an offset in whole minutes, a
 * state byte and a time-zone flag. The state separates Null, finite values and the two infinities.
 * The infinities also carry DateTime.MinValue and MaxValue ticks, so Value still returns a date
 * for them. Comparisons go through Instant, which shifts the wall time back by the offset.
 */
using System;
using System.Globalization;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A PostgreSQL date, timestamp or timestamptz value, with the infinities. It holds only plain
	/// fields, so it can be copied as bytes. The default value is Null.
	/// </summary>
	[Serializable]
	public struct PgSqlTimeStamp : IComparable
	{
		/// <summary>
		/// NullState is zero, so default(PgSqlTimeStamp), and thus Null, is the null value.
		/// </summary>
		private const byte NullState = 0, FiniteState = 1, MinusInfinity = 2, PlusInfinity = 3;

		private long ticks;
		private int offsetMinutes;
		private byte state;
		private bool withTimeZone;

		public static readonly PgSqlTimeStamp Null = new PgSqlTimeStamp();
		public static readonly PgSqlTimeStamp MinValue = new PgSqlTimeStamp(MinusInfinity);
		public static readonly PgSqlTimeStamp MaxValue = new PgSqlTimeStamp(PlusInfinity);

		private PgSqlTimeStamp(byte state)
		{
			ticks = state == MinusInfinity ? DateTime.MinValue.Ticks : DateTime.MaxValue.Ticks;
			offsetMinutes = 0;
			this.state = state;
			withTimeZone = false;
		}

		public PgSqlTimeStamp(DateTime value)
		{
			ticks = value.Ticks;
			offsetMinutes = 0;
			state = FiniteState;
			withTimeZone = false;
		}

		/// <summary>
		/// A timestamp with time zone: the wall time and its offset from UTC.
		/// </summary>
		public PgSqlTimeStamp(DateTime value, TimeSpan offset)
		{
			ticks = value.Ticks;
			// The cast truncates toward zero, so an offset of 90.5 minutes is kept as 90.
			offsetMinutes = (int)offset.TotalMinutes;
			state = FiniteState;
			withTimeZone = true;
		}

		public bool IsNull { get { return state == NullState; } }

		public bool IsFinite { get { return state == FiniteState; } }

		public bool WithTimeZone { get { return withTimeZone; } }

		/// <summary>
		/// The wall time; the infinities give DateTime.MinValue and MaxValue.
		/// </summary>
		public DateTime Value
		{
			get
			{
				if (IsNull)
					throw new InvalidOperationException("The value is null.");
				return new DateTime(ticks);
			}
		}

		public TimeSpan Offset { get { return TimeSpan.FromMinutes(offsetMinutes); } }

		/// <summary>
		/// Year and TimeOfDay read through Value, so they also throw on Null. The infinities give
		/// the year and time of DateTime.MinValue or MaxValue.
		/// </summary>
		public TimeSpan TimeOfDay { get { return Value.TimeOfDay; } }

		public int Year { get { return Value.Year; } }

		/// <summary>
		/// Unlike Value, this does no state check: Null gives a value at tick 0, and the infinities
		/// give the extreme dates.
		/// </summary>
		public DateTimeOffset ToDateTimeOffset()
		{
			return new DateTimeOffset(new DateTime(ticks), Offset);
		}

		public override string ToString()
		{
			return ToString(null);
		}

		/// <summary>
		/// With no format, PostgreSQL's text form ("2024-01-02 03:04:05.5+02", "infinity").
		/// </summary>
		public string ToString(string format)
		{
			if (IsNull)
				return string.Empty;
			if (state == MinusInfinity)
				return "-infinity";
			if (state == PlusInfinity)
				return "infinity";
			DateTime value = new DateTime(ticks);
			if (format != null)
				return value.ToString(format, CultureInfo.InvariantCulture);
			// The F digits drop trailing zeros and TrimEnd removes a bare dot. So 03:04:05.5
			// prints as "03:04:05.5" and a whole second as "03:04:05".
			string text = value.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.');
			if (withTimeZone)
				text += FormatOffset(offsetMinutes);
			return text;
		}

		internal static string FormatOffset(int minutes)
		{
			string sign = minutes < 0 ? "-" : "+";
			minutes = Math.Abs(minutes);
			// Whole hours print without minutes: 120 gives "+02", -330 gives "-05:30" and 0 gives
			// "+00".
			return sign + (minutes / 60).ToString("00") + (minutes % 60 == 0 ? "" : ":" + (minutes % 60).ToString("00"));
		}

		/// <summary>
		/// Values without a time zone have offset 0, so they compare by wall time: 12:00+02 and
		/// 10:00 without a zone have the same instant. The infinities map to the long extremes, so
		/// they sort beyond every finite value.
		/// </summary>
		private long Instant
		{
			get
			{
				if (state == MinusInfinity)
					return long.MinValue;
				if (state == PlusInfinity)
					return long.MaxValue;
				return ticks - offsetMinutes * TimeSpan.TicksPerMinute;
			}
		}

		public int CompareTo(object obj)
		{
			// Anything other than a boxed PgSqlTimeStamp fails on the unboxing cast. Null sorts
			// before every other value, and two nulls are equal.
			PgSqlTimeStamp other = (PgSqlTimeStamp)obj;
			if (IsNull || other.IsNull)
				return IsNull == other.IsNull ? 0 : (IsNull ? -1 : 1);
			return Instant.CompareTo(other.Instant);
		}

		public static bool operator <(PgSqlTimeStamp a, PgSqlTimeStamp b) { return a.CompareTo(b) < 0; }
		public static bool operator <=(PgSqlTimeStamp a, PgSqlTimeStamp b) { return a.CompareTo(b) <= 0; }
		public static bool operator >(PgSqlTimeStamp a, PgSqlTimeStamp b) { return a.CompareTo(b) > 0; }
		public static bool operator >=(PgSqlTimeStamp a, PgSqlTimeStamp b) { return a.CompareTo(b) >= 0; }
	}
}
