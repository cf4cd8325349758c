/*
 * Synchronization strategy that enables and disables table rules itself and passes every other
 * object type to the base strategy. Initialize must run before EnableObjects or DisableObjects,
 * because it creates the filter that both methods consult first. On an Amazon Redshift target,
 * that filter makes both methods return without doing anything for rules, triggers, foreign and
 * primary keys and check constraints. For rules, the PostgreSQL synchronization helper builds
 * statements for each table, and those statements are written with a message formatted per object.
 */
using System.Collections.Generic;
using System.Globalization;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.PostgreSql;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Controllers;
using Devart.SytaTor.DbObjectModels.Controllers.PostgreSql;
using Devart.SytaTor.PostgreSql;
using Devart.SytaTor.PostgreSql.Metadata;
using Devart.SytaTor.Compare.Cache.Formatters;
using System.Data;
using Devart.SytaTor.PostgreSql.Utils;
using System.Runtime;
using Devart.SytaTor.Compare.Cache.Validation;
using Devart.SytaTor.DbObjects.PostgreSql.Metadata;
using Devart.Shell;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjects.PostgreSql;
using Devart.SytaTor.Utils;
using RedshiftFilter;

namespace DataDirectSync
{
	internal class DataDirectRuleSyncStrategy : DataDirectSynchronizationStrategy
	{
		/// <summary>
		/// Created in Initialize and null until then, so EnableObjects and DisableObjects need
		/// Initialize to have run first.
		/// </summary>
		RedshiftRuleFilter safeModeController;

		public DataDirectRuleSyncStrategy(IIocContainer container) : base(container)
		{}

		public override void Initialize(IDataSerializer documentSerializer)
		{
			base.Initialize(documentSerializer);
			// The filter reads the target server information once, here; later calls reuse its
			// stored result.
			safeModeController = new RedshiftRuleFilter(this);
		}

		public override void EnableObjects(string objectType, IDictionary<IDbTable, IList<IDbColumn>> tableKeyColumnsMap)
		{
			if (!safeModeController.IsObjectSupported(objectType))
				return;

			if (objectType == "Rule")
			{
				// Rules belong to a table, so only the dictionary keys are passed and the column
				// lists are not used.
				this.ProcessTableRules(tableKeyColumnsMap.Keys, true);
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
				this.ProcessTableRules(tableKeyColumnsMap.Keys, false);
				return;
			}

			base.DisableObjects(objectType, tableKeyColumnsMap);
		}

		void ProcessTableRules(ICollection<IDbTable> processingObjects, bool enable)
		{
			// The cast expects the PostgreSQL helper. EnableRules returns null when no table has
			// rules; otherwise it pairs each table that has rules with create scripts when
			// enabling or drop scripts when disabling.
			var statements = ((PgSqlDatabaseSynchronizationHelper)this.SynchronizationHelper).EnableRules(processingObjects, enable, this.Options, this.TargetConnectionSupport.ServerInformation);
			// The delegate picks the enabling or disabling message from the captured flag and
			// formats it with the object's name.
			this.WriteProcessedStatements(statements, true, delegate(IDbObject key, string objectName)
				{
					return string.Format(CultureInfo.CurrentCulture, enable ? CompareSR.ScriptEnablingDmlTriggers : CompareSR.ScriptDisablingDmlTriggers, objectName);
				});
		}
	}
}
