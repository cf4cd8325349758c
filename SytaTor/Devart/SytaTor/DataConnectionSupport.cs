using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using JallaRel.Data;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Utils;
using Devart.Shell;
using Devart.Shell.Utils;
using OperationAbortedException = Devart.Shell.OperationAbortedException;

namespace Devart.SytaTor
{
  /// <summary>
  /// Represents base implementation of a <see cref="IDataConnectionSupport"/>.
  /// </summary>
  public abstract class DataConnectionSupport : IDataConnectionSupport, IHierarchyDropSource
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DataConnectionSupport"/> class.
    /// </summary>
    /// <param name="provider">The provider guid.</param>
    protected DataConnectionSupport(Guid provider)
    {
      IProductInfo productInfo = (ServiceManager.GetService<IDatabaseProviderService>()[provider].CreateObject("ProductInfo") as IProductInfo);
      // The trial check runs before anything else is built, so a failing check leaves no factory
      // created.
      productInfo.CheckTrial(-2);
      _factory = ServiceManager.GetService<IDatabaseProviderService>()[provider].CreateObject("Factory") as IDatabaseProviderObjectFactory;
    }

    /// <summary>
    /// Finalizes an instance of the <see cref="DataConnectionSupport"/> class.
    /// </summary>
    ~DataConnectionSupport()
    {
      Dispose(false);
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      // Only the managed DbObjectManager is released. The pooled connections are not closed here,
      // so owners should call Close first.
      if (disposing && _dbObjectManager != null)
      {
        _dbObjectManager.Dispose();
      }
    }
		
    /// <summary>
    /// Creates a new <see cref="DataSet"/>.
    /// </summary>
    /// <returns>New <see cref="DataSet"/>.</returns>
    public abstract DataSet CreateDataSet();

    /// <summary>
    /// Creates a new <see cref="IDbDataTable"/>.
    /// </summary>
    /// <returns>New <see cref="IDbDataTable"/>.</returns>
    public abstract IDbDataTable CreateDataTable();

    /// <summary>
    /// Creates a new <see cref="IDbScript"/> from specified string.
    /// </summary>
    /// <param name="scriptText">The string.</param>
    /// <returns>
    /// New <see cref="IDbScript"/>.
    /// </returns>
    public abstract IDbScript CreateScript(string scriptText);

    /// <summary>
    /// Gets the default name for the connection.
    /// </summary>
    /// <returns>
    /// Default name for the connection.
    /// </returns>
    public virtual string GetDefaultName() { return GetDefaultNameInternal(); }

    protected abstract string GetDefaultNameInternal();

    /// <summary>
    /// Gets the value of the specified property.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="args">Additional arguments.</param>
    /// <returns>
    /// Value of the specified property or <b>null</b>.
    /// </returns>
    public abstract object GetProperty(string propertyName, params object[] args);

    /// <summary>
    /// Retrieves database names from the server.
    /// </summary>
    /// <param name="forceUpdate">true if the names should be retrieved from the server; false if the names can be taken from the cache.</param>
    /// <returns>Database names.</returns>
    public virtual string[] GetDatabaseNames(bool forceUpdate) { return GetDatabaseNames(null, forceUpdate); }

    public abstract string[] GetDatabaseNames(IDbCommandExtension command, bool forceUpdate);

    /// <summary>
    /// Clears the cached hierarchy of database objects.
    /// </summary>
    protected virtual void ClearHierarchy() { }
    
    /// <summary>
    /// Finds database with the specified name and returns its properties.
    /// </summary>
    /// <param name="databaseName">Name of the database.</param>
    /// <param name="command">The command to use for object describing.</param>
    /// <returns>
    /// Database description.
    /// </returns>
    /// <exception cref="DataConnectionException"></exception>
    public abstract IDbObject FindDatabase(string databaseName, IDbCommandExtension command);
		
    /// <summary>
    /// Initializes the session.
    /// </summary>
    /// <param name="connection">The connection.</param>
    protected virtual void InitializeSession(IDbConnectionExtension connection) { }

    /// <summary>
    /// Determines whether the specified connection error is fatal.
    /// </summary>
    /// <param name="e">The <see cref="JallaRel.Data.DbConnectionErrorEventArgs"/> instance containing the event data.</param>
    /// <returns>
    /// 	<c>true</c> if the error is fatal; otherwise, <c>false</c>.
    /// </returns>
    protected abstract bool IsFatalError(DbConnectionErrorEventArgs e);

    /// <summary>
    /// Checks the connection.
    /// </summary>
    /// <exception cref="DataConnectionException">Occurs when connection has not been established successfully.</exception>
    public abstract void Ping();

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <returns></returns>
    public abstract IDbConnectionExtension CreateIDbConnection();

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="commandText">The command text.</param>
    /// <returns></returns>
    public abstract IDbCommandExtension CreateCommand(string commandText);
    
    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <returns></returns>
    public abstract IDbCommandBuilder CreateCommandBuilder();

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <returns></returns>
    public abstract IDbDataAdapterExtension CreateDataAdapter();

    /// <summary>
    /// Determines whether this connection uses the same login information as connection string specified, e.g.:
    /// both use the same host, user id, database, etc.
    /// </summary>
    /// <param name="connectionString">The specified connection string.</param>
    /// <returns>
    /// 	<c>true</c> if this connection uses the same login information as specified connection string; otherwise, <c>false</c>.
    /// </returns>
    public abstract bool LoginEquivalentTo(string connectionString);

