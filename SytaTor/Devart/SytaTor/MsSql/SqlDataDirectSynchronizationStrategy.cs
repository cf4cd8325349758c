/*
 * Sends SQL Server synchronization statements straight to the target connection, packing them into
 * groups of at most MaxStatementGroupLength characters. While transactionExecution is set, each
 * flushed group runs through ExecuteStatement, and a failure sets transactionAbort, which stays
 * set until Initialize or Deinitialize. While transactionAbort is set, buffered transaction
 * statements are dropped and the insert, update, delete and key steps are skipped. On
 * CommitTransaction, a ROLLBACK is issued instead of a commit if @@TRANCOUNT shows a transaction
 * is still open. Outside transaction mode, output goes to the base OutStatement.
 */
using System;
using System.Globalization;
using System.Text;

using JallaRel.Data;

using Devart.SytaTor.Compare;
using Devart.SytaTor.Utils;
using Devart.SytaTor.Interfaces;
using System.Collections.Generic;

namespace Devart.SytaTor.MsSql
{
	public class SqlDataDirectSynchronizationStrategy : DataDirectSynchronizationStrategy
	{
		/// <summary>
		/// Equals 2^20 characters. A group that already holds text is flushed when the next
		/// statement would push it past this limit: for example, 1,000,000 buffered plus 60,000
		/// gives 1,060,000, so a new group starts.
		/// </summary>
		internal const int MaxStatementGroupLength = 1048576;

		/// <summary>
		/// Text buffered for the current group. statementsSize holds the summed statement lengths
		/// without line breaks, and statementsObjectName holds the first object name seen in the
		/// group.
		/// </summary>
		private StringBuilder statements = new StringBuilder();
		private int statementsSize;
		private string statementsObjectName;
		/// <summary>
		/// True while output belongs to a transaction; it routes flushed text to ExecuteStatement
		/// instead of the base output.
		/// </summary>
		private bool transactionExecution;
		/// <summary>
		/// Once any executed statement fails, this stays true; only Initialize and Deinitialize
		/// reset it.
		/// </summary>
		private bool transactionAbort;
		/// <summary>
		/// Records whether PreProcessInserts turned IDENTITY_INSERT on, so PostProcessInserts turns
		/// it off for the same table.
		/// </summary>
		private bool IdentityInsert = false;

		public override bool IgnoreAllErrors
		{
			get { return true; }
		}

		public override void Initialize() {
			transactionAbort = false;
			base.Initialize();
		}

		public override void ProcessCustomAction(StatementType statementType)
		{
			switch (statementType)
			{
				case StatementType.BeginTransaction:
					// Transaction mode is entered even after an abort; only the begin statement
					// itself is skipped.
					this.transactionExecution = true;
					if (!transactionAbort)
						base.ProcessCustomAction(statementType);
					break;

				case StatementType.CommitTransaction:
					// Cleared before the @@TRANCOUNT query, so the statements that follow are
					// handled as non-transactional output.
					this.transactionExecution = false;
					// A commit or rollback is sent only when the server reports an open
					// transaction; if no reader comes back, neither is sent.
					System.Data.IDataReader reader = QueryHelper.ExecuteReader(this.ExecutionConnection, "SELECT @@TRANCOUNT", this.TargetConnectionSupport.ServerInformation);
					if (reader != null)
					{
						bool isTransactionStarted = false;
						try
						{
							isTransactionStarted = reader.Read() && reader.GetInt32(0) > 0;
						}
						finally
						{
							if (!reader.IsClosed) {
								reader.Close();
							}
						}

						if (isTransactionStarted)
						{
							if (this.transactionAbort)
							{
								// After a failure, the open transaction is rolled back instead of
								// committed.
								this.OutStatement("ROLLBACK");
							}
							else
							{
								base.ProcessCustomAction(statementType);
							}
						}
					}
					break;

				case StatementType.BatchSeparator:
					this.transactionExecution = false;
					// Returns without calling the base, so the separator produces no output; it
					// only leaves transaction mode.
					return;

				case StatementType.BatchBegin:
					// With ExecuteAsSingleTransaction, the batch-begin output is executed through
					// ExecuteStatement, and the flag is cleared in finally even if the base
					// throws.
					if (this.Options.ExecuteAsSingleTransaction)
					{
						this.transactionExecution = true;
					}

					try
					{
						base.ProcessCustomAction(statementType);
					}
					finally
					{
						if (this.Options.ExecuteAsSingleTransaction)
						{
							this.transactionExecution = false;
						}
					}
					break;

				default:
					if (!transactionAbort)
						base.ProcessCustomAction(statementType);
					break;
			}
		}

