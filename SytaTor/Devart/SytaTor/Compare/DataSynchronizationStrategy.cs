using System;
using System.Collections.Generic;
using System.Globalization;
using Devart.Shell;
using Devart.SytaTor.Compare.Cache;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Where a data synchronization's statements go. The synchronization begins it, hands it
	/// comments and statements (and marks such as the transaction's begin and commit), has it
	/// turn target objects off and back on through the provider's synchronization helper, and
	/// ends it.
	/// </summary>
	public abstract class DataSynchronizationStrategy : IDataSynchronizationStrategy
	{
		private readonly IIocContainer container;

		protected DataSynchronizationStrategy(IIocContainer container)
		{
			this.container = container;
		}

		protected IIocContainer Container
		{
			get { return container; }
		}

		public IOptionGroup Options { get; set; }

		public DatabaseSynchronizationHelper SynchronizationHelper { get; set; }

		public IDataConnectionSupport SourceConnectionSupport { get; set; }

		public IDataConnectionSupport TargetConnectionSupport { get; set; }

		protected IDataSerializer Serializer { get; private set; }

		public virtual void Initialize(IDataSerializer documentSerializer)
		{
			Serializer = documentSerializer;
		}

		public abstract void Begin();

		/// <summary>
		/// Ends the output; success false after a failure.
		/// </summary>
		public abstract void End(bool success);

		public abstract void WriteComment(string text);

		/// <summary>
		/// Writes a statement; with ignoreErrors its failure does not stop the synchronization.
		/// </summary>
		public abstract void WriteStatement(string statement, bool ignoreErrors);

		/// <summary>
		/// The transaction's begin and commit are the helper's statements, when it has any.
		/// </summary>
		public virtual void ProcessCustomAction(StatementType actionType)
		{
			string text = null;
			if (actionType == StatementType.BeginTransaction && SynchronizationHelper != null)
				text = SynchronizationHelper.BeginCommit();
			else if (actionType == StatementType.CommitTransaction && SynchronizationHelper != null)
				text = SynchronizationHelper.EndCommit();
			if (!string.IsNullOrEmpty(text))
				WriteStatement(text, false);
		}

		public virtual void DisableObjects(string objectType, IDictionary<IDbTable, IList<IDbColumn>> tableKeyColumnsMap)
		{
			ProcessObjects(objectType, tableKeyColumnsMap, false);
		}

		public virtual void EnableObjects(string objectType, IDictionary<IDbTable, IList<IDbColumn>> tableKeyColumnsMap)
		{
			ProcessObjects(objectType, tableKeyColumnsMap, true);
		}

		void ProcessObjects(string objectType, IDictionary<IDbTable, IList<IDbColumn>> tableKeyColumnsMap, bool enable)
		{
			if (SynchronizationHelper == null)
				return;
			switch (objectType)
			{
				case "Trigger":
					WriteProcessedStatements(SynchronizationHelper.EnableDmlTriggers(tableKeyColumnsMap.Keys, enable, Options), false,
						(key, name) => string.Format(CultureInfo.CurrentCulture, enable ? CompareSR.ScriptEnablingDmlTriggers : CompareSR.ScriptDisablingDmlTriggers, name));
					break;
				case "CheckConstraint":
					WriteProcessedStatements(SynchronizationHelper.EnableCheckConstraints(tableKeyColumnsMap.Keys, enable, Options), false, (key, name) => name);
					break;
				case "ForeignKey":
					WriteProcessedStatements(SynchronizationHelper.EnableForeignKeys(tableKeyColumnsMap.Keys, enable, Options), false, (key, name) => name);
					break;
				case "Primary":
					WriteProcessedStatements(SynchronizationHelper.EnableKeys(tableKeyColumnsMap, enable, Options), false, (key, name) => name);
					break;
			}
		}

		/// <summary>
		/// Writes each table's statements after a comment the delegate makes from the table and
		/// its name; no statements (null) write nothing.
		/// </summary>
		public void WriteProcessedStatements(IEnumerable<KeyValuePair<IDbTable, IList<string>>> statements, bool ignoreErrors, Func<IDbObject, string, string> getComment)
		{
			if (statements == null)
				return;
			foreach (KeyValuePair<IDbTable, IList<string>> pair in statements)
			{
				if (pair.Value.Count == 0)
					continue;
				if (!Convert.ToBoolean(Options.IsOptionSupported("ExcludeComments") && (bool)Options.GetValue("ExcludeComments")))
					WriteComment(getComment(pair.Key, pair.Key.Model.ModelName.ValidFullName));
				foreach (string statement in pair.Value)
					if (!string.IsNullOrEmpty(statement))
						WriteStatement(statement, ignoreErrors);
			}
		}
	}
}
