/*
 * Writes SQL Server synchronization statements to a script and closes each statement group with a
 * GO batch separator. Between BeginTransaction and CommitTransaction, each group end also adds a
 * check that rolls back and sets NOEXEC ON when an error occurred or no transaction is open. After
 * that check fires, the rest of the script is compiled but not run, and Deinitialize turns NOEXEC
 * off again for single-transaction scripts. A group is split when its text would exceed the direct
 * strategy's length limit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Devart.SytaTor.Compare;
using Devart.SytaTor.DbObjects.Sql;
using Devart.SytaTor.Utils;
using Devart.Shell;
using Devart.SytaTor.Interfaces;

namespace Devart.SytaTor.MsSql
{
	public class SqlDataFileSynchronizationStrategy : DataFileSynchronizationStrategy
	{
		/// <summary>
		/// True between BeginTransaction and CommitTransaction; it makes EndStatementGroup add the
		/// rollback check.
		/// </summary>
		private bool commit;
		/// <summary>
		/// Characters written in the current group, not counting batch separators.
		/// </summary>
		private int statementsSize;
		/// <summary>
		/// Set only while AppendBatchSeparator writes GO. That GO then neither adds to the size nor
		/// triggers a group split that would call EndStatementGroup again.
		/// </summary>
		private bool statementsSeparator;
		private bool identityInsert = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlDataFileSynchronizationStrategy"/> class.
		/// </summary>
		public SqlDataFileSynchronizationStrategy() : base()
		{
		}

		public override bool IgnoreAllErrors
		{
			get { return true; }
		}

		public override void ProcessCustomAction(StatementType statementType)
		{
			switch (statementType)
			{
				case StatementType.BeginTransaction:
					commit = true;
					base.ProcessCustomAction(statementType);
					break;

				case StatementType.CommitTransaction:
					commit = false;
					base.ProcessCustomAction(statementType);
					break;

				case StatementType.BatchBegin:
					// The base batch-begin output gets its own group and therefore its own GO.
					// With a single transaction, an error check follows, so a failure stops
					// execution of the rest of the script.
					this.BeginStatementGroup();
					base.ProcessCustomAction(statementType);
					this.EndStatementGroup();
					if (Options.ExecuteAsSingleTransaction)
					{
						OutStatement("IF @@ERROR <> 0 SET NOEXEC ON");
					}
					break;

				default:
					base.ProcessCustomAction(statementType);
					break;
			}
		}

		public override void SetSessionOptions()
		{
			ICollection<string> statements = SynchronizationHelper.SetServerOptions(this.Options);
			foreach (string statement in statements)
			{
				OutStatement(statement);
			}

			// The options are followed by GO, so they run in their own batch.
			AppendBatchSeparator();
		}

		public override void Deinitialize()
		{
			if (Options.ExecuteAsSingleTransaction)
			{
				// A blank line, SET NOEXEC OFF and GO end the script, so the session runs
				// statements again after an earlier NOEXEC ON.
				OutStatement(string.Empty);
				OutStatement("SET NOEXEC OFF");
				AppendBatchSeparator();
			}

			base.Deinitialize();
		}

		internal static bool HasIdentityColumn(List<IDbColumn> columns)
		{
			// An empty list gives false; every column must be a SqlColumn, or the cast throws.
			for (int i = 0; i < columns.Count; i++)
			{
				if (((SqlColumn)columns[i]).IsIdentity)
				{
					return true;
				}
			}

			return false;
		}

		protected override void PreProcessInserts(string targetName, DataComparisonObject processingObject, List<IDbColumn> targetColumns)
		{
			// Kept in a field so that PostProcessInserts turns IDENTITY_INSERT off only when it
			// was turned on.
			identityInsert = processingObject.Target.ObjectType == "Table" && HasIdentityColumn(targetColumns);
			if (identityInsert)
			{
				this.OutStatement(String.Format(CultureInfo.InvariantCulture, "SET IDENTITY_INSERT {0} ON", targetName));
			}

			base.PreProcessInserts(targetName, processingObject, targetColumns);
		}

		protected override void PostProcessInserts(string targetName, DataComparisonObject processingObject, List<IDbColumn> targetColumns)
		{
			base.PostProcessInserts(targetName, processingObject, targetColumns);

			if (identityInsert)
			{
				this.OutStatement(String.Format(CultureInfo.InvariantCulture, "SET IDENTITY_INSERT {0} OFF", targetName));
			}
		}


		protected override void OutStatement(string statement, string objectName)
		{
			if (IsStatementGroupStarted && !statementsSeparator)
			{
				// Uses the same limit and the same empty-group exception as the direct strategy;
				// the size grows by each statement's length.
				if (this.statementsSize > 0 && this.statementsSize + statement.Length > SqlDataDirectSynchronizationStrategy.MaxStatementGroupLength)
				{
					this.EndStatementGroup();
					this.BeginStatementGroup();
				}

				this.statementsSize += statement.Length;
			}

			base.OutStatement(statement, objectName);
		}

		protected override void EndStatementGroup()
		{
			if (IsStatementGroupStarted)
			{
				this.statementsSize = 0;
				// GO is written before the base ends the group. With commit set, the check after
				// it stops later batches if this one failed or no transaction is open.
				AppendBatchSeparator();
				if (commit)
				{
					OutStatement("IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END");
				}
			}
			base.EndStatementGroup();
		}

		private void AppendBatchSeparator()
		{
			try
			{
				statementsSeparator = true;
				OutStatement("GO");
			}
			finally
			{
				statementsSeparator = false;
			}
		}
	}
}