		public override void SetSessionOptions()
		{
			ICollection<string> statements = SynchronizationHelper.SetServerOptions(this.Options);
			foreach (string statement in statements)
			{
				// Each option statement gets its own group, so EndStatementGroup flushes it as a
				// separate unit instead of joining it with the others.
				this.BeginStatementGroup();
				OutStatement(statement);
				this.EndStatementGroup();
			}
		}

		public override void Deinitialize()
		{
			if (this.Options.ExecuteAsSingleTransaction)
			{
				// SET NOEXEC OFF lets the session execute statements again after a
				// single-transaction run.
				this.OutStatement("SET NOEXEC OFF");
			}

			transactionAbort = false;
			base.Deinitialize();
		}

		public override void ProcessInserts(string targetName, DataComparisonObject processingObject)
		{
			// Once a transaction has failed, this override and the following ones skip the data
			// and key changes.
			if (!this.transactionAbort)
			{
				base.ProcessInserts(targetName, processingObject);
			}
		}

		public override void ProcessUpdates(string targetName, DataComparisonObject processingObject)
		{
			if (!this.transactionAbort)
			{
				base.ProcessUpdates(targetName, processingObject);
			}
		}

		public override void ProcessDeletes(string targetName, DataComparisonObject processingObject)
		{
			if (!this.transactionAbort)
			{
				base.ProcessDeletes(targetName, processingObject);
			}
		}

		public override void ProcessForeignKeys(IList<IDbTable> processingObjects, bool enable)
		{
			if (!this.transactionAbort)
			{
				base.ProcessForeignKeys(processingObjects, enable);
			}
		}

		public override void ProcessObjectKeys(DataComparisonObject processingObject, bool enable)
		{
			if (!this.transactionAbort)
			{
				base.ProcessObjectKeys(processingObject, enable);
			}
		}

		protected override void PreProcessInserts(string targetName, DataComparisonObject processingObject, List<IDbColumn> targetColumns)
		{
			// Only tables whose target columns include an identity column get IDENTITY_INSERT ON;
			// the check casts every column to SqlColumn.
			IdentityInsert = processingObject.Target.ObjectType == "Table" && SqlDataFileSynchronizationStrategy.HasIdentityColumn(targetColumns);
			if (IdentityInsert)
			{
				this.OutStatement(String.Format(CultureInfo.InvariantCulture, "SET IDENTITY_INSERT {0} ON", targetName));
			}

			base.PreProcessInserts(targetName, processingObject, targetColumns);
		}

		protected override void PostProcessInserts(string targetName, DataComparisonObject processingObject, List<IDbColumn> targetColumns)
		{
			base.PostProcessInserts(targetName, processingObject, targetColumns);

			if (IdentityInsert)
			{
				this.OutStatement(String.Format(CultureInfo.InvariantCulture, "SET IDENTITY_INSERT {0} OFF", targetName));
			}
		}

		protected override void OutStatement(string statement, string objectName)
		{
			if (this.IsStatementGroupStarted)
			{
				// The statementsSize > 0 test lets a single statement longer than the limit into
				// an empty group, instead of flushing again and again.
				if (this.statementsSize > 0 && this.statementsSize + statement.Length > MaxStatementGroupLength)
				{
					this.EndStatementGroup();
					this.BeginStatementGroup();
				}
			}

			// The group state is read again after a possible flush.
			if (this.IsStatementGroupStarted)
			{
				if (this.statementsObjectName == null)
				{
					this.statementsObjectName = objectName;
				}

				// In transaction mode, statements are dropped after an abort, so a failed
				// transaction executes no further buffered text.
				if (this.transactionExecution)
				{
					if (!this.transactionAbort)
					{
						this.statements.AppendLine(statement);
						this.statementsSize += statement.Length;
					}
				}
				else
				{
					this.statements.AppendLine(statement);
					this.statementsSize += statement.Length;
				}
			}
			else
			{
				// Without an open group, each statement is passed on at once.
				AppendStatement(statement, objectName);
			}
		}

		protected override void EndStatementGroup()
		{
			if (this.IsStatementGroupStarted)
			{
				// An empty group produces no output. Otherwise the buffer is sent as one block
				// under the first object name, and all three buffer fields are reset.
				if (this.statements.Length > 0)
				{
					AppendStatement(this.statements.ToString(), this.statementsObjectName);
					this.statements.Length = 0;
					this.statementsObjectName = null;
					this.statementsSize = 0;
				}
			}
			base.EndStatementGroup();
		}

		private void AppendStatement(string statement, string objectName)
		{
			if (this.transactionExecution)
			{
				// The |= keeps transactionAbort true once it is set; a later success does not
				// clear it.
				this.transactionAbort |= !this.ExecuteStatement(statement, objectName);
			}
			else
			{
				base.OutStatement(statement, objectName);
			}
		}
	}
}
