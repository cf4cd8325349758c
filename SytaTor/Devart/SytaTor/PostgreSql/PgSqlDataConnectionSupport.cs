using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;

using Devart.Common;
using Devart.Data.PostgreSql;

using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Utils;

using Devart.SytaTor;
using Devart.SytaTor.Data;
using JallaRel.Data;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.PostgreSql;

using Devart.SytaTor.Utils;

namespace Devart.SytaTor.PostgreSql
{
  using DbObject = DbObjects.DbObject;

  /// <summary>
  /// Contains information and methods that are used to access PostgreSQL data for a specific database.
  /// </summary>
  /// <remarks>
  /// <para>Use the <see cref="PgSqlDataConnectionSupport"/> class to perform actions in a specific database (for example, to execute a query, a stored procedure etc).</para>
  /// <para>To establish a database connection, set the <see cref="DataConnectionSupport.ConnectionString"></see> property of the instance, and then call the <see cref="DataConnectionSupport.Open"></see> method to open the database connection.</para>
  /// </remarks>
  public class PgSqlDataConnectionSupport : DataConnectionSupport
  {
    public const string LocalServerName = "(local)";

    private readonly DbObjectExtendedCollection databases;
    private volatile string[] databaseNames;

    /// <summary>
    /// Initializes a new instance of the <see cref="PgSqlDataConnectionSupport"/> class.
    /// </summary>
    public PgSqlDataConnectionSupport()
      : base(Constants.PgSqlProviderId)
    {
      databases = new DbObjectExtendedCollection(this, GlossaryRes.Databases, CreateDatabases, null);
    }

    [Browsable(false)]
    internal DbObjectCollection Databases
    {
      get { return databases; }
    }

