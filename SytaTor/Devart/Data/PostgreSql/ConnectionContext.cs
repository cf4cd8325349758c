using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Devart.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// The session with the server behind a PgSqlConnection: opens the socket through the protocol
	/// handler (3.0, or 2.0 when the connection string asks for it), authenticates, reads the
	/// server version, encoding and database, and passes notices and notifications on to the
	/// PgSqlConnection.
	/// </summary>
	internal sealed class ConnectionContext : DbConnectionInternal
	{
		private readonly PgSqlConnectionOptions options;
		private readonly PgSqlConnection owner;
		private readonly ConnectionSettings settings;
		private ProtocolHandler handler;
		private string serverVersion = string.Empty;
		private string serverVersionString = "00.00";
		private string charSet = string.Empty;
		private string databaseName = string.Empty;
		private int geometryOid = -1;
		private int statementCounter;
		private bool broken;

		public ConnectionContext(PgSqlConnectionOptions options, PgSqlConnection owner)
		{
			this.options = options;
			this.owner = owner;
			settings = new ConnectionSettings(this);
		}

		public override void Open()
		{
			if (options.ProtocolVersion() == ProtocolVersion.Ver20)
				handler = new Protocol20Handler(this);
			else
				handler = new ExtendedProtocolHandler(this);
			SslOptions ssl = new SslOptions(options.SslCipherList(), options.SslCACert(), options.SslCert(), options.SslKey(), options.SslMode());
			ProxyOptions proxy = new ProxyOptions(options.ProxyHost(), options.ProxyPort(), options.ProxyUser(), options.ProxyPassword());
			settings.HoldNotices = true;
			try
			{
				handler.Connect(options.Host(), options.Port(), options.ConnectionTimeout(), options.Database(), options.UserId(), options.Password(),
					options.IntegratedSecurity(), ssl, proxy, 0);
				handler.OnConnectionOpened();
				if (options.Unicode())
					SetConfig("client_encoding", "UTF8");
				else if (options.Charset().Length > 0)
					SetConfig("client_encoding", options.Charset());
				if (options.Schema().Length > 0)
					SetConfig("search_path", options.Schema());
				if (options.ApplicationName().Length > 0)
					SetConfig("application_name", options.ApplicationName());
				ReadSessionInfo();
			}
			catch
			{
				Close();
				throw;
			}
			finally
			{
				settings.HoldNotices = false;
			}
		}

		private void SetConfig(string name, string value)
		{
			using (CommandInfo query = new CommandInfo(handler, "SELECT set_config($1, $2, false)", false))
			{
				query.SetParameterTexts(new string[] { name, value });
				query.ReceiveResultsIfNeed();
			}
		}

		/// <summary>
		/// Runs a catalog query with text parameters ($1, $2, ...) and gives its rows as text.
		/// </summary>
		internal System.Collections.Generic.List<string[]> QueryRows(string sql, params string[] args)
		{
			System.Collections.Generic.List<string[]> rows = new System.Collections.Generic.List<string[]>();
			using (CommandInfo query = new CommandInfo(handler, sql, false))
			{
				query.SetParameterTexts(args);
				query.ReceiveResultsIfNeed();
				Encoding encoding = handler.Encoding();
				int count = query.GetRecordsReceived();
				for (int r = 0; r < count; r++)
				{
					string[] row = new string[query.GetFieldCount()];
					for (int i = 0; i < row.Length; i++)
					{
						int offset, length;
						byte[] data = query.GetRow(r, i, out offset, out length);
						row[i] = data == null ? null : encoding.GetString(data, offset, length);
					}
					rows.Add(row);
				}
			}
			return rows;
		}

		private void ReadSessionInfo()
		{
			using (CommandInfo query = new CommandInfo(handler,
				"SELECT current_setting('server_version'), current_setting('server_version_num'), current_setting('client_encoding'), current_database(), " +
				"(SELECT oid FROM pg_type WHERE typname = 'geometry' LIMIT 1)", true))
			{
				query.ReceiveResultsIfNeed();
				Encoding utf8 = Encoding.UTF8;
				string[] values = new string[5];
				for (int i = 0; i < values.Length; i++)
				{
					int offset, length;
					byte[] data = query.GetRow(0, i, out offset, out length);
					values[i] = data == null ? null : utf8.GetString(data, offset, length);
				}
				serverVersion = values[0].Split(' ')[0];
				int number = int.Parse(values[1], CultureInfo.InvariantCulture);
				// From 10 on the number is major * 10000 + minor, before that major * 10000 + minor * 100 + patch.
				int major = number / 10000;
				int minor = major >= 10 ? number % 10000 : number / 100 % 100;
				serverVersionString = major.ToString("00") + "." + minor.ToString("00");
				charSet = values[2];
				databaseName = values[3];
				geometryOid = values[4] == null ? -1 : int.Parse(values[4], CultureInfo.InvariantCulture);
				handler.Stream().g(EncodingOf(charSet));
			}
		}

		private static Encoding EncodingOf(string charSet)
		{
			switch (charSet.ToUpperInvariant())
			{
				case "UTF8":
				case "UNICODE":
					return new UTF8Encoding(false);
				case "SQL_ASCII":
					return TextEncodings.DefaultEncoding();
				case "LATIN1":
					return TextEncodings.EncodingByCodePage(28591);
				case "WIN1251":
					return TextEncodings.EncodingByCodePage(1251);
				case "WIN1252":
					return TextEncodings.EncodingByCodePage(1252);
			}
			try
			{
				return Encoding.GetEncoding(charSet);
			}
			catch (ArgumentException)
			{
				return TextEncodings.DefaultEncoding();
			}
		}

		public override void Close()
		{
			ProtocolHandler current = handler;
			if (owner != null)
				owner.Transaction = null;
			if (current == null || current.Stream() == null)
				return;
			try
			{
				if (!broken)
					current.SendTerminate();
			}
			catch (PgSqlException)
			{
			}
			finally
			{
				current.Stream().g();
			}
		}

		public override string ServerVersion() { return serverVersion; }

		public override string ServerVersionString() { return serverVersionString; }

		public string GetServerVersion() { return serverVersionString; }

		public override DbTransaction BeginTransaction(DbConnectionBase connection, IsolationLevel isolationLevel)
		{
			return new PgSqlTransaction((PgSqlConnection)connection, isolationLevel);
		}

		public PgSqlConnectionOptions GetConnectionOptions() { return options; }

		public string GetDatabaseName() { return databaseName; }

		public string GetCharSet() { return charSet; }

		public ProtocolVersion GetProtocolVersion() { return handler == null ? ProtocolVersion.Undefined : handler.GetProtocolVersion(); }

		public ProtocolHandler ak() { return handler; }

		public ConnectionSettings av() { return settings; }

		public ConnectionSettings GetSettings() { return settings; }

		public ConnectionSettings GetControlParams() { return settings; }

		/// <summary>
		/// The oid of PostGIS's geometry type, read as bytea; -1 without PostGIS.
		/// </summary>
		public int GeometryTypeOid() { return geometryOid; }

		public int PreparedOid() { return geometryOid; }

		public int ar() { return geometryOid; }

		internal string NextStatementName()
		{
			statementCounter++;
			return statementCounter.ToString(CultureInfo.InvariantCulture);
		}

		public void SetGMTTimeZone()
		{
			SetConfig("TimeZone", "GMT");
		}

		/// <summary>
		/// Runs a round trip to the server; false when it does not answer.
		/// </summary>
		public bool ProviderPing()
		{
			return !broken && handler.TryExecuteSelect(true, false);
		}

		/// <summary>
		/// Stops the running statement and drops the session's socket.
		/// </summary>
		public void KillProcess()
		{
			try
			{
				handler.SendCancelRequest();
			}
			catch (PgSqlException)
			{
			}
			broken = true;
		}

		/// <summary>
		/// A failed COMMIT or ROLLBACK ends the transaction on the server.
		/// </summary>
		public void CommitError(Exception ex)
		{
			if (owner != null)
				owner.Transaction = null;
			CheckError(ex);
		}

		public void CheckError()
		{
			CheckError(null);
		}

		/// <summary>
		/// After a failed request: a lost connection is marked broken; otherwise the handler is
		/// brought back to ReadyForQuery, so the next request starts in step with the server.
		/// </summary>
		public void CheckError(Exception ex)
		{
			PgSqlException pgEx = ex as PgSqlException;
			if (broken || (pgEx != null && PgSqlUtils.IsFatalError(pgEx)))
			{
				broken = true;
				return;
			}
			if (handler != null && !handler.TryExecuteSelect(true, false))
				broken = true;
		}

		/// <summary>
		/// Readers made straight from a connection context hold no connection to release.
		/// </summary>
		public void CloseCachedReader()
		{
		}

		public void j(PgSqlErrorCollection errors)
		{
			if (owner != null)
				owner.OnInfoMessage(errors);
		}

		public void Notify(int pid, string channel, string payload)
		{
			if (owner != null)
				owner.OnNotification(pid, channel, payload);
		}

		public void j(int pid, string channel, string payload)
		{
			Notify(pid, channel, payload);
		}
	}
}
