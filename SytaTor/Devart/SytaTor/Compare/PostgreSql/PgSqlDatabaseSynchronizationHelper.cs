using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.Compare;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Controllers;
using Devart.SytaTor.DbObjectModels.Controllers.PostgreSql;
using Devart.Shell;
using Devart.SytaTor.PostgreSql;
using Devart.SytaTor.PostgreSql.Metadata;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.PostgreSql.Utils;
using Devart.SytaTor.Compare.PostgreSql.Metadata;
using Devart.SytaTor.Utils;
using Devart.SytaTor.DbObjects.PostgreSql;

namespace Devart.SytaTor.Compare.PostgreSql
{
	/// <summary>
	/// Represents an interface for managing changes in PostgreSQL database (synchronization, modification).
	/// </summary>
	public class PgSqlDatabaseSynchronizationHelper : DatabaseSynchronizationHelper
	{
		IActionProvider actionProvider;
		IDdlProvider ddlStorage;

		public PgSqlDatabaseSynchronizationHelper(IIocContainer container)
			: base(container)
		{
			this.ddlStorage = container.Resolve<IDdlProvider>();
			this.actionProvider = container.Resolve<IActionProvider>();
		}

		#region Overrides of DatabaseSynchronizationHelper

		/// <summary>
		/// This method does nothing in PgSQL scope.
		/// </summary>
		public override string GenerateCreateBackupPath(string path, IOptionGroup options)
		{
			// Backups are not generated for PostgreSQL; callers get an empty path and script.
			return String.Empty;
		}

		/// <summary>
		/// This method does nothing in PgSQL scope.
		/// </summary>
		public override string GenerateBackup(string databaseName, string path, IOptionGroup options, IServerInformation serverInformation)
		{
			return String.Empty;
		}

		/// <summary>
		/// Commit and rollback produce no script text; the generated script carries no transaction
		/// statements of its own.
		/// </summary>
		public override string BeginCommit()
		{
			return string.Empty;
		}

		public override string EndCommit()
		{
			return string.Empty;
		}

		public override string Rollback()
		{
			return String.Empty;
		}

		#endregion

		#region Enable Rules, Triggers, Constraints, Keys

		/// <summary>
		/// Changes the current state of applying rules on the table to enable or disable.
		/// </summary>
		/// <param name="processingObjects">A collection of <see cref="IDbTable"/> whose rules will be processed.</param>
		/// <param name="enable">Determines whether to enable or disable rules.</param>
		/// <param name="options">The additional parameters for generation a SQL script.</param>
		/// <returns>A collection of <see cref="IDbTable"/> and corresponding statements for enabling/disabling rules.</returns>
		public IList<KeyValuePair<IDbTable, IList<string>>> EnableRules(ICollection<IDbTable> processingObjects, bool enable,
			IOptionGroup options, IServerInformation serverInfo)
		{
			// Stays null when no table has rules, so callers must handle a null result rather than
			// an empty list.
			IList<KeyValuePair<IDbTable, IList<string>>> statements = null;
			foreach (IDbTable key in processingObjects)
			{
				// Tables whose model is not a PostgreSQL table model are skipped silently.
				PgSqlTableModel tableModel = key.Model as PgSqlTableModel;
				if (tableModel != null)
				{
					IList<IDbObjectModel> rules = tableModel.Rules;
					if (rules != null && rules.Count > 0)
					{
						if (statements == null)
							statements = new List<KeyValuePair<IDbTable, IList<string>>>();

						IList<string> tableStatements = new List<string>();
						statements.Add(new KeyValuePair<IDbTable, IList<string>>(key, tableStatements));
						foreach (IDbObjectModel rule in rules)
						{
							// Enabling recreates each rule and disabling drops it, so the rule is
							// rebuilt from its model on enable.
							foreach (IScriptAction action in GetActions(rule, enable, options, serverInfo))
							{
								tableStatements.Add(ddlStorage.GenerateDdl(action, options, serverInfo));
							}
						}
					}
				}
			}
			return statements;
		}

