/*
 * Reads SQL Server catalog result sets for one table and copies them onto the table's objects:
 * trigger bodies, per-partition data compression of indexes and of the table, and the columns of
 * indexes and constraints. Every reader method expects the reader already on a row and the rows
 * sorted by table id, then by key. It stops at the first row of another table, leaving the reader
 * there, so one shared reader can be passed table by table. The private Get*Sql methods build the
 * queries for those result sets, and AppendPartitions turns the table's partition compressions
 * back into DDL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using Devart.SytaTor;
using Devart.SytaTor.MsSql;
using Devart.Shell;
using SchemaType = Devart.SytaTor.SchemaType;

namespace Devart.SytaTor.DbObjects.Sql
{
	partial class SqlTable
	{
		/// <summary>
		/// Concatenates the text rows of each trigger of the table into that trigger's Body.
		/// Triggers are matched by object_id in objectContainer. Ends when rows run out or table_id
		/// changes, and then the reader is on the other table's row or exhausted.
		/// </summary>
		internal static void ReadTriggerBodies(IDataReader reader, IAsyncOperation asyncOperation, IDbObject table, IDbObjectCollection objectContainer)
		{
			bool nextTrigger = false;
			do
			{
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();
				// Rows are grouped by table and then by trigger. Text rows for one trigger are
				// joined in reader order to form the body.
				if (reader.GetInt32(reader.GetOrdinal("table_id")) != table.ObjectId)
					return;
				int triggerId = (int)reader["object_id"];
				// When no trigger has this id, the outer loop's Read moves on one row at a time,
				// so every text row of an unknown trigger is skipped.
				IDbObject trigger = objectContainer.GetItemById(triggerId);
				nextTrigger = false;
				if (trigger != null)
				{
					SqlTrigger sqlTrigger = trigger as SqlTrigger;
					// Stays null if every text part is null-free but empty; then Body is not
					// assigned and keeps whatever it held before.
					StringBuilder body = null;
					do
					{
						string bodyPart = (string)reader["text"];
						if (!string.IsNullOrEmpty(bodyPart))
						{
							if (body == null)
							{
								body = new StringBuilder(bodyPart.Length);
							}
							body.Append(bodyPart);
						}
						// On the last row or a table change, the body collected so far is stored
						// before returning, so the final trigger is not lost.
						if (!reader.Read() || reader.GetInt32(reader.GetOrdinal("table_id")) != table.ObjectId)
						{
							if (body != null)
							{
								sqlTrigger.Body = body.ToString();
							}
							return;
						}
						// A new trigger id exits the inner loop with the reader already on that
						// row, so the outer loop must not call Read again.
						if (triggerId != (int)reader["object_id"])
						{
							nextTrigger = true;
							break;
						}
					}
					while (true);
					// Reached only when the next row starts a new trigger, so the finished
					// trigger's body is saved before the outer loop handles that row.
					if (body != null)
					{
						sqlTrigger.Body = body.ToString();
					}
				}
			}
			while (nextTrigger || reader.Read());
		}

		/// <summary>
		/// Fills DataCompressions of each SqlRelationalIndex of the table from rows of table_id,
		/// index_id and data_compression_desc. Rows for ids that are not a SqlRelationalIndex in
		/// table.Indexes are skipped one by one.
		/// </summary>
		internal static void ReadIndexCompressions(IDataReader reader, IAsyncOperation asyncOperation, IDbTable table)
		{
			bool nextIndex = false;
			do
			{
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();
				if (reader.GetInt32(reader.GetOrdinal("table_id")) != table.ObjectId)
					return;
				int indexId = (int)reader["index_id"];
				SqlRelationalIndex index = table.Indexes.GetItemById(indexId) as SqlRelationalIndex;
				nextIndex = false;
				if (index != null)
				{
					// Partition is declared inside the outer loop, so it restarts at 1 for every
					// index. For example, rows NONE, PAGE, PAGE for one index give PAGE mapped to
					// [2, 3].
					string compression;
					// Partition numbers are counted from 1 in row order within each index. This
					// assumes one row per partition, sorted by partition.
					int partition = 1;
					while (true)
					{
						compression = (string)reader["data_compression_desc"];
						// NONE is not recorded, so only compressed partitions are listed. For
						// example, PAGE mapped to [1, 3] means partitions 1 and 3 use page
						// compression.
						if (compression != "NONE")
						{
							if (!index.DataCompressions.ContainsKey(compression))
							{
								index.DataCompressions.Add(compression, new List<int>() { partition });
							}
							else
							{
								index.DataCompressions[compression].Add(partition);
							}
						}
						if (!reader.Read() || reader.GetInt32(reader.GetOrdinal("table_id")) != table.ObjectId)
							return;
						if (indexId != (int)reader["index_id"])
						{
							// The reader already holds the new index's first row, and it is
							// counted as partition 1 on the next pass.
							nextIndex = true;
							break;
						}
						partition++;
					}
				}
			}
			while (nextIndex|| reader.Read());
		}

		/// <summary>
		/// Fills the table's Partitions map from rows keyed by object_id rather than table_id, one
		/// row per partition, with no grouping by index. For example, rows ROW, NONE, ROW give ROW
		/// mapped to [1, 3].
		/// </summary>
		internal static void ReadPartitionCompressions(IDataReader reader, IAsyncOperation asyncOperation, IDbTable table)
		{
			int partition = 1;
			do
			{
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();
				if (reader.GetInt32(reader.GetOrdinal("object_id")) != table.ObjectId)
					return;
				SqlTable tableObject = table as SqlTable;
				string compression = (string)reader["data_compression_desc"];
				if (compression != "NONE")
				{
					if (!tableObject.Partitions.ContainsKey(compression))
					{
						tableObject.Partitions.Add(compression, new List<int>() { partition });
					}
					else
					{
						tableObject.Partitions[compression].Add(partition);
					}
				}
				// The counter runs across all rows of the table, so partition numbers follow row
				// order.
				partition++;
			}
			while (reader.Read());
		}

		/// <summary>
		/// Reads key column rows grouped by table_id and key_id. Each key column goes onto its
		/// index or constraint and is also appended to list, which receives every column read
		/// across all keys of the table, repeats included. isIndex selects whether key_id is looked
		/// up in table.Indexes or table.Constraints.
		/// </summary>
		internal static void ReadKeyColumns(IDataReader reader, System.Collections.IList list, IAsyncOperation asyncOperation,
			bool refreshObjectCollection, IDbTable table, bool isIndex)
		{
			bool nextIndex = false;

			do
			{
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();

				if (reader.GetInt32(reader.GetOrdinal("table_id")) != table.ObjectId)
					return;

				int indexId = (int)reader["key_id"];
				DbIndex index = (isIndex ? table.Indexes.GetItemById(indexId) : table.Constraints.GetItemById(indexId)) as DbIndex;
				nextIndex = false;
				if (index != null)
				{
					// Cleared once, on the first row of each key group, so the rows that follow
					// rebuild the column list instead of adding to an older one.
					if (refreshObjectCollection)
						index.Columns.Clear();

					do
					{
						SqlColumn column = null;
						SqlForeignKey foreignKey = index as SqlForeignKey;
						if (foreignKey != null)
						{
							// Each row of a foreign key adds its referenced column name. A null
							// value adds nothing, so ReferencedColumns can be shorter than the row
							// count.
							object o = reader["referenced_column_name"];
							if (o != DBNull.Value)
								foreignKey.ReferencedColumns.Add(o.ToString());
						}

						if (!index.ServerInformation.IsPropertySupported("SupportsSystemView") && foreignKey != null)
						{
							if (index.Columns.Count == 0)
							{
								// Older servers return foreign key columns as fixed fkey1 to
								// fkey16 one-based column ids. Zero means the slot is unused. They
								// are read once per key.
								for (int keyId = 1; keyId <= 16; keyId++)
								{
									string fieldName = string.Format(CultureInfo.InvariantCulture, "fkey{0}", keyId);
									int columnId = reader.GetInt32(reader.GetOrdinal(fieldName));
									if (columnId > 0)
									{
										// The fkey values are one-based, and the table's Columns
										// list is zero-based. For example, fkey1 = 3 picks
										// Columns[2].
										column = (SqlColumn)((IDbColumnsContainer)table).Columns[columnId - 1];
										list.Add(column);
										if (refreshObjectCollection)
											foreignKey.Columns.Add(column);
									}
								}
							}
						}
						else
						{
							string columnName = (string)reader["column_name"];
							column = (SqlColumn)((IDbColumnsContainer)table).Columns[columnName];
							SqlRelationalIndex relationalIndex = index as SqlRelationalIndex;
							if (relationalIndex != null)
							{
								SqlUniqueKey uniqueIndex = null;
								// A unique key constraint with the same name as the index also
								// receives the index's key columns. Its absence, or a null
								// Constraints collection, gives position -1 and no mirroring.
								int uniqueIndexPosition = table.Constraints == null ? -1 : ((DbObjectCollection)table.Constraints).IndexOf(relationalIndex.Name);
								if (uniqueIndexPosition >= 0)
								{
									uniqueIndex = (SqlUniqueKey)((DbObjectCollection)table.Constraints)[uniqueIndexPosition];
								}
								// Each key row can only set the column's flags, so any index that
								// marks the column primary or unique keeps IsPrimary and IsUnique set.
								column.IsPrimary = column.IsPrimary || relationalIndex.IsPrimary;
								column.IsUnique = column.IsUnique || (relationalIndex.IsUniqueConstraint || relationalIndex.IsUnique);
								if (table.ServerInformation.IsPropertySupported("SupportsSystemView"))
								{
									// Included columns are not key columns, so they are not added
									// to the matching unique key.
									if ((bool)reader["is_partitioning_column"])
										relationalIndex.PartitionColumn = column.Name;
									if ((bool)reader["is_included_column"])
									{
										relationalIndex.IncludedColumns.Add(column);
									}
									else
									{
										relationalIndex.AddColumn(column, (string)reader["sort_direction"]);
										if (uniqueIndex != null)
											uniqueIndex.Columns.Add(column);
									}
								}
								else
								{
									// On servers without the system view there is no included or
									// partitioning flag, so every row is treated as a key column
									// with its sort direction.
									relationalIndex.AddColumn(column, (string)reader["sort_direction"]);
									if (uniqueIndex != null)
										uniqueIndex.Columns.Add(column);
								}
							}
							else
							{
								// Relational indexes get their columns through AddColumn whatever
								// refreshObjectCollection is. Other keys, such as foreign keys on
								// newer servers, receive columns only when refreshing.
								if (refreshObjectCollection)
									index.Columns.Add(column);
							}
							// Added even when the key gets no column itself, so list reflects
							// every row read for the table.
							list.Add(column);
						}

						// After the table changes or rows run out, the reader is left on the next
						// table's row.
						if (!reader.Read() || reader.GetInt32(reader.GetOrdinal("table_id")) != table.ObjectId)
							return;
						if (indexId != (int)reader["key_id"])
						{
							nextIndex = true;
							break;
						}
					}
					while (true);
				}
			}
			while (nextIndex || reader.Read());
		}

		/// <summary>
		/// The template gets six arguments: name criteria, name, schema criteria, schema, the
		/// object type literal 'U' and the validated owner. The template decides which of them it
		/// uses.
		/// </summary>
		private string GetIndexColumnSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string name;
			string nameCriteria = DbObject.AnalyzeCriteria(criteria, out name);
			string schemaStr;
			string schemaCriteriaStr = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out schemaStr);
			return string.Format(CultureInfo.InvariantCulture,
				SqlMetadataSql.GetIndexColumnsSqlText(ServerInformation, schemaType),
				nameCriteria,
				name,
				schemaCriteriaStr,
				schemaStr,
				"'U'",
				SqlNameConverter.Instance.Validate(this.Owner));
		}

		private string GetConstraintColumnSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string name;
			string nameCriteria = DbObject.AnalyzeCriteria(criteria, out name);
			string schemaStr;
			string schemaCriteriaStr = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out schemaStr);
			return string.Format(CultureInfo.InvariantCulture,
				SqlMetadataSql.GetConstraintColumnsSqlText(ServerInformation, schemaType),
				nameCriteria,
				name,
				schemaCriteriaStr,
				schemaStr,
				"'U'",
				SqlNameConverter.Instance.Validate(this.Owner));
		}

        /// <summary>
        /// Unlike the index and constraint column queries, this template is chosen by schema type
        /// alone, with no ServerInformation.
        /// </summary>
        private string GetIndexPartitionSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string name;
			string nameCriteria = DbObject.AnalyzeCriteria(criteria, out name);
			string schemaStr;
			string schemaCriteriaStr = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out schemaStr);
			return string.Format(CultureInfo.InvariantCulture,
				SqlMetadataSql.GetIndexPartitionSqlText(schemaType),
				nameCriteria,
				name,
				schemaCriteriaStr,
				schemaStr,
				"'U'",
				SqlNameConverter.Instance.Validate(this.Owner));
		}

        /// <summary>
        /// No 'U' literal is passed here, so the owner is the fifth argument, index 4, not the
        /// sixth.
        /// </summary>
        private string GetPartitionTableSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string name;
			string nameCriteria = DbObject.AnalyzeCriteria(criteria, out name);
			string schemaStr;
			string schemaCriteriaStr = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out schemaStr);
			return string.Format(CultureInfo.InvariantCulture,
				SqlMetadataSql.GetTablePartitionSqlText(schemaType),
				nameCriteria,
				name,
				schemaCriteriaStr,
				schemaStr,
				SqlNameConverter.Instance.Validate(this.Owner));
		}

		/// <summary>
		/// Uses the source query template for the Trigger kind. Its rows feed ReadTriggerBodies.
		/// </summary>
		private string GetTriggersSourceSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string name;
			string nameCriteria = DbObject.AnalyzeCriteria(criteria, out name);
			string schemaStr;
			string schemaCriteriaStr = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out schemaStr);
			return string.Format(CultureInfo.InvariantCulture, 
				SqlMetadataSql.GetSourcesSqlText(ServerInformation, schemaType, "Trigger"),
				nameCriteria,
				name,
				schemaCriteriaStr,
				schemaStr,
				"'U'",
				SqlNameConverter.Instance.Validate(this.Owner));
		}

		/// <summary>
		/// Protected and virtual, so a derived table type can supply its own index and constraint
		/// query. The arguments match the other Get*Sql methods.
		/// </summary>
		protected virtual string GetIndexConstraintSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string name;
			string nameCriteria = DbObject.AnalyzeCriteria(criteria, out name);
			string schemaStr;
			string schemaCriteriaStr = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out schemaStr);
			return string.Format(CultureInfo.InvariantCulture,
				SqlMetadataSql.GetIndexesConstraintsSqlText(ServerInformation, schemaType),
				nameCriteria,
				name,
				schemaCriteriaStr,
				schemaStr,
				"'U'",
				SqlNameConverter.Instance.Validate(this.Owner));
		}
		
		/// <summary>
		/// Writes nothing when Partitions is empty. Otherwise the clause starts on a new line with
		/// CRLF, its items follow the map's key enumeration order, and the partition numbers keep
		/// the order the readers added them in.
		/// </summary>
		private void AppendPartitions(StringBuilder sb)
		{
			// Each compression type becomes its own item of one WITH clause. For example, PAGE on [1, 2] gives
			// "WITH (DATA_COMPRESSION = PAGE ON PARTITIONS (1, 2))".
			if (this.Partitions.Keys.Count > 0)
			{
				sb.Append("\r\nWITH (");
				bool first = true;
				foreach (string compression in this.Partitions.Keys)
				{
					if (!first)
					{
						sb.Append(", ");
					}
					first = false;
					sb.AppendFormat("DATA_COMPRESSION = {0} ON PARTITIONS (", compression);
					IList<int> partitions = this.Partitions[compression];

					for (int i = 0; i < partitions.Count; i++)
					{
						if (i > 0)
						{
							sb.Append(", ");
						}
						sb.Append(partitions[i]);
					}
					sb.Append(")");
				}
				sb.Append(")");
			}
		}
	}
}