    /// <summary>
    /// Gets the <see cref="IServerInformation"/> related to the connection.
    /// </summary>
    public override IServerInformation ServerInformation
    {
      get
      {
        // Server information is created on first access and kept afterwards.
        if (base.ServerInformation == null)
          ServerInformation = new PgSqlServerInformation(this);
        return base.ServerInformation;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the <see cref="ConnectionString"/> property has a defined password.
    /// </summary>
    /// <value>true if <see cref="ConnectionString"/> has a password defined; false if it does not.</value>
    public override bool PromptForPassword
    {
      get
      {
        try
        {
          PgSqlConnectionStringBuilder builder = new PgSqlConnectionStringBuilder(ConnectionString);
          // With integrated security no password is needed, so the prompt is suppressed even if
          // the base class would ask for one.
          return base.PromptForPassword && !builder.IntegratedSecurity;
        }
        catch (ArgumentException)
        {
          return base.PromptForPassword;
        }
      }
    }

    /// <summary>
    /// Opens a database connection with the property settings specified by the <see cref="DataConnectionSupport.ConnectionString"></see>.
    /// </summary>
    public override void Open()
    {
      base.Open();

      // The server must report the "SupportPgSqlServer" property. Otherwise the connection is
      // closed again and the caller gets a message naming the server version, host and port.
      if (IsOpen && !ServerInformation.IsPropertySupported("SupportPgSqlServer"))
      {
        Close();

        PgSqlConnection conn = NonexclusiveConnection as PgSqlConnection;

        throw new MessageException(string.Format(
          PgSqlSR.ServerVersionNotSupported,
          ServerInformation.ServerVersion,
          conn.Host, conn.Port));
      }
    }

    /// <summary>
    /// Returns the security information specific to the data provider.
    /// </summary>
    /// <returns>Dictionary with security information</returns>
    public override Dictionary<string, string> GetSecurityInfo()
    {
      PgSqlConnectionStringBuilder builder = new PgSqlConnectionStringBuilder(ConnectionString);
      return new Dictionary<string, string>(1)
        {
          {"Password", builder.ShouldSerialize("Password") ? builder.Password : null}
        };
    }

    /// <summary>
    /// Returns the names of the databases available on the server.
    /// </summary>
    /// <returns>Names of the databases available on the server</returns>
    public override string[] GetDatabaseNames(IDbCommandExtension command, bool forceUpdate)
    {
      if (IsOpen)
      {
        lock (SyncRoot)
        {
          // The cached list is returned unless the caller forces a refresh. Cancelling is
          // cooperative, so a refresh waits on SyncRoot while another thread fills the list.
          if (!forceUpdate && databaseNames != null)
          {
            return databaseNames;
          }

          // The cache is cleared before the query runs. If the query throws, the field stays null
          // and the next call queries again instead of returning a stale list.
          databaseNames = null;
          List<string> names = new List<string>();

          ServiceManager.Wait.Start();
          try
          {
            string sql = MetadataSql.GetDatabasesText(ServerInformation, DbObjectTypes.All, true);
            // With a caller's command the reader is closed here. Without one, QueryHelper runs the
            // query on this connection support and passes the reader to the delegate.
            if (command != null)
            {
              IDataReader reader = QueryHelper.ExecuteReader(command, sql, ServerInformation);
              try
              {
                while (reader.Read())
                {
                  names.Add(reader.GetString(0));
                }
              }
              finally
              {
                if (reader != null && !reader.IsClosed)
                  reader.Close();
              }
            }
            else
            {
              QueryHelper.ExecuteReader(this, sql,
                delegate(IDataReader reader)
                {
                  while (reader.Read())
                  {
                    names.Add(reader.GetString(0));
                  }
                });
            }
          }
          finally
          {
            ServiceManager.Wait.Stop();
          }
          databaseNames = names.ToArray();
          return databaseNames;
        }
      }
      else
        return new string[0];
    }

    /// <summary>
    /// Returns a new instance of the <see cref="PgSqlDataSet"/> class.
    /// </summary>
    /// <returns>New <see cref="PgSqlDataSet"/> instance</returns>
    public override DataSet CreateDataSet()
    {
      return new PgSqlDataSet();
    }

    /// <summary>
    /// Returns a new instance of the <see cref="PgSqlDataTable"/> class.
    /// </summary>
    /// <returns>New <see cref="PgSqlDataTable"/> instance</returns>
    public override IDbDataTable CreateDataTable()
    {
      PgSqlDataTable dataTable = new PgSqlDataTable();

      // Rows are fetched on demand rather than all at once. OverwriteChanges makes updates ignore
      // concurrent changes on the server.
      dataTable.FetchAll = false;
      // The row update handlers read this entry to borrow a connection from this instance.
      dataTable.ExtendedProperties["DataConnectionSupport"] = this;
      dataTable.ReturnProviderSpecificTypes = true;
      dataTable.ConflictOption = ConflictOption.OverwriteChanges;
      dataTable.Quoted = true;

      dataTable.RowUpdated += PgSqlDataTable_RowUpdated;
      dataTable.RowUpdating += PgSqlDataTable_RowUpdating;

      dataTable.FillError += ProcessTableFillError;

      return dataTable;
    }

    /// <summary>
    /// Occurs while using a data adapter when a warning or informational message is sent by the database.
    /// </summary>
    public event PgSqlInfoMessageEventHandler InfoMessage;

    /// <summary>
    /// Creates an object of the specified type if this is possible for the type.
    /// </summary>
    /// <param name="fullName">The full name of an object in the string, separated with points.</param>
    /// <param name="cacheObject">Cache the object after creation.</param>
    /// <param name="describe">true if an object must be described; otherwise, false.</param>
    /// <param name="throwError">true if exception must be thrown if an error has occurred; otherwise, false.</param>
    /// <param name="types">Sequence of possible object types.</param>
    /// <param name="parentType"></param>
    /// <returns>Created object or null.</returns>
    public override IDbObject CreateObjectByType(string fullName, bool cacheObject, bool describe,
      bool throwError, string parentType, params string[] types)
    {
      IDbObject dbObject = null;
      Exception exception = null;

      ISchemaObjectNameConverter converter = ServiceManager.Container.Resolve<ISchemaObjectNameConverter>();

      PgSqlDatabase database = null;
      foreach (string type in types)
      {
        string[] names;
        char dotChar = '.';
        try
        {
          names = GetValidatedNames(fullName, type, ref database);
          if (database == null)
          {
            if (!string.IsNullOrEmpty(names[0]))
            {
              database = FindDatabase(names[0], null) as PgSqlDatabase;
            }
            else
            {
              throw new MessageException(DbErrorsRes.DbObject_NoDatabaseSelected);
            }
          }
          if (names.Length < 1)
            break;
          fullName = string.Empty;
          // The parts are re-joined as quoted identifiers, so later lookups use the exact case of
          // each name.
          if ((names.Length != 0) && (names[0].Length > 0))
            fullName += converter.Validate(names[0], ValidateOptions.IsObjectNameValidator | ValidateOptions.ReturnQuotedIdentifier);
          if ((names.Length > 1) && (names[1].Length > 0))
            fullName += dotChar + converter.Validate(names[1], ValidateOptions.IsObjectNameValidator | ValidateOptions.ReturnQuotedIdentifier);
          if ((names.Length > 2) && (names[2].Length > 0))
            fullName += dotChar + converter.Validate(names[2], ValidateOptions.IsObjectNameValidator | ValidateOptions.ReturnQuotedIdentifier);
        }
        catch (DbException ex)
        {
          Tracer.WriteException(ex);
          dbObject = null;
          exception = ex;
          break;
        }
        catch (MessageException ex)
        {
          Tracer.WriteException(ex);
          dbObject = null;
          exception = ex;
          break;
        }
        if (type == "Database")
        {
          dbObject = DbObjectManager.GetObject(fullName, typeof(PgSqlDatabase), new object[] { names[0], this, ServerInformation });
          if (describe)
            DescribeErrorHandling(ref dbObject, ref exception, new string[] { "Minimal" });
        }
        else
          throw new NotImplementedException();
      }
      return dbObject;
    }

    /// <summary>
    /// Returns a <see cref="IDbObject"/> object specified by name.
    /// Provides legacy behavior, prefer to use the CreateObjectByType method in new applications.
    /// </summary>
    /// <param name="name">The object name, can be multipart.</param>
    /// <param name="throwError">true if exception must be thrown if an error has occurred; otherwise, false.</param>
    /// <param name="types">Sequence of possible object types.</param>
    /// <returns>New <see cref="IDbObject"/> instance.</returns>
    public override IDbObject DescribeDatabaseObject(string name, bool throwError, params string[] types)
    {
      IDbObject dbObject = null;
      try
      {
        // A null result is turned into an error, so throwError decides whether the caller sees an
        // exception or just null.
        dbObject = CreateObjectByType(name, true, true, throwError, null, types);
        if (dbObject == null)
        {
          throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, DbErrorsRes.ObjectNotExists, name));
        }
      }
      catch
      {
        if (throwError)
          throw;
        dbObject = null;
      }
      return dbObject;
    }

