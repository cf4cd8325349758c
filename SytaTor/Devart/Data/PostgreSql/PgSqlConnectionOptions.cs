/*
 * Parses a PostgreSQL connection string once, in the constructor, into a
 * PgSqlConnectionStringBuilder kept for the object's life. Each setting is then exposed through a
 * method that reads one builder property at call time. Nothing is cached or checked here, so any
 * error the builder raises for the string comes out of the constructor. A few methods read
 * properties under other names: CommandTimeout reads DefaultCommandTimeout, FetchAll reads
 * DefaultFetchAll and ProtocolVersion reads Protocol.
 */
using Devart.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// The settings of a PostgreSQL connection string, read through PgSqlConnectionStringBuilder.
	/// </summary>
	internal sealed class PgSqlConnectionOptions : DbConnectionOptions
	{
		/// <summary>
		/// Set only by the constructor; every accessor, the InitializationCommand override
		/// included, reads from it.
		/// </summary>
		private readonly PgSqlConnectionStringBuilder builder;

		public PgSqlConnectionOptions(string connectionString)
		{
			builder = new PgSqlConnectionStringBuilder(connectionString);
		}

		public string UserId() { return builder.UserId; }
		public string Password() { return builder.Password; }
		public string Host() { return builder.Host; }
		public int Port() { return builder.Port; }
		public string Database() { return builder.Database; }
		public string Schema() { return builder.Schema; }
		public int ConnectionTimeout() { return builder.ConnectionTimeout; }
		public int CommandTimeout() { return builder.DefaultCommandTimeout; }
		public bool Unicode() { return builder.Unicode; }
		public string Charset() { return builder.Charset; }
		public ProtocolVersion ProtocolVersion() { return builder.Protocol; }
		public bool IntegratedSecurity() { return builder.IntegratedSecurity; }
		public SslMode SslMode() { return builder.SslMode; }
		public string SslCipherList() { return builder.SslCipherList; }
		public string SslCACert() { return builder.SslCACert; }
		public string SslCert() { return builder.SslCert; }
		public string SslKey() { return builder.SslKey; }
		public string ProxyHost() { return builder.ProxyHost; }
		public int ProxyPort() { return builder.ProxyPort; }
		public string ProxyUser() { return builder.ProxyUser; }
		public string ProxyPassword() { return builder.ProxyPassword; }
		public bool UnpreparedExecute() { return builder.UnpreparedExecute; }
		public bool FetchAll() { return builder.DefaultFetchAll; }
		public bool AllowDateTimeOffset() { return builder.AllowDateTimeOffset; }
		public string ApplicationName() { return builder.ApplicationName; }

		/// <summary>
		/// The one setting declared by the DbConnectionOptions base; it is read straight from the
		/// builder like the rest.
		/// </summary>
		public override string InitializationCommand() { return builder.InitializationCommand; }

		/// <summary>
		/// No connection-string keyword asks for a session time zone, so the server's stays.
		/// </summary>
		public bool IsGMTTimeZone() { return true; }
	}
}
