/*
 * Refers to a server large object by its oid and fetches the whole content with one lo_get query
 * on the stored connection; Null is the instance with no connection.
 */
using System.Globalization;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A large object by its oid; GetData reads its bytes with lo_get.
	/// </summary>
	public class PgSqlLargeObject
	{
		public static readonly PgSqlLargeObject Null = new PgSqlLargeObject(null, 0);

		private readonly PgSqlConnection connection;
		private readonly int oid;

		public PgSqlLargeObject(PgSqlConnection connection, int oid)
		{
			this.connection = connection;
			this.oid = oid;
		}

		public int Oid { get { return oid; } }

		public bool IsNull { get { return connection == null; } }

		public byte[] GetData()
		{
			PgSqlCommand command = new PgSqlCommand("SELECT lo_get(:oid::oid)", connection);
			// The int oid is sent as its unsigned text, so -1 goes out as 4294967295.
			command.Parameters.AddWithValue("oid", unchecked((uint)oid).ToString(CultureInfo.InvariantCulture));
			return command.ExecuteScalar() as byte[];
		}
	}
}
