/*
 * Keeps a PostgreSQL interval as separate month, day and tick counts and converts it from and to
 * the server's text. Parse adds each amount-unit pair or clock field into the matching count,
 * ToString writes the counts back, and Value folds them into one TimeSpan. A default struct leaves
 * notNull false, so Null and default(PgSqlInterval) both read as null.
 */
using System;
using System.Globalization;
using System.Text;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A PostgreSQL interval: months, days and time kept apart, as the server keeps them. Plain
	/// fields only; the default value is Null.
	/// </summary>
	[Serializable]
	public struct PgSqlInterval
	{
		private int months;
		private int days;
		private long ticks;
		private bool notNull;

		public static readonly PgSqlInterval Null = new PgSqlInterval();

		public PgSqlInterval(int months, int days, TimeSpan time)
		{
			this.months = months;
			this.days = days;
			ticks = time.Ticks;
			notNull = true;
		}

		/// <summary>
		/// Splits by whole days, so both parts carry the sign: 1.06:00:00 gives days 1 and time
		/// 6:00:00, and -1.06:00:00 gives days -1 and time -6:00:00.
		/// </summary>
		public PgSqlInterval(TimeSpan value)
			: this(0, value.Days, value - TimeSpan.FromDays(value.Days))
		{
		}

		public bool IsNull { get { return !notNull; } }

		public int Months { get { return months; } }

		public int Days { get { return days; } }

		public TimeSpan Time { get { return new TimeSpan(ticks); } }

		/// <summary>
		/// The interval as a TimeSpan, a month counted as 30 days.
		/// </summary>
		public TimeSpan Value
		{
			// The 30L keeps months * 30 in long arithmetic; e.g. 14 months, -3 days and 4 hours
			// give 417 days plus 4 hours.
			get { return TimeSpan.FromDays(months * 30L + days) + new TimeSpan(ticks); }
		}

		/// <summary>
		/// Reads the "postgres" output style ("1 year 2 mons -3 days +04:05:06.5", "00:00:01"),
		/// and "ago" at the end.
		/// </summary>
		public static PgSqlInterval Parse(string text)
		{
			string[] parts = text.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int months = 0, days = 0;
			long ticks = 0;
			bool ago = false;
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i];
				if (part == "ago")
				{
					ago = true;
					continue;
				}
				if (part.IndexOf(':') >= 0)
				{
					// A leading sign covers the whole clock field, so -01:30 subtracts 90 minutes;
					// seconds may carry a fraction, which is rounded to whole ticks.
					bool negative = part.StartsWith("-");
					string[] hms = part.TrimStart('-', '+').Split(':');
					long value = long.Parse(hms[0], CultureInfo.InvariantCulture) * TimeSpan.TicksPerHour
						+ long.Parse(hms[1], CultureInfo.InvariantCulture) * TimeSpan.TicksPerMinute;
					if (hms.Length > 2)
						value += (long)Math.Round(decimal.Parse(hms[2], CultureInfo.InvariantCulture) * TimeSpan.TicksPerSecond);
					ticks += negative ? -value : value;
					continue;
				}
				if (i + 1 >= parts.Length)
					throw new FormatException("Invalid interval: " + text);
				decimal amount = decimal.Parse(part, CultureInfo.InvariantCulture);
				string unit = parts[++i].ToLowerInvariant();
				// Units match by prefix, so years, mons and months all work; each amount is cast
				// toward zero for its unit, e.g. 1.5 years adds 18 months but 0.5 mons adds none.
				if (unit.StartsWith("year"))
					months += (int)(amount * 12);
				else if (unit.StartsWith("mon"))
					months += (int)amount;
				else if (unit.StartsWith("week"))
					days += (int)(amount * 7);
				else if (unit.StartsWith("day"))
					days += (int)amount;
				else if (unit.StartsWith("hour"))
					ticks += (long)(amount * TimeSpan.TicksPerHour);
				else if (unit.StartsWith("min"))
					ticks += (long)(amount * TimeSpan.TicksPerMinute);
				else if (unit.StartsWith("sec"))
					ticks += (long)(amount * TimeSpan.TicksPerSecond);
				else
					throw new FormatException("Invalid interval: " + text);
			}
			// ago negates every count at once, so "3 days ago" gives days -3.
			if (ago)
				return new PgSqlInterval(-months, -days, new TimeSpan(-ticks));
			return new PgSqlInterval(months, days, new TimeSpan(ticks));
		}

		/// <summary>
		/// PostgreSQL's input form, such as "14 mons 3 days 04:05:06.5".
		/// </summary>
		public override string ToString()
		{
			if (!notNull)
				return string.Empty;
			StringBuilder text = new StringBuilder();
			if (months != 0)
				text.Append(months.ToString(CultureInfo.InvariantCulture)).Append(" mons ");
			if (days != 0)
				text.Append(days.ToString(CultureInfo.InvariantCulture)).Append(" days ");
			// Hours come from TotalHours, so 30 hours prints as 30:00:00, and the sign is written
			// once, before them. FFFFFFF drops trailing fraction zeros and TrimEnd removes a dot
			// left bare, so 6 s ends in :06 and 6.5 s in :06.5.
			TimeSpan time = new TimeSpan(Math.Abs(ticks));
			text.Append(ticks < 0 ? "-" : "").Append(((long)time.TotalHours).ToString("00"))
				.Append(time.ToString(@"\:mm\:ss\.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.'));
			return text.ToString();
		}
	}
}