    /// <summary>
    /// Returns a new instance of the <see cref="PgSqlCommand"/> class.
    /// </summary>
    /// <param name="commandText">The text of the query.</param>
    /// <returns>New <see cref="PgSqlCommand"/> instance</returns>
    public override IDbCommandExtension CreateCommand(string commandText)
    {
      return TuneCommand(new PgSqlCommand(commandText));
    }

    /// <summary>
    /// Creates a new instance of the <see cref="PgSqlDataAdapter"/> class.
    /// </summary>
    /// <returns>New <see cref="PgSqlDataAdapter"/> instance</returns>
    public override IDbDataAdapterExtension CreateDataAdapter()
    {
      return new PgSqlDataAdapter();
    }

    /// <summary>
    /// Returns a new instance of the <see cref="PgSqlScript"/> class.
    /// </summary>
    /// <param name="scriptText">The text of the script.</param>
    /// <returns>New <see cref="PgSqlScript"/> instance</returns>
    public override IDbScript CreateScript(string scriptText)
    {
      return new PgSqlScript(scriptText, null);
    }

    /// <summary>
    /// Returns a new instance of the <see cref="PgSqlCommandBuilder"/> class.
    /// </summary>
    /// <returns>New <see cref="PgSqlCommandBuilder"/> instance</returns>
    public override IDbCommandBuilder CreateCommandBuilder()
    {
      PgSqlCommandBuilder commandBuilder = new PgSqlCommandBuilder();
      commandBuilder.Quoted = true;
      return commandBuilder;
    }

