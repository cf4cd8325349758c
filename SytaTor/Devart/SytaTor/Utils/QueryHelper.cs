using System;
using System.Data;
using Devart.Shell;
using JallaRel.Data;

namespace Devart.SytaTor.Utils
{
	/// <summary>
	/// Runs a query on a connection and hands its reader to the caller; writes SQL to the SQL log.
	/// </summary>
	public static class QueryHelper
	{
		/// <summary>
		/// The Output pane the SQL log is written to.
		/// </summary>
		public const string SqlLogPane = "SQL Log";

		/// <summary>
		/// Runs the query on the connection, locked for the call in the database (the connection's
		/// own one when null), and passes the open reader to read; the reader is closed and the
		/// connection unlocked afterwards.
		/// </summary>
		public static void ExecuteReader(IDataConnectionSupport connectionSupport, string query, Action<IDataReader> read, string database = null)
		{
			IDbConnection connection = connectionSupport.LockIDbConnection(database);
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

		/// <summary>
		/// Runs the query with the command (on its connection) and returns the open reader.
		/// </summary>
		public static IDataReader ExecuteReader(IDbCommandExtension command, string query, IServerInformation serverInformation)
		{
			command.CommandText = query;
			command.CommandType = CommandType.Text;
			return command.ExecuteReader();
		}

		/// <summary>
		/// Runs the statement on the connection, locked for the call, and logs it.
		/// </summary>
		public static void ExecuteNonQuery(SqlSourceType sourceType, IDataConnectionSupport connectionSupport, string commandText)
		{
			IDbConnection connection = connectionSupport.LockIDbConnection(null);
			try
			{
				using (IDbCommand command = connectionSupport.CreateCommand(commandText))
				{
					command.Connection = connection;
					OutputTextToSqlLog(sourceType, commandText, true, connectionSupport.ServerInformation);
					command.ExecuteNonQuery();
				}
			}
			finally
			{
				connectionSupport.UnlockIDbConnection(connection, false);
			}
		}

		/// <summary>
		/// Writes the text to the SQL log pane of the Output window, a statement with its source.
		/// </summary>
		public static void OutputTextToSqlLog(SqlSourceType sourceType, string text, bool isSql, IServerInformation serverInformation)
		{
			IOutputService output = ServiceManager.TryGetService<IOutputService>();
			if (output != null && !string.IsNullOrEmpty(text))
				output.OutputString(SqlLogPane, isSql ? string.Format("-- {0}, {1:T}{2}{3}{2}", sourceType, DateTime.Now, Environment.NewLine, text) : text + Environment.NewLine, false);
		}
	}
}
