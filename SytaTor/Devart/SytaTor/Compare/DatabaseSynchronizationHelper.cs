using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The SQL a provider's synchronization writes around its data changes: the backup before
	/// it, the transaction, and the statements that turn the target tables' DML triggers, check
	/// constraints, foreign keys and keys off and back on. A provider that writes none of them keeps the
	/// defaults, which give no statements.
	/// </summary>
	public abstract class DatabaseSynchronizationHelper
	{
		private readonly IIocContainer container;

		protected DatabaseSynchronizationHelper(IIocContainer container)
		{
			this.container = container;
		}

		protected IIocContainer Container
		{
			get { return container; }
		}

		public virtual string GenerateCreateBackupPath(string path, IOptionGroup options)
		{
			return string.Empty;
		}

		public virtual string GenerateBackup(string databaseName, string path, IOptionGroup options, IServerInformation serverInformation)
		{
			return string.Empty;
		}

		public virtual string BeginCommit()
		{
			return string.Empty;
		}

		public virtual string EndCommit()
		{
			return string.Empty;
		}

		public virtual string Rollback()
		{
			return string.Empty;
		}

		/// <summary>
		/// The statements per table that turn its DML triggers off or on; null for none.
		/// </summary>
		public virtual IList<KeyValuePair<IDbTable, IList<string>>> EnableDmlTriggers(ICollection<IDbTable> processingObjects, bool enable, IOptionGroup options)
		{
			return null;
		}

		public virtual IDictionary<IDbTable, IList<string>> EnableCheckConstraints(ICollection<IDbTable> processingObjects, bool enable, IOptionGroup options)
		{
			return new Dictionary<IDbTable, IList<string>>();
		}

		/// <summary>
		/// The statements per table that drop or recreate its keys and indexes, all but those
		/// the synchronization finds rows by (tableKeyColumnsMap).
		/// </summary>
		public virtual IDictionary<IDbTable, IList<string>> EnableKeys(IDictionary<IDbTable, IList<IDbColumn>> tableKeyColumnsMap, bool enable, IOptionGroup options)
		{
			return new Dictionary<IDbTable, IList<string>>();
		}

		/// <summary>
		/// The statements per table that drop or recreate its foreign keys; tables without any
		/// are left out.
		/// </summary>
		public virtual IDictionary<IDbTable, IList<string>> EnableForeignKeys(ICollection<IDbTable> processingObjects, bool enable, IOptionGroup options)
		{
			IDictionary<IDbTable, IList<string>> statements = new Dictionary<IDbTable, IList<string>>();
			foreach (IDbTable table in processingObjects)
			{
				IList<string> tableStatements = new List<string>();
				foreach (IDbForeignKey foreignKey in table.ForeignKeys)
					GetFKText(tableStatements, foreignKey, enable, options);
				if (tableStatements.Count > 0)
					statements.Add(table, tableStatements);
			}
			return statements;
		}

		/// <summary>
		/// Adds the statements that drop (enabled false) or recreate a foreign key; a provider
		/// that writes none adds nothing.
		/// </summary>
		protected virtual void GetFKText(IList<string> statements, IDbForeignKey foreignKey, bool enabled, IOptionGroup options)
		{
		}

		/// <summary>
		/// Whether an index may be dropped during the synchronization: not when it covers just
		/// the key columns the synchronization finds the table's rows by.
		/// </summary>
		public static bool CanDisableKey(IDbIndex index, IList<IDbColumn> keyColumns)
		{
			if (index == null)
				return false;
			if (keyColumns == null || keyColumns.Count == 0)
				return true;
			return index.Columns.Count != keyColumns.Count || !keyColumns.All(k => index.Columns.Any(c => c.Name == k.Name));
		}
	}
}
