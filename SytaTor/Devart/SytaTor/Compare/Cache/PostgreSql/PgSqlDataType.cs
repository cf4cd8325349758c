/*
 * Byte codes for PostgreSQL data types used by the compare cache; TypesCount, 27, is one past the
 * highest code here.
 */
namespace Devart.SytaTor.Compare.Cache.PostgreSql
{
	public static class PgSqlDataType
	{
		public const int TypesCount = 27;

		public const byte Timestamp = 20;
		public const byte Interval = 21;
		public const byte BitArray = 22;
		public const byte PgSqlArray = 23;

		public const byte PgSqlNetwork = 24;
		public const byte PgSqlMacAddr = 25;
		public const byte PgSqlTime = 26;
	}
}