    /// <summary>
    /// Creates a new <see cref="IDbObject"/> by the type name.
    /// </summary>
    /// <param name="fullName">The full name of the object.</param>
    /// <param name="describe">If <b>true</b> - describes the object.</param>
    /// <param name="throwError">if set to <c>true</c> - throw exception.</param>
    /// <param name="types">The additional type names.</param>
    /// <returns>
    /// Database object.
    /// </returns>
    /// <exception cref="DataConnectionException"></exception>
    public virtual IDbObject CreateObjectByType(string fullName, bool describe, bool throwError, params string[] types) { return CreateObjectByType(fullName, true, describe, throwError, null, types); }

    public abstract IDbObject CreateObjectByType(string fullName, bool cacheObject, bool describe, bool throwError, string parentType, params string[] types);

    /// <summary>
    /// A new connection support of the same provider with this one's settings.
    /// </summary>
    public abstract object Clone();

    protected void CopyTo(DataConnectionSupport target)
    {
      target.ConnectionString = ConnectionString;
      target.ExecutionTimeout = ExecutionTimeout;
      target.PromptForPassword = _promptForPassword;
      target.conn = conn;
    }

    /// <summary>
    /// The secrets of the connection string ("Password"), kept apart from the display string.
    /// </summary>
    public virtual Dictionary<string, string> GetSecurityInfo() { return new Dictionary<string, string>(); }

    protected virtual string CreateConnectionStringForDatabase(string database, string connectionString) { return connectionString; }

    protected virtual void DoInsertChild(int index, object child) { throw new NotSupportedException(); }

    /// <summary>
    /// False when the statement must not run again after the connection was restored.
    /// </summary>
    protected virtual bool CanReexecute(string statement) { return true; }

    protected IIocContainer Container { get { return ServiceManager.GetContainer(Provider); } }

    /// <summary>
    /// Guards the cached database objects.
    /// </summary>
    protected object StructureSyncRoot { get { return _structureSyncRoot; } }

    private readonly object _structureSyncRoot = new object();

    /// <summary>
    /// A lost connection is reconnected and the statement run again, unless a transaction was
    /// open on it or the statement must not run twice.
    /// </summary>
    protected void connection_Failover(object sender, Devart.Common.ConnectionLostEventArgs e)
    {
      IDbCommand command = e.Component as IDbCommand;
      e.RetryMode = InTransaction || (command != null && !CanReexecute(command.CommandText)) ? Devart.Common.RetryMode.Raise : Devart.Common.RetryMode.Reexecute;
    }

    /// <summary>
    /// Drops the connection from the pool and closes it.
    /// </summary>
    protected void RemoveIDbConnection(IDbConnection connection)
    {
      lock (this.SyncRoot)
      {
        _connections.RemoveAll(entry => entry.Connection == connection);
        if (_lockedConnection != null && _lockedConnection.Connection == connection)
          _lockedConnection = null;
      }
      connection.Close();
    }

    /// <summary>
    /// Before a connection goes back to the pool: its database is set back to the current one
    /// when asked and needed.
    /// </summary>
    protected virtual void OnIDbConnectionUnlocking(IDbConnection connection, bool doCommit, bool restoreDatabase)
    {
      if (IsDatabaseRestoreNeeded(connection, restoreDatabase))
        ChangeDatabaseInternal(connection, _database);
    }

    protected virtual bool IsDatabaseRestoreNeeded(IDbConnection connection, bool restoreDatabase)
    {
      return restoreDatabase && _isOpen && connection.State == ConnectionState.Open && connection.Database != _database;
    }

    /// <summary>
    /// Makes the database current on the connection, or with none on every open connection.
    /// </summary>
    protected virtual void ChangeDatabaseInternal(IDbConnection connection, string databaseName)
    {
      if (connection != null)
      {
        connection.ChangeDatabase(databaseName);
        return;
      }
      lock (this.SyncRoot)
      {
        foreach (ConnectionEntry entry in _connections)
          if (entry.Connection.State == ConnectionState.Open)
            entry.Connection.ChangeDatabase(databaseName);
        _database = databaseName;
      }
    }

    /// <summary>
    /// Locks a connection of the pool with the database current on it (the connection's own one
    /// when database is empty).
    /// </summary>
    public IDbConnectionExtension LockIDbConnection(string database)
    {
      IDbConnectionExtension connection = LockIDbConnection();
      if (!string.IsNullOrEmpty(database) && connection.State == ConnectionState.Open && connection.Database != database)
        ChangeDatabaseInternal(connection, database);
      return connection;
    }

    public void UnlockIDbConnection(IDbConnection connection, bool restoreDatabase)
    {
      OnIDbConnectionUnlocking(connection, false, restoreDatabase);
      UnlockIDbConnection(connection);
    }

    /// <summary>
    /// Creates a new <see cref="IDbObject"/> by the type name.
    /// </summary>
    /// <param name="name">The full or partial name of the object.</param>
    /// <param name="throwError">if set to <c>true</c> - throw exception.</param>
    /// <param name="types">The additional type names.</param>
    /// <returns>
    /// Database object.
    /// </returns>
    /// <exception cref="DataConnectionException"></exception>
    public abstract IDbObject DescribeDatabaseObject(string name, bool throwError, params string[] types);

    /// <summary>
    /// Creates the children of the node by the specified command.
    /// </summary>
    /// <param name="list">The list of children.</param>
    /// <param name="command">The command to use for retrieving the child elements.</param>
    /// <param name="force">true if the children should be created even if they already exist; otherwise, false.</param>
    /// <param name="schemaType">Indicates whether should be retrieved database schema objects.</param>
    /// <param name="asyncOperation">Object used for observing asynchronous operation.</param>
    public abstract void CreateChildren(IList list, IDbCommandExtension command, bool force, SchemaType schemaType, IAsyncOperation asyncOperation);

    /// <summary>
    /// Clears the children nodes.
    /// </summary>
    public abstract void ClearChildren();

