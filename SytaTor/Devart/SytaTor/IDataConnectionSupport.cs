using System.Data;
using Devart.Shell;
using JallaRel.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// The provider's work on a connection.
	/// </summary>
	public interface IDataConnectionSupport
	{
		/// <summary>
		/// Lets the user create a database object on the connection.
		/// </summary>
		void CreateDatabaseObject();

		IServerInformation ServerInformation { get; }
		string ConnectionString { get; set; }

		/// <summary>
		/// The database the connection works in.
		/// </summary>
		string Database { get; }
		IDataConnection DataConnection { get; }
		bool IsOpen { get; }
		void Open();
		void OpenFromAsyncOperation(IAsyncOperation asyncOperation);
		void Close();
		IDbCommandExtension CreateCommand(string commandText);
		IDbConnection LockIDbConnection(string database);
		void UnlockIDbConnection(IDbConnection connection, bool restoreDatabase);
	}
}
