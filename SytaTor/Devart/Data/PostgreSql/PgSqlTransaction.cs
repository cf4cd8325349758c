/*
 * Starts a server transaction in the constructor by running BEGIN with the isolation clause, then
 * registers itself as the connection's Transaction. Commit and Rollback first detach it through
 * Finish, then ask the connection to end the transaction. They clear the connection's Transaction
 * even if that call throws, so each transaction can finish at most once.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A transaction on a PgSqlConnection: BEGIN when made, COMMIT or ROLLBACK through the
	/// connection; disposing an unfinished one rolls it back.
	/// </summary>
	public sealed class PgSqlTransaction : DbTransaction
	{
		private PgSqlConnection connection;
		private readonly IsolationLevel isolationLevel;

		internal PgSqlTransaction(PgSqlConnection connection, IsolationLevel isolationLevel)
		{
			string level;
			switch (isolationLevel)
			{
				case IsolationLevel.ReadUncommitted: level = " ISOLATION LEVEL READ UNCOMMITTED"; break;
				case IsolationLevel.RepeatableRead: level = " ISOLATION LEVEL REPEATABLE READ"; break;
				case IsolationLevel.Serializable:
				// Snapshot has no clause of its own and runs as SERIALIZABLE. Unspecified sends a
				// bare BEGIN and is reported as ReadCommitted. Other levels throw before any
				// command is sent.
				case IsolationLevel.Snapshot: level = " ISOLATION LEVEL SERIALIZABLE"; break;
				case IsolationLevel.ReadCommitted: level = " ISOLATION LEVEL READ COMMITTED"; break;
				case IsolationLevel.Unspecified: level = string.Empty; break;
				default: throw new ArgumentException("Isolation level " + isolationLevel + " is not supported.");
			}
			using (PgSqlCommand command = new PgSqlCommand("BEGIN" + level, connection))
				command.ExecuteNonQuery();
			// The fields are set only after BEGIN succeeds, so a failed BEGIN leaves the
			// connection's Transaction unchanged.
			this.connection = connection;
			this.isolationLevel = isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel;
			connection.Transaction = this;
		}

		public new PgSqlConnection Connection { get { return connection; } }

		protected override DbConnection DbConnection { get { return connection; } }

		public override IsolationLevel IsolationLevel { get { return isolationLevel; } }

		public override void Commit()
		{
			PgSqlConnection owner = Finish();
			try
			{
				owner.Commit();
			}
			finally
			{
				owner.Transaction = null;
			}
		}

		public override void Rollback()
		{
			PgSqlConnection owner = Finish();
			try
			{
				owner.Rollback();
			}
			finally
			{
				owner.Transaction = null;
			}
		}

		/// <summary>
		/// Because connection is cleared first, a second Commit or Rollback throws NoTransaction,
		/// as does one made after the connection began another transaction. Connection returns null
		/// from then on.
		/// </summary>
		private PgSqlConnection Finish()
		{
			if (connection == null || connection.Transaction != this)
				throw new InvalidOperationException(ErrorMessages.GetString("NoTransaction"));
			PgSqlConnection owner = connection;
			connection = null;
			return owner;
		}

		protected override void Dispose(bool disposing)
		{
			// Rolls back only while this is still the connection's current transaction and the
			// connection is open. After Commit or Rollback, connection is null and nothing is
			// sent.
			if (disposing && connection != null && connection.Transaction == this && connection.State == ConnectionState.Open)
				Rollback();
			base.Dispose(disposing);
		}
	}
}