		/// <summary>
		/// Changes the current state of applying DML triggers on the table to enable or disable.
		/// </summary>
		/// <param name="processingObjects">A collection of <see cref="IDbTable"/> whose DML triggers will be processed.</param>
		/// <param name="enable">Determines whether to enable or disable DML triggers.</param>
		/// <param name="options">The additional parameters for generation a SQL script.</param>
		/// <returns>A collection of <see cref="IDbTable"/> and corresponding statements for enabling/disabling DML triggers.</returns>
		public override IList<KeyValuePair<IDbTable, IList<string>>> EnableDmlTriggers(ICollection<IDbTable> processingObjects, bool enable,
			IOptionGroup options)
		{
			// Returns null, not an empty list, when no table has triggers.
			IList<KeyValuePair<IDbTable, IList<string>>> statements = null;
			foreach (IDbTable key in processingObjects)
			{
				ITableModel tableModel = key.Model as ITableModel;
				if (tableModel != null && tableModel.Triggers != null && tableModel.Triggers.Count > 0)
				{
					if (statements == null)
						statements = new List<KeyValuePair<IDbTable, IList<string>>>();

					IList<string> tableStatements = new List<string>();
					statements.Add(new KeyValuePair<IDbTable, IList<string>>(key, tableStatements));

					// A view, or a table whose trigger states are mixed, is handled trigger by
					// trigger; otherwise one table-wide statement covers all triggers. Disabling
					// when every trigger is already off also goes per trigger, and then emits
					// nothing for that table.
					bool isView = tableModel.Type == DbObjectType.View;
					bool processEachTrigger;
					if (isView || (enable && tableModel.Triggers.Any(m => !((PgSqlTriggerModel)m).Enabled))
						|| (!enable && tableModel.Triggers.All(m => !((PgSqlTriggerModel)m).Enabled)))
						processEachTrigger = true;
					else
						processEachTrigger = false;

					IList<IScriptAction> actions = new List<IScriptAction>();
					IServerInformation factory = key.ServerInformation;
					if (processEachTrigger)
					{
						foreach (PgSqlTriggerModel trigger in tableModel.Triggers)
						{
							// Triggers that were disabled before synchronization are left alone,
							// so they stay off after enable.
							if (trigger.Enabled)
							{
								if (isView)
								{
									// View triggers cannot be toggled, so they are dropped and
									// recreated instead.
									foreach (IScriptAction triggerAction in GetActions(trigger, enable, options, factory))
										actions.Add(triggerAction);
								}
								else
									actions.Add(actionProvider.GenerateAction(
										enable ? ActionType.EnableDmlTrigger : ActionType.DisableDmlTrigger, trigger, options, factory));
							}
						}
					}
					else
						actions.Add(actionProvider.GenerateAction(enable ? ActionType.EnableDmlTriggers : ActionType.DisableDmlTriggers, tableModel, options, factory));

					foreach (IScriptAction action in actions)
						tableStatements.Add(ddlStorage.GenerateDdl(action, options, factory));
				}
			}
			return statements;
		}

		/// <summary>
		/// Changes the current state of applying Check constraints on the table to enable or disable.
		/// </summary>
		/// <param name="processingObjects">A collection of <see cref="IDbTable"/> whose Check constraints will be processed.</param>
		/// <param name="enable">Determines whether to enable or disable Check constraints.</param>
		/// <param name="options">The additional parameters for generation a SQL script.</param>
		/// <returns>A collection of <see cref="IDbTable"/> and corresponding statements for enabling/disabling Check constraints.</returns>
		public override IDictionary<IDbTable, IList<string>> EnableCheckConstraints(ICollection<IDbTable> processingObjects, bool enable,
			IOptionGroup options)
		{
			// Unlike rules and triggers, this always returns a dictionary, empty when nothing
			// applies.
			IDictionary<IDbTable, IList<string>> statements = new Dictionary<IDbTable, IList<string>>();
			foreach (IDbTable key in processingObjects)
			{
				if (key is IDbView)
					continue;

				// Direct cast: a non-view table whose model is not an ITableModel throws here.
				ITableModel tableModel = (ITableModel)key.Model;
				if (tableModel.Constraints != null && tableModel.Constraints.Count > 0)
				{
					IList<string> tableStatements = new List<string>();
					statements.Add(key, tableStatements);
					foreach (IDbObjectModel constraint in tableModel.Constraints)
					{
						// Only check constraints are toggled; other constraint kinds are left
						// untouched.
						if (constraint is PgSqlCheckConstraintModel)
						{
							IServerInformation serverInformation = key.ServerInformation;
							foreach (IScriptAction action in GetActions(constraint, enable, options, serverInformation))
								tableStatements.Add(ddlStorage.GenerateDdl(action, options, serverInformation));
						}
					}

				}
			}
			return statements;
		}