    private class ConnectionEntry
    {
      public ConnectionEntry(IDbConnectionExtension connection, bool locked)
      {
        this.Connection = connection;
        this.Locked = locked;
      }

      public IDbConnectionExtension Connection;
      public bool Locked;
    }

    private class OpenAsyncState
    {
      public OpenAsyncState()
      {
      }

      public bool Canceled;
      public Exception Error;
    }

    private delegate void OpenConnectionsHandler(List<DataConnectionSupport.ConnectionEntry> connections, DataConnectionSupport.OpenAsyncState asyncOperationState);

    /// <summary>
    /// Opens every pooled connection, or creates one when the pool is empty, then reads server info
    /// and initializes each session. When state is non-null it runs on a worker thread: it checks
    /// cancellation after each step and stores the error in state instead of throwing. On any
    /// failure the whole pool is closed and cleared.
    /// </summary>
    private void OpenConnections(List<DataConnectionSupport.ConnectionEntry> connections, DataConnectionSupport.OpenAsyncState state)
    {
      try
      {
        int index;
        IDbConnectionExtension newConnection;
        try
        {
          if (connections.Count > 0)
          {
            for (index = 0; index < connections.Count; index = index + 1)
            {
              connections[index].Connection.Open();
              if (state != null && state.Canceled == true)
              {
                CloseConnections(connections);
                return;
              }
            }
          }
          else
          {
            newConnection = CreateIDbConnection();
            newConnection.ConnectionString = this._connectionString;
            connections.Add(new DataConnectionSupport.ConnectionEntry(newConnection, false));
            newConnection.Open();
            if (state != null && state.Canceled == true)
            {
              CloseConnections(connections);
              return;
            }
          }
        }
        catch (InvalidOperationException invalidOperation)
        {
          // InvalidOperationException from the provider is wrapped so it can be shown to the user
          // as a message.
          throw new MessageException(invalidOperation.Message, invalidOperation);
        }

        IDbConnectionExtension firstConnection;
        // Server version and database come from the first connection only; the others are assumed
        // to point to the same server.
        firstConnection = connections[0].Connection;
        this._serverVersion = firstConnection.ServerVersion.Replace("\n", " ");
        this._database = firstConnection.Database;

        this.ServerInformation.Refresh(firstConnection);
        if (state != null && state.Canceled == true)
        {
          CloseConnections(connections);
          return;
        }

        for (int sessionIndex = 0; sessionIndex < connections.Count; sessionIndex = sessionIndex + 1)
        {
          this.InitializeSession(connections[sessionIndex].Connection);
          if (state != null && state.Canceled == true)
          {
            CloseConnections(connections);
            return;
          }
          // The fatal-error handler is attached only after the session is initialized, so errors
          // during setup go to the catch below instead.
          connections[sessionIndex].Connection.Error += new DbConnectionErrorEventHandler(this.OnConnectionError);
        }
      }
      catch (Exception error)
      {
        CloseConnections(connections);
        if (state != null)
        {
          state.Error = error;
          return;
        }
        throw;
      }
      // Set only on full success. Cancellation and errors return before this point, leaving the
      // instance closed.
      _isOpen = true;
    }

    private void OnOpenAsyncCompleted(IAsyncResult asyncResult)
    {
      bool outdated = false;
      bool opened = false;
      DataConnectionSupport.OpenAsyncState state;
      lock (this.SyncRoot)
      {
        // A result that no longer matches _openAsyncResult was cancelled or superseded, so its
        // completion is ignored. OpenAsyncCancel already raised the cancelled event.
        outdated = asyncResult != this._openAsyncResult;
        if (!outdated)
        {
          state = asyncResult.AsyncState as DataConnectionSupport.OpenAsyncState;
          this._openAsyncResult = null;
          opened = !state.Canceled && state.Error == null;
          if (!state.Canceled && this._openAsyncCompleted != null)
          {
            this._openAsyncCompleted(this, new AsyncCompletedEventArgs(state.Error, false, null));
          }
        }
      }
      if (!outdated)
      {
        // StateChange is raised outside the lock, because OnStateChange may invoke handlers
        // synchronously.
        if (opened)
        {
          this.OnStateChange();
        }
      }
    }

    private static void CloseConnections(List<DataConnectionSupport.ConnectionEntry> connections)
    {
      for (int index = 0; index < connections.Count; index = index + 1)
      {
        connections[index].Connection.Close();
      }
      connections.Clear();
    }

    /// <summary>
    /// Gets or sets the IDataConnection.
    /// </summary>
    [Browsable(false)]
    public IDataConnection DataConnection
    {
      get { return conn; }
      set { conn = value; }
    }
    
    private List<ConnectionEntry> _connections = new List<ConnectionEntry>();

    private bool _isOpen;
    private bool _isPrompting;

    private IAsyncResult _openAsyncResult;

    private string _connectionString = "";
    private bool _closing; // true while closing
    private string _database;
    private string _serverVersion;
    private bool _transactionRequested;
    private bool _singleConnectionMode;
    private object _syncRoot = new object();
    private IDbTransaction _transaction;
    private bool _commitPending;
    private bool _rollbackPending;
    private bool _promptForPassword;
    private ConnectionEntry _lockedConnection;
    private IDataConnection conn;
    private IDatabaseProviderObjectFactory _factory;
    private IServerInformation _serverInformation;
    private object _uniqueId = new object();
    private SchemaType _schemaType;
    private bool unicode;
    private DbObjectManager _dbObjectManager;
    private List<WeakReference> _commands;
    private int _executionTimeout = 60;

    private EventHandler _closingEventHandler;
    private EventHandler _stateChangeEventHandler;
    private EventHandler<System.ComponentModel.AsyncCompletedEventArgs> _openAsyncCompleted;

