/*
 * Drives a describe run. Load takes the connection and database name from the options, builds a
 * DescribeData around the subclass's GetQueries, and calls DoDescribe. DoDescribe opens the
 * connection if it is closed and lets an executor made by the subclass produce one result set per
 * query. It feeds every row to that query's ReadMetaDataMethod, raising progress events and
 * checking the cancel flag as it goes. Database errors are collected and thrown together as one
 * DbReaderException at the end. Other failures become DescribeCanceledException when the
 * connection has closed, and Load turns that into an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

using Devart.Common;
using Devart.Common.Threading;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Serialize;
using Devart.SytaTor.Repository;
using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.SytaTor.DbObjectModels.Describe
{
	/// <summary>
	/// Provides a base (abstract) class for ServerMapper, which maps database objects data 
	/// to DbObjectModel objects. Inherits from the IObjectMapper interface.
	/// </summary>
	public abstract class ServerObjectsDescriber : IObjectMapper
	{
		#region Fields

		protected DescribeData describeData;
		private IDataConnectionSupport connection;
		private string databaseName;
		/// <summary>
		/// Set by Cancel and read at each ThrowIfCancelRequested checkpoint; both that checkpoint
		/// and the end of DoDescribe reset it.
		/// </summary>
		private bool isCanceled;
		private bool isRepositoryConnection;
		private DescribeProgressEventHandler progressHandler;

		#endregion

		protected abstract DescribeQueryExecutor CreateExecutor(IList<DescribeObjectsQuery> queries, IDataConnectionSupport connectionSupport);
		protected abstract IList<DescribeObjectsQuery> GetQueries(IServerInformation serverInformation);

		#region Protected properties

		protected virtual IServerInformation ServerInformation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return connection.ServerInformation;
			}
		}

		#endregion

		#region IObjectMapper Members

		public bool IsAsync
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<IDbObjectModel> Load(IPropertiesCache cache, RepositoryOptions options, IProgress progress = null)
		{
			// The options must carry a ServerObjectSourceConnection; any other type makes the cast
			// yield null and the next line throw.
			ServerObjectSourceConnection connection = options.Connection as ServerObjectSourceConnection;
			this.connection = connection.ConnectionSupport;
			this.databaseName = connection.DatabaseName;

			describeData = new DescribeData(GetQueries);
			try
			{
				DoDescribe(null);

				// The list reference is returned before the finally block runs; Clear only nulls
				// fields, so the caller still gets every collected model.
				return describeData.Objects;
			}
			catch (DescribeCanceledException)
			{
			}
			finally
			{
				describeData.Clear();
				describeData = null;
			}
			return new List<IDbObjectModel>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<IDbObjectModel> LoadUp(IList<ModelLoadUpInfo> loadUpList, IPropertiesCache cache, RepositoryOptions options, IProgress progress = null)
		{
			throw new NotImplementedException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Save(IList<IDbObjectModel> originalObjects, IList<IDbObjectModel> modifiedObjects = null)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region Properties

		protected string DatabaseName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				IDbObjectModel databaseRoot = null;
				// Prefers the Name of a Database root registered during the current run over the
				// name given in the options; outside a run, or before that root exists, the
				// options value is used.
				if (describeData == null || (databaseRoot = describeData.GetRootObject(DbObjectType.Database)) == null)
				{
					return databaseName;
				}
				return databaseRoot.Name;
			}
		}

		public bool NeedCancelOnConnectionClosing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return !isRepositoryConnection;
			}
		}

		#endregion

		public event DescribeProgressEventHandler Progress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				DescribeProgressEventHandler tempProgress;
				DescribeProgressEventHandler originalValue;
				// Lock-free subscribe: if another thread changed the handler between the read and
				// the exchange, CompareExchange returns that other value and the loop retries.
				do
				{
					tempProgress = this.progressHandler;
					DescribeProgressEventHandler combinedProgress = (DescribeProgressEventHandler)Delegate.Combine(tempProgress, value);
					originalValue = Interlocked.CompareExchange(ref this.progressHandler, combinedProgress, tempProgress);
				}
				while (originalValue != tempProgress);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				DescribeProgressEventHandler tempProgress;
				DescribeProgressEventHandler originalValue;
				do
				{
					tempProgress = this.progressHandler;
					DescribeProgressEventHandler combinedProgress = (DescribeProgressEventHandler)Delegate.Remove(tempProgress, value);
					originalValue = Interlocked.CompareExchange(ref this.progressHandler, combinedProgress, tempProgress);
				}
				while (originalValue != tempProgress);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Cancel()
		{
			// Only sets the flag; the run stops at its next checkpoint (before a query, at a row,
			// or before the next result set), and the call always returns true.
			return isCanceled = true;
		}

		#region Obsolete

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<IDbObjectModel> Load(IPropertiesCache cache, RepositoryOptions options)
		{
			throw new NotImplementedException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<IDbObjectModel> LoadUp(IList<ModelLoadUpInfo> loadUpList, IPropertiesCache cache, RepositoryOptions options)
		{
			throw new NotImplementedException();
		}

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void DoDescribe(IAsyncOperation asyncOperation)
		{
			if (describeData == null)
			{
				throw new ArgumentNullException("Describe data can't be null");
			}

			StringBuilder dbReaderErrorMessage = new StringBuilder(1024);
			int queryIndex = 0;
			DescribeQueryExecutor executor = null;
			// True when the connection was closed on entry; only then does this method open it
			// and, in the finally block, close it again.
			bool wasConnectionOpen = !connection.IsOpen;
			try
			{
				if (wasConnectionOpen)
				{
					if (asyncOperation != null)
					{
						connection.OpenFromAsyncOperation(asyncOperation);
					}
					else
					{
						connection.Open();
					}
				}

				// Calls the subclass's GetQueries through the delegate stored by Load; a null or
				// empty list ends the run with no models and no error, though the finally block
				// still reports completion.
				IList<DescribeObjectsQuery> queries = describeData.GetQueriesMethod.Invoke(ServerInformation);
				if (queries == null || queries.Count == 0)
				{
					return;
				}

				executor = CreateExecutor(queries, connection);

				bool progress = true;
				// Reports the first query before anything executes; with three queries the events
				// carry (0,3), (1,3), (2,3), then a final inProgress false.
				OnProgressChanged(progress, queries[queryIndex].Description, queryIndex, queries.Count);

				ThrowIfCancelRequested();

				IDataReader resultSet = executor.MoveFirst();
				do
				{
					DescribeObjectsQuery query = queries[queryIndex];

					ThrowIfCancelRequested();

					PreExecQuery(queryIndex);
					try
					{
						while (resultSet.Read())
						{
							ThrowIfCancelRequested();
							query.ReadMetaDataMethod(resultSet, ServerInformation);
						}
					}
					catch (DbException ex)
					{
						// A database error in one query is recorded and the loop moves on to the
						// next result set, so later queries still run.
						PrepareReaderException(dbReaderErrorMessage, ex, queryIndex);
					}
					catch (Exception)
					{
						// Any other failure, including OperationCanceledException, is rethrown
						// unless the connection has closed, in which case it becomes
						// DescribeCanceledException.
						ThrowIfConnectionClosed();
						throw;
					}
					finally
					{
						resultSet.Close();
					}

					queryIndex++;
					if (queryIndex < queries.Count)
					{
						OnProgressChanged(progress, queries[queryIndex].Description, queryIndex, queries.Count);
					}

					ThrowIfCancelRequested();

				} while ((resultSet = executor.MoveNext()) != null);
			}
			catch (DbException ex)
			{
				// Errors from opening, executing or advancing stop the loop; they are recorded and
				// thrown together with any earlier ones from the finally block.
				PrepareReaderException(dbReaderErrorMessage, ex, queryIndex);
			}
			catch (Exception)
			{
				ThrowIfConnectionClosed();
				throw;
			}
			finally // unlock and disposing resourses
			{
				OnProgressChanged(false);
				if (executor != null)
				{
					executor.Dispose();
				}
				// Closes only a connection this method opened and only when DataConnection is
				// null; during the close the flag makes NeedCancelOnConnectionClosing return
				// false.
				if (wasConnectionOpen && connection.DataConnection == null && connection.IsOpen) // if IDataConnectionSupport object has own connection
				{
					isRepositoryConnection = true;
					try
					{
						connection.Close();
					}
					finally
					{
						isRepositoryConnection = false;
					}
				}
				ThrowDbReaderException(dbReaderErrorMessage);
				isCanceled = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected T GetValue<T>(IDataReader reader, string columnName, T defaultValue)
		{
			// Looks the column up by name, so a missing column fails here rather than yielding
			// defaultValue.
			int ordinal = reader.GetOrdinal(columnName);
			if (reader.IsDBNull(ordinal))
			{
				return defaultValue;
			}
			// Converts with the invariant culture, so text such as "1.5" converts the same on any
			// locale; an int 5 read with T as long returns 5L.
			return (T)Convert.ChangeType(reader.GetValue(ordinal), typeof(T), CultureInfo.InvariantCulture);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnProgressChanged(bool inProgress)
		{
			OnProgressChanged(inProgress, null, 0, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnProgressChanged(bool inProgress, string label, int amountCompleted, int total)
		{
			// Copied to a local so an unsubscribe between the null check and the call cannot leave
			// a null delegate to invoke.
			DescribeProgressEventHandler tempProgress = this.progressHandler;
			if (tempProgress != null)
			{
				tempProgress(inProgress, label, amountCompleted, total);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void PreExecQuery(int queryIndex)
		{
		}

		#region Private methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ThrowIfCancelRequested()
		{
			if (isCanceled)
			{
				isCanceled = false;
				throw new OperationCanceledException();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ThrowIfConnectionClosed()
		{
			// A closed connection is treated as cancellation of the whole run; Load catches the
			// resulting exception and returns an empty list.
			if (!connection.IsOpen)
			{
				throw new DescribeCanceledException();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ThrowDbReaderException(StringBuilder dbReaderErrorMessage)
		{
			if (dbReaderErrorMessage != null && dbReaderErrorMessage.Length > 0)
			{
				throw new DbReaderException(dbReaderErrorMessage.ToString(), null);
			}
		}

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void PrepareReaderException(StringBuilder errorMessage, DbException ex, int queryIndex)
		{
			errorMessage.AppendLine(ex.Message);
		}
	}

	internal class DescribeCanceledException : Exception
	{
	}
}
