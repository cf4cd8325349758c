using System;
using Devart.Data.PostgreSql;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Cache;

namespace PgSqlCompareRules
{
	/// <summary>
	/// Compares PostgreSQL values by the PostgreSQL serializer's stored form; a timestamp with
	/// time zone by its instant, whatever the time zone of the session that read it.
	/// </summary>
	public class PgSqlCompareHelper : CompareHelper
	{
		public PgSqlCompareHelper(IDataSerializer serializer)
			: base(serializer)
		{
		}

		public override byte[] GetBytes(object value, CacheColumnInfo column)
		{
			if (value is PgSqlTimeStamp stamp && stamp.WithTimeZone && stamp.IsFinite)
				value = new PgSqlTimeStamp(stamp.Value - stamp.Offset, TimeSpan.Zero);
			return base.GetBytes(value, column);
		}
	}
}
