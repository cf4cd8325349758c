/*
 * Adds SQL Server schema handling to data comparison: source schemas are mapped to target schemas,
 * and tables are paired only within each mapped schema pair. The schema map is built in
 * DoDescribe, DoMapping and DoRemapping before the base steps run. It is saved and loaded ahead of
 * the base table mapping, and it is copied or cleared along with the other settings.
 * PerformMapping splits both table lists by schema, sends tables in unmapped schemas to the
 * unmapped lists, and hands each schema pair to the base mapping. Before each table pair is
 * compared, RowsCount is set from the row counts stored in sysindexes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using JallaRel.Data;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Properties;
using Devart.SytaTor.Interfaces;
using Devart.SytaTor.Utils;
using Devart.Shell;

namespace Devart.SytaTor.MsSql
{
	/// <summary>
	/// Represents comparing database objects on the basis of group comparison options.
	/// </summary>
	public class SqlDataComparison : DataComparison
	{
		/// <summary>
		/// Holds the schema descriptors keyed by source schema name. It is assigned only in the
		/// constructor and afterwards only cleared or refilled, so SchemaMapping always returns the
		/// same object.
		/// </summary>
		private SchemaMapping<DataComparisonObject, DataComparisonOptionGroup> schemaMapping;
		/// <summary>
		/// Element name shared by SaveMapping and LoadMapping; both must use the same name for a
		/// saved mapping to load again.
		/// </summary>
		private const string XML_Schemas = "Schemas";

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlDataComparison"/> class.
		/// </summary>
		public SqlDataComparison()
			: base()
		{
			this.schemaMapping = new SchemaMapping<DataComparisonObject, DataComparisonOptionGroup>(this);
		}

		/// <summary>
		/// Gets the mapping of source schemas to target schemas.
		/// </summary>
		public ISchemaMapping SchemaMapping
		{
			get { return this.schemaMapping; }
		}

		/// <summary>
		/// Gets a value indicating whether it is possible to calculate the number of rows in tables.
		/// </summary>
		protected override bool CanCalculateRowsCount
		{
			get { return true; }
		}

		public override bool CheckProperties()
		{
			// The GetProperty result is evaluated only when both sides share one
			// connection-support object. It is unboxed to bool, so in that case the property must
			// hold a bool.
			return base.CheckProperties() && !(SourceConnectionSupport == TargetConnectionSupport &&
				(bool)SourceConnectionSupport.GetProperty("InSingleConnectionMode"));
		}

		/// <summary>
		/// Copies comparison settings to the specified <see cref="DatabaseComparison&lt;DataComparisonObject, DataComparisonOptionGroup&gt;"/> instance.
		/// </summary>
		/// <param name="comp">The <see cref="DatabaseComparison&lt;DataComparisonObject, DataComparisonOptionGroup&gt;"/> that receives comparison settings.</param>
		public override void CopyTo(DatabaseComparison<DataComparisonObject, DataComparisonOptionGroup> comp)
		{
			base.CopyTo(comp);

			if (comp != null)
			{
				// Precondition: comp must be a SqlDataComparison, or this cast throws
				// InvalidCastException.
				SqlDataComparison comparison = (SqlDataComparison)comp;

				// The target map is emptied first, so schemas that it held and this instance lacks
				// do not survive the copy.
				comparison.SchemaMapping.SchemasMap.Clear();

				foreach (SchemaMappingObject descriptor in this.schemaMapping.SchemasMap.Values)
				{
					// Each entry is a new SchemaMappingObject built from the descriptor and keyed
					// by its source schema, so the two comparisons do not share entry objects.
					comparison.SchemaMapping.SchemasMap[descriptor.SourceSchema] = new SchemaMappingObject(descriptor);
				}

				// Called after the entry loop, so it acts on a target map that already holds the
				// copied entries.
				this.schemaMapping.CopyTo(comparison.schemaMapping);
			}
		}

		/// <summary>
		/// Saves mapping of the database objects to XML.
		/// </summary>
		/// <param name="writer">The <see cref="XmlTextWriter"/> to write to.</param>
		public override void SaveMapping(XmlTextWriter writer)
		{
			// The Schemas element is written before the base mapping, and LoadMapping expects it
			// as the very next node, so both methods must keep this order.
			writer.WriteStartElement(XML_Schemas);

			foreach (SchemaMappingObject schemaDescriptor in this.schemaMapping.SchemasMap.Values)
			{
				// Only entries that differ from plain automapping are saved: a custom mapping that
				// is still mapped, or an automapped entry marked unmapped. Entries that are both
				// custom and unmapped, or neither, are not written.
				if ((schemaDescriptor.CustomMapped && !schemaDescriptor.Unmapped) || (!schemaDescriptor.CustomMapped && schemaDescriptor.Unmapped))
				{
					writer.WriteStartElement("Object");
					writer.WriteAttributeString("SourceName", schemaDescriptor.SourceSchema);
					writer.WriteAttributeString("TargetName", schemaDescriptor.TargetSchema);
					// The Unmapped attribute is written only when true, and LoadMapping treats its
					// absence as a custom mapping; this is how the two saved kinds are told apart.
					if (schemaDescriptor.Unmapped)
					{
						writer.WriteAttributeString("Unmapped", schemaDescriptor.Unmapped.ToString());
					}
					writer.WriteEndElement();
				}
			}

			writer.WriteEndElement();

			base.SaveMapping(writer);
		}

		/// <summary>
		/// Loads mapping of the database objects from XML.
		/// </summary>
		/// <param name="reader">The <see cref="XmlReader"/> to read from.</param>
		public override void LoadMapping(XmlReader reader)
		{
			// Advances exactly one node. If that node is not the Schemas element, schema loading
			// is skipped and the reader is passed on to the base unchanged.
			reader.Read();
			if (reader.NodeType == XmlNodeType.Element && reader.Name == XML_Schemas)
			{
				// A subtree reader keeps the loop inside Schemas. Closing it in finally leaves the
				// outer reader at the end of that element, which is where base.LoadMapping
				// continues.
				XmlReader subReader = reader.ReadSubtree();
				try
				{
					while (subReader.Read())
					{
						if (subReader.NodeType == XmlNodeType.Element
							&& subReader.Name == "Object"
							&& subReader.MoveToAttribute("SourceName"))
						{
							string sourceName;
							// Objects with a missing or empty SourceName or TargetName are
							// ignored.
							if (!string.IsNullOrEmpty(sourceName = subReader.Value)
								&& subReader.MoveToAttribute("TargetName")
								&& !string.IsNullOrEmpty(subReader.Value))
							{
								SchemaMappingObject schemaDescriptor = new SchemaMappingObject(sourceName, reader.Value);
								try
								{
									// A present Unmapped attribute marks an automapped entry that
									// was saved as unmapped; an absent one marks a custom mapping,
									// matching what SaveMapping writes.
									if (subReader.MoveToAttribute("Unmapped"))
									{
										schemaDescriptor.Unmapped = bool.Parse(subReader.Value);
									}
									else
									{
										schemaDescriptor.CustomMapped = true;
									}
								}
								catch (Exception ex)
								{
									// An unparsable Unmapped value, such as "yes", marks the entry
									// unmapped instead of failing the load; any other exception
									// propagates.
									if ((ex is ArgumentNullException) || (ex is FormatException))
									{
										schemaDescriptor.Unmapped = true;
									}
									else
									{
										throw;
									}
								}

								// A later Object with the same SourceName replaces an earlier one.
								schemaMapping.SchemasMap[sourceName] = schemaDescriptor;
							}
						}
					}
				}
				finally
				{
					subReader.Close();
				}
			}

			base.LoadMapping(reader);
		}

		public override ColumnComparisonObject CreateColumnComparisonObject<TItemType>(TItemType source, TItemType target, bool includeInComparison)
		{
			// A string source means columns are paired by name, and target is read as a string
			// too. Otherwise both are read as IDbColumn through as, which yields null for other
			// types; includeInComparison is used only on that path.
			string sourceName = source as string;
			if (sourceName != null)
			{
				return new SqlColumnComparisonObject(sourceName, target as string);
			}
			else
			{
				return new SqlColumnComparisonObject(source as IDbColumn, target as IDbColumn, includeInComparison);
			}
		}

		protected override void DoDescribe()
		{
			// Schemas are described before the base description runs.
			OutputStatusBarMessage(string.Format(CultureInfo.CurrentCulture,
				MsSqlSR.Comparison_DescribingSchemas, this.StatusMessageBeginning));
			this.schemaMapping.DescribeSchemas();
			base.DoDescribe();
		}

		protected override DataComparer CreateDataComparer(IComparer<object> compareHelper, IAsyncOperation asyncOperation)
		{
			return new SqlDataComparer(compareHelper, true, asyncOperation);
		}

		protected override void PreCompareObject(DataComparisonObject currentDataComparisonObject)
		{
			base.PreCompareObject(currentDataComparisonObject);

			// Runs after the base pre-step. RowsCount is the sum of both sides: for example, 1200
			// source rows and 1180 target rows give 2380.
			RowsCount = CalculateRowsCount(SourceCommand, currentDataComparisonObject.Source, SourceConnectionSupport)
				+ CalculateRowsCount(TargetCommand, currentDataComparisonObject.Target, TargetConnectionSupport);
		}

		private int CalculateRowsCount(IDbCommandExtension command, IDbTable table, IDataConnectionSupport connectionSupport)
		{
			// Reads the stored row count instead of counting rows. Index id 0 is a heap and 1 is a
			// clustered index, so indid < 2 selects the single row that holds the table's count.
			// The catalog name is the quoted table Owner value, and the table is matched by its
			// ObjectId.
			string query = string.Format(CultureInfo.InvariantCulture,
				"SELECT rows FROM {0}.dbo.sysindexes WHERE id = {1} AND indid < 2",
				NameConverter.Validate(table.Owner, ValidateOptions.QuoteAll), table.ObjectId);

			System.Data.IDataReader reader = null;
			try
			{
				reader = ExecuteReader(command, connectionSupport, query);

				// No reader or no matching row yields 0; the count is read as a 32-bit int.
				if (reader != null && reader.Read())
				{
					return reader.GetInt32(0);
				}

				return 0;
			}
			finally
			{
				// The reader is closed here whether reading succeeded or threw; a reader that is
				// already closed is left as it is.
				if (reader != null && !reader.IsClosed)
				{
					reader.Close();
				}
			}
		}

		public override void ClearMap()
		{
			// Clears the schema map together with the base object map.
			this.schemaMapping.Clear();
			base.ClearMap();
		}

		protected override void PerformMapping(IList<IDbTable> sourceObjects, IList<IDbTable> targetObjects, bool markIncluded)
		{
			Dictionary<string, List<IDbTable>> sourceTablesBySchemas;
			Dictionary<string, List<IDbTable>> targetTablesBySchemas;

			// Flat source-to-target dictionary of mapped schemas only. Descriptors marked Unmapped
			// are left out, so their tables end up in the unmapped lists below.
			IDictionary<string, string> schemasMap = new Dictionary<string, string>();
			foreach (SchemaMappingObject descriptor in this.schemaMapping.SchemasMap.Values)
			{
				if (!descriptor.Unmapped)
				{
					schemasMap[descriptor.SourceSchema] = descriptor.TargetSchema;
				}
			}

			// Source tables are grouped by the mapped source schemas and target tables by the
			// mapped target schemas. Any table outside those schemas is added to its unmapped list
			// and counted as processed at once.
			sourceTablesBySchemas = GroupTablesBySchema(sourceObjects, schemasMap.Keys, SourceUnmappedObjects);
			targetTablesBySchemas = GroupTablesBySchema(targetObjects, schemasMap.Values, TargetUnmappedObjects);

			foreach (KeyValuePair<string, string> mapPair in schemasMap)
			{
				List<IDbTable> sourceSchemaTables;
				List<IDbTable> targetSchemaTables;
				sourceTablesBySchemas.TryGetValue(mapPair.Key, out sourceSchemaTables);
				targetTablesBySchemas.TryGetValue(mapPair.Value, out targetSchemaTables);
				// A pair where only one side has tables sends that side's tables to its unmapped
				// list. For example, source dbo mapped to target sales, with 3 dbo tables and no
				// sales tables, adds 3 tables to SourceUnmappedObjects and 3 to ObjectsProcessed.
				// When neither side has tables, nothing happens.
				if (sourceSchemaTables == null)
				{
					if (targetSchemaTables != null)
					{
						// The unmapped collections must be List<IDbTable> instances at run time,
						// or the AddRange casts throw InvalidCastException.
						if (targetSchemaTables.Count > 0)
						{
							((List<IDbTable>)TargetUnmappedObjects).AddRange(targetSchemaTables);
							ObjectsProcessed += targetSchemaTables.Count;
							OnProgress(null);
						}
					}
				}
				else if (targetSchemaTables == null)
				{
					if (sourceSchemaTables != null)
					{
						if (sourceSchemaTables.Count > 0)
						{
							((List<IDbTable>)SourceUnmappedObjects).AddRange(sourceSchemaTables);
							ObjectsProcessed += sourceSchemaTables.Count;
							OnProgress(null);
						}
					}
				}
				else
				{
					// The base mapping sees only the tables of one schema pair, so tables are
					// matched across schemas only through the schema map.
					base.PerformMapping(sourceSchemaTables, targetSchemaTables, markIncluded);
				}
			}
		}

		protected override void DoMapping()
		{
			OutputStatusBarMessage(string.Format(CultureInfo.CurrentCulture,
				MsSqlSR.DataComparison_StatusSchemasMapping, this.StatusMessageBeginning));
			// Runs ahead of base.DoMapping, so the schema map is filled before the table mapping
			// reads it.
			this.schemaMapping.MapSchemas(false);
			base.DoMapping();
		}

		protected override void DoRemapping()
		{
			// A CustomMapping reset passes true and an AutomappingOnly reset passes false. Any
			// other reset type leaves the schema map untouched before the base remap.
			if (ResetMapType == ResetMapType.CustomMapping)
			{
				this.schemaMapping.MapSchemas(true);
			}
			else if (ResetMapType == ResetMapType.AutomappingOnly)
			{
				this.schemaMapping.MapSchemas(false);
			}

			base.DoRemapping();
		}

		private Dictionary<string, List<IDbTable>> GroupTablesBySchema(IList<IDbTable> tables,
			ICollection<string> mappedSchemas, IList<IDbTable> unmappedObjects)
		{
			Dictionary<string, List<IDbTable>> tablesBySchemas = new Dictionary<string, List<IDbTable>>();

			// Each table is cast to DbObject to read SchemaName, so entries of other types throw
			// InvalidCastException; within each schema list, tables keep their input order.
			int tablesCount = tables.Count;
			for (int i = 0; i < tablesCount; i++)
			{
				Devart.SytaTor.DbObjects.DbObject table = (Devart.SytaTor.DbObjects.DbObject)tables[i];
				if (mappedSchemas.Contains(table.SchemaName))
				{
					if (!tablesBySchemas.ContainsKey(table.SchemaName))
					{
						tablesBySchemas.Add(table.SchemaName, new List<IDbTable>());
					}

					tablesBySchemas[table.SchemaName].Add((IDbTable)(object)table);
				}
				else
				{
					unmappedObjects.Add(tables[i]);
					ObjectsProcessed += 1;
					OnProgress(null);
				}
			}

			return tablesBySchemas;
		}
	}
}
