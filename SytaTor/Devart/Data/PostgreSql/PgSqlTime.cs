using System;
using System.Globalization;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A PostgreSQL time or timetz value; plain fields only. The default value is Null.
	/// </summary>
	[Serializable]
	public struct PgSqlTime
	{
		private long ticks;
		private int offsetMinutes;
		private bool notNull;
		private bool withTimeZone;

		public static readonly PgSqlTime Null = new PgSqlTime();

		public PgSqlTime(TimeSpan value)
		{
			ticks = value.Ticks;
			offsetMinutes = 0;
			notNull = true;
			withTimeZone = false;
		}

		public PgSqlTime(TimeSpan value, TimeSpan offset)
		{
			ticks = value.Ticks;
			offsetMinutes = (int)offset.TotalMinutes;
			notNull = true;
			withTimeZone = true;
		}

		public bool IsNull { get { return !notNull; } }

		public bool WithTimeZone { get { return withTimeZone; } }

		public TimeSpan Value
		{
			get
			{
				if (!notNull)
					throw new InvalidOperationException("The value is null.");
				return new TimeSpan(ticks);
			}
		}

		public TimeSpan Offset { get { return TimeSpan.FromMinutes(offsetMinutes); } }

		/// <summary>
		/// PostgreSQL's text form, "03:04:05.5" or "03:04:05+02".
		/// </summary>
		public override string ToString()
		{
			if (!notNull)
				return string.Empty;
			TimeSpan value = new TimeSpan(ticks);
			string text = ((int)value.TotalHours).ToString("00") + value.ToString(@"\:mm\:ss\.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.');
			if (withTimeZone)
				text += PgSqlTimeStamp.FormatOffset(offsetMinutes);
			return text;
		}

		/// <summary>
		/// The value in a PostgreSQL-style pattern: HH24 hours, MI minutes, SS seconds, MS
		/// milliseconds, TZ the offset of a timetz.
		/// </summary>
		public string ToString(string format)
		{
			if (!notNull)
				return string.Empty;
			TimeSpan value = new TimeSpan(ticks);
			return format.Replace("HH24", ((int)value.TotalHours).ToString("00", CultureInfo.InvariantCulture))
				.Replace("MI", value.Minutes.ToString("00", CultureInfo.InvariantCulture))
				.Replace("SS", value.Seconds.ToString("00", CultureInfo.InvariantCulture))
				.Replace("MS", value.Milliseconds.ToString("000", CultureInfo.InvariantCulture))
				.Replace("TZ", withTimeZone ? PgSqlTimeStamp.FormatOffset(offsetMinutes) : string.Empty);
		}
	}
}
