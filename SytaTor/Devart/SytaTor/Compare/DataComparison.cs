using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Xml;
using Devart.Shell;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjects;
using JallaRel.Data;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A comparison of the data of two databases: the provider's describer describes both, the
	/// mapper pairs their tables and columns, and each pair with a key is compared row by row:
	/// both sides' compared columns are read (filtered by a side's filter) through the
	/// provider's records reader in the layout of the provider's cache builder, and the
	/// provider's data comparer counts the rows only in the source, only in the target,
	/// different and equal, and keeps those rows. Both sides are read on their own connections, locked for the compare.
	/// </summary>
	public abstract class DataComparison : DatabaseComparison<DataComparisonObject>, IDataComparison
	{
		const string ExcludedElement = "ExcludedObjects";
		private readonly DataComparisonObjectMapper mapper;
		private IList<IDbObjectModel> sourceModels = new List<IDbObjectModel>();
		private IList<IDbObjectModel> targetModels = new List<IDbObjectModel>();
		private readonly List<DataComparisonObject> excludedObjects = new List<DataComparisonObject>();
		private readonly HashSet<string> excludedNames = new HashSet<string>();

		protected DataComparison(IIocContainer container)
			: base(container)
		{
			mapper = container.Resolve<DataComparisonObjectMapper>();
		}

		/// <summary>
		/// Whether the target's DDL triggers are enabled, and how many it has, for the
		/// synchronization that follows; the comparison itself counts none.
		/// </summary>
		public bool TargetEnabledDdlTriggers { get; set; }

		public int TargetDdlTriggersCount { get; set; }

		protected DataComparisonObjectMapper Mapper
		{
			get { return mapper; }
		}

		protected IDbCommandExtension SourceCommand { get; private set; }

		protected IDbCommandExtension TargetCommand { get; private set; }

		protected virtual bool CanCalculateRowsInSource
		{
			get { return false; }
		}

		protected virtual bool CanCalculateRowsInTarget
		{
			get { return false; }
		}

		/// <summary>
		/// Queries that check a filter of the table; empty when the provider cannot check one.
		/// </summary>
		public virtual string[] GenerateSelectForFilterValidation(string tableName, string filter)
		{
			return new string[0];
		}

		public virtual string[] GenerateSelectForCustomQueryValidation(string query)
		{
			return new string[0];
		}

		protected virtual DataComparer CreateDataComparer(CompareHelper compareHelper, IAsyncOperation asyncOperation)
		{
			return new DataComparer(compareHelper, true, asyncOperation, Options);
		}

		protected virtual void PreCompareObject(DataComparisonObject currentDataComparisonObject)
		{
		}

		/// <summary>
		/// A pair is compared when both sides are there and it has a key.
		/// </summary>
		protected bool IsObjectComparable(DataComparisonObject comparisonObject)
		{
			return comparisonObject.Source != null && comparisonObject.Target != null && comparisonObject.KeyColumns.Count > 0;
		}

		/// <summary>
		/// A side's rows counted with its filter.
		/// </summary>
		protected virtual RowsInfo GetRowsInfo(DataComparisonObject comparisonObject, bool source)
		{
			IDbTable table = source ? comparisonObject.Source : comparisonObject.Target;
			string query = string.Format(CultureInfo.InvariantCulture, "SELECT COUNT(*) FROM {0}{1}", table.Model.ModelName.ValidFullName, Where(comparisonObject, source));
			using (IDataReader reader = ExecuteReader(source ? SourceCommand : TargetCommand, Connection(source), query))
				return new RowsInfo(reader.Read() ? System.Convert.ToInt64(reader.GetValue(0), CultureInfo.InvariantCulture) : 0, 0);
		}

		protected virtual long GetAllRowsInfo(out Dictionary<DataComparisonObject, RowsInfo> allSourceRows, out Dictionary<DataComparisonObject, RowsInfo> allTargetRows)
		{
			allSourceRows = new Dictionary<DataComparisonObject, RowsInfo>();
			allTargetRows = new Dictionary<DataComparisonObject, RowsInfo>();
			long weight = 0;
			foreach (DataComparisonObject comparisonObject in Result.ComparisonObjects.Where(IsObjectComparable))
			{
				RowsInfo source = GetRowsInfo(comparisonObject, true);
				RowsInfo target = GetRowsInfo(comparisonObject, false);
				allSourceRows.Add(comparisonObject, source);
				allTargetRows.Add(comparisonObject, target);
				weight += source.TotalWeight + target.TotalWeight;
			}
			return weight;
		}

		protected IDataReader ExecuteReader(IDbCommandExtension command, IDataConnectionSupport connectionSupport, string query)
		{
			command.CommandText = query;
			return command.ExecuteReader();
		}

		IDataConnectionSupport Connection(bool source)
		{
			return ((DatabaseMetadataProvider)(source ? SourceProvider : TargetProvider)).ConnectionSupport;
		}

		static string Where(DataComparisonObject comparisonObject, bool source)
		{
			string filter = source ? comparisonObject.SourceFilter : comparisonObject.TargetFilter;
			return string.IsNullOrEmpty(filter) ? string.Empty : " WHERE " + filter;
		}

		/// <summary>
		/// Describes both sides through the provider's describer.
		/// </summary>
		protected override void DoDescribe()
		{
			DataComparisonDescriber describer = Container.Resolve<DataComparisonDescriber>();
			describer.SourceProvider = SourceProvider;
			describer.TargetProvider = TargetProvider;
			describer.Options = Options;
			IList<IList<IDbObjectModel>> models = describer.Execute();
			sourceModels = models[0];
			targetModels = models[1];
		}

		/// <summary>
		/// The mapped pairs left out of the comparison (unchecked on the mapping page); they
		/// stay left out when the sides are mapped again, and in the saved mapping.
		/// </summary>
		public IList<DataComparisonObject> ExcludedObjects
		{
			get { return excludedObjects; }
		}

		static string ObjectName(DataComparisonObject comparisonObject)
		{
			return comparisonObject.Source.Model.ModelName.ValidFullName;
		}

		/// <summary>
		/// Leaves a mapped pair out of the comparison, or takes it in again.
		/// </summary>
		public void Exclude(DataComparisonObject comparisonObject, bool exclude)
		{
			Result.ComparisonObjects.Remove(comparisonObject);
			excludedObjects.Remove(comparisonObject);
			(exclude ? excludedObjects : Result.ComparisonObjects).Add(comparisonObject);
			if (exclude)
				excludedNames.Add(ObjectName(comparisonObject));
			else
				excludedNames.Remove(ObjectName(comparisonObject));
		}

		public override void ClearMap()
		{
			excludedObjects.Clear();
			excludedNames.Clear();
			base.ClearMap();
		}

		public override void SaveMapping(XmlTextWriter writer)
		{
			base.SaveMapping(writer);
			writer.WriteStartElement(ExcludedElement);
			foreach (string name in excludedNames)
			{
				writer.WriteStartElement("Object");
				writer.WriteAttributeString("Name", name);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		public override void LoadMapping(XmlReader reader)
		{
			base.LoadMapping(reader);
			excludedNames.Clear();
			if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != ExcludedElement)
				return;
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}
			reader.Read();
			while (reader.MoveToContent() == XmlNodeType.Element && reader.Name == "Object")
			{
				excludedNames.Add(reader.GetAttribute("Name"));
				reader.Skip();
			}
			reader.ReadEndElement();
		}

		protected override void DoMapping()
		{
			Result.ComparisonObjects.Clear();
			excludedObjects.Clear();
			Mapper.Options = Options;
			foreach (DataComparisonObject comparisonObject in Mapper.Map(sourceModels, targetModels))
			{
				((DbTable)comparisonObject.Source).ServerInformation = Connection(true)?.ServerInformation;
				((DbTable)comparisonObject.Target).ServerInformation = Connection(false)?.ServerInformation;
				(excludedNames.Contains(ObjectName(comparisonObject)) ? excludedObjects : Result.ComparisonObjects).Add(comparisonObject);
			}
			ProgressInfo.ObjectsCount = Result.ComparisonObjects.Count;
			ProgressInfo.ObjectsProcessed = 0;
		}

		protected override void DoCompare()
		{
			IDataConnectionSupport sourceSupport = Connection(true);
			IDataConnectionSupport targetSupport = Connection(false);
			IDbConnection sourceConnection = sourceSupport.LockIDbConnection(((DatabaseMetadataProvider)SourceProvider).SchemaName);
			IDbConnection targetConnection = targetSupport.LockIDbConnection(((DatabaseMetadataProvider)TargetProvider).SchemaName);
			try
			{
				SourceCommand = sourceSupport.CreateCommand(string.Empty);
				SourceCommand.Connection = sourceConnection;
				TargetCommand = targetSupport.CreateCommand(string.Empty);
				TargetCommand.Connection = targetConnection;

				Dictionary<DataComparisonObject, RowsInfo> sourceRows, targetRows;
				GetAllRowsInfo(out sourceRows, out targetRows);
				foreach (DataComparisonObject comparisonObject in Result.ComparisonObjects)
				{
					if (IsCancelRequested)
						break;
					if (IsObjectComparable(comparisonObject))
					{
						PreCompareObject(comparisonObject);
						CompareObject(comparisonObject);
					}
					ProgressInfo.ObjectsProcessed++;
					OnProgress(null);
				}
			}
			finally
			{
				SourceCommand = TargetCommand = null;
				sourceSupport.UnlockIDbConnection(sourceConnection, false);
				targetSupport.UnlockIDbConnection(targetConnection, false);
			}
		}

		void CompareObject(DataComparisonObject comparisonObject)
		{
			ICacheBuilder cacheBuilder = Container.Resolve<ICacheBuilder>();
			using (DbDataReader source = (DbDataReader)ExecuteReader(SourceCommand, Connection(true), Select(comparisonObject, true)))
			using (DbDataReader target = (DbDataReader)ExecuteReader(TargetCommand, Connection(false), Select(comparisonObject, false)))
			{
				int[] indexes = Enumerable.Range(0, comparisonObject.CompareColumns.Count).ToArray();
				int[] read = Enumerable.Range(0, source.FieldCount).ToArray(), stored = read.Skip(indexes.Length).ToArray();
				comparisonObject.FieldTypes = read.Select(source.GetFieldType).ToArray();
				CacheColumnsInfo columns = cacheBuilder.Build(source.GetSchemaTable(), indexes, target.GetSchemaTable(), indexes);
				foreach (CacheColumnInfo column in cacheBuilder.Build(source.GetSchemaTable(), stored, source.GetSchemaTable(), stored).Columns)
					columns.Columns.Add(column);
				RecordsReader sourceReader = Container.Resolve<RecordsReader>();
				sourceReader.Initialize(columns, new RecordsSchema(read), cacheBuilder.Serializer);
				RecordsReader targetReader = Container.Resolve<RecordsReader>();
				targetReader.Initialize(columns, new RecordsSchema(indexes), cacheBuilder.Serializer);
				CreateDataComparer(Container.Resolve<CompareHelper>(), this)
					.Compare(comparisonObject, columns, () => sourceReader.Read(source), () => targetReader.Read(target));
			}
		}

		/// <summary>
		/// The query of a side's compared columns: the key columns as they are, the others as the
		/// provider's DML generator writes them for a comparison (rounded or trimmed, as the
		/// options ask); where that changed them, the source's stored values of the others after
		/// them, which a synchronization writes.
		/// </summary>
		string Select(DataComparisonObject comparisonObject, bool source)
		{
			int keys = comparisonObject.KeyColumns.Count;
			List<IDbColumn> side = comparisonObject.CompareColumns.Select(c => source ? c.Source : c.Target).ToList();
			List<string> columns = side.Take(keys).Select(c => c.Model.ModelName.ValidName).ToList();
			DmlGenerator generator = Container.Resolve<IDmlGenerator>() as DmlGenerator;
			if (generator == null)
				columns.AddRange(side.Skip(keys).Select(c => c.Model.ModelName.ValidName));
			else if (side.Count > keys)
			{
				List<DmlColumnInfo> compared = side.Skip(keys).Select(c => DataSynchronization.ColumnInfo(c, null, false)).ToList();
				generator.Options = null;
				string stored = generator.GenerateCompareColumns(compared);
				generator.Options = Options;
				columns.Add(generator.GenerateCompareColumns(compared));
				if (source && columns.Last() != stored)
					columns.Add(stored);
			}
			IDbTable table = source ? comparisonObject.Source : comparisonObject.Target;
			return string.Format(CultureInfo.InvariantCulture, "SELECT {0} FROM {1}{2}", string.Join(", ", columns), table.Model.ModelName.ValidFullName, Where(comparisonObject, source));
		}
	}
}
