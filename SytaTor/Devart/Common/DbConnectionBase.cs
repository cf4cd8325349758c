/*
 * Runs the ADO.NET connection life cycle over an inner connection that the factory builds. The
 * factory parses the connection string into options, either on assignment or lazily on first read.
 * Open gets an inner connection from those options, runs an optional initialization command, and
 * then raises StateChange. Close first closes the tracked reader, then detaches and closes the
 * inner connection. Commands register readers through SetReader and CloseReader so only one is
 * open at a time, and a lost connection goes through OnConnectionLost, which either reconnects or
 * raises.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using JallaRel.Data;

namespace Devart.Common
{
	/// <summary>
	/// Base of the provider connections: keeps the connection string and its parsed options, opens
	/// and closes the physical connection (InnerConnection), tracks the open reader, and raises
	/// ConnectionLost for local failover.
	/// </summary>
	public abstract class DbConnectionBase : DbConnection, IDbConnectionExtension
	{
		/// <summary>
		/// Parses connection strings and builds inner connections; copies made by the copy
		/// constructor share it.
		/// </summary>
		private readonly DefaultConnectionOptions factory;
		private string connectionString = string.Empty;
		private DbConnectionOptions options;
		private DbConnectionInternal innerConnection;
		private ConnectionState state = ConnectionState.Closed;
		private LocalFailoverManager failoverManager;
		/// <summary>
		/// Held weakly, so a reader dropped without being closed is collected and stops counting as
		/// open.
		/// </summary>
		private WeakReference openReader;
		private bool localFailover;
		private ConnectionLostEventHandler connectionLost;
		private DbConnectionErrorEventHandler connectionError;

		protected DbConnectionBase(DefaultConnectionOptions factory)
		{
			this.factory = factory;
			failoverManager = new LocalFailoverManager(this);
		}

		/// <summary>
		/// Copies only the string and the failover flag. The copy reparses its options lazily,
		/// starts closed, and gets its own failover manager.
		/// </summary>
		protected DbConnectionBase(DbConnectionBase connection)
			: this(connection.factory)
		{
			connectionString = connection.connectionString;
			localFailover = connection.localFailover;
		}

		internal DbConnectionInternal InnerConnection
		{
			get { return innerConnection; }
		}

		internal DbConnectionOptions ConnectionOptions
		{
			get
			{
				// Parsed on first use when only the string field is set, as after the copy
				// constructor; the setter otherwise keeps the options current.
				if (options == null)
					options = factory.CreateOptions(connectionString);
				return options;
			}
		}

		public LocalFailoverManager LocalFailoverManager
		{
			get { return failoverManager; }
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set
			{
				if (state != ConnectionState.Closed)
					throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
				// Null is stored as the empty string. Parsing comes before assignment, so a string
				// the factory rejects leaves the old string and its options in place.
				string text = value ?? string.Empty;
				DbConnectionOptions parsed = factory.CreateOptions(text);
				connectionString = text;
				options = parsed;
			}
		}

		public override ConnectionState State
		{
			get { return state; }
		}

		/// <summary>
		/// Setting Open opens the connection and setting Closed closes it.
		/// </summary>
		protected ConnectionState ConnectionStateInternal
		{
			set
			{
				// Any other requested state, such as Connecting or Broken, is ignored.
				if (value == ConnectionState.Open)
					Open();
				else if (value == ConnectionState.Closed)
					Close();
			}
		}

		public override string Database
		{
			get { return DatabaseInternal; }
		}

		/// <summary>
		/// Subclasses override these. The base reports no database, ignores assignments, and gives
		/// a 15-second timeout.
		/// </summary>
		protected virtual string DatabaseInternal
		{
			get { return string.Empty; }
			set { }
		}

		public override int ConnectionTimeout
		{
			get { return ConnectionTimeoutInternal; }
		}

		protected virtual int ConnectionTimeoutInternal
		{
			get { return 15; }
		}

		public override string ServerVersion
		{
			get
			{
				if (innerConnection == null)
					throw new InvalidOperationException("The connection must be open.");
				return innerConnection.ServerVersion();
			}
		}

		public bool LocalFailover
		{
			get { return localFailover; }
			set { localFailover = value; }
		}

		public event ConnectionLostEventHandler ConnectionLost
		{
			add { connectionLost += value; }
			remove { connectionLost -= value; }
		}

		/// <summary>
		/// A lost connection that is not reconnected.
		/// </summary>
		event DbConnectionErrorEventHandler IDbConnectionExtension.Error
		{
			add { connectionError += value; }
			remove { connectionError -= value; }
		}

		public string Name { get; set; }

		public object Owner { get; set; }

		public override void Open()
		{
			if (state == ConnectionState.Open)
				return;
			DbConnectionInternal inner = factory.CreateConnection(ConnectionOptions, this);
			inner.Open();
			innerConnection = inner;
			// The state becomes Open before the initialization command runs, so that command sees
			// an open connection. If it fails, Close undoes the open and the exception is rethrown
			// without an Open StateChange.
			state = ConnectionState.Open;
			try
			{
				DbCommand init = CreateInitializationCommand();
				// A null command, or one with empty text, is skipped; a command that does run is
				// disposed afterwards.
				if (init != null && !string.IsNullOrEmpty(init.CommandText))
					using (init)
						init.ExecuteNonQuery();
			}
			catch
			{
				Close();
				throw;
			}
			// StateChange is raised only after initialization has succeeded.
			OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
		}

		public override void Close()
		{
			if (state == ConnectionState.Closed)
				return;
			// The tracked reader is closed before the inner connection goes away.
			DbDataReader reader = openReader == null ? null : openReader.Target as DbDataReader;
			openReader = null;
			if (reader != null && !reader.IsClosed)
				reader.Close();
			DbConnectionInternal inner = innerConnection;
			innerConnection = null;
			// The state becomes Closed before inner.Close runs, so even if that call throws, the
			// connection reads as closed and a later Open starts fresh.
			state = ConnectionState.Closed;
			if (inner != null)
				inner.Close();
			OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
		}

		protected override void Dispose(bool disposing)
		{
			// Only explicit disposal closes; with disposing false, nothing is closed here.
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			Utils.CheckConnectionOpen(this);
			// innerConnection is non-null only between Open and Close; the transaction is begun on
			// it, passing this connection.
			return innerConnection.BeginTransaction(this, isolationLevel);
		}

		protected override DbCommand CreateDbCommand()
		{
			// The command comes from the provider factory and is already bound to this connection.
			DbCommand command = DbProviderFactory.CreateCommand();
			command.Connection = this;
			return command;
		}

		/// <summary>
		/// The command run right after each open, or null.
		/// </summary>
		protected virtual DbCommand CreateInitializationCommand()
		{
			return null;
		}

		/// <summary>
		/// These hooks default to no transaction and no lost-connection errors, so unless a
		/// subclass overrides IsConnectionLostError, OnConnectionLost always returns Raise.
		/// </summary>
		protected internal virtual bool InTransaction()
		{
			return false;
		}

		protected virtual bool IsConnectionLostError(Exception e)
		{
			return false;
		}

		/// <summary>
		/// A plain close and reopen, which reruns the initialization command and raises two
		/// StateChange events.
		/// </summary>
		protected virtual void Reconnect()
		{
			Close();
			Open();
		}

		protected virtual void DoErrorEvent(Exception ex)
		{
		}

		/// <summary>
		/// Held while a command sends its statement and reads its first results: a command of
		/// another thread (a Rollback during a run) waits until the statement ends.
		/// </summary>
		internal readonly object ExecutionLock = new object();

		/// <summary>
		/// A command's reader opens; the connection serves one reader at a time.
		/// </summary>
		internal void SetReader(DbDataReader reader)
		{
			// A reader that is closed or already collected does not block a new one.
			DbDataReader current = openReader == null ? null : openReader.Target as DbDataReader;
			if (current != null && !current.IsClosed)
				throw new InvalidOperationException("There is already an open DataReader associated with this Connection which must be closed first.");
			openReader = new WeakReference(reader);
		}

		/// <summary>
		/// True while a reader of this connection is open.
		/// </summary>
		internal bool IsBusy
		{
			get
			{
				DbDataReader current = openReader == null ? null : openReader.Target as DbDataReader;
				return current != null && !current.IsClosed;
			}
		}

		internal void CloseReader(DbDataReader reader)
		{
			// Cleared only when the same reader is registered, so a late close of an old reader
			// leaves a newer one tracked.
			if (openReader != null && openReader.Target == reader)
				openReader = null;
		}

		internal RetryMode OnConnectionLost(object sender, ConnectionLostCause cause, RetryMode retryMode, Exception ex)
		{
			// Failover needs all four conditions: LocalFailover on, a ConnectionLost handler, no
			// transaction in progress, and an error the subclass classifies as connection loss.
			// Otherwise the caller gets Raise at once.
			if (!localFailover || connectionLost == null || InTransaction() || !IsConnectionLostError(ex))
				return RetryMode.Raise;
			ConnectionLostEventArgs args = new ConnectionLostEventArgs(sender, cause, retryMode, ex);
			connectionLost(this, args);
			// A handler that leaves or sets Raise triggers the Error event and DoErrorEvent, with
			// no reconnect. Any other mode reconnects and is returned for the caller to act on.
			if (args.RetryMode == RetryMode.Raise)
			{
				if (connectionError != null)
					connectionError(this, new DbConnectionErrorEventArgs(ex));
				DoErrorEvent(ex);
				return RetryMode.Raise;
			}
			Reconnect();
			return args.RetryMode;
		}
	}
}
