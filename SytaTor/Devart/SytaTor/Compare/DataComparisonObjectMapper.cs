using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Maps the tables of the source to those of the target: a table to the table of the same
	/// name (or, failing that, of the same name in another case) in the target schema its schema
	/// is mapped to, and its columns to the target's columns of the same name. The key of a pair
	/// is the source's primary key, or else a unique key, when the target has its columns.
	/// </summary>
	public class DataComparisonObjectMapper
	{
		private readonly IIocContainer container;

		public DataComparisonObjectMapper(IIocContainer container)
		{
			this.container = container;
		}

		public ResetMapType ResetMapType { get; set; }

		/// <summary>
		/// The comparison options; with IgnoreSerialColumns on, a serial column that is not the
		/// key is left out of the compared columns.
		/// </summary>
		public IOptionGroup Options { get; set; }

		/// <summary>
		/// The target schema whose tables the source schema's tables are mapped to.
		/// </summary>
		protected virtual string GetTargetSchema(string sourceSchema)
		{
			return sourceSchema;
		}

		public IList<DataComparisonObject> Map(IList<IDbObjectModel> sourceModels, IList<IDbObjectModel> targetModels)
		{
			List<ITableModel> targets = Tables(targetModels).ToList();
			List<DataComparisonObject> result = new List<DataComparisonObject>();
			foreach (ITableModel source in Tables(sourceModels))
			{
				string schema = GetTargetSchema(ModelUtils.GetSchemaName(source));
				if (schema == null)
					continue;
				List<ITableModel> candidates = targets.Where(t => ModelUtils.GetSchemaName(t) == schema).ToList();
				ITableModel target = candidates.FirstOrDefault(t => t.Name == source.Name)
					?? candidates.FirstOrDefault(t => string.Equals(t.Name, source.Name, StringComparison.OrdinalIgnoreCase));
				if (target == null)
					continue;
				targets.Remove(target);
				result.Add(CreateObject(source, target));
			}
			return result;
		}

		static IEnumerable<ITableModel> Tables(IList<IDbObjectModel> models)
		{
			return models.OfType<ITableModel>().Where(m => m.Type == DbObjectType.Table && !m.IsSystem);
		}

		DataComparisonObject CreateObject(ITableModel source, ITableModel target)
		{
			DataComparisonObject comparisonObject = container.Resolve<DataComparisonObject>();
			comparisonObject.Source = new DbTable(source);
			comparisonObject.Target = new DbTable(target);

			List<ColumnComparisonObject> columns = new List<ColumnComparisonObject>();
			foreach (IDbColumn column in comparisonObject.Source.Columns)
			{
				IDbColumn other = comparisonObject.Target.Columns.FirstOrDefault(c => c.Name == column.Name)
					?? comparisonObject.Target.Columns.FirstOrDefault(c => string.Equals(c.Name, column.Name, StringComparison.OrdinalIgnoreCase));
				if (other == null || (container.IsRegistered<TypesCompatibility>() && !container.Resolve<TypesCompatibility>().AreCompatible((IColumnModel)column.Model, (IColumnModel)other.Model)))
					continue;
				ColumnComparisonObject pair = container.Resolve<ColumnComparisonObject>();
				pair.Source = column;
				pair.Target = other;
				columns.Add(pair);
			}

			List<UniqueKeyModel> keys = source.Constraints.OfType<UniqueKeyModel>().OrderBy(k => k.IsPrimary ? 0 : 1).ToList();
			foreach (UniqueKeyModel key in keys)
			{
				List<ColumnComparisonObject> keyColumns = key.Columns
					.Select(r => columns.FirstOrDefault(c => ReferenceEquals(c.Source.Model, r.Object))).ToList();
				if (keyColumns.Count == 0 || keyColumns.Contains(null))
					continue;
				foreach (ColumnComparisonObject keyColumn in keyColumns)
					comparisonObject.KeyColumns.Add(keyColumn);
				break;
			}
			bool ignoreSerial = Options != null && Options.IsOptionSupported("IgnoreSerialColumns") && (bool)Options.GetValue("IgnoreSerialColumns");
			columns.RemoveAll(c => ignoreSerial && !comparisonObject.KeyColumns.Contains(c) && (((IColumnModel)c.Source.Model).IsAutoIncrement || ((IColumnModel)c.Target.Model).IsAutoIncrement));
			foreach (ColumnComparisonObject column in comparisonObject.KeyColumns.Concat(columns.Except(comparisonObject.KeyColumns)))
				comparisonObject.CompareColumns.Add(column);
			return comparisonObject;
		}
	}
}
