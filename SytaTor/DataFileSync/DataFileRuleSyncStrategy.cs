/*
 * File-based synchronization strategy that scripts table rules itself, filters object types on
 * Amazon Redshift targets and adjusts custom actions. Initialize creates the filter and zeroes
 * DeleteCriteriaLength, and it must precede EnableObjects and DisableObjects. ProcessCustomAction
 * sets a flag when a block of custom delete statements starts and clears it when the block ends.
 * It drops cross-provider commit actions and passes every other action to the base.
 */
using System.Collections.Generic;
using System.Globalization;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor;
using Devart.SytaTor.PostgreSql;
using Devart.SytaTor.PostgreSql.Metadata;
using Devart.Shell;
using RedshiftFilter;

namespace DataFileSync
{
	internal class DataFileRuleSyncStrategy : DataFileSynchronizationStrategy
	{
		bool deletesPresent;
		RedshiftRuleFilter safeModeController;

		public DataFileRuleSyncStrategy(IIocContainer container)
			: base(container)
		{}

		public override void Initialize(IDataSerializer documentSerializer)
		{
			base.Initialize(documentSerializer);
			// Assigned after base initialization, so zero overrides any value the base Initialize
			// set.
			DeleteCriteriaLength = 0;
			safeModeController = new RedshiftRuleFilter(this);
		}


		public override void ProcessCustomAction(StatementType actionType)
		{
			switch (actionType)
			{
				// The flag is changed before the base call, so it already holds the new state
				// while the base handles the action.
				case StatementType.DeleteCustomStatementsStart:
					deletesPresent = true;
					base.ProcessCustomAction(actionType);
					break;
				case StatementType.DeleteCustomStatementsEnd:
					deletesPresent = false;
					base.ProcessCustomAction(actionType);
					break;
				// Cross-provider commit actions stop here: the base never receives them.
				case StatementType.CommitCrossProviderStatement:
					break;
				default:
					base.ProcessCustomAction(actionType);
					break;
			}
		}

		public override void EnableObjects(string objectType, IDictionary<IDbTable, IList<IDbColumn>> tableKeyColumnsMap)
		{
			if (!safeModeController.IsObjectSupported(objectType))
				return;

			if (objectType == "Rule")
			{
				// Rules belong to a table, so only the dictionary keys are passed and the column
				// lists are not used.
				this.EnableTableRules(tableKeyColumnsMap.Keys, true);
				return;
			}

			base.EnableObjects(objectType, tableKeyColumnsMap);
		}

		public override void DisableObjects(string objectType, IDictionary<IDbTable, IList<IDbColumn>> tableKeyColumnsMap)
		{
			if (!safeModeController.IsObjectSupported(objectType))
				return;

			if (objectType == "Rule")
			{
				this.EnableTableRules(tableKeyColumnsMap.Keys, false);
				return;
			}

			base.DisableObjects(objectType, tableKeyColumnsMap);
		}

		void EnableTableRules(ICollection<IDbTable> processingObjects, bool enable)
		{
			var statements = ((PgSqlDatabaseSynchronizationHelper)this.SynchronizationHelper).EnableRules(processingObjects, enable, this.Options, this.TargetConnectionSupport.ServerInformation);
			// The same enable flag chooses both the statements (create or drop) and the
			// rule-specific message that is formatted with each object's name.
			this.WriteProcessedStatements(statements, false, delegate(IDbObject key, string objectName)
			{
				return string.Format(CultureInfo.CurrentCulture, enable ? PgSqlCompareSR.ScriptEnablingRules : PgSqlCompareSR.ScriptDisablingRules, objectName);
			});
		}
	}
}