    /// <summary>
    /// Gets or sets a value indicating whether this instance should prompt the user for the password.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance should prompt the user for password; otherwise, <c>false</c>.
    /// </value>
    [Browsable(false)]
    public virtual bool PromptForPassword 
    { 
      get { return _promptForPassword;}
      set { _promptForPassword = value; }
    }
    
    /// <summary>
    /// Gets the object describing basic information about database server configuration.
    /// </summary>
    [Browsable(false)]
    public virtual IServerInformation ServerInformation
    {
      get { return _serverInformation; }
      protected set { _serverInformation = value; }
    }

    /// <summary>
    /// Gets or sets the server schema objects to retrieve, e.g. tables, views, routines, etc.
    /// </summary>
    /// <exception cref="T:System.InvalidOperationException">DataConnection property is not initialized</exception>
    [Browsable(false)]
    public SchemaType SchemaType
    {
      get
      {
        if (conn == null)
        {
          throw new InvalidOperationException("DataConnection property is not initialized");
        }
        return _schemaType;
      }
      set
      {
        if (conn == null)
        {
          throw new InvalidOperationException("DataConnection property is not initialized");
        }
        if (_schemaType != value)
        {
          _schemaType = value;
          // System shows only non-system objects. Every other value shows all objects and groups
          // them only for Groups.
          if (value == SchemaType.System)
            conn.ShowAllObjects = false;
          else
          {
            conn.ShowAllObjects = true;
            conn.GroupObjects = value == SchemaType.Groups;
          }

          ClearHierarchy();
        }
      }
    }

    /// <summary>
    /// Gets or sets the ADO.NET command execution timeout.
    /// </summary>
    [Persistent]
    public int ExecutionTimeout
    {
      get
      {
        return this._executionTimeout;
      }
      set
      {
        this._executionTimeout = value;
        UpdateCommandTimeouts();
      }
    }

    /// <summary>
    /// Gets the name of the current database or the database to be used after a connection is opened.
    /// </summary>
    [Browsable(false)]
    public virtual string Database 
    { 
      get 
      {
        string result; 
        lock (this.SyncRoot)
        {
          if (_isOpen)
            result = _database;
          else
            result = NonexclusiveConnection.Database;
        }
        return result;
        } 
    }

    /// <summary>
    /// Gets the factory object for current provider.
    /// </summary>
    [Browsable(false)]
    public IDatabaseProviderObjectFactory Factory
    {
      get { return _factory; }
    }

    /// <summary>
    /// Gets a string containing the version of the server instance.
    /// </summary>
    [ReadOnly(true)]
    public string ServerVersion
    {
      get
      {
        if (this._isOpen)
        {
          return _serverVersion;
        }
        return string.Empty;
      }
    }

    /// <summary>
    /// Gets the INodeFactory, used for creating DbObjectNode instances.
    /// </summary>
    [Browsable(false)]
    public INodeFactory DbObjectNodeFactory
    {
      get { return null; }
    }

    /// <summary>
    /// Gets unique connection identifier.
    /// </summary>
    [Browsable(false)]
    public Guid Provider
    {
      get { return _factory.Guid; }
    }

    /// <summary>
    /// Gets connection name.
    /// </summary>
    [Browsable(false)]
    public string Name
    {
      get { return ""; }
    }

    /// <summary>
    /// Gets the host connection.
    /// </summary>
    [Browsable(false)]
    public IHierarchy Hierarchy
    {
      get { return null; }
    }

    /// <summary>
    /// Gets the object to use for list database objects.
    /// </summary>
    [Browsable(false)]
    public IDbObjectManager DbObjectManager
    {
      get
      {
        if (_dbObjectManager == null)
          _dbObjectManager = new DbObjectManager(this, _uniqueId);
        return _dbObjectManager;
      }
    }

