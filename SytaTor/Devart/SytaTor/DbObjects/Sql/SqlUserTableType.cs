/*
 * Represents a SQL Server user-defined table type as a specialized table. It reads its header from
 * a metadata row and loads its columns, keys and key columns through per-group metadata queries.
 * It compares itself with another table type and emits CREATE TYPE ... AS TABLE and DROP TYPE
 * scripts. Loading is driven by group name: GetSchemaInfoGroups lists the groups, GetObjectsQuery
 * builds the SQL for each one, and CreateSchemaObjects sends the two key-column groups to
 * ReadKeyColumns. ReadKeyColumns then attaches column rows to indexes and constraints that are
 * already loaded. For synchronization the type is dropped and, if requested, re-created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

using Devart.SytaTor;
using Devart.SytaTor.MsSql;
using Devart.SytaTor.Utils;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.Sql
{
	public class SqlUserTableType : SqlTable, IDbDifferenceProvider, ISynchronizableDbObject, IScriptActionView
	{
		/// <summary>
		/// The key-column groups come after Column and IndexConstraint. ReadKeyColumns resolves
		/// columns by name and keys by id, so both must already be loaded when those groups are
		/// read.
		/// </summary>
		internal static string[] SchemaInfoGroups = new string[4] {
			"Column",
			"IndexConstraint",
			"ConstraintColumn",
			"IndexColumn"
		};
		public override string ObjectType
		{
			get
			{
				return "UserTableType";
			}
		}

		public SqlUserTableType(string udtName, string owner, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
			: base(udtName, owner, string.Empty, connectionSupport, serverInformation)
		{
			isSchemaObject = false;
		}

		public SqlUserTableType(IDataReader reader, string owner)
			: this(string.Empty, owner, null, null)
		{
			isSchemaObject = false;
			InitializeFromReader(reader);
		}

		#region IDbDifferenceProvider Members
		/// <summary>
		/// Returns null when nothing differs. The per-collection analyses only decide whether a
		/// difference exists; the returned SqlUserTableTypeDifference receives just the two objects
		/// and the options.
		/// </summary>
		public override IDbDifference GetDifference(IDbObject target, IOptionGroup options)
		{
			SqlUserTableTypeDifference difference = null;
			SqlUserTableType targetObject = (target as SqlUserTableType);

			IList<IDbDifference> commonDifferences = new List<IDbDifference>();
			List<SqlColumn> droppedColumns;
			List<SqlColumn> addedColumns;

			bool hasDifference = false;

			// A name mismatch alone is enough to report a difference.
			if (SqlNameConverter.Instance.Compare(Name, targetObject.Name, true) != 0)
				hasDifference = true;

			//columns
			Difference<SqlColumn>.AnalyzeDbObjectsDifferences(Columns, targetObject.Columns, options, SqlNameConverter.Instance,
			  MappingColumnsAlgorithm, commonDifferences, out droppedColumns, out addedColumns);

			//constraints
			List<DbIndex> droppedConstraints;
			List<DbIndex> addedConstraints;
			// Constraints are analyzed twice over the same collection: key constraints are matched
			// by their columns (here), and check constraints by their search condition (below).
			Difference<DbIndex>.AnalyzeDbObjectsDifferences(Constraints, targetObject.Constraints, options, SqlNameConverter.Instance,
			  Difference<DbIndex>.MappingByColumnsAlgorithm, commonDifferences, out droppedConstraints, out addedConstraints);

			List<SqlCheckConstraint> droppedConstraints2;
			List<SqlCheckConstraint> addedConstraints2;
			Difference<SqlCheckConstraint>.AnalyzeDbObjectsDifferences(Constraints, targetObject.Constraints, options, SqlNameConverter.Instance,
			  MappingBySearchConditionAlgorithm, commonDifferences, out droppedConstraints2, out addedConstraints2);

			//indexes
			List<SqlIndex> droppedIndexes;
			List<SqlIndex> addedIndexes;
			Difference<SqlIndex>.AnalyzeDbObjectsDifferences(Indexes, targetObject.Indexes, options, SqlNameConverter.Instance,
			  MappingByIndexAlgorithm, GetIndexInsertOrder, commonDifferences, out droppedIndexes, out addedIndexes);

			// Any collected common difference or any non-null dropped or added list marks the pair
			// as different; a null list counts as nothing found.
			hasDifference = hasDifference || (commonDifferences.Count > 0) || droppedIndexes != null || addedIndexes != null
			  || droppedConstraints2 != null || addedConstraints2 != null || droppedConstraints != null || addedConstraints != null
			  || droppedColumns != null || addedColumns != null;

			if (hasDifference)
			{
				difference = new SqlUserTableTypeDifference(this, targetObject, options);
			}

			return difference;
		}
		#endregion

		#region IDbReader Members
		public override void InitializeFromReader(IDataReader reader, bool isReaderComplex)
		{
			Name = reader.GetString(reader.GetOrdinal("name"));
			// This id is what ReadKeyColumns compares against each row's table_id.
			ObjectId = reader.GetInt32(reader.GetOrdinal("type_table_object_id"));
			SchemaName = reader.GetString(reader.GetOrdinal("schema_name"));

			object val = reader.GetValue(reader.GetOrdinal("Modify_date"));
			// A NULL modify date becomes DateTime.MinValue instead of failing the cast.
			ModifyDate = (val == DBNull.Value) ? DateTime.MinValue : (DateTime)val;

			SetObjectState(DbObjectState.Complex);

		}
		#endregion

		#region ISchemaObject Members
		public override string[] GetSchemaInfoGroups()
		{
			return SchemaInfoGroups;
		}
		#endregion

		/// <summary>
		/// Expects the reader to already sit on a row, with rows grouped by table_id and then
		/// key_id. It consumes rows for this table only and returns as soon as table_id changes or
		/// the reader ends, leaving the foreign row for the next table. Example: rows (t5,k1,a),
		/// (t5,k1,b), (t5,k2,c), (t6,...). Key k1 gets a and b. The row for c changes key, so the
		/// outer loop repeats without reading, and k2 gets c. The next Read lands on t6, and the
		/// method returns.
		/// </summary>
		internal static void ReadKeyColumns(IDataReader sqlReader, IList coll, IAsyncOperation asyncOperation,
		bool shouldRemove, IDbTable table, bool isIndex)
		{
			bool success = false;
			do
			{
				// Cancellation is checked once per key, not once per column row.
				if ((asyncOperation != null) && asyncOperation.CancelRequested)
					throw new OperationAbortedException();
				int tableId = sqlReader.GetInt32(sqlReader.GetOrdinal("table_id"));
				if (tableId != table.ObjectId)
					return;
				int indexId = sqlReader.GetInt32(sqlReader.GetOrdinal("key_id"));
				// isIndex picks the collection searched: Indexes for index columns, Constraints
				// for constraint columns.
				DbIndex index = (isIndex ? table.Indexes.GetItemById(indexId) : table.Constraints.GetItemById(indexId)) as DbIndex;
				// Unknown key id: success is false, so the loop condition reads the next row and
				// skips this one.
				if (index == null)
				{
					success = false;
					continue;
				}
				// When refreshing, existing columns are cleared first so that re-reading does not
				// duplicate them.
				if (shouldRemove)
					index.Columns.Clear();
				success = false;
				do
				{
					string columnName = sqlReader.GetString(sqlReader.GetOrdinal("column_name"));
					// A column name that is not found skips the row, but the reader still advances
					// below.
					SqlColumn column = (SqlColumn)table.Columns[columnName];

					if (column != null)
					{
						SqlRelationalIndex sqlIndex = index as SqlRelationalIndex;
						if (sqlIndex != null)
						{
							// The flags are OR-accumulated, so a column stays primary or unique
							// once any key has marked it.
							column.IsPrimary = column.IsPrimary || sqlIndex.IsPrimary;
							column.IsUnique = column.IsUnique || sqlIndex.IsUniqueConstraint || sqlIndex.IsUnique;

							// The included-column flag is read only when the server supports
							// system views; otherwise every column is added as a key column with
							// its sort direction.
							if (table.ServerInformation.IsPropertySupported("SupportsSystemView"))
							{
								bool isIncludedColumn = sqlReader.GetBoolean(sqlReader.GetOrdinal("is_included_column"));

								if (isIncludedColumn)
									sqlIndex.IncludedColumns.Add(column);
								else
									sqlIndex.AddColumn(column, sqlReader.GetString(sqlReader.GetOrdinal("sort_direction")));
							}
							else
								sqlIndex.AddColumn(column, sqlReader.GetString(sqlReader.GetOrdinal("sort_direction")));
						}
						else if (shouldRemove)
							index.Columns.Add(column);
						// Every resolved column is also appended to the caller's list, once per
						// key it belongs to.
						coll.Add(column);
					}

					if (!sqlReader.Read() || sqlReader.GetInt32(sqlReader.GetOrdinal("table_id")) != table.ObjectId)
						return;
				} while (indexId == sqlReader.GetInt32(sqlReader.GetOrdinal("key_id")));
				// The inner loop ended on the first row of a different key of the same table, so
				// the outer loop must process that row without calling Read.
				success = true;
			} while (success || sqlReader.Read());
		}

		/// <summary>
		/// The two key-column groups go to ReadKeyColumns, with refreshObjectCollection acting as
		/// shouldRemove and this type as the table; all other groups use the base table loading.
		/// </summary>
		protected override void CreateSchemaObjects(string groupName, IDataReader reader, IList list, IAsyncOperation asyncOperation, bool isReaderComplex, bool refreshObjectCollection, bool cacheObjects)
		{
			switch (groupName)
			{
				case "ConstraintColumn":
					ReadKeyColumns(reader, list, asyncOperation, refreshObjectCollection, this, false);
					break;
				case "IndexColumn":
					ReadKeyColumns(reader, list, asyncOperation, refreshObjectCollection, this, true);
					break;
				default:
					base.CreateSchemaObjects(groupName, reader, list, asyncOperation, isReaderComplex, refreshObjectCollection, cacheObjects);
					break;
			}
		}
		#region DbMetaData Members
		protected override string GetObjectsQuery(String groupName, SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			switch (groupName)
			{
				case "IndexConstraint":
					return GetIndexConstraintSql(schemaType, criteria, schemaCriteria);
				case "IndexColumn":
					return GetIndexColumnsSql(schemaType, criteria, schemaCriteria);
				case "ConstraintColumn":
					return GetConstraintColumnsSql(schemaType, criteria, schemaCriteria);
				default:
					return base.GetObjectsQuery(groupName, schemaType, criteria, schemaCriteria);
			}
		}

		protected override string GetColumnsSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string objectSqlName;
			string objectsCriteria = AnalyzeCriteria(criteria, out objectSqlName, null);

			string schemaSqlName;
			string schemaCriteriaClause = AnalyzeSchemaCriteria(schemaCriteria, out schemaSqlName);

			string sqlText = SqlMetadataSql.GetColumnsSqlText(ServerInformation, schemaType);
			// Placeholder order: {0} criteria clause, {1} object name, {2} schema clause, {3}
			// schema name, {4} the quoted literal, {5} the owner after name validation.
			return string.Format(CultureInfo.InvariantCulture, sqlText,
			  objectsCriteria, objectSqlName, schemaCriteriaClause, schemaSqlName, "'TT'",
			  SqlNameConverter.Instance.Validate(Owner, ValidateOptions.Correctness | ValidateOptions.KeywordCheck));
		}


		protected override string GetIndexConstraintSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string objectSqlName;
			string objectsCriteria = AnalyzeCriteria(criteria, out objectSqlName, null);

			string schemaSqlName;
			string schemaCriteriaClause = AnalyzeSchemaCriteria(schemaCriteria, out schemaSqlName);

			string sqlText = SqlMetadataSql.GetIndexesConstraintsUserTableTypeSqlText(ServerInformation, schemaType);
			// Unlike the other query builders, this text expects the validated owner at {0}, with
			// the criteria values shifted to {1} through {4}.
			return string.Format(CultureInfo.InvariantCulture, sqlText, SqlNameConverter.Instance.Validate(Owner, ValidateOptions.Correctness | ValidateOptions.KeywordCheck),
			  objectsCriteria, objectSqlName, schemaCriteriaClause, schemaSqlName);
		}

		private string GetIndexColumnsSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string objectSqlName;
			string objectsCriteria = AnalyzeCriteria(criteria, out objectSqlName, null);

			string schemaSqlName;
			string schemaCriteriaClause = AnalyzeSchemaCriteria(schemaCriteria, out schemaSqlName);

			string sqlText = SqlMetadataSql.GetIndexColumnsSqlText(ServerInformation, schemaType);
			return string.Format(CultureInfo.InvariantCulture, sqlText,
			  objectsCriteria, objectSqlName, schemaCriteriaClause, schemaSqlName, "'TT'",
			  SqlNameConverter.Instance.Validate(Owner, ValidateOptions.Correctness | ValidateOptions.KeywordCheck));
		}

		private string GetConstraintColumnsSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string objectSqlName;
			string objectsCriteria = AnalyzeCriteria(criteria, out objectSqlName, null);

			string schemaSqlName;
			string schemaCriteriaClause = AnalyzeSchemaCriteria(schemaCriteria, out schemaSqlName);

			string sqlText = SqlMetadataSql.GetConstraintColumnsSqlText(ServerInformation, schemaType);
			return string.Format(CultureInfo.InvariantCulture, sqlText,
			  objectsCriteria, objectSqlName, schemaCriteriaClause, schemaSqlName, "'TT'",
			  SqlNameConverter.Instance.Validate(Owner, ValidateOptions.Correctness | ValidateOptions.KeywordCheck));
		}

		#endregion

		#region DbObjectBase Members
		/// <summary>
		/// Builds "CREATE TYPE &lt;name&gt; AS TABLE (" with the columns joined by a comma and a
		/// newline. The primary key comes first, then every other constraint, and then ");". Index
		/// statements follow as separate statements. Constraints and indexes are emitted only when
		/// their collections are filled and the matching option, which defaults to true, is set.
		/// </summary>
		public override string GetDdlText(IOptionGroup options, IServerInformation serverInformation)
		{
			StringBuilder builder = new StringBuilder(2048);
			builder.Append(FormatDdl("CREATE TYPE {0} AS TABLE (\r\n  {1}", GetNameWithSchema(Name, options, serverInformation), DbObjectCollection.Format(Columns, ",\r\n  ", false, false, options, serverInformation)));

			bool includeConstraints = (bool)GetOptionValue(options, "IncludeConstraints", true);
			bool includeIndexes = (bool)GetOptionValue(options, "IncludeIndexes", true);

			if (includeConstraints && Constraints.Filled)
			{
				if (PrimaryKey != null)
				{
					builder.Append(",\r\n  ");
					builder.Append(PrimaryKey.GetDdlText(options, serverInformation));
				}
			}
			//process constraints
			if (includeConstraints && Constraints.Filled)
			{
				foreach (DbObject constr in Constraints)
				{
					if (constr == PrimaryKey)
						continue;
					builder.Append(',');
					builder.Append("\r\n  ");
					builder.Append(constr.GetDdlText(options, serverInformation));
				}
			}
			builder.Append("\r\n);");
			//indexes
			if (includeIndexes && Indexes.Filled)
			{
				foreach (IDbObject index in Indexes)
				{
					SqlRelationalIndex sqlIndex = index as SqlRelationalIndex;
					// Relational indexes flagged primary or unique-constraint are left out here.
					// Any other index, including non-relational ones, follows the closing
					// parenthesis, preceded by a blank line.
					if ((sqlIndex == null) || !(sqlIndex.IsPrimary || sqlIndex.IsUniqueConstraint))
					{
						builder.AppendLine();
						builder.AppendLine(index.GetDdlText(options, serverInformation));
					}
				}
			}
			return builder.ToString();
		}

		public override string GetDropText(IOptionGroup options, IServerInformation serverInformation)
		{
			return FormatDdl("DROP TYPE {0};", GetNameWithSchema(Name, options, serverInformation));
		}
		#endregion

		#region Static classification functions

		/// <summary>
		/// Ranks indexes: unique constraints -1, primary XML indexes 0, everything else 1.
		/// </summary>
		private static int IndexOrder(SqlIndex index)
		{
			SqlRelationalIndex relIndex = index as SqlRelationalIndex;
			if ((relIndex != null) && relIndex.IsUniqueConstraint)
				return -1;

			SqlXmlIndex xmlIndex = index as SqlXmlIndex;
			if ((xmlIndex != null) && xmlIndex.IsPrimary)
				return 0;

			return 1;
		}

		#endregion

		#region ISynchronize Members

		/// <summary>
		/// A Drop action is always produced. A Create action in the RestoreDependency category is
		/// added only when dependencies must be restored, and it is scripted with the full CREATE
		/// TYPE text.
		/// </summary>
		public override IList<ScriptAction> RemoveDependencies(IList<DependencyInfo> dependencies, bool shouldRestoreDependencies)
		{
			IList<ScriptAction> actions = new List<ScriptAction>();
			ScriptAction action = new ScriptAction(ScriptActionType.Drop, ScriptActionCategory.Metadata, this);
			actions.Add(action);
			if (shouldRestoreDependencies)
			{
				action = new ScriptAction(ScriptActionType.Create, ScriptActionCategory.RestoreDependency, this);
				actions.Add(action);
			}
			return actions;
		}

		public override bool NeedRemoveDependency(DependencyInfo dependency, IList<ScriptAction> actions)
		{
			// Every dependency requires this type to be removed.
			return true;
		}

		public override string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation)
		{
			if (action.Type == ScriptActionType.Create)
			{
				return GetDdlText(options, serverInformation);
			}
			else if (action.Type == ScriptActionType.Drop)
			{
				return GetDropText(options, serverInformation);
			}
			// Action types other than Create and Drop produce no script.
			return null;
		}

		public override string GetActionTypeDescription(ScriptAction action)
		{
			if (action.Type == ScriptActionType.Create)
			{
				return DbObjectSR.CreateTypes;
			}
			else if (action.Type == ScriptActionType.Drop)
			{
				return DbObjectSR.DropTypes;
			}
			// Other action types get an empty description.
			return string.Empty;
		}

		public override string GetActionDescription(ScriptAction action)
		{
			if (action.Type == ScriptActionType.Create)
			{
				return DbObject.FormatDdl(DbObjectSR.CreateType, NameWithSchema);
			}
			else if (action.Type == ScriptActionType.Drop)
			{
				return DbObject.FormatDdl(DbObjectSR.DropType, NameWithSchema);
			}
			return string.Empty;
		}
		#endregion
	}
}