		/// <summary>
		/// Changes the current disable keys/enable status of the table.
		/// </summary>
		/// <param name="tableKeyColumnsMap">A dictionary of tables and collections of columns to disable/enable keys on the table.</param>
		/// <param name="enable">Determines whether to enable or disable keys/indexes on the table.</param>
		/// <param name="options">The additional parameters for generation a SQL script.</param>
		/// <returns>A dictionary of tables and corresponding enabling/disabling keys/indexes statements.</returns>
		public override IDictionary<IDbTable, IList<string>> EnableKeys(IDictionary<IDbTable, IList<IDbColumn>> tableKeyColumnsMap, bool enable, IOptionGroup options)
		{
			List<IScriptAction> operations = new List<IScriptAction>();
			IDictionary<IDbTable, IList<string>> statements = new Dictionary<IDbTable, IList<string>>();
			IDbIndex index;

			foreach (IDbTable key in tableKeyColumnsMap.Keys)
			{
				if (key is IDbView)
					continue;

				ITableModel tableModel = (ITableModel)key.Model;
				// The list is reused per table, so it must be cleared before collecting that
				// table's actions.
				operations.Clear();

				foreach (IDbObjectModel m in tableModel.Constraints)
				{
					PgSqlUniqueKeyModel uniqueKey = m as PgSqlUniqueKeyModel;
					if (uniqueKey != null)
					{
						IIndexModel targetIndex = uniqueKey.TargetIndex.Object as IIndexModel;
						index = FindIndex(targetIndex, key);
						// A unique key is dropped or recreated only if its index passes
						// CanDisableKey for the key columns given for this table.
						if (DatabaseSynchronizationHelper.CanDisableKey(index, tableKeyColumnsMap[key]))
							operations.AddRange(this.GetActions(uniqueKey, enable, options, key.ServerInformation));
					}
				}

				foreach (IIndexModel iModel in tableModel.Indexes)
				{
					// Indexes backing a key are skipped here because the key loop above already
					// handled them.
					if (iModel.GetReference("Index_RelatedKey") == null && DatabaseSynchronizationHelper.CanDisableKey(FindIndex(iModel, key), tableKeyColumnsMap[key]))
						operations.AddRange(this.GetActions(iModel, enable, options, key.ServerInformation));
				}

				// A table gets an entry only when it has operations; tables with none are absent
				// from the result.
				if (operations.Count > 0)
					statements[key] = new List<string>();

				foreach (IScriptAction action in operations)
					statements[key].Add(ddlStorage.GenerateDdl(action, options, key.ServerInformation));
			}

			return statements;
		}

		#endregion

		#region Overrides of DatabaseSynchronizationHelper

		protected override void GetFKText(IList<string> statements, IDbForeignKey foreignKey, bool enabled, IOptionGroup options)
		{
			IList<IScriptAction> actions = this.GetActions(foreignKey.Model, enabled, options, foreignKey.ServerInformation);
			foreach (IScriptAction t in actions)
				statements.Add(this.ddlStorage.GenerateDdl(t, options, foreignKey.ServerInformation));
		}

		#endregion

		/// <summary>
		/// Maps an index model to the table's index object by reference; throws if the model is not
		/// among the table's indexes.
		/// </summary>
		private IDbIndex FindIndex(IIndexModel indexModel, IDbTable table)
		{
			for (int i = 0; i < table.Indexes.Count; i++)
			{
				if (table.Indexes[i].Model == indexModel)
					return table.Indexes[i] as IDbIndex;
			}

			throw new InvalidOperationException(string.Format("The {0} index not found in {1} table.", indexModel.FullName, table.FullName));
		}

		/// <summary>
		/// Enable means generating create actions and disable means generating drop actions, for
		/// every object kind here.
		/// </summary>
		private IList<IScriptAction> GetActions(IDbObjectModel model, bool enable, IOptionGroup options, IServerInformation serverInformation)
		{
			if (enable)
				return this.actionProvider.GenerateCreateActions(model, options, serverInformation);
			return this.actionProvider.GenerateDropActions(model, options, serverInformation);
		}
	}
}
