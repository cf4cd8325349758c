using System.Data;
using System.Data.Common;

namespace Devart.Common
{
	/// <summary>
	/// The physical connection behind a DbConnectionBase: the session with the server.
	/// </summary>
	public abstract class DbConnectionInternal
	{
		public abstract void Open();

		public abstract void Close();

		public abstract string ServerVersion();

		/// <summary>
		/// The version as "MM.mm", zero-padded so that versions compare as strings.
		/// </summary>
		public abstract string ServerVersionString();

		public abstract DbTransaction BeginTransaction(DbConnectionBase owner, IsolationLevel isolationLevel);
	}
}
