/*
 * Adapts the generic data connection layer to SQL Server: it builds SqlClient connections,
 * commands, adapters, data tables and scripts, lists and caches the server's databases, and
 * resolves object names into database objects. Database lists come from either sys.databases or
 * master.dbo.sysdatabases, whichever SqlServerInformation reports as supported, and are used both
 * as plain names (GetDatabaseNames) and as cached SqlDatabase objects (CreateDatabases, via the
 * _databases collection). Data tables created here lock a pooled connection before each row update
 * and unlock it afterwards. Info messages from every connection created here are forwarded to the
 * InfoMessage event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Sql;
using Devart.SytaTor.Utils;
using Devart.Shell;
using Devart.Shell.Utils;
using JallaRel.Data;
using JallaRel.SqlDirect;

namespace Devart.SytaTor.MsSql
{
    /// <summary>
    /// Sql connection support.
    /// </summary>
    internal class SqlDataConnectionSupport : DataConnectionSupport
    {
        #region Constants

        // ReSharper disable InconsistentNaming
        public new const string LocalServerName = "(local)";
        // ReSharper restore InconsistentNaming

        #endregion

        #region Variables

        private readonly DbObjectCollection _databases;
        /// <summary>
        /// Cached database names.
        /// </summary>
        private volatile string[] _cachedDatabases;

        /// <summary>
        /// Backing delegate for InfoMessage, invoked by OnInfoMessage for every SqlConnection made
        /// in CreateIDbConnection.
        /// </summary>
        private SqlInfoMessageEventHandler m_eInfoMessage;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDataConnectionSupport"/> class.
        /// </summary>
        /// <param name="factory">DatabaseProviderObjectFactory.</param>
        public SqlDataConnectionSupport(IDatabaseProviderObjectFactory factory)
            : base(factory.Guid)
        {
            // CreateDatabases is the loader the collection calls to fill itself with SqlDatabase
            // objects; FindDatabase and GetProperty("Databases") both go through this collection.
            _databases = new DbObjectCollection(null, "Databases",
                                  CreateDatabases, null,
                                  true);
        }

        /// <summary>
        /// Gets the databases collection.
        /// </summary>
        /// <value>The databases.</value>
        [Browsable(false)]
        internal DbObjectCollection Databases
        {
            get { return _databases; }
        }

        /// <summary>
        /// Get server information object.
        /// </summary>
        public override IServerInformation ServerInformation
        {
            get
            {
                // Created lazily on first read and stored through the base setter, so later reads
                // return the same instance.
                if (base.ServerInformation == null)
                    ServerInformation = new SqlServerInformation(this);

                return base.ServerInformation;
            }
        }

        /// <summary>
        /// Gets a <see cref="Bool"/> value indicating whether <see cref="DataConnection"/> should prompt for password when it connects to database server.
        /// </summary>
        public override bool PromptForPassword
        {
            get
            {
                try
                {
                    // Throws ArgumentException on a malformed connection string, which is caught
                    // below.
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
                    // With integrated security there is no password to ask for, so the base answer
                    // is overridden to false.
                    return base.PromptForPassword && !builder.IntegratedSecurity;
                }
                catch (ArgumentException)
                {
                    // An unparsable connection string cannot tell us about integrated security, so
                    // the base decision stands.
                    return base.PromptForPassword;
                }
            }
        }

        /// <summary>
        /// Get names of all database on the server.
        /// </summary>
        public override string[] GetDatabaseNames(bool forceUpdate)
        {
            // On a closed connection an empty array is returned and the cache is left untouched.
            if (IsOpen)
            {
                if (!forceUpdate && _cachedDatabases != null)
                    return _cachedDatabases;
                // Cleared before querying so that if the query throws, the next call retries
                // instead of returning the stale list.
                _cachedDatabases = null;

                List<string> names = new List<string>();

                // Stop in the finally block keeps the wait indicator balanced even when the query
                // fails.
                ServiceManager.Wait.Start();
                try
                {
                    // Expand the databases
                    string sql = ServerInformation.IsPropertySupported("SupportsSystemView") ?
                        "SELECT name, database_id, CASE WHEN collation_name IS NULL THEN SERVERPROPERTY('Collation') ELSE collation_name END AS collation_name FROM sys.databases WITH(NOLOCK) ORDER BY name" :
                        "SELECT name, dbid AS database_id, CASE WHEN DATABASEPROPERTYEX(name, 'Collation') IS NULL THEN SERVERPROPERTY('Collation') ELSE DATABASEPROPERTYEX(name, 'Collation') END AS collation_name FROM master.dbo.sysdatabases WITH(NOLOCK) ORDER BY name";
                    // Only column 0 (name) is read; rows arrive already sorted by name, so the
                    // cached array is in name order.
                    QueryHelper.ExecuteReader(this, sql, delegate(System.Data.IDataReader reader)
                    {
                        while (reader.Read())
                            names.Add(reader.GetString(0));
                    });
                }
                finally
                {
                    ServiceManager.Wait.Stop();
                }

                // Stored as an array in a volatile field so readers on other threads see either
                // the old or the complete new list.
                _cachedDatabases = names.ToArray();

                return _cachedDatabases;
            }

            return new string[0];
        }

        /// <summary>
        /// Creates the data set.
        /// </summary>
        /// <returns>Created object</returns>
        public override DataSet CreateDataSet()
        {
            return new SqlDataSet();
        }

        /// <summary>
        /// Creates the data table.
        /// </summary>
        /// <returns>Created object</returns>
        public override IDbDataTable CreateDataTable()
        {
            SqlDataTable table = new SqlDataTable();
            // The table and its update handlers read back the "ConnectionSupport" extended
            // property, so it must be set before the table is used.
            table.FetchAll = false;
            table.ExtendedProperties["ConnectionSupport"] = this;
            table.ReturnProviderSpecificTypes = true;
            table.ConflictOption = ConflictOption.OverwriteChanges;
            table.Quoted = true;

            // RowUpdating locks a connection for the update and RowUpdated gives it back; both are
            // skipped when the table uses cached updates.
            table.RowUpdated += OnDataTableRowUpdated;
            table.RowUpdating += OnDataTableRowUpdating;
            table.FillError += ProcessTableFillError;
            return table;
        }

        /// <summary>
        /// Returns default connection name.
        /// </summary>
        /// <returns>Default name.</returns>
        public override string GetDefaultName()
        {
            // Example: Database "Sales" with an empty DataSource gives "Sales.(local)"; an empty
            // Database with DataSource "srv" gives just "srv".
            SqlConnection connection = (SqlConnection)NonexclusiveConnection;
            string Result = string.Empty;
            if (!string.IsNullOrEmpty(connection.Database))
                Result = connection.Database + ".";
            if (string.IsNullOrEmpty(connection.DataSource))
                Result += LocalServerName;
            else
                Result += connection.DataSource;
            return Result;
        }


        /// <summary>
        /// Occurs when DbConnection recieves a warning or informational message from the data source.
        /// </summary>
        public event SqlInfoMessageEventHandler InfoMessage
        {
            // Synchronized accessors make subscribing and unsubscribing atomic with respect to
            // each other on this instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_eInfoMessage += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_eInfoMessage -= value; }
        }

        /// <summary>
        /// Find DB object by its full name.
        /// </summary>
        /// <param name="name">Full name of the object.</param>
        /// <param name="throwError">Throw error if object not found.</param>
        /// <param name="types">Object types.</param>
      public override IDbObject DescribeDatabaseObject(string name, bool throwError, params string[] types)
      {
        IDbObject result = null;
        try
        {
          // A null result is turned into an ArgumentException so that "not found" and real
          // failures both go through the same catch and obey throwError alike.
          result = CreateObjectByType(name, true, throwError, types);
          if (result == null)
          {
            throw new ArgumentException(
              string.Format(
                System.Globalization.CultureInfo.InvariantCulture, DbErrorsRes.ObjectNotExists,
                name));
          }
        }
        catch
        {
          // With throwError false every exception, including the not-found one, is swallowed and
          // null is returned.
          if (throwError)
            throw;
          else
            result = null;
        }

        return result;
      }

        /// <summary>
        /// Returns a <see cref="IDbCommandExtension"/> instance.
        /// </summary>
        /// <param name="commandText"></param>
        /// <returns>Created object</returns>
        public override IDbCommandExtension CreateCommand(string commandText)
        {
            return TuneCommand(new SqlCommand(commandText));
        }

        /// <summary>
        /// Returns a <see cref="IDbDataAdapterExtension"/> instance.
        /// </summary>
        /// <returns>Created object</returns>
        public override IDbDataAdapterExtension CreateDataAdapter()
        {
            return new SqlDataAdapter();
        }

        /// <summary>
        /// Create new IDbScript instance and sets ScriptText property.
        /// </summary>
        /// <param name="scriptText">Script text.</param>
        public override IDbScript CreateScript(string scriptText)
      {
            return new SqlScript(scriptText, null);
        }

        /// <summary>
        /// Returns a <see cref="IDbCommandBuilder"/> instance.
        /// </summary>
        /// <returns>Created object</returns>
        public override IDbCommandBuilder CreateCommandBuilder()
        {
            SqlCommandBuilder result = new SqlCommandBuilder();
            result.Quoted = true;
            return result;
        }

        /// <summary>
        /// Pings servers.
        /// </summary>
        public override void Ping()
        {
            // A minimal round trip to the server; any connection failure surfaces as an exception
            // from ExecuteNonQuery.
            ExecuteNonQuery("SELECT ''");
        }

        /// <summary>
        /// Determines whether specified Exception is fatal.
        /// </summary>
        /// <param name="e">The exception.</param>
        /// <returns>True when specified exception is fatal.</returns>
        public override bool IsFatalError(Exception e)
        {
            SqlException error = e as SqlException;
            if (error != null)
                return ((int)error.Class) >= 20;

            return false;
        }

        /// <summary>
        /// Creates a new <see cref="DbConnectionExtension"/> object.
        /// </summary>
        /// <returns></returns>
        public override IDbConnectionExtension CreateIDbConnection()
        {
            SqlConnection connection = new SqlConnection();
            connection.ConnectionString = ConnectionString;
            // Each connection forwards its informational messages through OnInfoMessage to this
            // object's InfoMessage subscribers.
            connection.InfoMessage += OnInfoMessage;
            return connection;
        }

        /// <summary>
        /// Requests information about server properties and features implemented.
        /// </summary>
        /// <param name="propertyName">A <see cref="string"/> containing the name of the supported property.
        /// See <see cref="DataConnection.SupportedProperties"/> for more details.</param>
        /// <returns>An <see cref="object"/> containing value of the requested property.</returns>
        public override object GetProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "CanShowCurrentSchema":
                    // True only when a current database name is known.
                    return !string.IsNullOrEmpty(this.Database);
                case "Databases":
                    return _databases;
                default:
                    return base.GetProperty(propertyName);
            }
        }


        /// <summary>
        /// Finds the database.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="command"></param>
        public override IDbObject FindDatabase(string databaseName, IDbCommandExtension command)
        {
            // Ensures the connection is open before the collection loader runs.
            Open();
            // Serialises lookups on this instance so concurrent callers do not interleave the
            // collection load.
            lock (this)
            {
                ArrayList databases = new ArrayList();
                try
                {
                    // Fills the temporary list with the server's databases; with a null command
                    // CreateDatabases uses a locked default connection.
                    _databases.CreateChildren(databases, command, true, SchemaType, null);

                    // Ordinal, case-insensitive match; the first database whose name matches is
                    // returned.
                    foreach (SqlDatabase database in databases)
                        if (string.Compare(database.Name, databaseName, StringComparison.OrdinalIgnoreCase) == 0)
                            return database;

                    return null;
                }
                finally
                {
                    // The temporary list is emptied on every exit path, including the early return
                    // of a match.
                    databases.Clear();
                }
            }
        }

        /// <summary>
        /// Determines whether connection is equivalent to specified connection string.
        /// </summary>
        /// <param name="connectionString">The connection string to compare with.</param>
        /// <returns>true if equivalent, false otherwise.</returns>
        public override bool LoginEquivalentTo(string connectionString)
        {
            // An empty data source on either side is normalised to "(local)" so that "" and
            // "(local)" compare as the same server.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            if (string.IsNullOrEmpty(builder.DataSource))
                builder.DataSource = LocalServerName;

            SqlConnectionStringBuilder myBuilder = new SqlConnectionStringBuilder(ConnectionString);
            if (string.IsNullOrEmpty(myBuilder.DataSource))
                myBuilder.DataSource = LocalServerName;

            // Equivalence needs the database, user ID and data source to all match; the database
            // is compared with a different Compare flag than the other two.
            return JallaRel.Common.Utils.Compare(myBuilder.Database, builder.Database, false) &&
                    JallaRel.Common.Utils.Compare(myBuilder.UserID, builder.UserID, true) &&
                    JallaRel.Common.Utils.Compare(myBuilder.DataSource, builder.DataSource, true);
        }

        /// <summary>
        /// Sets the connection string.
        /// </summary>
        /// <param name="newConnectionString">The UDA connection string.</param>
        /// <remarks>Developer should see also CreateIDbConnection() method.</remarks>
        /// <seealso cref="CreateIDbConnection"/>
        protected override void SetConnectionString(string newConnectionString)
        {
            base.SetConnectionString(newConnectionString);
            SqlConnectionStringBuilder builder =
                new SqlConnectionStringBuilder(newConnectionString);
            // A data source beginning with "ADMIN:" (any case) switches the connection into
            // single-connection mode; any other value switches it off.
            InSingleConnectionMode = (builder.DataSource.StartsWith("ADMIN:",
              StringComparison.OrdinalIgnoreCase));
        }

        protected override bool IsFatalError(DbConnectionErrorEventArgs e)
        {
            // Delegates to the exception overload, so only SQL errors of severity 20 or more count
            // as fatal.
            return IsFatalError(e.Exception);
        }

        protected override void ClearHierarchy()
        {
        }

        protected override void InitializeSession(IDbConnectionExtension connection)
        {
        }

        protected override void OnIDbConnectionUnlocked(IDbConnection connection)
        {
            base.OnIDbConnectionUnlocked(connection);
            // Skipped inside an explicit transaction so that a returned connection does not roll
            // back work still in progress.
            if (!InTransaction && connection.State == ConnectionState.Open)
            {
                // Resets NOEXEC and rolls back any transaction left open, so the next user of this
                // connection starts without leftover state.
                IDbCommandExtension command = this.CreateCommand(
                  string.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}{2}",
                    "SET NOEXEC OFF", System.Environment.NewLine,
                    "IF @@TRANCOUNT>0 ROLLBACK"));
                command.Connection = connection;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Only DbException and MessageException are caught; they are logged and reported through
        /// solution with target set to null, while any other exception propagates.
        /// </summary>
        private void PopulateObjectSafe(ref IDbObject target, ref Exception solution)
        {
            try
            {
                PopulateObject(target);
                // Cleared on success so a value passed in by the caller does not survive into the
                // check below.
                solution = null;
            }
            catch (System.Data.Common.DbException e)
            {
                solution = e;
            }
            catch (MessageException e)
            {
                solution = e;
            }

            if (solution != null)
            {
                Tracer.WriteException(solution);
                target = null;
            }
        }

        private new void PopulateObject(IDbObject target)
        {
            CacheItemState state = DbObjectManager.GetObjectCacheState(target);
            // Obsolete cache entries are checked for validity before being described again.
            if (state == CacheItemState.IsObsolete || state == CacheItemState.ObsoleteWithChildren)
                (target as DbObject).CheckObjectValid();

            // Describe(false) loads the object's details; failures here reach PopulateObjectSafe.
            target.Describe(false);
        }

        /// <summary>
        /// Return database name, schema name and object name.
        /// </summary>
        private string[] ParseName(string name, string type, ref SqlDatabase database)
        {
            // Empty or null names are rejected before parsing.
            if (string.IsNullOrEmpty(name))
                throw new NotExistedException("Unknown");

            SqlNameConverter converter = SqlNameConverter.Instance;
            name = converter.Validate(name, true);
            string[] parts = converter.Split(name);
            // For a database only the first name part is kept, whatever follows it.
            if (type == "Database")
                return new string[] {parts[0]};

            // A single part is taken as an object in the current database, e.g. "T" becomes {
            // Database, "T" }.
            if (parts.Length == 1)
            {
                // No database or schema name. Add current database name
                return new string[] {this.Database, parts[0]};
            }

            // For two or more parts the first part is the database name and that database must
            // exist on the server; e.g. "db.dbo.T" looks up "db" and returns { "db", "dbo", "T" }.
            if (parts.Length > 1)
            {
                database = (SqlDatabase)FindDatabase(parts[0], null);
                if (database == null)
                    throw new NotExistedException(name);

                if (parts.Length == 2)
                {
                    return parts;
                }

                if (parts.Length == 3)
                {
                    return parts;
                }

                // Four parts are accepted only for members of a table such as columns, indexes and
                // constraints.
                if (parts.Length == 4)
                {
                    if (type == "Column" ||
                        type == "Index" ||
                        type == "UniqueKey" ||
                        type == "Primary" ||
                        type == "CheckConstraint" ||
                        type == "ForeignKey")
                    {
                        return parts;
                    }
                }

                // Five or more parts, or four parts for any other type, are rejected.
                throw new NotExistedException(name);
            }

            throw new NotExistedException(name);
        }

        private static void OnDataTableRowUpdated(object sender, SqlRowUpdatedEventArgs e)
        {
            // Static handler: the owning connection support is found through the table's extended
            // property, not through this instance.
            SqlDataTable table = (SqlDataTable)e.Row.Table;
            if (!table.CachedUpdates)
            {
                IDataConnectionSupport connectionSupport = table.ExtendedProperties["ConnectionSupport"] as IDataConnectionSupport;
                if (connectionSupport != null)
                {
                    // Returns the connection locked in OnDataTableRowUpdating and detaches it from
                    // the select command.
                    connectionSupport.UnlockIDbConnection(table.SelectCommand.Connection);
                    table.SelectCommand.Connection = null;
                }
            }
        }

        private static void OnDataTableRowUpdating(object sender, SqlRowUpdatingEventArgs e)
        {
            SqlDataTable table = (SqlDataTable)e.Row.Table;
            if (!table.CachedUpdates)
            {
                IDataConnectionSupport connectionSupport = table.ExtendedProperties["ConnectionSupport"] as IDataConnectionSupport;
                // Locks a connection for the duration of the row update; it is released in
                // OnDataTableRowUpdated.
                if (connectionSupport != null)
                    table.SelectCommand.Connection = (SqlConnection)connectionSupport.LockIDbConnection();
                else
                {
                    // Without a connection support the update cannot proceed, so it is aborted
                    // with a message.
                    table.SelectCommand.Connection = null;
                    throw new MessageException(DbErrorsRes.NoConnection);
                }
            }
        }

        /// <summary>
        /// Creates the databases objects.
        /// </summary>
        private void CreateDatabases(IList list, IDbCommandExtension command, SchemaType schemaType, IAsyncOperation asyncOperation)
        {
            IDataReader reader = null;
            IDbConnectionExtension connection = null;
            // With no command, or a command without a connection, a connection is opened and
            // locked here and released in the finally block.
            bool defaultConnection = command == null || command.Connection == null;
            try
            {
                if (defaultConnection)
                {
                    Open();
                    connection = LockIDbConnection();
                }

                string sql = ServerInformation.IsPropertySupported("SupportsSystemView") ?
                   "SELECT name, database_id, CASE WHEN collation_name IS NULL THEN SERVERPROPERTY('Collation') ELSE collation_name END AS collation_name FROM sys.databases WITH(NOLOCK) ORDER BY name" :
                   "SELECT name, dbid AS database_id, CASE WHEN DATABASEPROPERTYEX(name, 'Collation') IS NULL THEN SERVERPROPERTY('Collation') ELSE DATABASEPROPERTYEX(name, 'Collation') END AS collation_name FROM master.dbo.sysdatabases WITH(NOLOCK) ORDER BY name";

                if (defaultConnection)
                    reader = QueryHelper.ExecuteReader(connection, sql, ServerInformation);
                else
                    reader = QueryHelper.ExecuteReader(command, sql, ServerInformation);

                // Cancellation is checked once after the query and again before each row.
                if (asyncOperation != null && asyncOperation.CancelRequested)
                    throw new Devart.Shell.OperationAbortedException();

                if (reader != null)
                {
                    DbObjectManager databaseManager = (DbObjectManager)this.DbObjectManager;
                    // A single reusable SqlDatabase serves only to compute the full name used as
                    // the cache key for each row.
                    SqlDatabase defaultDB = new SqlDatabase(string.Empty, this, this.ServerInformation);
                    while (reader.Read())
                    {
                        if (asyncOperation != null && asyncOperation.CancelRequested)
                            throw new Devart.Shell.OperationAbortedException();

                        // {"name", "database_id"}
                        defaultDB.Name = reader.GetString(0); // database name is taken from sys.database.name

                        // we check the cache first, since database can already exist
                        SqlDatabase database = (SqlDatabase) databaseManager.GetObject(defaultDB.FullName, typeof (SqlDatabase), defaultDB.Name, this, this.ServerInformation);
                        // The object from the cache, whether existing or new, is refreshed from
                        // the current row.
                        database.InitializeFromReader(reader);

                        // Marking it ObsoleteWithChildren makes its children be revalidated when
                        // next used, since the list was just reloaded.
                        databaseManager.SetObjectCacheState(database, CacheItemState.ObsoleteWithChildren);
                        list.Add(database);
                    }
                }
            }
            finally
            {
                // The reader is closed before the connection is unlocked, so the connection goes
                // back free of an open reader.
                if (reader != null && !reader.IsClosed)
                    reader.Close();
                if (defaultConnection && connection != null)
                    UnlockIDbConnection(connection);
            }
        }

        /// <summary>
        /// Force children creation.
        /// </summary>
        /// <param name="list">List that will store the result.</param>
        /// <param name="command">Command.</param>
        /// <param name="force">Specified whether validation should be forced.</param>
        /// <param name="schemaType">Database schema type.</param>
        /// <param name="asyncOperation">Action that should be called periodically to check progress.</param>
        public override void CreateChildren(IList list, IDbCommandExtension command, bool force, SchemaType schemaType, IAsyncOperation asyncOperation)
        {
        }

        /// <summary>
        /// Remove all children from this object
        /// </summary>
        public override void ClearChildren()
        {
            // Clears the cached SqlDatabase objects held by the databases collection; the name
            // cache in _cachedDatabases is left as is.
            _databases.ClearChildren();
        }

        private void OnInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            // Raised only when at least one handler is attached.
            if (m_eInfoMessage != null)
            {
                m_eInfoMessage(sender, e);
            }
        }
    }
}
