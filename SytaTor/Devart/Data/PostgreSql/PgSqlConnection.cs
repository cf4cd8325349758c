/*
 * A PostgreSQL connection component layered on DbConnectionBase. Most settings are read from the
 * live ConnectionContext when one exists and otherwise from the PgSqlConnectionOptions parsed from
 * the connection string. A setting is changed by closing the connection and rebuilding the string
 * through ConnectionStringChange. Transactions, COMMIT and ROLLBACK run as ordinary commands and
 * report failures through the monitor, the local failover manager and the Error event. The
 * SslOptions and ProxyOptions objects are built lazily from the string and kept in step with it by
 * PropertyChanged handlers. Every ConnectionString assignment drops them, so the next read
 * rebuilds them.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Data;
using System.Data.Common;
using Devart.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Represents a PostgreSQL database.
	/// </summary>
	[ToolboxItem(true)]
	[DesignTimeVisible(true)]
	[DesignerSerializer("Devart.Data.PostgreSql.Design.PgSqlConnectionSerializer, Devart.Data.PostgreSql.Design", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
	[TypeConverter("Devart.Common.Design.ParentTypeConverter, Devart.Data.Design")]
	[Designer("Devart.Data.PostgreSql.Design.PgSqlConnectionDesigner, Devart.Data.PostgreSql.Design")]
	[DescriptionKey("PgSqlConnection_Description")]
	public class PgSqlConnection : DbConnectionBase, IDbConnection, ICloneable
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of the PgSqlConnection class.
		/// </summary>
		public PgSqlConnection()
			: base(DefaultConnectionOptions.Instance2) {
		}

		/// <summary>
		///Creates a new instance of the PgSqlConnection class, using the specified connection string.
		/// </summary>
		/// <param name="connectionString">A connection string that includes the source database name, and other parameters needed to establish the initial connection.</param>
		public PgSqlConnection(string connectionString)
			: this() {
			// This assignment goes through the ConnectionString override, so it also clears the
			// cached SSL and proxy option objects.
			ConnectionString = connectionString;
		}

		/// <summary>
		/// Copy constructor used by Clone; it hands the source connection to the base constructor.
		/// </summary>
		internal PgSqlConnection(PgSqlConnection connection)
			: base(connection) {
		}

		#endregion

		#region Internal Properties

		/// <summary>
		/// Locking this instance keeps the read of InnerConnection consistent with concurrent open
		/// or close. The method never returns null: on a closed connection it throws
		/// InvalidOperationException, so callers can use the result without a check.
		/// </summary>
		internal ConnectionContext GetInnerConnection() {
			lock (this) {
				ConnectionContext Conn = InnerConnection as ConnectionContext;

				if (Conn == null)
					throw new InvalidOperationException(ErrorMessages.GetString("ConnMustOpen"));

				return Conn;
			}
		}

		#endregion

		/// <summary>
		/// Does nothing when already open. After base.Open, SetGMTTimeZone is called on the context
		/// whenever the options' IsGMTTimeZone returns false.
		/// </summary>
		public override void Open() {
			if (State != ConnectionState.Open) {
				try {
					base.Open();
					ConnectionContext providerConnection = GetInnerConnection();
					if (!providerConnection.GetConnectionOptions().IsGMTTimeZone())
						providerConnection.SetGMTTimeZone();

					// The server version is compared as a string, so zero padding matters. For
					// example, "07.03" sorts before "07.04", and the autocommit state is applied
					// on that server, while "08.00" skips FixAutoCommit.
					if (providerConnection.GetServerVersion().CompareTo("07.04") < 0)
						FixAutoCommit();
				}
				catch (PgSqlException ex) {
					// Only PgSqlException is caught here. The Error event is raised unless
					// LocalFailover is on, and throw then rethrows the original exception; any
					// other exception type propagates without an event.
					if (!LocalFailover) {
						OnError(this, ex.Error);
					}
					throw;
				}
			}
		}

		/// <summary>
		/// Clears all PgSqlConnection pools by marking them as expired.
		/// </summary>
		/// <remarks>
		/// Connections that are currently in use will not be affected; 
		/// they will be discarded when they are returned to the pool.
		/// </remarks>
		public static void ClearAllPools() { ClearAllPools(false); }

		/// <summary>
		/// Clears all PgSqlConnection pools by marking them as expired.
		/// </summary>
		/// <param name="forced">Forced mode.</param>
		/// <remarks>
		/// If forced is true then all connections will be immediately discarded without
		/// waiting for connections that are currently in use to be returned to pool.
		/// </remarks>
		public static void ClearAllPools(bool forced) {
			// Works on the same shared options instance the constructors pass to the base, so it
			// affects every PgSqlConnection pool.
			DefaultConnectionOptions.Instance2.ClearAllPools(forced);
		}

		/// <summary>
		/// Clears the PgSqlConnection pool by marking them as expired.
		/// </summary>
		/// <param name="connection">The PgSqlConnection that will affect.</param>
		/// <remarks>
		/// Connections that are currently in use will not be affected; 
		/// they will be discarded when they are returned to the pool.
		/// </remarks>
		public static void ClearPool(PgSqlConnection connection) {
			DefaultConnectionOptions.Instance2.ClearPool(connection);
		}

		/// <summary>
		/// Brings the server-side transaction state in line with bAutocommit. When autocommit is on
		/// and a transaction is open, it commits; when autocommit is off and none is open, it
		/// begins one. The first GetInnerConnection call throws if the connection is not open. On
		/// failure the context is told through CommitError before the exception is rethrown.
		/// </summary>
		private void FixAutoCommit() {
			GetInnerConnection();
			try {
				if (bAutocommit) {
					if (intTransaction != null)
						Commit();
				}
				else if (intTransaction == null)
					BeginTransaction();
			}
			catch (Exception ex) {
				GetInnerConnection().CommitError(ex);
				throw ex;
			}
		}

		/// <summary>
		/// The initialization command always runs unprepared, and its text comes from the
		/// connection options.
		/// </summary>
		protected override DbCommand CreateInitializationCommand() {
			PgSqlCommand cmd = CreateCommand();
			cmd.UnpreparedExecute = true;
			cmd.CommandText = ConnectionOptions.InitializationCommand();
			return cmd;
		}

		#region Transactions

		/// <summary>
		/// Begins a database transaction.
		/// </summary>
		/// <returns>An object representing the new transaction.</returns>
		public PgSqlTransaction BeginTransaction() {
			return BeginTransaction(IsolationLevel.Unspecified);
		}

		/// <summary>
		/// Begins a database transaction with the specified isolation level.
		/// </summary>
		/// <param name="il">The isolation level under which the transaction should run.</param>
		/// <returns>An object representing the new transaction.</returns>
		public PgSqlTransaction BeginTransaction(IsolationLevel il) {
			// Retries until base.BeginTransaction returns or the failover handler answers Raise.
			// Any other RetryMode loops back and tries again, so the loop ends only by return or
			// throw.
			using (LocalFailoverManager.StartUse(true)) {
				while (true) {
					try {
						return (PgSqlTransaction)base.BeginTransaction(il);
					}
					catch (Exception ex) {
						RetryMode mode = LocalFailoverManager.DoLocalFailoverEvent(this, ConnectionLostCause.BeginTransaction, RetryMode.Reexecute, ex);
						if (mode == RetryMode.Raise)
							throw;
					}
				}
			}
		}

		/// <summary>
		/// While a transaction is already recorded, that same object is returned instead of
		/// starting a new one, so a second BeginTransaction call yields the existing transaction.
		/// </summary>
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) {
			if (intTransaction != null)
				return intTransaction;
			return base.BeginDbTransaction(isolationLevel);
		}

		#endregion

		#region Commit

		/// <summary>
		/// Starts at 0 and is passed as the CommandTimeout of the COMMIT command.
		/// </summary>
		private int IntCommitTimeout;

		/// <summary>
		/// Sets the connection Commit time out.
		/// </summary>
		[Browsable(false)]
		public int CommitTimeout {
			get { return IntCommitTimeout; }
			set {
				// Zero is accepted; only negative values are rejected.
				if (value < 0)
					throw new ArgumentException(String.Format("Invalid CommitTimeout value {0}; the value must be >= 0.", value));

				IntCommitTimeout = value;
			}
		}

		/// <summary>
		/// Commits a database transaction.
		/// </summary>
		public void Commit() {
			// Runs a plain COMMIT with CommitTimeout. On failure the steps are: the monitor
			// records the exception, the context gets CommitError, and the failover event fires in
			// Raise mode with its result ignored. A PgSqlException also raises Error, and then the
			// exception is rethrown. The After trace is written only on success.
			Utils.CheckConnectionOpen(this);
			PgSqlMonitor.TraceCommit(Devart.SytaTor.Data.MonitorTracePoint.Before, this);
			using (LocalFailoverManager.StartUse()) {
				PgSqlCommand cmd = new PgSqlCommand("COMMIT", this);
				cmd.CommandTimeout = CommitTimeout;
				try {
					cmd.ExecuteNonQuery();
				}
				catch (Exception ex) {
					PgSqlMonitor.DoException(ex, this);
					ConnectionContext providerConnection = GetInnerConnection();
					PgSqlException pgSqlEx = ex as PgSqlException;
					providerConnection.CommitError(ex);
					LocalFailoverManager.DoLocalFailoverEvent(this, ConnectionLostCause.Execute, RetryMode.Raise, ex);
					if (pgSqlEx != null)
						OnError(this, pgSqlEx.Error);
					throw;
				}
				finally {
					cmd.Dispose();
				}
			}
			PgSqlMonitor.TraceCommit(Devart.SytaTor.Data.MonitorTracePoint.After, this);
		}

		#endregion

		#region Rollback

		/// <summary>
		/// Rollbacks a database transaction.
		/// </summary>
		public void Rollback() {
			Utils.CheckConnectionOpen(this);
			PgSqlMonitor.TraceRollback(Devart.SytaTor.Data.MonitorTracePoint.Before, this);
			using (LocalFailoverManager.StartUse()) {
				PgSqlCommand cmd = new PgSqlCommand("ROLLBACK", this);
				// ROLLBACK uses a timeout of 0 regardless of CommitTimeout; otherwise the error
				// path matches Commit.
				cmd.CommandTimeout = 0;
				try {
					cmd.ExecuteNonQuery();
				}
				catch (Exception ex) {
					PgSqlMonitor.DoException(ex, this);
					ConnectionContext providerConnection = GetInnerConnection();
					PgSqlException pgSqlEx = ex as PgSqlException;
					providerConnection.CommitError(ex);
					LocalFailoverManager.DoLocalFailoverEvent(this, ConnectionLostCause.Execute, RetryMode.Raise, ex);
					if (pgSqlEx != null)
						OnError(this, pgSqlEx.Error);
					throw;
				}
				finally {
					cmd.Dispose();
				}
			}
			PgSqlMonitor.TraceRollback(Devart.SytaTor.Data.MonitorTracePoint.After, this);
		}

		#endregion

		#region IDbConnection Members

		/// <summary>
		/// Routes through CreateDbCommand so that commands made via the interface also get the
		/// option defaults.
		/// </summary>
		IDbCommand IDbConnection.CreateCommand() {
			return CreateDbCommand();
		}

		/// <summary>
		/// Creates and returns a PgSqlCommand object associated with the PgSqlConnection.
		/// </summary>
		/// <returns>A PgSqlCommand object.</returns>
		public PgSqlCommand CreateCommand() {
			return (PgSqlCommand)CreateDbCommand();
		}

		/// <summary>
		/// A new command takes UnpreparedExecute, CommandTimeout and FetchAll from the options only
		/// when they are PgSqlConnectionOptions; otherwise it keeps whatever the base factory set.
		/// </summary>
		protected override DbCommand CreateDbCommand() {
			PgSqlCommand cmd = (PgSqlCommand)base.CreateDbCommand();
			PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
			if (opt != null) {
				cmd.UnpreparedExecute = opt.UnpreparedExecute();
				cmd.CommandTimeout = opt.CommandTimeout();
				cmd.FetchAll = opt.FetchAll();
			}
			return cmd;
		}

		/// <summary>
		/// Creates a new connection that is a copy of the current instance.
		/// </summary>
		/// <returns>A clone of the PgSqlConnection object.</returns>
		public object Clone() {
			// The clone is built by the copy constructor.
			return new PgSqlConnection(this);
		}

		#endregion

		#region Ping

		/// <summary>
		/// Ping the server.
		/// </summary>
		/// <returns>true if the server responds, otherwise false.</returns>
		public bool Ping() {
			// On a closed connection GetInnerConnection throws InvalidOperationException before
			// the null test is reached, so the false return is not hit in that case.
			ConnectionContext providerConnection = GetInnerConnection();
			if (providerConnection != null) {
				return providerConnection.ProviderPing();
			}
			return false;
		}

		#endregion Ping

		#region Methods

		/// <summary>
		/// Rebuilds the connection string with one key changed. The current Password property is
		/// written back first so the rebuilt string carries it. For example, setting Host to "db2"
		/// parses the string, sets "Password", sets "Host" to "db2" and assigns the result. That
		/// assignment also clears the cached SSL and proxy objects.
		/// </summary>
		private void ConnectionStringChange(string sPropName, object Value) {
			PgSqlConnectionStringBuilder upcs = new PgSqlConnectionStringBuilder(ConnectionString);

			upcs["Password"] = Password;
			upcs[sPropName] = Value;

			ConnectionString = upcs.ConnectionString;
		}

		#endregion

		#region Properties

		protected override DbProviderFactory DbProviderFactory {
			get { return PgSqlProviderFactory.Instance; }
		}

		/// <summary>
		/// A transaction counts as active exactly while intTransaction is non-null.
		/// </summary>
		protected internal override bool InTransaction() {
			if (intTransaction != null)
				return true;
			return false;
		}

		/// <summary>
		/// The transaction object BeginDbTransaction hands back again; it is set and cleared
		/// through the internal Transaction property.
		/// </summary>
		PgSqlTransaction intTransaction;

		internal PgSqlTransaction Transaction {
			get { return intTransaction; }
			set { intTransaction = value; }
		}

		/// <summary>
		/// Only a PgSqlException that PgSqlUtils.IsFatalError classes as fatal counts as a lost
		/// connection; every other exception returns false.
		/// </summary>
		protected override bool IsConnectionLostError(Exception e) {
			PgSqlException pgSqlException = e as PgSqlException;
			if (pgSqlException != null && PgSqlUtils.IsFatalError(pgSqlException))
				return true;
			return false;
		}

		/// <summary>
		/// Closes the connection to the database.
		/// </summary>
		public override void Close() {
			// The listener is stopped and dropped before the base close. The finally block makes
			// base.Close run even if Stop throws, and that exception still propagates afterwards.
			try {
				if (intListener != null) {
					intListener.Stop();
					intListener = null;
				}
			}
			finally {
				base.Close();
			}
		}

		#endregion

		#region Listener

		/// <summary>
		/// Created lazily by GetConnectionSession, one per connection, and released by Close.
		/// </summary>
		NotificationMonitor intListener;

		internal NotificationMonitor GetConnectionSession() {
			if (intListener == null) {
				intListener = new NotificationMonitor(this);
			}

			return intListener;
		}
		#endregion Listener

		#region DbConnectionString Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Security")]
		[DefaultValue("")]
		[DescriptionKey("DbConnection_User")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string UserId
		{
			get
			{
				PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
				if (opt != null)
					return opt.UserId();
				return "";
			}
			set
			{
				// As with most settings here, nothing happens when the value is unchanged. A real
				// change closes the connection before rewriting the string, so the new value
				// applies on the next Open.
				if (UserId != value)
				{
					Close();
					ConnectionStringChange("User Id", value);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Security")]
		[DefaultValue("")]
		[DescriptionKey("DbConnection_Password")]
		[PasswordPropertyText(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Password
		{
			get
			{
				PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
				if (opt != null)
					return opt.Password();
				return "";
			}
			set
			{
				// Comparing with the current Password avoids closing the connection for a no-op
				// assignment; ConnectionStringChange then writes this key after its own Password
				// carry-over, so the new value wins.
				if (Password != value)
				{
					Close();
					ConnectionStringChange("Password", value);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Source")]
		[DefaultValue("")]
		[Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionHostEditor, Devart.Data.PostgreSql.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DescriptionKey("DbConnectionString_Host")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Host
		{
			get
			{
				PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
				if (opt != null)
					return opt.Host();
				return "";
			}
			set
			{
				if (Host != value)
				{
					Close();
					ConnectionStringChange("Host", value);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DescriptionKey("DbConnection_DataSource")]
		public override string DataSource
		{
			get
			{
				// DataSource is always the Host value.
				return Host;
			}
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Source")]
		[DefaultValue("")]
		[Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionDatabaseEditor, Devart.Data.PostgreSql.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DescriptionKey("DbConnectionString_Database")]
		[Browsable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[MergableProperty(false)]
		public string Database
		{
			get
			{
				return DatabaseInternal;
			}
			set
			{
				DatabaseInternal = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Source")]
		[DefaultValue("")]
		[DescriptionKey("DbConnectionString_InitialSchema")]
		[Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionSchemaEditor, Devart.Data.PostgreSql.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(true)]
		[MergableProperty(false)]
		public string Schema
		{
			get
			{
				// State 0 is ConnectionState.Closed. While open and not in design mode, each read
				// queries the server with current_schema(); otherwise the value comes from the
				// options.
				if (!this.DesignMode && State != 0)
				{
					return Convert.ToString(new PgSqlCommand("select current_schema()", this).ExecuteScalar());
				}
				PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
				if (opt != null)
					return opt.Schema();
				return "";
			}
			set
			{
				if (Schema != value)
				{
					// When open, the setter changes search_path for the session, because the third
					// argument of set_config is false, and the connection stays open. When closed,
					// it rewrites "Initial Schema" instead. Reading Schema for the comparison
					// itself runs a query when open.
					if (!this.DesignMode && State != 0)
					{
						PgSqlCommand cmd = new PgSqlCommand("select set_config('search_path', :schema, false)", this);
						cmd.Parameters.AddWithValue("schema", value);
						cmd.ExecuteNonQuery();
					}
					else
					{
						Close();
						ConnectionStringChange("Initial Schema", value);
					}
				}
			}
		}

		protected override string DatabaseInternal
		{
			get
			{
				// A live context's database name takes precedence over the one in the connection
				// string.
				ConnectionContext providerConnection = InnerConnection as ConnectionContext;
				if (providerConnection != null)
					return providerConnection.GetDatabaseName();
				PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
				if (opt != null)
					return opt.Database();
				return "";
			}
			set
			{
				if (Database != value)
				{
					// An open connection is closed, the string rewritten and the connection
					// reopened, so the change takes effect at once; a closed one only gets the
					// string rewritten.
					if (State == ConnectionState.Open)
					{
						Close();
						ConnectionStringChange("Database", value);
						Open();
					}
					else
						ConnectionStringChange("Database", value);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Source")]
		[DefaultValue(5432)]
		[DescriptionKey("DbConnectionString_Port")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int Port
		{
			get
			{
				PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
				if (opt != null)
					return opt.Port();
				return 5432;
			}
			set
			{
				if (Port != value)
				{
					Close();
					// 5432 is removed from the string rather than written, matching the getter's
					// fallback. For example, going from 5433 to 5432 drops the "Port" key, and the
					// password is carried over just as in ConnectionStringChange.
					if (value == 5432)
					{
						PgSqlConnectionStringBuilder upcs = new PgSqlConnectionStringBuilder(ConnectionString);
						upcs["Password"] = Password;
						upcs.Remove("Port");
						this.ConnectionString = upcs.ConnectionString;
					}
					else
						ConnectionStringChange("Port", value);

				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Initialization")]
		[DefaultValue(15)]
		[DescriptionKey("DbConnection_ConnectionTimeout")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public new int ConnectionTimeout
		{
			get
			{
				return base.ConnectionTimeout;
			}
			set
			{
				// Unlike the other settings, this setter does not close the connection; only the
				// string changes.
				if (ConnectionTimeout != value)
				{
					ConnectionStringChange("Connection Timeout", value);
				}
			}
		}

		protected override int ConnectionTimeoutInternal
		{
			get
			{
				PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
				if (opt != null)
					return opt.ConnectionTimeout();
				// The fallback of 15 matches the DefaultValue attribute on ConnectionTimeout.
				return 15;
			}
		}

		[Category("Source")]
		[Browsable(true)]
		[DescriptionKey("DbConnectionString_ServerVersion")]
		public new string ServerVersion
		{
			get
			{
				return base.ServerVersion;
			}
		}

		[DefaultValue(true)]
		[Browsable(false)]
		[Obsolete("Only for PostgreSQL 7.3")]
		[DescriptionKey("DbConnectionString_AutoCommit")]
		public bool AutoCommit
		{
			get
			{
				return InternalAutoCommit;
			}
			set
			{
				InternalAutoCommit = value;
			}
		}

		bool bAutocommit = true;

		internal bool InternalAutoCommit
		{
			get	{ return bAutocommit; }
			// A change on an open connection is applied at once through FixAutoCommit. On a closed
			// one it is stored and applied by Open only when the server version sorts before
			// "07.04".
			set
			{
				if (bAutocommit != value)
				{
					bAutocommit = value;
					if (State == ConnectionState.Open)
						FixAutoCommit();

				}
			}
		}

		[DefaultValue(false)]
		[Category("Initialization")]
		[DescriptionKey("DbConnectionString_Unicode")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Unicode
		{
			get
			{
				ConnectionContext providerConnection = InnerConnection as ConnectionContext;
				if (providerConnection != null)
				{
					// ToUpper makes the test case-insensitive: "utf8" yields true, while any other
					// name, such as "LATIN1", yields false.
					if (providerConnection.GetCharSet().ToUpper() == "UTF8")
						return true; ;
					return false;
				}

				PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
				if (opt != null)
					return opt.Unicode();
				return false;
			}
			set
			{
				if (Unicode != value)
				{
					Close();
					ConnectionStringChange("Unicode", value);
				}
			}
		}

		[DefaultValue("")]
		[Category("Initialization")]
		[DescriptionKey("DbConnectionString_CharSet")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionCharSetEditor, Devart.Data.PostgreSql.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[MergableProperty(false)]
		public string Charset
		{
			get
			{
				ConnectionContext providerConnection = InnerConnection as ConnectionContext;
				if (providerConnection != null)
					return providerConnection.GetCharSet();

				PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
				if (opt != null)
					return opt.Charset();
				return "";
			}
			set
			{
				if (Charset != value)
				{
					Close();
					ConnectionStringChange("Character Set", value);
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ProtocolVersion ProtocolVersion
		{
			get
			{
				ConnectionContext providerConnection = InnerConnection as ConnectionContext;
				if (providerConnection != null)
					return providerConnection.GetProtocolVersion();

				PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
				if (opt != null)
					return opt.ProtocolVersion();
				return ProtocolVersion.Undefined;
			}
		}

		internal bool ForceProtocol20
		{
			// True whenever the Ver30 flag is absent from ProtocolVersion, whether the value comes
			// from the live context or from the options.
			get	{ return ((ProtocolVersion & ProtocolVersion.Ver30) == 0); }
		}

		[Category("Data")]
		[DefaultValue("")]
		[DescriptionKey("DbConnectionString_ConnectionString")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor("Devart.Data.PostgreSql.Design.PgSqlConnectionStringEditor, Devart.Data.PostgreSql.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public override string ConnectionString
		{
			get
			{ return base.ConnectionString; }

			set
			{
				base.ConnectionString = value;
				// Dropping both caches makes the next SslOptions or ProxyOptions read rebuild them
				// from the new string.
				intSslOptions = null;
				intProxyOptions = null;
			}
		}

		[DefaultValue(ConnectionState.Closed)]
		[DescriptionKey("DbConnection_State")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		[Category("Initialization")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor("Devart.Common.Design.ConnectionStateEditor, Devart.Data.PostgreSql.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public new ConnectionState State
		{
			get
			{
				return base.State;
			}
			set
			{
				// The setter writes the base ConnectionStateInternal rather than calling Open or
				// Close here.
				base.ConnectionStateInternal = value;
			}
		}

		#endregion

		#region Notifications



		/// <summary>
		/// Processes notification messages and invokes Notification event.
		/// </summary>
		/// <param name="pid">PID of the backend that sent the notification.</param>
		/// <param name="condition">Notification message.</param>
		/// <param name="additional">Additional notification message.</param>
		internal void OnNotification(int pid, string condition, string additional) {
			// Handlers live in the Events list under static keys, so nothing is created or raised
			// when no handler is attached.
			PgSqlNotificationEventHandler f = (PgSqlNotificationEventHandler)Events[EventNotification];
			if (f != null)
				f(this, new PgSqlNotificationEventArgs(pid, condition, additional));
		}

		/// <summary>
		/// Fires pgSQL InfoMessage event.
		/// </summary>
		/// <param name="errors">Information about code, message, detail, hint, and SQL context of the error.</param>
		internal void OnInfoMessage(PgSqlErrorCollection errors) {
			PgSqlInfoMessageEventHandler f = (PgSqlInfoMessageEventHandler)Events[EventInfoMessage];
			if (f != null)
				f(this, new PgSqlInfoMessageEventArgs(errors));
		}

		/// <summary>
		/// Fires pgSQL error event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="error">Information about code, message, detail, hint, and SQL context of the error.</param>
		internal void OnError(object sender, PgSqlError error) {
			PgSqlErrorEventHandler handler = (PgSqlErrorEventHandler)Events[EventError];
			if (handler != null) {
				handler(sender, new PgSqlErrorEventArgs(error));
			}
		}

		#region Events

		/// <summary>
		/// Key objects shared by all instances; each Events list stores its handlers under them.
		/// </summary>
		static readonly object EventInfoMessage = new object();
		static readonly object EventNotification = new object();
		static readonly object EventError = new object();

		/// <summary>
		/// Sends notices and warnings from the backend.
		/// </summary>
		[DescriptionKey("PgSqlConnection_InfoMessage")]
		public event PgSqlInfoMessageEventHandler InfoMessage
		{
			add { Events.AddHandler(EventInfoMessage, value); }
			remove { Events.RemoveHandler(EventInfoMessage, value); }
		}

		/// <summary>
		/// Sends notifications from the backend to the client.
		/// </summary>
		[DescriptionKey("PgSqlConnection_Notification")]
		public event PgSqlNotificationEventHandler Notification
		{
			add { Events.AddHandler(EventNotification, value); }
			remove { Events.RemoveHandler(EventNotification, value); }
		}

		/// <summary>
		/// Sends error from the server to the client.
		/// </summary>
		[DescriptionKey("PgSqlConnection_Error")]
		public event PgSqlErrorEventHandler Error
		{
			add { Events.AddHandler(EventError, value); }
			remove { Events.RemoveHandler(EventError, value); }
		}

		#endregion

		#endregion

		public override void ChangeDatabase(string databaseName) {
			Database = databaseName;
		}

		/// <summary>
		/// Any live context is asked to KillProcess before the close and reopen.
		/// </summary>
		protected override void Reconnect() {
			ConnectionContext providerConnection = InnerConnection as ConnectionContext;
			if (providerConnection != null)
				providerConnection.KillProcess();
			this.Close();
			this.Open();
		}

		protected override void DoErrorEvent(Exception ex) {
			PgSqlException pgSqlException = ex as PgSqlException;
			if (pgSqlException != null)
				OnError(this, pgSqlException.Error);
		}

		#region Failover

		[Category("Initialization")]
		[DescriptionKey("PgSqlConnection_LocalFailover")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(false)]
		public new bool LocalFailover
		{
			get { return base.LocalFailover; }
			set { base.LocalFailover = value; }
		}

		[DescriptionKey("PgSqlConnection_ConnectionLost")]
		public new event ConnectionLostEventHandler ConnectionLost
		{
			add { base.ConnectionLost += value; }
			remove { base.ConnectionLost -= value; }
		}
		#endregion

		#region Ssl

		private SslOptions intSslOptions;

		[Category("Security")]
		[Browsable(true)]
		[DescriptionKey("")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public SslOptions SslOptions
		{
			get
			{
				// Built once from the options, or empty when there are none, and subscribed so
				// later property edits reach the connection string.
				if (intSslOptions == null)
				{
					PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
					if (opt == null)
						intSslOptions = new SslOptions();
					else
						intSslOptions = new SslOptions(opt.SslCipherList(), opt.SslCACert(), opt.SslCert(), opt.SslKey(), opt.SslMode());
					intSslOptions.PropertyChanged += new OptionChangedHandler(intSslOptions_PropertyChanged);
				}
				return intSslOptions;
			}

			set
			{
				// The handler moves from the old object to the new one before all SSL keys are
				// rewritten.
				if (intSslOptions != value)
				{
					if (intSslOptions != null)
						intSslOptions.PropertyChanged -= new OptionChangedHandler(intSslOptions_PropertyChanged);
					if (value != null)
						value.PropertyChanged += new OptionChangedHandler(intSslOptions_PropertyChanged);
					intSslOptions = value;
					ChanegeSslOptionsInConnStr();
				}
			}
		}

		/// <summary>
		/// Each ConnectionStringChange assigns ConnectionString, which nulls intSslOptions, so the
		/// object is first held in upcs and restored afterwards. A null object writes
		/// SslMode.Disable and empty values. An object that IsConfigured reports as unconfigured is
		/// dropped and unsubscribed, so the next read rebuilds it from the string.
		/// </summary>
		private void ChanegeSslOptionsInConnStr() {
			Close();
			SslOptions upcs = intSslOptions;
			ConnectionStringChange("SSLMode", upcs == null ? SslMode.Disable : upcs.SslMode);
			ConnectionStringChange("SSL Cipher List", upcs == null ? string.Empty : upcs.CipherList);
			ConnectionStringChange("SSL CA Cert", upcs == null ? string.Empty : upcs.CACert);
			ConnectionStringChange("SSL Cert", upcs == null ? string.Empty : upcs.Cert);
			ConnectionStringChange("SSL Key", upcs == null ? string.Empty : upcs.Key);
			if (upcs == null || upcs.IsConfigured())
			{
				intSslOptions = upcs;
				return;
			}
			intSslOptions = null;
			upcs.PropertyChanged -= new OptionChangedHandler(intSslOptions_PropertyChanged);
		}

		/// <summary>
		/// The property name arrives as the connection-string key itself. The same save-and-restore
		/// around the string rewrite applies as in ChanegeSslOptionsInConnStr.
		/// </summary>
		void intSslOptions_PropertyChanged(string propName, object value) {
			Close();
			SslOptions upcs = intSslOptions;
			ConnectionStringChange(propName, value);
			if (upcs == null || upcs.IsConfigured())
			{
				intSslOptions = upcs;
				return;
			}
			intSslOptions = null;
			upcs.PropertyChanged -= new OptionChangedHandler(intSslOptions_PropertyChanged);
		}

		void ResetSslOptions() {
			intSslOptions = null;
			ChanegeSslOptionsInConnStr();
		}

		/// <summary>
		/// The designer serializes SslOptions only when an object exists and reports itself
		/// configured; ResetSslOptions clears it through the same rewrite.
		/// </summary>
		bool ShouldSerializeSslOptions() {
			return intSslOptions != null && intSslOptions.IsConfigured();
		}
		#endregion

		#region Proxy

		private ProxyOptions intProxyOptions;

		[Category("Tunneling")]
		[DescriptionKey("DbConnection_ProxyOptions")]
		[Browsable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public ProxyOptions ProxyOptions
		{
			get
			{
				if (intProxyOptions == null)
				{
					PgSqlConnectionOptions opt = ConnectionOptions as PgSqlConnectionOptions;
					if (opt != null)
					{
						intProxyOptions = new ProxyOptions(opt.ProxyHost(), opt.ProxyPort(), opt.ProxyUser(), opt.ProxyPassword());
					}
					else
					{
						intProxyOptions = new ProxyOptions();
					}
					intProxyOptions.PropertyChanged += new ProxyOptionsPropertyChanged(intProxyOptions_PropertyChanged);
				}
				return intProxyOptions;
			}

			set
			{
				if (intProxyOptions != value)
				{
					if (intProxyOptions != null)
						intProxyOptions.PropertyChanged -= new ProxyOptionsPropertyChanged(intProxyOptions_PropertyChanged);
					if (value != null)
						value.PropertyChanged += new ProxyOptionsPropertyChanged(intProxyOptions_PropertyChanged);
					intProxyOptions = value;
					ChanegeProxyOptionsInConnStr();
				}
			}
		}

		private void ChanegeProxyOptionsInConnStr() {
			Close();
			// Saved before the rewrites for the same reason as in the SSL case: each
			// ConnectionString assignment clears intProxyOptions.
			ProxyOptions upcs = intProxyOptions;
			ConnectionStringChange("Proxy Host", upcs == null ? string.Empty : upcs.Host);
			// Without a proxy object, port 3128 is written along with empty host, user and
			// password.
			ConnectionStringChange("Proxy Port", upcs == null ? 3128 : upcs.Port);
			ConnectionStringChange("Proxy User", upcs == null ? string.Empty : upcs.User);
			ConnectionStringChange("Proxy Password", upcs == null ? string.Empty : upcs.Password);
			// The object is kept only when ShouldSerialize reports it holds settings; otherwise it
			// is dropped and unsubscribed so the next read rebuilds it from the string.
			if (upcs == null || upcs.ShouldSerialize())
			{
				intProxyOptions = upcs;
				return;
			}
			intProxyOptions = null;
			upcs.PropertyChanged -= new ProxyOptionsPropertyChanged(intProxyOptions_PropertyChanged);
		}

		private void intProxyOptions_PropertyChanged(string propName, object value) {
			Close();
			ProxyOptions upcs = intProxyOptions;
			ConnectionStringChange(propName, value);
			if (upcs == null || upcs.ShouldSerialize())
			{
				intProxyOptions = upcs;
				return;
			}
			intProxyOptions = null;
			upcs.PropertyChanged -= new ProxyOptionsPropertyChanged(intProxyOptions_PropertyChanged);
		}

		void ResetProxyOptions() {
			intProxyOptions = null;
			ChanegeProxyOptionsInConnStr();
		}

		bool ShouldSerializeProxyOptions() {
			return intProxyOptions != null && intProxyOptions.ShouldSerialize();
		}
		#endregion ProxyOptions

		#region Unused Properties

		/// <summary>
		/// Name and Owner hide the base members only to keep them out of the property browser; both
		/// forward to the base.
		/// </summary>
		[Browsable(false)]
		[DefaultValue("")]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new object Owner
		{
			get { return base.Owner; }
			set { base.Owner = value; }
		}

		#endregion
	}
}