    /// <summary>
    /// Pings the database connection.
    /// </summary>
    public override void Ping()
    {
      // Ping is a trivial round trip; any failure surfaces as the query's exception.
      ExecuteNonQuery("SELECT ''");
    }

    /// <summary>
    /// Checks if the specified exception is fatal for the connection.
    /// </summary>
    /// <param name="e">The exception to check.</param>
    /// <returns>true if the specified exception is fatal for the connection; otherwise, false.</returns>
    public override bool IsFatalError(Exception e)
    {
      PgSqlException pgEx = e as PgSqlException;
      // PostgreSQL SQLSTATE codes of class "08" are connection exceptions, so only those mark the
      // connection as unusable. Any other exception type, or a PgSqlException with an empty code,
      // counts as not fatal.
      return pgEx != null && !string.IsNullOrEmpty(pgEx.ErrorCode) &&
        pgEx.ErrorCode.StartsWith("08");
    }

    /// <summary>
    /// Returns a new instance of the <see cref="PgSqlConnection"/> class.
    /// </summary>
    /// <returns>New <see cref="PgSqlConnection"/> instance</returns>
    public override IDbConnectionExtension CreateIDbConnection()
    {
      PgSqlConnection connection = new PgSqlConnection
      {
        ConnectionString = ConnectionString,
        LocalFailover = true
      };
      connection.ConnectionLost += connection_Failover;
      // Server notices on every connection created here are forwarded through this instance's
      // InfoMessage event.
      connection.InfoMessage += NotifyInfoMessage;

      return connection;
    }

    /// <summary>
    /// Gets the properties values of the specified property name.
    /// </summary>
    /// <param name="propertyName">The property name.</param>
    /// <returns>Property values.</returns>
    public override object GetProperty(string propertyName)
    {
      switch (propertyName)
      {
      case "CanShowCurrentSchema":
        // A current schema can be shown only when the connection string names a database.
        return !String.IsNullOrEmpty(this.Database);

      case "Databases":
        return databases;

      case "Unicode":
      case "CanShowAllSchemas":
        {
          return true;
        }
      }

      return base.GetProperty(propertyName);
    }

    /// <summary>
    /// Gets the properties values of the specified property name with arguments.
    /// </summary>
    /// <param name="propertyName">The property name.</param>
    /// <param name="args">The method arguments.</param>
    /// <returns>Property values.</returns>
    public override object GetProperty(string propertyName, params object[] args)
    {
      // Every property queried with arguments returns null.
      return null;
    }

    /// <summary>
    /// Find a <see cref="PgSqlDatabase"/> source in the current connection.
    /// </summary>
    /// <param name="databaseName">The <see cref="PgSqlDatabase"/> to find.</param>
    /// <param name="command">The command.</param>
    /// <returns>The <see cref="PgSqlDatabase"/> in the current server.</returns>
    public override IDbObject FindDatabase(string databaseName, IDbCommandExtension command)
    {
      // The cache is searched under the lock, but Open runs outside it, and the server is then
      // queried under a second lock. A database added between the two sections is simply found
      // again.
      lock (StructureSyncRoot)
      {
        int i = databases.IndexOf(databaseName);
        if (i > -1)
        {
          return databases[i] as PgSqlDatabase;
        }

        PgSqlDatabase db = databases.FindInSubCollection(databaseName) as PgSqlDatabase;
        if (db != null)
        {
          return db;
        }
      }

      Open();

      lock (StructureSyncRoot)
      {
        ArrayList children = new ArrayList();
        try
        {
          // The server is queried only when the collection has never been filled. Otherwise the
          // list stays empty and only the current-database fallback below applies.
          if (!databases.Filled)
          {
            databases.CreateChildren(children, command, true, SchemaType, null);
          }

          PgSqlDatabase dbSource = GetDbSourceFromList(children, databaseName, command);
          if (dbSource != null)
          {
            return dbSource;
          }

          // The connection's own database may be missing from the listing. It is then described
          // directly, comparing names case-insensitively.
          if (string.Compare(Database, databaseName, true) == 0)
            return DescribeDatabaseObject(databaseName, false, "Database") as PgSqlDatabase;
          return null;
        }
        finally
        {
          children.Clear();
        }
      }
    }

