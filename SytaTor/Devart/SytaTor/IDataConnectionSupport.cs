using System;
using System.ComponentModel;
using System.Data;
using Devart.Shell;
using JallaRel.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// The provider's work on a connection: its connection string, open and close, transactions
	/// and what the server tells of itself.
	/// </summary>
	public interface IDataConnectionSupport : IDisposable
	{
		Guid Provider { get; }

		string Name { get; }

		string ConnectionString { get; set; }

		/// <summary>
		/// The current database, or empty.
		/// </summary>
		string Database { get; }

		SchemaType SchemaType { get; set; }

		IDatabaseProviderObjectFactory Factory { get; }

		IServerInformation ServerInformation { get; }

		bool IsOpen { get; }

		/// <summary>
		/// The saved connection the support works for.
		/// </summary>
		IDataConnection DataConnection { get; set; }

		/// <summary>
		/// Open asks the user for the password (the connection keeps none).
		/// </summary>
		bool PromptForPassword { get; set; }

		/// <summary>
		/// The tree of the connection's database objects.
		/// </summary>
		Devart.Shell.IHierarchy Hierarchy { get; }

		/// <summary>
		/// Makes the Database Explorer nodes of the connection's objects.
		/// </summary>
		Devart.Shell.INodeFactory DbObjectNodeFactory { get; }

		bool InTransaction { get; }

		/// <summary>
		/// The connection string names the same server, user and database as this one.
		/// </summary>
		bool LoginEquivalentTo(string connectionString);

		object GetProperty(string propertyName);

		void Open();

		void Close();

		/// <summary>
		/// Checks that the server still answers; a lost connection is closed.
		/// </summary>
		void Ping();

		void Commit();

		void Rollback();

		/// <summary>
		/// Lets the user create a database object on the connection.
		/// </summary>
		void CreateDatabaseObject();

		void OpenFromAsyncOperation(IAsyncOperation asyncOperation);

		/// <summary>
		/// An OpenAsync is running.
		/// </summary>
		bool IsBusy { get; }

		/// <summary>
		/// Opens the connection on another thread; OpenAsyncCompleted tells how it ended.
		/// </summary>
		void OpenAsync();

		void OpenAsyncCancel();

		IDbCommandExtension CreateCommand(string commandText);

		IDbScript CreateScript(string scriptText);

		/// <summary>
		/// A data set and a table for a run's result sets.
		/// </summary>
		DataSet CreateDataSet();

		IDbDataTable CreateDataTable();

		/// <summary>
		/// A new connection of the support's connection string, not opened.
		/// </summary>
		IDbConnectionExtension CreateIDbConnection();

		/// <summary>
		/// The error leaves the connection unusable (the run cannot go on).
		/// </summary>
		bool IsFatalError(Exception e);

		/// <summary>
		/// A connection of the pool on the support's current database.
		/// </summary>
		IDbConnectionExtension LockIDbConnection();

		IDbConnectionExtension LockIDbConnection(string database);

		/// <summary>
		/// The server's databases, read again when forceUpdate is set.
		/// </summary>
		string[] GetDatabaseNames(bool forceUpdate);

		void UnlockIDbConnection(IDbConnection connection, bool restoreDatabase);

		void UnlockIDbConnection(IDbConnection connection);

		event EventHandler<AsyncCompletedEventArgs> OpenAsyncCompleted;
	}
}
