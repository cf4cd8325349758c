using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Devart.Data.PostgreSql;
using Devart.Shell;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Changes the target of a compared data comparison to match its source: per compared
	/// object, the rows only in the target are deleted, the different rows updated and the rows
	/// only in the source inserted (each kind when the comparison options check it), found by
	/// their key. The statements come from the provider's DML generator and go to the
	/// strategy SynchronizeType names: run on the target, or written as a script (to the file
	/// SynchronizationFileName, or kept as ScriptText for the SQL editor). The target's DML
	/// triggers, check constraints and keys are turned off around the changes when the options
	/// ask for it.
	/// </summary>
	public abstract class DataSynchronization : IStorageSynchronization
	{
		private readonly IIocContainer container;
		private readonly Dictionary<IDbTable, IList<IDbColumn>> targetTablesKeyColumnsMap = new Dictionary<IDbTable, IList<IDbColumn>>();
		private StringWriter editorScript;

		protected DataSynchronization(IIocContainer container)
		{
			this.container = container;
		}

		protected IIocContainer Container
		{
			get { return container; }
		}

		/// <summary>
		/// The compared comparison whose target is changed.
		/// </summary>
		public DataComparison Comparison { get; set; }

		/// <summary>
		/// The synchronization options.
		/// </summary>
		public IOptionGroup Options { get; set; }

		public IMetadataProvider SourceProvider
		{
			get { return Comparison.SourceProvider; }
		}

		public IMetadataProvider TargetProvider
		{
			get { return Comparison.TargetProvider; }
		}

		public bool SourceToTargetDirection
		{
			get { return true; }
		}

		public bool TargetEnabledTriggers { get; set; }

		public int TargetDdlTriggersCount { get; set; }

		/// <summary>
		/// The script, when it was written for the SQL editor.
		/// </summary>
		public string ScriptText
		{
			get { return editorScript != null ? editorScript.ToString() : null; }
		}

		protected DataSynchronizationStrategy SynchronizationStrategy { get; private set; }

		/// <summary>
		/// The target tables changed, each with the columns its rows are found by.
		/// </summary>
		protected IDictionary<IDbTable, IList<IDbColumn>> TargetTablesKeyColumnsMap
		{
			get { return targetTablesKeyColumnsMap; }
		}

		bool IsOn(IOptionGroup options, string name)
		{
			return options != null && options.IsOptionSupported(name) && Convert.ToBoolean(options.GetValue(name), CultureInfo.InvariantCulture);
		}

		protected virtual bool NeedDisableOrDropObject
		{
			get { return IsOn(Options, "DisableDmlTriggers") || IsOn(Options, "DropCheckConstraints") || IsOn(Options, "DisableForeignKeys") || IsOn(Options, "DropKeys"); }
		}

		protected virtual void DisableObjects(IList<IDbTable> targetTables)
		{
			if (IsOn(Options, "DisableDmlTriggers"))
				SynchronizationStrategy.DisableObjects("Trigger", TargetTablesKeyColumnsMap);
			if (IsOn(Options, "DropCheckConstraints"))
				SynchronizationStrategy.DisableObjects("CheckConstraint", TargetTablesKeyColumnsMap);
			if (IsOn(Options, "DisableForeignKeys"))
				SynchronizationStrategy.DisableObjects("ForeignKey", TargetTablesKeyColumnsMap);
			if (IsOn(Options, "DropKeys"))
				SynchronizationStrategy.DisableObjects("Primary", TargetTablesKeyColumnsMap);
		}

		protected virtual void EnableObjects(IList<IDbTable> targetTables)
		{
			if (IsOn(Options, "DropKeys"))
				SynchronizationStrategy.EnableObjects("Primary", TargetTablesKeyColumnsMap);
			if (IsOn(Options, "DisableForeignKeys"))
				SynchronizationStrategy.EnableObjects("ForeignKey", TargetTablesKeyColumnsMap);
			if (IsOn(Options, "DropCheckConstraints"))
				SynchronizationStrategy.EnableObjects("CheckConstraint", TargetTablesKeyColumnsMap);
			if (IsOn(Options, "DisableDmlTriggers"))
				SynchronizationStrategy.EnableObjects("Trigger", TargetTablesKeyColumnsMap);
		}

		/// <summary>
		/// Makes the strategy and the plan: per target table, its name, the number of rows it
		/// changes and the statements that change them.
		/// </summary>
		public virtual void InitializeSyncPlan(IList<Tuple<string, int, IList<string>>> actionPlan)
		{
			int type = Convert.ToInt32(Options.GetValue("SynchronizeType"), CultureInfo.InvariantCulture);
			if (type == DataSynchronizationOptionGroup.SynchronizeToDatabase)
			{
				DataDirectSynchronizationStrategy direct = container.Resolve<DataDirectSynchronizationStrategy>();
				direct.TargetDatabase = ((DatabaseMetadataProvider)TargetProvider).SchemaName;
				SynchronizationStrategy = direct;
			}
			else
			{
				DataFileSynchronizationStrategy file = container.Resolve<DataFileSynchronizationStrategy>();
				editorScript = type == DataSynchronizationOptionGroup.SynchronizeToEditor ? new StringWriter(CultureInfo.InvariantCulture) : null;
				file.Writer = editorScript;
				SynchronizationStrategy = file;
			}
			SynchronizationStrategy.Options = Options;
			SynchronizationStrategy.SynchronizationHelper = container.IsRegistered<DatabaseSynchronizationHelper>() ? container.Resolve<DatabaseSynchronizationHelper>() : null;

			targetTablesKeyColumnsMap.Clear();
			IDmlGenerator generator = container.Resolve<IDmlGenerator>();
			foreach (DataComparisonObject comparisonObject in Comparison.Result.ComparisonObjects.Where(o => o.IsCompared && !o.IsExcluded))
			{
				IList<string> statements = GenerateStatements(comparisonObject, generator);
				if (statements.Count == 0)
					continue;
				targetTablesKeyColumnsMap[comparisonObject.Target] = comparisonObject.KeyColumns.Select(c => c.Target).ToList();
				actionPlan.Add(Tuple.Create(comparisonObject.Target.Model.ModelName.ValidFullName, statements.Count, statements));
			}
		}

		/// <summary>
		/// Runs the plan through the strategy; after a failure the strategy is ended unsuccessful
		/// and the error passed on.
		/// </summary>
		public void Synchronize()
		{
			List<Tuple<string, int, IList<string>>> plan = new List<Tuple<string, int, IList<string>>>();
			InitializeSyncPlan(plan);
			SynchronizationStrategy.Initialize(container.IsRegistered<IDataSerializer>() ? container.Resolve<IDataSerializer>() : null);
			List<IDbTable> targetTables = targetTablesKeyColumnsMap.Keys.ToList();
			SynchronizationStrategy.Begin();
			bool success = false;
			try
			{
				SynchronizationStrategy.ProcessCustomAction(StatementType.BeginTransaction);
				if (NeedDisableOrDropObject)
					DisableObjects(targetTables);
				bool comments = !IsOn(Options, "ExcludeComments");
				foreach (Tuple<string, int, IList<string>> action in plan)
				{
					if (comments)
						SynchronizationStrategy.WriteComment(action.Item1);
					foreach (string statement in action.Item3)
						SynchronizationStrategy.WriteStatement(statement, false);
				}
				if (NeedDisableOrDropObject)
					EnableObjects(targetTables);
				SynchronizationStrategy.ProcessCustomAction(StatementType.CommitTransaction);
				success = true;
			}
			finally
			{
				SynchronizationStrategy.End(success);
			}
		}

		IList<string> GenerateStatements(DataComparisonObject comparisonObject, IDmlGenerator generator)
		{
			IOptionGroup compareOptions = Comparison.Options;
			generator.Options = compareOptions;
			DmlParameters parameters = new DmlParameters
			{
				ObjectFullName = comparisonObject.Target.Model.ModelName.ValidFullName,
				ObjectColumnsCount = 0,
				ServerInformation = TargetProvider.ServerInformation
			};
			int keys = comparisonObject.KeyColumns.Count;
			List<string> statements = new List<string>();
			if (compareOptions == null || IsOn(compareOptions, "CheckOnlyInTarget"))
				foreach (Record record in comparisonObject.OnlyInTargetRecords)
					statements.Add(generator.GenerateDelete(parameters, Columns(comparisonObject, record, 0, keys, true)));
			if (compareOptions == null || IsOn(compareOptions, "CheckDifferent"))
				foreach (KeyValuePair<Record, Record> pair in comparisonObject.DifferentRecords)
				{
					List<DmlColumnInfo> columns = Columns(comparisonObject, pair.Key, keys, comparisonObject.CompareColumns.Count, false);
					columns.AddRange(Columns(comparisonObject, pair.Value, 0, keys, true));
					statements.Add(generator.GenerateUpdate(parameters, columns));
				}
			if (compareOptions == null || IsOn(compareOptions, "CheckOnlyInSource"))
				foreach (Record record in comparisonObject.OnlyInSourceRecords)
					statements.Add(generator.GenerateInsert(parameters, Columns(comparisonObject, record, 0, comparisonObject.CompareColumns.Count, false)));
			return statements.Where(s => !string.IsNullOrEmpty(s)).ToList();
		}

		/// <summary>
		/// The target columns from..to of the record, with its values as the generator writes
		/// them: the stored values of a source record that has them beside its compared ones.
		/// </summary>
		static List<DmlColumnInfo> Columns(DataComparisonObject comparisonObject, Record record, int from, int to, bool conditional)
		{
			List<DmlColumnInfo> columns = new List<DmlColumnInfo>();
			int count = comparisonObject.CompareColumns.Count, keys = comparisonObject.KeyColumns.Count;
			for (int i = from; i < to; i++)
			{
				int value = i >= keys && record.Values.Length > count ? i + count - keys : i;
				columns.Add(ColumnInfo(comparisonObject.CompareColumns[i].Target, Value(record.Values[value], comparisonObject.FieldTypes != null ? comparisonObject.FieldTypes[value] : null), conditional));
			}
			return columns;
		}

		/// <summary>
		/// The column as the DML generator writes it: its name, its type (with "[]" for an
		/// array), precision and scale, and the value.
		/// </summary>
		internal static DmlColumnInfo ColumnInfo(IDbColumn dbColumn, object value, bool conditional)
		{
			IColumnModel model = (IColumnModel)dbColumn.Model;
			IDataTypeModel type = model.DataType != null ? model.DataType.Object : null;
			DmlColumnInfo column = new DmlColumnInfo(model.Name, type != null ? type.Name + (type.IsArray ? "[]" : string.Empty) : null, value, conditional);
			column.IsSelectable = true;
			if (type != null)
			{
				column.ColumnPrecision = type.Precision;
				column.ColumnScale = type.Scale;
			}
			return column;
		}

		/// <summary>
		/// A value as read for the comparison, back in the type the generator writes: a large
		/// value of any type but binary (text, an array, a bit string) from the UTF-16 bytes of its
		/// text, a date and time as the provider's time stamp.
		/// </summary>
		static object Value(object value, Type fieldType)
		{
			if (value is byte[] && fieldType != typeof(byte[]))
				return Encoding.Unicode.GetString((byte[])value);
			if (value is DateTime)
				return new PgSqlTimeStamp((DateTime)value);
			return value;
		}
	}
}