    /// <summary>
    /// Direct database entries are matched first, case-insensitively. Nested collections are
    /// expanded and searched afterwards, depth-first. A null name returns the first database found.
    /// </summary>
    private PgSqlDatabase GetDbSourceFromList(IList list, string name, IDbCommandExtension command)
    {
      List<IDbObjectCollection> colList = new List<IDbObjectCollection>();
      for (int i = 0; i < list.Count; i++)
      {
        PgSqlDatabase dbSource = null;
        IDbObjectCollection col = list[i] as IDbObjectCollection;
        if (col != null)
        {
          colList.Add(col);
          continue;
        }
        dbSource = list[i] as PgSqlDatabase;
        if (dbSource != null)
        {
          if (name == null ||
            (string.Compare(dbSource.Name, name, true) == 0))
          {
            return dbSource;
          }
        }
      }
      foreach (IDbObjectCollection dbObjColl in colList)
      {
        ArrayList dbObjects = new ArrayList();
        ((IContainerObject)dbObjColl).CreateChildren(dbObjects, command, false, SchemaType, null);
        PgSqlDatabase dbSource = GetDbSourceFromList(dbObjects, name, command);
        if (dbSource != null)
        {
          return dbSource;
        }
      }
      return null;
    }

    /// <summary>
    /// Gets a value indicating whether the specified connection string specifies the login equivalent to the current connection.
    /// </summary>
    /// <param name="connectionString">The connection string to check.</param>
    /// <returns>true if the specified connection string specifies the login equivalent to the current connection; otherwise, false</returns>
    public override bool LoginEquivalentTo(string connectionString)
    {
      PgSqlConnectionStringBuilder newBuilder = new PgSqlConnectionStringBuilder(connectionString);
      if (String.IsNullOrEmpty(newBuilder.Host))
      {
        newBuilder.Host = LocalServerName;
      }

      PgSqlConnectionStringBuilder builder = new PgSqlConnectionStringBuilder(ConnectionString);
      if (String.IsNullOrEmpty(builder.Host))
      {
        builder.Host = LocalServerName;
      }

      // User id is compared case-sensitively, host and database case-insensitively, and port as
      // text. An empty host on either side is first normalized to "(local)", so an empty host and
      // "(local)" are equal.
      return Devart.Common.Utils.Compare(builder.UserId, newBuilder.UserId, false) &&
          Devart.Common.Utils.Compare(builder.Host, newBuilder.Host, true) &&
          Devart.Common.Utils.Compare(builder.Port.ToString(), newBuilder.Port.ToString()) &&
          Devart.Common.Utils.Compare(builder.Database, newBuilder.Database, true);
    }

    /// <summary>
    /// Creates an identical copy of this instance.
    /// </summary>
    /// <returns>The copy of data connection support.</returns>
    public override object Clone()
    {
      PgSqlDataConnectionSupport source = new PgSqlDataConnectionSupport();

      CopyTo(source);

      return source;
    }

    protected override string CreateConnectionStringForDatabase(string database, string connectionString)
    {
      // With no database given, the base class builds the string unchanged.
      if (string.IsNullOrEmpty(database))
        return base.CreateConnectionStringForDatabase(database, connectionString);
      PgSqlConnectionStringBuilder builder = new PgSqlConnectionStringBuilder(connectionString);
      builder.Database = database;
      return builder.ToString();
    }

