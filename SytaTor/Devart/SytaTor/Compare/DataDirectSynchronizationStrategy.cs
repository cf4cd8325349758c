using System;
using System.Data;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Runs the synchronization on the target: each statement on the target's connection,
	/// within one transaction when ExecuteAsSingleTransaction is set (committed at the end,
	/// rolled back after a failure).
	/// </summary>
	public class DataDirectSynchronizationStrategy : DataSynchronizationStrategy
	{
		private IDbConnection connection;
		private IDbTransaction transaction;

		public DataDirectSynchronizationStrategy(IIocContainer container)
			: base(container)
		{
		}

		/// <summary>
		/// The database the statements run in.
		/// </summary>
		public string TargetDatabase { get; set; }

		public override void Begin()
		{
			connection = TargetConnectionSupport.LockIDbConnection(TargetDatabase);
			if (Options.IsOptionSupported("ExecuteAsSingleTransaction") && (bool)Options.GetValue("ExecuteAsSingleTransaction"))
				transaction = connection.BeginTransaction();
		}

		public override void End(bool success)
		{
			try
			{
				if (transaction != null)
				{
					if (success)
						transaction.Commit();
					else
						transaction.Rollback();
				}
			}
			finally
			{
				transaction = null;
				TargetConnectionSupport.UnlockIDbConnection(connection, false);
				connection = null;
			}
		}

		public override void WriteComment(string text)
		{
		}

		public override void WriteStatement(string statement, bool ignoreErrors)
		{
			IDbCommand command = TargetConnectionSupport.CreateCommand(statement);
			command.Connection = connection;
			command.Transaction = transaction;
			try
			{
				command.ExecuteNonQuery();
			}
			catch (Exception)
			{
				if (!ignoreErrors)
					throw;
			}
		}
	}
}
