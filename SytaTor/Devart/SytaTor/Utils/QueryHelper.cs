using System;
using System.Data;

namespace Devart.SytaTor.Utils
{
	/// <summary>
	/// Runs a query on a connection and hands its reader to the caller.
	/// </summary>
	public static class QueryHelper
	{
		/// <summary>
		/// Runs the query on the connection, locked for the call, and passes the open reader to
		/// read; the reader is closed and the connection unlocked afterwards.
		/// </summary>
		public static void ExecuteReader(IDataConnectionSupport connectionSupport, string query, Action<IDataReader> read)
		{
			IDbConnection connection = connectionSupport.LockIDbConnection(null);
			try
			{
				using (IDbCommand command = connectionSupport.CreateCommand(query))
				{
					command.Connection = connection;
					using (IDataReader reader = command.ExecuteReader())
						read(reader);
				}
			}
			finally
			{
				connectionSupport.UnlockIDbConnection(connection, false);
			}
		}
	}
}