    protected override void SetConnectionString(string newConnectionString)
    {
      // The string is normalized through the builder, and the cached database objects are
      // discarded since they belong to the previous server.
      PgSqlConnectionStringBuilder builder = new PgSqlConnectionStringBuilder(newConnectionString);
      base.SetConnectionString(builder.ToString());
      databases.Clear();
      databaseNames = null;
    }

    protected override bool IsFatalError(DbConnectionErrorEventArgs e)
    {
      return IsFatalError(e.Exception);
    }

    protected override void DoInsertChild(int index, object child)
    {
      DbObject child2 = child as DbObject;
      if (child2 == null)
        throw new ArgumentNullException("child");
      // An index past the end, or an empty collection, appends. An index equal to Count goes
      // through Insert, which also appends.
      if (databases.Count == 0 || index > databases.Count)
        databases.Add(child2);
      else
        databases.Insert(index, child2);
    }

    protected override void OnIDbConnectionUnlocking(IDbConnection connection, bool doCommit, bool restoreDatabase)
    {
      bool rollbackDone = false;
      // A connection handed back outside a transaction is rolled back first, so no uncommitted
      // work leaks to the next user. If the rollback fails, the connection is dropped from the
      // pool instead of being returned.
      if (!InTransaction && connection.State == ConnectionState.Open)
      {
        try
        {
          ((PgSqlConnection)connection).Rollback();
          rollbackDone = true;
        }
        catch
        {
          RemoveIDbConnection(connection);
          return;
        }
      }
      // After a successful rollback the base unlocking is skipped.
      if (!rollbackDone)
        base.OnIDbConnectionUnlocking(connection, doCommit, restoreDatabase);
    }

    protected override bool IsDatabaseRestoreNeeded(IDbConnection connection, bool restoreDatabase)
    {
      // The database is never restored when a connection is unlocked.
      return false;
    }

    protected override void ChangeDatabaseInternal(IDbConnection connection, string databaseName)
    {
      // With no open connection and none supplied, switching database only rewrites the connection
      // string, so the next Open connects to the new database.
      if (connection == null && !IsOpen)
      {
        PgSqlConnectionStringBuilder builder = new PgSqlConnectionStringBuilder(ConnectionString);
        builder.Database = databaseName;
        ConnectionString = builder.ConnectionString;
      }
      else
        base.ChangeDatabaseInternal(connection, databaseName);
    }

    /// <summary>
    /// Builds "database.host[:port]". For example, database "sales" on host "srv" at port 5433
    /// gives "sales.srv:5433". Port 5432 is omitted, and an empty host shows as "(local)".
    /// </summary>
    protected override string GetDefaultNameInternal()
    {
      PgSqlConnection conn = NonexclusiveConnection as PgSqlConnection;

      StringBuilder res = new StringBuilder();

      if (!String.IsNullOrEmpty(conn.Database))
      {
        res.AppendFormat("{0}.", conn.Database);
      }

      res.Append(!String.IsNullOrEmpty(conn.DataSource) ?
        conn.DataSource : LocalServerName);

      if (conn.Port != 5432)
      {
        res.AppendFormat(":{0}", conn.Port);
      }

      return res.ToString();
    }

    private Lexer GetNextStatementLexer(string text)
    {
      return new Lexer(text, PgSqlLexem.symbols, PgSqlLexem.keywords, LexerBehavior.Default | LexerBehavior.CaseInsensitive);
    }

    private void CreateDatabases(IList list, IDbCommandExtension command, bool force, SchemaType schemaType, IAsyncOperation asyncOperation)
    {
      CreateChildrenObjects(DbObjectTypes.All, list, command, force, schemaType, asyncOperation, true);
    }

