using System;
using Devart.Data.PostgreSql;

namespace Devart.Common
{
	/// <summary>
	/// A provider's connection factory: parses connection strings into options and makes the
	/// physical connections. Instance2 serves PostgreSQL. Connections are not pooled: each Open
	/// makes a new session and Close ends it.
	/// </summary>
	public class DefaultConnectionOptions
	{
		public static readonly DefaultConnectionOptions Instance2 = new DefaultConnectionOptions(
			s => new PgSqlConnectionOptions(s), (o, c) => new ConnectionContext((PgSqlConnectionOptions)o, (PgSqlConnection)c));

		private readonly Func<string, DbConnectionOptions> createOptions;
		private readonly Func<DbConnectionOptions, DbConnectionBase, DbConnectionInternal> createConnection;

		public DefaultConnectionOptions(Func<string, DbConnectionOptions> createOptions, Func<DbConnectionOptions, DbConnectionBase, DbConnectionInternal> createConnection)
		{
			this.createOptions = createOptions;
			this.createConnection = createConnection;
		}

		internal DbConnectionOptions CreateOptions(string connectionString)
		{
			return createOptions(connectionString);
		}

		internal DbConnectionInternal CreateConnection(DbConnectionOptions options, DbConnectionBase owner)
		{
			return createConnection(options, owner);
		}

		/// <summary>
		/// No pool is kept, so there are no idle connections to discard.
		/// </summary>
		public void ClearAllPools(bool forced)
		{
		}

		/// <summary>
		/// No pool is kept, so there are no idle connections to discard.
		/// </summary>
		public void ClearPool(DbConnectionBase connection)
		{
		}
	}
}