    /// <summary>
    /// Gets or sets the connection string.
    /// </summary>
    [ReadOnly(true)]
    public virtual string ConnectionString
    {
      get
      {
        string connectionString;
        lock (this.SyncRoot)
        {
          connectionString = this._connectionString;
        }
        return connectionString;
      }
      set
      {
        lock (this.SyncRoot)
        {
          if (_connectionString == value)
            return;
        }


        // Close is called outside the lock because it takes SyncRoot itself and raises events.
        if (IsOpen)
        {
          Close();
        }
        
        lock (this.SyncRoot)
        {
          SetConnectionString(value);
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is in transaction.
    /// </summary>
    [Browsable(false)]
    public bool InTransaction
    {
      // A transaction whose commit or rollback is only pending already counts as ended here.
      get { return _transactionRequested && (_commitPending == false && _rollbackPending == false); }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is busy performing an asynchronous operation.
    /// </summary>
    [Browsable(false)]
    public bool IsBusy
    {
      get { return !(this._openAsyncResult == null); }
    }

    /// <summary>
    /// Gets a value indicating whether connection is open.
    /// Read-only property.
    /// </summary>
    [Browsable(false)]
    public bool IsOpen
    {
      get { return _isOpen; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether datasources works in singleconnection mode.
    /// </summary>
    /// <value><c>true</c> if datasources works in singleconnection mode; otherwise, <c>false</c>.</value>
    [Browsable(false)]
    protected bool InSingleConnectionMode
    {
      get { return _singleConnectionMode; }
      set { _singleConnectionMode = value; }
    }

    /// <summary>
    /// Gets a data connection supported setting by name.
    /// </summary>
    /// <param name="propertyName">Name of the property to get.</param>
    /// <returns>Object value of setting if exists; <b>null</b> otherwise</returns>
    public virtual object GetProperty(string propertyName)
    {
      switch (propertyName)
      {
        case "Unicode":
          return unicode;
        case "InSingleConnectionMode":
          return _singleConnectionMode;
      }
      return null;
    }

    /// <summary>
    /// Executes the specified command.
    /// </summary>
    /// <param name="commandText">The SQL command text.</param>
    public virtual void ExecuteNonQuery(string commandText)
    {
      QueryHelper.ExecuteNonQuery(SqlSourceType.DataConnection, this, commandText);
    }

    /// <summary>
    /// Determines whether name of the specified connection is auto generated.
    /// </summary>
    /// <param name="connectionName">Name of the connection.</param>
    /// <returns><b>True</b> if name is auto generated, <b>false</b> otherwise.</returns>
    public bool IsNameAutoGenerated(string connectionName)
    {
      if (string.IsNullOrEmpty(connectionName))
        return true;

      string name = connectionName.ToLower(CultureInfo.CurrentCulture);
      string defaultName = this.GetDefaultName().ToLower(CultureInfo.CurrentCulture);

      if (name == defaultName)
        return true;

      if (name.Length <= defaultName.Length || name.Substring(0, defaultName.Length) != defaultName)
        return false;

      for (int i = defaultName.Length; i < name.Length; i++)
      {
        if (!char.IsDigit(name, i))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Gets the sync root.
    /// </summary>
    /// <value>The sync root.</value>
    protected object SyncRoot
    {
      get { return _syncRoot; }
    }

    /// <summary>
    /// Handles the Error event of the table.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Data.FillErrorEventArgs"/> instance containing the event data.</param>
    protected static void ProcessTableFillError(object sender, FillErrorEventArgs e)
    {
      // Constraint and null errors during Fill do not stop loading. The constraint named in the
      // message is dropped; if no name matches, all constraints of the table are removed.
      if (e.Errors is ConstraintException || e.Errors is NoNullAllowedException) {
        e.Continue = true;
        ConstraintCollection constraints = e.DataTable.Constraints;
        for (int i = 0; i < constraints.Count; i++) {
          if (e.Errors.Message.IndexOf(constraints[i].ConstraintName, StringComparison.Ordinal) >= 0) {
            constraints.RemoveAt(i);
            return;
          }
        }
        e.DataTable.Constraints.Clear();
      }
    }

    /// <summary>
    /// Sets the connection string.
    /// </summary>
    /// <param name="newConnectionString">The new connection string.</param>
    protected virtual void SetConnectionString(string newConnectionString)
    {
      string connectionString = newConnectionString;
      // Only in Studio is the string rebuilt with Pooling=false, and the Unicode flag read from
      // it.
      if (ServiceManager.Shell.IdeType == IdeType.Studio)
      {
        DbConnectionStringBuilder connectionStringBuilder = (DbConnectionStringBuilder)_factory.CreateObject("ConnectionString");
        connectionStringBuilder.ConnectionString = newConnectionString;
        // For Studio connections
        connectionStringBuilder["Pooling"] = false;
        if (connectionStringBuilder.ContainsKey("Unicode"))
          unicode = (bool)connectionStringBuilder["Unicode"];
        connectionString = connectionStringBuilder.ConnectionString;
      }

      if (this._connections.Count > 0)
      {
        for (int index = 0; index < _connections.Count; index++)
        {
          _connections[index].Connection.ConnectionString = connectionString;
        }
      }

      // The login check uses the new string, while the hierarchy is cleared only when the login
      // really changes.
      if (!LoginEquivalentTo(newConnectionString))
      {
        _dbObjectManager = null;
        ClearHierarchy();
      }

      this._connectionString = connectionString;
    }

    /// <summary>
    /// Commands are held weakly so that tuning does not keep them alive. Live ones get the current
    /// timeout, and dead references are dropped.
    /// </summary>
    private void UpdateCommandTimeouts()
    {
      if (this._commands != null && this._commands.Count > 0)
      {
        List<WeakReference> aliveCommands = new List<WeakReference>(this._commands.Count);
        foreach (WeakReference reference in this._commands)
        {
          if (reference.IsAlive)
          {
            (reference.Target as IDbCommandExtension).CommandTimeout = this._executionTimeout;
            aliveCommands.Add(reference);
          }
        }

        this._commands = aliveCommands;
      }
    }

    /// <summary>
    /// Opens the connection.
    /// </summary>
    public virtual void Open()
    {
      ConnectFormBase promptForm;
      DialogResult dialogResult;
      lock (this.SyncRoot)
      {
        // Waits for a running background open before deciding, so the two never open the pool at
        // the same time.
        if (this._openAsyncResult != null)
        {
          this._openAsyncResult.AsyncWaitHandle.WaitOne();
        }

        if (this._isOpen || this._isPrompting)
        {
          return;
        }
        // With password prompting, nothing is opened here. The dialog shown below is expected to
        // open the connection. _isPrompting blocks reentrant opens while it is up.
        if (PromptForPassword && conn != null && conn.SuppressConnectForm == false)
        {
          this._isPrompting = true;
        }
        else
        {
          if (conn != null)
          {
            // SuppressConnectForm is cleared after each direct open, so a later open prompts
            // again.
            conn.SuppressConnectForm = false;
          }
          OpenConnections(this._connections, null);
        }
      }
      if (this._isOpen)
      {
        OnStateChange();
        return;
      }
      if (PromptForPassword)
      {
        promptForm = ServiceManager.GetService<IDatabaseProviderService>()[Provider].CreateObject("DataConnectionPromptDialog") as ConnectFormBase;
        try
        {
          promptForm.Initialize(this);
          dialogResult = promptForm.ShowDialog(Form.ActiveForm ?? ServiceManager.MainWindow);
          // Cleared before checking the result so that a cancelled dialog does not leave Open
          // blocked forever.
          this._isPrompting = false;
          if (dialogResult != DialogResult.OK)
          {
            throw new OperationAbortedException();
          }
        }
        finally
        {
          if (promptForm != null)
            ((IDisposable)promptForm).Dispose();
        }
      }
    }

    /// <summary>
    /// Opens the connection asynchronous.
    /// </summary>
    public void OpenAsync()
    {
      DataConnectionSupport.OpenAsyncState state;
      DataConnectionSupport.OpenConnectionsHandler handler;
      lock (this.SyncRoot)
      {
        if (this._openAsyncResult == null && this._isOpen == false)
        {
          state = new DataConnectionSupport.OpenAsyncState();
          handler = new OpenConnectionsHandler(this.OpenConnections);
          this._openAsyncResult = handler.BeginInvoke(this._connections, state, new AsyncCallback(this.OnOpenAsyncCompleted), state);
        }
      }
    }

    /// <summary>
    /// Cancels the open asynchronous.
    /// </summary>
    public void OpenAsyncCancel()
    {
      DataConnectionSupport.OpenAsyncState state;
      lock (this.SyncRoot)
      {
        if (this._openAsyncResult != null)
        {
          state = this._openAsyncResult.AsyncState as DataConnectionSupport.OpenAsyncState;
          state.Canceled = true;
          this._openAsyncResult = null;
          // The worker keeps the old list and closes it when it notices the flag, so a fresh empty
          // pool is swapped in here rather than cleared.
          this._connections = new List<ConnectionEntry>();
          if (_openAsyncCompleted != null)
          {
            _openAsyncCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(null, true, null));
          }
        }
      }
    }

    /// <summary>
    /// Opens from async operation.
    /// </summary>
    /// <param name="asyncOperation">The async operation.</param>
    public void OpenFromAsyncOperation(IAsyncOperation asyncOperation)
    {
      if (asyncOperation == null)
      {
        throw new ArgumentNullException("asyncOperation");
      }

      if (this._isOpen == false)
      {
        if (PromptForPassword && conn != null && conn.SuppressConnectForm == false)
        {
          ISynchronizeInvoke target = ServiceManager.AsyncOperations.Target;
          // The prompt dialog must run on the UI thread. After a marshalled Open, a still-closed
          // instance means the user cancelled.
          if (target.InvokeRequired)
          {
            target.Invoke(new MethodInvoker(Open), null);
            if (this._isOpen == false)
            {
              throw new OperationAbortedException();
            }
          }
          else
          {
            try
            {
              Open();
            }
            catch (OperationAbortedException)
            {
              asyncOperation.Cancel();
              throw;
            }
          }
        }
        else
        {
          if (conn != null)
          {
            conn.SuppressConnectForm = false;
          }

          IAsyncResult asyncResult;
          DataConnectionSupport.OpenAsyncState state;
          lock (this.SyncRoot)
          {
            this.OpenAsync();
            asyncResult = this._openAsyncResult;
          }
          // Polls every 50 ms so that a cancel request from the async operation is honoured while
          // the background open is running.
          while (asyncResult.AsyncWaitHandle.WaitOne(50, false) == false)
          {
            if (asyncOperation.CancelRequested)
            {
              this.OpenAsyncCancel();
              throw new OperationAbortedException();
            }
          }
          state = asyncResult.AsyncState as DataConnectionSupport.OpenAsyncState;
          if (state.Canceled == true)
          {
            throw new OperationAbortedException();
          }

          if (state.Error != null)
          {
            // The open error has already been reported here, so callers only see
            // OperationAbortedException.
            ServiceManager.HandleExceptionThreadSafe(this, state.Error);
            throw new OperationAbortedException();
          }
        }
      }
    }

    /// <summary>
    /// Closes the connection.
    /// </summary>
    public void Close()
    {
      bool closed;
      closed = false;
      lock (this.SyncRoot)
      {
        // _closing guards against reentry from Closing handlers or from fatal-error callbacks.
        if (this._isOpen == false || _closing == true)
        {
          return;
        }
        // A close during a background open only cancels that open. _isOpen is still false then,
        // though, so this branch is reached only if the two flags disagree.
        if (this._openAsyncResult != null)
        {
          OpenAsyncCancel();
          return;
        }
        _closing = true;
      }

      try
      {
        // Closing handlers run outside the lock so they can still use connections before they are
        // closed.
        if (_closingEventHandler != null)
        {
          _closingEventHandler(this, EventArgs.Empty);
        }
        int index;
        lock (this.SyncRoot)
        {
          if (this._connections.Count > 0)
          {
            for (index = 0; index < _connections.Count; index = index + 1)
            {
              try
              {
                _connections[index].Connection.Close();
              }
              catch (DbException closeError)
              {
                // Close errors on one connection are only traced so that the rest of the pool
                // still gets closed.
                Tracer.WriteException(closeError);
              }
            }
          }
          _connections.Clear();

          CleanupTransactionInternal();
          if (_singleConnectionMode == true)
          {
            _lockedConnection = null;
          }
          _isOpen = false;
          closed = true;
        }
      }
      finally
      {
        _closing = false;
      }
      if (closed)
      {
        OnStateChange();
      }
    }

    /// <summary>
    /// Called when On StateChange.
    /// </summary>
    protected virtual void OnStateChange()
    {
      if (_stateChangeEventHandler != null)
      {
        ISynchronizeInvoke target = ServiceManager.AsyncOperations.Target;
        if (target.InvokeRequired)
        {
          target.BeginInvoke(_stateChangeEventHandler, new object[] { this, EventArgs.Empty });
        }
        else
        {
          _stateChangeEventHandler(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Called when a connection to the database has been locked.
    /// </summary>
    /// <param name="connection">The connection.</param>
    protected virtual void OnIDbConnectionLocked(IDbConnectionExtension connection)
    {
    }

    /// <summary>
    /// Called when a connection to the database has been unlocked.
    /// </summary>
    /// <param name="connection">The connection.</param>
    protected virtual void OnIDbConnectionUnlocked(IDbConnection connection)
    {
    }

    /// <summary>
    /// Create a new schema object.
    /// </summary>
    public virtual void CreateDatabaseObject()
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Locks the connection.
    /// </summary>
    /// <returns>Locked <see cref="IDbConnectionExtension"/>.</returns>
    public IDbConnectionExtension LockIDbConnection()
    {
      Exception lockError = null;
      IDbConnectionExtension connection = null;
      lock (this.SyncRoot)
      {
        // A transaction or single-connection mode pins one entry in _lockedConnection; every other
        // caller waits here until it is unlocked. The 500 ms timeout only re-checks the condition
        // and never gives up, so a caller that never unlocks blocks all others.
        while (_lockedConnection != null && _lockedConnection.Locked)
        {
          Monitor.Wait(_syncRoot, 500);
        }

        try
        {
          // Pinned entry: reuse the same connection so that all work runs inside the open
          // transaction or on the single session. It is reopened and its session re-initialized if
          // a fatal error closed it.
          if (_lockedConnection != null)
          {
            _lockedConnection.Locked = true;
            connection = _lockedConnection.Connection;
            if (this._isOpen && connection.State == ConnectionState.Closed)
            {
              connection.Open();
              InitializeSession(connection);
            }
          }
          else
          {
            int index;

            for (index = 0; index < this._connections.Count; index = index + 1)
            {
              DataConnectionSupport.ConnectionEntry entry = this._connections[index];
              if (entry.Locked == false)
              {
                entry.Locked = true;
                connection = entry.Connection;
                if (this._isOpen && connection.State == ConnectionState.Closed)
                {
                  connection.Open();
                  InitializeSession(connection);
                }
                // The first connection locked after BeginTransaction starts the real database
                // transaction and becomes the pinned entry. BeginTransaction itself only sets a
                // flag.
                if (_transactionRequested)
                {
                  _transaction = connection.BeginTransaction();
                  _lockedConnection = entry;
                }
                else if (_singleConnectionMode)
                {
                  _lockedConnection = entry;
                }
                break;
              }
            }

            // All pooled connections are busy, so the pool grows by one. The new entry is created
            // already locked and is added even when the instance is closed, in which case it is
            // not opened and gets no error handler.
            if (connection == null)
            {
              connection = CreateIDbConnection();
              connection.ConnectionString = this._connectionString;
              DataConnectionSupport.ConnectionEntry entry = new DataConnectionSupport.ConnectionEntry(connection, true);
              if (this._isOpen)
              {
                connection.Open();
                InitializeSession(connection);
                if (_transactionRequested)
                {
                  _transaction = connection.BeginTransaction();
                  _lockedConnection = entry;
                }
                if (_singleConnectionMode)
                {
                  _lockedConnection = entry;
                }

                connection.Error += new DbConnectionErrorEventHandler(this.OnConnectionError);
              }
              this._connections.Add(entry);
            }
          }
          if (connection != null)
          {
            OnIDbConnectionLocked(connection);
          }
        }
        catch (Exception error)
        {
          if (error is InvalidOperationException)
          {
            lockError = new MessageException(error.Message, error);
          }
          else
          {
            lockError = error;
          }
        }
      }
      // Any failure while locking closes every connection, reports the error and turns it into
      // OperationAbortedException, so callers never receive a half-initialized connection.
      if (lockError != null)
      {
        Close();
        ServiceManager.HandleExceptionThreadSafe(this, lockError);
        throw new OperationAbortedException();
      }
      return connection;
    }

    private void OnConnectionError(object sender, DbConnectionErrorEventArgs args)
    {
      // Only fatal errors count. The whole instance closes once no locked connection is still
      // open; otherwise the remaining users keep working.
      if (IsFatalError(args))
      {
        ((IDbConnection)sender).Close();
        bool noneOpen = true;
        lock (this.SyncRoot)
        {
          for (int index = 0; index < this._connections.Count; index = index + 1)
          {
            if (this._connections[index].Locked && (this._connections[index].Connection.State == ConnectionState.Open)) 
            {
              noneOpen = false;
              break;
            }
          }
        }

        if (noneOpen)
        {
          // The error may arrive on a worker thread, so Close is posted to the UI thread, where
          // the StateChange handlers expect to run.
          if (ServiceManager.MarshalingControl.InvokeRequired)
          {
            ServiceManager.MarshalingControl.BeginInvoke(new MethodInvoker(Close));
          }
          else
          {
            Close();
          }
        }
      }
    }

    /// <summary>
    /// Returns the nonexclusive connection.
    /// </summary>
    /// <returns>The nonexclusive connection.</returns>
    protected IDbConnectionExtension NonexclusiveConnection
    {
      get
      {
        // Creates an unopened entry when the pool is empty, so Database can be read from the
        // connection string before the first open. It is called under SyncRoot and takes no lock
        // itself.
        if (_connections.Count == 0)
        {
          IDbConnectionExtension newConnection = CreateIDbConnection();
          newConnection.ConnectionString = _connectionString;
          _connections.Add(new DataConnectionSupport.ConnectionEntry(newConnection, false));
          return newConnection;
        }
        foreach (DataConnectionSupport.ConnectionEntry entry in _connections)
        {
          if (entry.Connection.State == ConnectionState.Open)
          {
            return entry.Connection;
          }
        }
        return _connections[0].Connection;
      }
    }

    /// <summary>
    /// Unlocks the connection.
    /// </summary>
    /// <param name="connection">Locked <see cref="IDbConnection"/>.</param>
    public void UnlockIDbConnection(IDbConnection connection)
    {
      int index;
      lock (this.SyncRoot)
      {
        // With a pinned entry the argument is not looked up. The pinned entry is released, and any
        // Commit or Rollback that was deferred while it was locked runs now. A closed pinned
        // connection just drops the transaction state.
        if (_lockedConnection != null)
        {
          _lockedConnection.Locked = false;
          if (_lockedConnection.Connection.State == ConnectionState.Closed)
          {
            CleanupTransactionInternal();
          }
          else if (_commitPending == true)
          {
            CommitInternal();
          }
          else if (_rollbackPending)
          {
            RollbackInternal();
          }
          // In single-connection mode the pin is cleared on unlock unless a transaction is still
          // open, so the next LockIDbConnection picks a pooled entry again.
          if (_singleConnectionMode && _lockedConnection != null && !_transactionRequested)
          {
            _lockedConnection = null;
          }
        }
        else
        {
          for (index = 0; index < this._connections.Count; index = index + 1)
          {
            if (this._connections[index].Connection == connection)
            {
              this._connections[index].Locked = false;
              break;
            }
          }
        }
        // Puts the connection back on the database recorded at open time, in case the borrower
        // switched databases with the connection.
        if (this._isOpen && connection.State == ConnectionState.Open && connection.Database != _database)
        {
          connection.ChangeDatabase(_database);
        }
        OnIDbConnectionUnlocked(connection);
      }
    }

    /// <summary>
    /// Tunes the IDbCommand. On-nullable parameters are processed.
    /// </summary>
    /// <param name="command">The command to tune.</param>
    /// <returns>Specified command.</returns>
    protected IDbCommandExtension TuneCommand(IDbCommandExtension command)
    {
      command.ParameterCheck = true;

      // Each registration also prunes dead references, so the list does not grow with every
      // collected command.
      if (_commands == null)
        _commands = new List<WeakReference>();
      else
        UpdateCommandTimeouts();
      _commands.Add(new WeakReference(command));
      command.CommandTimeout = ExecutionTimeout;
      return command;
    }

    /// <summary>
    /// Begins a new transaction.
    /// </summary>
    public void BeginTransaction()
    {
      lock (this.SyncRoot)
      {
        if (this._isOpen == false)
        {
          throw new InvalidOperationException("Cannot start transaction on closed connection.");
        }
        _transactionRequested = true;
      }
    }

    /// <summary>
    /// Commits transaction for the connection.
    /// </summary>
    public void Commit()
    {
      lock (this.SyncRoot)
      {
        // While the transaction connection is in use, the commit cannot run under it. It is
        // deferred and performed by UnlockIDbConnection.
        if (_transactionRequested && _lockedConnection != null && _lockedConnection.Locked)
        {
          _commitPending = true;
        }
        else
        {
          CommitInternal();
        }
      }
    }

    private void CommitInternal()
    {
      try
      {
        if (_transaction != null)
          _transaction.Commit();
      }
      finally
      {
        CleanupTransactionInternal();
      }
    }

    /// <summary>
    /// Rolls back transaction for the connection.
    /// </summary>
    public void Rollback()
    {
      lock (this.SyncRoot)
      {
        // Deferred for the same reason as Commit, and run on unlock.
        if (_transactionRequested && _lockedConnection != null && _lockedConnection.Locked)
        {
          _rollbackPending = true;
        }
        else
        {
          RollbackInternal();
        }
      }
    }

    private void RollbackInternal()
    {
      try
      {
        if (_transaction != null)
          _transaction.Rollback();
      }
      finally
      {
        CleanupTransactionInternal();
      }
    }

    /// <summary>
    /// Resets the transaction flags only when a transaction was requested, so it is harmless to
    /// call from Close or on unlock. In single-connection mode the pin survives and is cleared by
    /// Close or UnlockIDbConnection.
    /// </summary>
    private void CleanupTransactionInternal()
    {
      if (_transactionRequested)
      {
        _transaction = null;
        if (!_singleConnectionMode)
          _lockedConnection = null;
        _transactionRequested = false;
        _commitPending = false;
        _rollbackPending = false;
      }
    }

    /// <summary>
    /// Determines whether exception is a fatal error.
    /// </summary>
    /// <param name="e">The <see cref="System.Exception"/> to check.</param>
    /// <returns>Result of check.</returns>
    public virtual bool IsFatalError(Exception e)
    {
      return false;
    }

    /// <summary>
    /// Occurs when close is requested.
    /// </summary>
    public event EventHandler Closing
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { _closingEventHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { _closingEventHandler -= value; }
    }

    /// <summary>
    /// Occurs when state is changed.
    /// </summary>
    public event EventHandler StateChange
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { _stateChangeEventHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { _stateChangeEventHandler -= value; }
    }

    /// <summary>
    /// Occurs when async operation completed.
    /// </summary>
    public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenAsyncCompleted
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { _openAsyncCompleted += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { _openAsyncCompleted -= value; }
    }

    /// <summary>
    /// Gets a value indicating whether this instance has data object.
    /// </summary>
    /// <value><c>true</c> if this instance has data object; otherwise, <c>false</c>.</value>
    [Browsable(false)]
    public bool HasDataObject
    {
      get { return true; }
    }

    /// <summary>
    /// Creates the data object.
    /// </summary>
    /// <returns></returns>
    public virtual IDataObject CreateDataObject()
    {
      return null;
    }
  }
}