    private void CreateChildrenObjects(DbObjectTypes objectTypes, IList list, IDbCommandExtension command, bool force, SchemaType schemaType, IAsyncOperation asyncOperation, bool updateCache)
    {
      IDataReader reader = null;
      // The connection is opened and locked here only when the caller supplied no usable command.
      // The finally block unlocks only a connection locked by this call.
      bool created = command == null || command.Connection == null;
      try
      {
        if (created)
        {
          Open();
          if (command == null)
          {
            command = CreateCommand("");
          }
          if (command.Connection == null)
          {
            command.Connection = LockIDbConnection(null);
          }
        }

        string sql = MetadataSql.GetDatabasesText(ServerInformation, objectTypes);

        reader = QueryHelper.ExecuteReader(command, sql, ServerInformation);

        // Cancellation is checked after the query and before each row. It surfaces as
        // OperationCanceledException, and the finally block still releases the reader and the
        // connection.
        if (asyncOperation != null && asyncOperation.CancelRequested)
          throw new OperationCanceledException();

        if (reader != null)
        {
          DbObjectManager om = (DbObjectManager)DbObjectManager;
          // This one instance is reused to compute each row's full name for the cache lookup. The
          // object added to the list is a separate instance.
          PgSqlDatabase db = new PgSqlDatabase(Container, String.Empty, this, ServerInformation);
          while (reader.Read())
          {
            if (asyncOperation != null && asyncOperation.CancelRequested)
              throw new OperationCanceledException();

            db.Name = reader.GetString(0);
            PgSqlDatabase child = updateCache ? (PgSqlDatabase)om.GetObject(db.FullName, typeof(PgSqlDatabase), new object[] { Container, db.Name, this, ServerInformation }) : (PgSqlDatabase)Activator.CreateInstance(typeof(PgSqlDatabase), new object[] { Container, db.Name, this, ServerInformation });
            // An untouched object was just created by the cache, so it is marked Retrieved. An
            // existing one is marked Recreated.
            bool createdNow = child.ObjectState == DbObjectState.Untouched;
            child.InitializeFromReader(reader);
            if (updateCache)
            {
              if (createdNow)
              {
                om.SetObjectCacheState(child, CacheItemState.Retrieved);
              }
              else
              {
                om.SetObjectCacheState(child, CacheItemState.Recreated);
              }
            }
            // Children are dropped so they are reloaded after the object is refreshed from the
            // reader.
            child.ClearChildren();
            list.Add(child);
          }
        }
      }
      finally
      {
        if (reader != null && !reader.IsClosed)
          reader.Close();

        if (created && command != null && command.Connection != null)
          UnlockIDbConnection(command.Connection);
      }
    }

    /// <summary>
    /// A missing object yields null with no exception. Database and message errors are logged, the
    /// exception is kept for the caller, and the object is nulled.
    /// </summary>
    private void DescribeErrorHandling(ref IDbObject dbObject, ref Exception exception, params string[] data)
    {
      if (dbObject != null)
      {
        try
        {
          dbObject.PartialDescribe(false, data);
          exception = null;
        }
        catch (DbException ex)
        {
          exception = ex;
        }
        catch (NotExistedException)
        {
          dbObject = null;
        }
        catch (MessageException ex)
        {
          exception = ex;
        }
        if (exception != null)
        {
          Tracer.WriteException(exception);
          dbObject = null;
        }
      }
    }

    private string[] GetValidatedNames(string name, string type, ref PgSqlDatabase database)
    {
      // An empty name is treated as an object that does not exist.
      if (string.IsNullOrEmpty(name))
      {
        throw new DbObjects.NotExistedException("Unknown");
      }
      ISchemaObjectNameConverter converter = ServiceManager.Container.Resolve<ISchemaObjectNameConverter>();
      name = converter.Validate(name, true);
      string[] result = converter.Split(name);
      PgSqlDataConnectionSupport connection = this;
      if (type == "Database")
      {
        // For a database only the first name part counts. For example, "db.schema.table" gives
        // ["db"].
        return new string[] { result[0] };
      }
      bool includeDbObjectType = false;
      if ((result.Length == 2) && includeDbObjectType)
      {
        return new string[] { connection.Database, result[0], result[1] };
      }
      else if ((result.Length > 2) || ((result.Length > 1) && !includeDbObjectType))
      {
        // For other types, a name of two to four parts must begin with a database that exists.
        // Four parts are allowed only for object types nested under a table or routine.
        database = (PgSqlDatabase)connection.FindDatabase(result[0], null);
        if (database == null)
        {
          throw new DbObjects.NotExistedException(name);
        }
        if ((result.Length == 2) || (result.Length == 3))
        {
          return result;
        }
        else if (result.Length == 4)
        {
          if ((type == "Column" || type == "Index" || type == "XmlIndex" || type == "SpatialIndex" || type == "UniqueKey" || type == "Primary" || type == "CheckConstraint" || type == "DefaultConstraint" || type == "ForeignKey" || type == "Trigger" || type == "Parameter" || type == "Statistics"))
          {
            return result;
          }
        }
      }
      throw new DbObjects.NotExistedException(name);
    }

