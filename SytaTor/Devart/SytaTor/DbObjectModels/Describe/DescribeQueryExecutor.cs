/*
 * Runs a list of describe queries over a locked connection and hands back their result sets in
 * query order. The default path joins all query texts into one script and runs it as a single
 * command, so each NextResult step moves to the output of the next query. Callers call MoveFirst
 * once, then MoveNext until it returns null, then Dispose, which closes a still-open reader and
 * unlocks the connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Text;

using Devart.Common;
using Devart.Data.PostgreSql;
using Devart.SytaTor;
using Devart.SytaTor.Data;
using JallaRel.Data;

namespace Devart.SytaTor.DbObjectModels.Describe
{
	public abstract class DescribeQueryExecutor : IDisposable
	{
		protected string script;

		protected IDataConnectionSupport connectionSupport;
		protected IDataReader dataReader;
		protected IDbConnection connection;
		protected IDbCommandExtension command;
		protected IList<DescribeObjectsQuery> queries;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DescribeQueryExecutor(IList<DescribeObjectsQuery> queries, IDataConnectionSupport connectionSupport)
		{
			this.queries = queries;
			this.connectionSupport = connectionSupport;
		}

		/// <summary>
		/// The database the queries describe; null for the connection's own.
		/// </summary>
		public string Database { get; set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void InitializeConnection()
		{
			connection = connectionSupport.LockIDbConnection(Database);

			StringBuilder scriptBuilder = new StringBuilder();
			foreach (DescribeObjectsQuery query in queries)
			{
				// Blank lines separate the statements; the result set order must match the queries
				// list, since the describer pairs result i with queries[i].
				scriptBuilder.Append(query.Text).AppendLine().AppendLine();
			}
			script = scriptBuilder.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IDataReader MoveFirst()
		{
			InitializeConnection();
			command = CreateCommand(script);
			return dataReader = command.ExecuteReader();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IDataReader MoveNext()
		{
			if (!dataReader.NextResult())
			{
				return null;
			}
			return dataReader;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected IDbCommandExtension CreateCommand(string commandText)
		{
			IDbCommandExtension command = connectionSupport.CreateCommand(commandText);
			command.Connection = connection;
			return command;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Dispose()
		{
			if (dataReader != null && !dataReader.IsClosed)
			{
				dataReader.Close();
			}
			if (connection != null)
			{
				// Skipped when MoveFirst never locked a connection.
				connectionSupport.UnlockIDbConnection(connection, false);
			}
		}
	}
}