    /// <summary>
    /// Without cached updates every row update borrows a connection in RowUpdating and returns it
    /// here. The two handlers must stay paired, or pooled connections leak.
    /// </summary>
    private static void PgSqlDataTable_RowUpdated(object sender, PgSqlRowUpdatedEventArgs e)
    {
      PgSqlDataTable dataTable = (PgSqlDataTable)e.Row.Table;

      if (!dataTable.CachedUpdates)
      {
        // RemovePgSqlConnection
        IDataConnectionSupport dataSupport = dataTable.ExtendedProperties["DataConnectionSupport"] as IDataConnectionSupport;
        if (dataSupport != null)
        {
          dataSupport.UnlockIDbConnection(dataTable.SelectCommand.Connection);
          dataTable.SelectCommand.Connection = null;
        }
      }
    }

    private static void PgSqlDataTable_RowUpdating(object sender, PgSqlRowUpdatingEventArgs e)
    {
      PgSqlDataTable dataTable = (PgSqlDataTable)e.Row.Table;

      if (!dataTable.CachedUpdates)
      {
        // CreatePgSqlConnection
        IDataConnectionSupport dataSupport = dataTable.ExtendedProperties["DataConnectionSupport"] as IDataConnectionSupport;
        if (dataSupport != null)
        {
          dataSupport.Open();
          dataTable.SelectCommand.Connection = (PgSqlConnection)dataSupport.LockIDbConnection(null);

          if (dataTable.ExtendedProperties.Contains("Database"))
          {
            string database = dataTable.ExtendedProperties["Database"] as string;
            // The borrowed connection is switched only when the table's stored database differs,
            // compared case-insensitively.
            if (!String.IsNullOrEmpty(database) && !String.Equals(
              database,
              dataTable.SelectCommand.Connection.Database, StringComparison.InvariantCultureIgnoreCase))
            {
              dataTable.SelectCommand.Connection.ChangeDatabase(database);
            }
          }
        }
        else
        {
          dataTable.SelectCommand.Connection = null;
          throw new MessageException(DbErrorsRes.NoConnection);
        }
      }
    }

    /// <summary>
    /// Statements starting with a keyword other than SELECT are not re-executed. For a leading USE,
    /// tokens are skipped up to the first name or the next keyword. For example, "SELECT 1" returns
    /// true and "UPDATE t SET a = 1" returns false.
    /// </summary>
    protected override bool CanReexecute(string statement)
    {
      Lexer lexer = GetNextStatementLexer(statement);
      if (lexer.GetNextToken().Type == TokenType.Keyword)
      {
        if (lexer.Current.ToString().ToUpperInvariant() == "USE")
        {
          do
          {
          } while (lexer.Current.Type != TokenType.Name && lexer.GetNextToken().Type != TokenType.Keyword);
        }
        if (lexer.Current.Type == TokenType.Keyword && lexer.Current.ToString().ToUpperInvariant() != "SELECT")
        {
          return false;
        }
      }
      return true;
    }

    public override void CreateChildren(IList list, IDbCommandExtension command, bool force, SchemaType schemaType, IAsyncOperation asyncOperation)
    {
      throw new NotSupportedException();
    }

    public override void ClearChildren()
    {
      this.databases.ClearChildren();
    }

    private void NotifyInfoMessage(object sender, PgSqlInfoMessageEventArgs args)
    {
      if (InfoMessage != null)
      {
        InfoMessage(sender, args);
      }
    }
  }
}
