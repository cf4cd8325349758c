/*
 * Compares this table with another SqlTable and builds a SqlTableDifference. It also produces the
 * scripts and descriptions for the table's script actions. GetDifference runs the shared
 * difference analyzer over constraints, check constraints, indexes and columns, each with its own
 * mapping and ordering callbacks. It then pairs leftover added and dropped columns as renames and
 * records storage-setting changes in a property-state array. RemoveDependencies emits typed
 * ScriptActions whose Data arrays are later read back by GetActionScript and GetActionDescription,
 * so both sides must agree on the {dependency, column} layout.
 */
using System;
using System.Collections.Generic;
using Devart.SytaTor;
using Devart.SytaTor.MsSql;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.Sql
{
	partial class SqlTable
	{
		#region ISynchronizableDbObject Members

		public virtual IDbDifference GetDifference(IDbObject target, IOptionGroup options)
		{
            // The cast throws InvalidCastException if target is not a SqlTable.
            SqlTable targetTable = (SqlTable)target;
			IList<IDbDifference> details = new List<IDbDifference>();

			List<DbIndex> indexConstraintDropActions, indexConstraintCreateActions;
			// Key constraints are matched by their columns rather than their names.
			// GetInsertMethod returns -1 for unique keys, and for foreign keys when
			// IgnoreForeignKeys is set, and 1 otherwise.
			Difference<DbIndex>.AnalyzeDbObjectsDifferences(Constraints, targetTable.Constraints, options,
				SqlNameConverter.Instance, Difference<DbIndex>.MappingByColumnsAlgorithm, GetInsertMethod, details,
				out indexConstraintCreateActions, out indexConstraintDropActions);

			List<SqlCheckConstraint>  checkConstraintDropActions, checkConstraintCreateActions;
			if (options != null && (bool)options.GetValue("IgnoreCheckConstraints"))
			{
				checkConstraintDropActions = null;
				checkConstraintCreateActions = null;
			}
			else
			{
				// A check constraint maps to a target constraint only when both its condition text
				// and its name match. A changed condition therefore shows up as one drop plus one
				// create.
				Difference<SqlCheckConstraint>.AnalyzeDbObjectsDifferences(Constraints, targetTable.Constraints, options,
					SqlNameConverter.Instance, delegate(SqlCheckConstraint o1, SqlCheckConstraint o2, ISchemaObjectNameConverter convertor) { return o1.Condition == o2.Condition && Difference<SqlCheckConstraint>.MappingByNameAlgorithm(o1, o2, convertor); }, details,
					out checkConstraintCreateActions, out checkConstraintDropActions);
			}

			List<SqlIndex> indexDropActions, indexCreateActions;
			if ((bool)DbObject.GetOptionValue(options, "IgnoreIndexes", false))
			{
				indexDropActions = null;
				indexCreateActions = null;
			}
			else
			{
				Difference<SqlIndex>.AnalyzeDbObjectsDifferences(Indexes, targetTable.Indexes, options,
					SqlNameConverter.Instance, MappingByIndexAlgorithm, GetIndexInsertOrder, details, 
					out indexCreateActions, out indexDropActions);
			}

            DbColumnCollection sourceColumns = Columns;
            DbColumnCollection targetColumns = targetTable.Columns;
			List<SqlColumn> columnDropActions, columnCreateActions;
			// Slots 1 to 6 are filled below: 1 filegroup, 2 partition scheme or column, 3
			// FILESTREAM filegroup, 4 FILESTREAM partition scheme, 5 text filegroup, 6 table
			// recreation.
			DifferencePropertyStates[] propertyStates = new DifferencePropertyStates[14];
			Difference<SqlColumn>.AnalyzeDbObjectsDifferences(sourceColumns, targetColumns, options,
				SqlNameConverter.Instance, MappingColumnsAlgorithm, details, out columnCreateActions, out columnDropActions);

			if (columnDropActions != null && columnCreateActions != null)
			{
				// Both loops run backwards so that RemoveAt does not shift entries that are still
				// to be visited. The break moves on to the next created column once a pair is
				// taken.
				for (int i = columnCreateActions.Count - 1; i >= 0; i--)
				{
					for (int j = columnDropActions.Count - 1; j >= 0; j--)
					{
						// For example, source column "FullName" and target column "Name" both have
						// ColumnId 2, so name mapping puts one on each list. If their difference
						// reports IsRenamed, the pair becomes a detail instead of an add plus a
						// drop.
						if (columnCreateActions[i].ColumnId == columnDropActions[j].ColumnId && columnCreateActions[i].IsXmlColumnSet == columnDropActions[j].IsXmlColumnSet)
						{
							SqlColumnDifference columnDifference = (SqlColumnDifference)columnCreateActions[i].GetDifference(columnDropActions[j], options);
							if (columnDifference.IsRenamed)
							{
								details.Add(columnDifference);
								columnCreateActions.RemoveAt(i);
								columnDropActions.RemoveAt(j);
								break;
							}
						}
					}
				}
			}

            // When IgnoreFilegroupsPartitionSchemes is set, storage changes are flagged
            // IsImplicitly. A difference object is still built for them, but they alone do not
            // mark the tables as different.
            DifferencePropertyStates ignoreFileGroializationState =
                DifferencePropertyStates.IsDifferent | DifferencePropertyStates.IsImplicitly;
            bool ignoreFileGroializationOptions =
                (bool)DbObject.GetOptionValue(options, "IgnoreFilegroupsPartitionSchemes", false);
			if (TextFilegroup != targetTable.TextFilegroup)
			{
				// A text filegroup change counts only if at least one side names a non-default,
				// non-empty text filegroup.
				if (!IsDefaultTextFilegroup && !string.IsNullOrEmpty(TextFilegroup)
                    || !targetTable.IsDefaultTextFilegroup && !string.IsNullOrEmpty(targetTable.TextFilegroup))
				{
                    propertyStates[5] = ignoreFileGroializationOptions ? ignoreFileGroializationState : DifferencePropertyStates.IsDifferent;
				}
			}

			if (Filegroup != targetTable.Filegroup)
			{
				if (!IsDefaultFilegroup || !targetTable.IsDefaultFilegroup)
				{
                    propertyStates[1] = ignoreFileGroializationOptions ? ignoreFileGroializationState : DifferencePropertyStates.IsDifferent;
				}
			}

			if ((PartitionScheme != targetTable.PartitionScheme)
				|| (PartitionColumn != targetTable.PartitionColumn))
			{
                propertyStates[2] = ignoreFileGroializationOptions ? ignoreFileGroializationState : DifferencePropertyStates.IsDifferent;
			}

			if (FilestreamFilegroup != targetTable.FilestreamFilegroup)
			{
				if (!this.IsDefaultFilestreamFilegroup || !targetTable.IsDefaultFilestreamFilegroup)
				{
					propertyStates[3] = ignoreFileGroializationOptions ? ignoreFileGroializationState : DifferencePropertyStates.IsDifferent;
				}
			}
			if (this.FilestreamPartitionScheme != targetTable.FilestreamPartitionScheme)
			{
				propertyStates[4] = ignoreFileGroializationOptions ? ignoreFileGroializationState : DifferencePropertyStates.IsDifferent;
			}

			// Slot 6 is always explicit, even when filegroup options are ignored.
			if (IsCreateTable(options, columnCreateActions, columnDropActions, targetColumns))
			{
				propertyStates[6] = DifferencePropertyStates.IsDifferent;
			}

			// Despite its name, this flag is true when the tables differ. It is stored inverted
			// into IsEqual further down.
			bool isEqual = indexConstraintDropActions != null || indexConstraintCreateActions != null || checkConstraintDropActions != null || checkConstraintCreateActions != null ||
				indexDropActions != null || indexCreateActions != null || columnDropActions != null || columnCreateActions != null;

			if (!isEqual)
			{
				foreach (IDbDifference diff in details)
				{
					if (!diff.IsEqual)
					{
						isEqual = true;
						break;
					}
				}
			}

			// diffRequired is set by any difference, implicit or not. isEqual is set only by an
			// explicit one. For example, if only Filegroup differs under the ignore option, the
			// result is diffRequired true and isEqual false, so a difference is returned with
			// IsEqual true.
			bool diffRequired = isEqual;
			if (!isEqual)
			{
				foreach (DifferencePropertyStates state in propertyStates)
				{
					if ((state & DifferencePropertyStates.IsDifferent) != 0)
					{
						diffRequired = true;
						if ((state & DifferencePropertyStates.IsImplicitly) == 0)
						{
							isEqual = true;
							break;
						}
					}
				}
			}

			SqlTableDifference difference = null;
			// When nothing differs at all, the method returns null instead of a difference object.
			if (diffRequired)
			{
				difference = new SqlTableDifference(this, targetTable, options);
				difference.PropertyStates = propertyStates;
				difference.AddColumns = columnCreateActions;
				difference.DropColumns = columnDropActions;
				difference.AddKeys = indexConstraintCreateActions;
				difference.DropKeys = indexConstraintDropActions;
				difference.AddCheckConstrains = checkConstraintCreateActions;
				difference.DropCheckConstraints = checkConstraintDropActions;
				difference.AddIndexes = indexCreateActions;
				difference.DropIndexes = indexDropActions;
				difference.Details = details;
				// This call runs after every list and the details are assigned.
				difference.AnalyzeDependencies();
				difference.IsEqual = !isEqual;
			}

			return difference;
		}
		#endregion

		#region IScriptActionView Members

		public virtual string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation)
		{
			switch (action.Type)
			{
				case ScriptActionTypes.Create:
					bool ignoreOptions = action.IgnoreOptions;
					// With IgnoreOptions, the CREATE script is built with null options and
					// non-verbose, so option-based filtering is turned off.
					return GetConstraintsScript(ignoreOptions ? null : options, serverInformation, !ignoreOptions);
				case ScriptActionTypes.Delete:
					return GetDropText(options, serverInformation);
				case AlterColumnToBaseTypeAction:
					// Data is the {dependency, column} array built by RemoveDependencies.
					object[] extraInfo = (object[])action.Data;
					SqlUserDataType targetType1 = (SqlUserDataType)extraInfo[0];
					SqlColumn column = (SqlColumn)extraInfo[1];
					return AlterColumnType(column, targetType1.BaseType.GetTypeString(), options, serverInformation);
				case ScriptActionTypes.Rename:
					// RenameScriptBuilder is given TempName, which is the table name with a fixed
					// prefix.
					return RenameScriptBuilder.BuildRenameDdl(this, TempName);
				case AlterColumnToUserTypeAction:
					extraInfo = (object[])action.Data;
					SqlUserDataType targetType2 = (SqlUserDataType)extraInfo[0];
					column = (SqlColumn)extraInfo[1];
					return AlterColumnType(column, targetType2.Name, options, serverInformation);
				case RemoveXmlSchemaCollectionAction:
					extraInfo = (object[])action.Data;
					SqlXmlSchemaCollection collection1 = (SqlXmlSchemaCollection)extraInfo[0];
					column = (SqlColumn)extraInfo[1];
					// An empty collection name strips the XML schema collection, leaving the
					// column as plain xml.
					return AlterColumnXmlSchema(column, string.Empty, options, serverInformation);
				case RestoreXmlSchemaCollectionAction:
					extraInfo = (object[])action.Data;
					SqlXmlSchemaCollection collection2 = (SqlXmlSchemaCollection)extraInfo[0];
					column = (SqlColumn)extraInfo[1];
					return AlterColumnXmlSchema(column, collection2.Name, options, serverInformation);
				default:
					return string.Empty;
			}
		}

		public virtual string GetActionTypeDescription(ScriptAction action)
		{
			switch (action.Type)
			{
				case ScriptActionTypes.Modify:
					return DbObjectSR.AlterTables;
				case ScriptActionTypes.Delete:
					return DbObjectSR.DropTables;
				case ScriptActionTypes.Create:
					return DbObjectSR.CreateTables;
				case AlterColumnToBaseTypeAction:
				case AlterColumnToUserTypeAction:
				// All four column-level actions share one type description.
				case RemoveXmlSchemaCollectionAction:
				case RestoreXmlSchemaCollectionAction:
					return DbObjectSR.AlterColumns;
				case ScriptActionTypes.Rename:
					{
						return DbObjectSqlSR.Rename;
					}
				default:
					return string.Empty;
			}
		}

		public virtual string GetActionDescription(ScriptAction action)
		{
			switch (action.Type)
			{
				case ScriptActionTypes.Modify:
					return DbObject.FormatDdl(DbObjectSR.AlterTable, NameWithSchema);
				case ScriptActionTypes.Delete:
					return DbObject.FormatDdl(DbObjectSR.DropTable, NameWithSchema);
				case ScriptActionTypes.Create:
					return DbObject.FormatDdl(DbObjectSR.CreateTable, NameWithSchema);
				case AlterColumnToBaseTypeAction:
				case AlterColumnToUserTypeAction:
				case RemoveXmlSchemaCollectionAction:
				case RestoreXmlSchemaCollectionAction:
					// Index 1 of Data holds the affected column for each of the four column
					// actions.
					SqlColumn column = (SqlColumn)((object[])action.Data)[1];
					return DbObject.FormatDdl(DbObjectSR.AlterColumn, SqlNameConverter.Instance.Build(new string[] { NameWithSchema, column.ValidName }));
				case ScriptActionTypes.Rename:
					{
						return DbObject.FormatDdl(DbObjectSqlSR.RenameDescription, Name, TempName);
					}
				default:
					return string.Empty;
			}
		}

		private static string AlterColumnType(SqlColumn column, string typeString, IOptionGroup options, IServerInformation serverInformation)
		{
			// The table name is resolved through the column's owner object, using the given
			// options and server information.
			string columnsOwner = column.OwnerObject.GetFullName(column.OwnerObject.Name, options, serverInformation);
			return DbObject.FormatDdl("ALTER TABLE {0}\r\n  ALTER\r\n    COLUMN {1} {2}", columnsOwner, column.ValidName, typeString);
		}
		private static string AlterColumnXmlSchema(SqlColumn column, string collectionName, IOptionGroup options, IServerInformation serverInformation)
		{
			// A temporary xml type carries the collection name, so GetTypeString yields the full
			// xml type text for the ALTER COLUMN statement.
			SqlColumnType type = new SqlColumnType();
			type.Name = "xml";
			type.XmlSchemaCollection = collectionName;

			string columnsOwner = column.OwnerObject.GetFullName(column.OwnerObject.Name, options, serverInformation);
			return DbObject.FormatDdl("ALTER TABLE {0}\r\n  ALTER\r\n    COLUMN {1} {2}", columnsOwner, column.ValidName, type.GetTypeString());
		}

		public virtual IList<ScriptAction> RemoveDependencies(IList<DependencyInfo> dependencies,
			bool shouldRestoreDependencies)
		{
			List<ScriptAction> actions = new List<ScriptAction>();
			foreach (DependencyInfo info in dependencies)
			{
				// 1. if info.DependsOn is userdatatype, type of this column must be removed
				SqlUserDataType userDataType = info.DependsOn as SqlUserDataType;
				if (userDataType != null)
				{
					// Every column typed with the dependent user data type gets a destructive
					// change to its base type. If restoring, a constructive change back to the
					// user type follows right after it.
					foreach (SqlColumn column in Columns)
					{
						SqlColumnType columnType = (SqlColumnType)column.DataType;
						if (columnType.UserDefinedName == userDataType.Name)
						{
							actions.Add(new ScriptAction(AlterColumnToBaseTypeAction, ScriptActionCategory.Destructive, this, new object[] { info.DependsOn, column }));
							if (shouldRestoreDependencies)
								actions.Add(new ScriptAction(AlterColumnToUserTypeAction, ScriptActionCategory.Constructive, this, new object[] { info.DependsOn, column }));
						}
					}
					// Each dependency is handled by only one branch. Dependencies that are neither
					// user data types nor XML schema collections produce no actions.
					continue;
				}
				SqlXmlSchemaCollection xmlSchemaCollection = info.DependsOn as SqlXmlSchemaCollection;
				if (xmlSchemaCollection != null)
				{
					foreach (SqlColumn column in Columns)
					{
						// Only xml columns bound to the dependent schema collection by name are
						// affected.
						if (column.DataType.Name == "xml" &&
							((SqlColumnType)column.DataType).XmlSchemaCollection == xmlSchemaCollection.Name)
						{
							actions.Add(new ScriptAction(RemoveXmlSchemaCollectionAction, ScriptActionCategory.Destructive, this, new object[] { info.DependsOn, column }));
							if (shouldRestoreDependencies)
								actions.Add(new ScriptAction(RestoreXmlSchemaCollectionAction, ScriptActionCategory.Constructive, this, new object[] { info.DependsOn, column }));
						}
					}
				}
			}
			return actions;
		}


		public virtual bool NeedRemoveDependency(DependencyInfo dependency,
			IList<ScriptAction> actions)
		{
			// This always returns false, whatever the dependency or actions are.
			return false;
		}

		#endregion

		private bool IsCreateTable(IOptionGroup options, List<SqlColumn> columnsCreate, List<SqlColumn> columnsDrop, DbColumnCollection targetColumns)
		{
			// Recreation is only considered when ForceColumnOrder is set.
			if ((bool)options.GetValue("ForceColumnOrder"))
			{
				if (columnsCreate != null && columnsCreate.Count > 0)
				{
					int dropCount = columnsDrop == null ? 0 : columnsDrop.Count;
					// An added column placed before the surviving target columns forces
					// recreation. For example, with 5 target columns and 1 dropped, 4 survive, so
					// a first added column with ColumnId 2 gives 2 < 4 and returns true.
					if (columnsCreate[0].ColumnId < targetColumns.Count - dropCount)
						return true;
				}
				// t indexes this table's columns. Added columns are skipped over so that each
				// surviving target column is compared with its source counterpart by position.
				int t = 0;
				foreach (SqlColumn column in targetColumns)
				{
					if (columnsDrop != null && columnsDrop.IndexOf(column) >= 0)
						continue;
					if (columnsCreate != null && columnsCreate.IndexOf((SqlColumn)Columns[t]) >= 0)
						t++;
					if (!Difference<SqlColumn>.MappingByNameAlgorithm(column, Columns[t], SqlNameConverter.Instance))
						return true;
					t++;
				}
			}
			return false;
		}
		internal static bool MappingByIndexAlgorithm(SqlIndex index1, SqlIndex index2, ISchemaObjectNameConverter nameConverter)
		{
			bool areEqual = false;
			// Indexes of different runtime types never map to each other.
			if (index1.GetType() == index2.GetType())
			{
				SqlRelationalIndex relationalIndex1 = index1 as SqlRelationalIndex;
				SqlRelationalIndex relationalIndex2 = index2 as SqlRelationalIndex;
				if (relationalIndex1 != null)
				{
					if (relationalIndex1.Clustered != relationalIndex2.Clustered || 
						relationalIndex1.IsUniqueConstraint != relationalIndex2.IsUniqueConstraint)
					{
						return false;
					}
					// Two clustered relational indexes map to each other even if their columns
					// differ. Non-clustered ones fall through to column matching.
					areEqual = relationalIndex1.Clustered;
				}
				else
				{
					SqlXmlIndex xmlIndex1 = index1 as SqlXmlIndex;
					SqlXmlIndex xmlIndex2 = index2 as SqlXmlIndex;
					if (xmlIndex1 != null)
					{
						if (xmlIndex1.IsPrimary != xmlIndex2.IsPrimary)
						{
							return false;
						}
						// Primary XML indexes likewise map to each other whatever their columns.
						areEqual = xmlIndex1.IsPrimary;
					}
				}
				areEqual |= Difference<SqlColumn>.MappingByColumnsAlgorithm(index1, index2, nameConverter);
			}
			return areEqual;
		}

		protected bool MappingBySearchConditionAlgorithm(SqlCheckConstraint constraint1, SqlCheckConstraint constraint2, ISchemaObjectNameConverter nameConverter)
		{
			return constraint1.Condition == constraint2.Condition && Difference<SqlCheckConstraint>.MappingByNameAlgorithm(constraint1, constraint2, nameConverter);
		}

		protected bool MappingColumnsAlgorithm(SqlColumn column1, SqlColumn column2, ISchemaObjectNameConverter nameConverter)
		{
			// Columns map only when their computed, XML column set and row-GUID flags all agree
			// and their names match.
			return column1.IsComputed == column2.IsComputed && column1.IsXmlColumnSet == column2.IsXmlColumnSet &&
				column1.IsRowGuid == column2.IsRowGuid &&
				Difference<SqlColumn>.MappingByNameAlgorithm(column1, column2, nameConverter);
		}

		private int GetInsertMethod(DbIndex dbIndex, IOptionGroup options)
		{  
			// Unique keys always get -1. Foreign keys get -1 only when IgnoreForeignKeys is set.
			// Everything else gets 1.
			if (dbIndex is SqlForeignKey && (bool)options.GetValue("IgnoreForeignKeys"))
				return -1;
			SqlUniqueKey uniqueKey = dbIndex as SqlUniqueKey;
			if (uniqueKey != null)
				return -1;
			return 1;
		}

		internal static int GetIndexInsertOrder(SqlIndex sqlIndex, IOptionGroup options)
		{
			SqlRelationalIndex relationalIndex = sqlIndex as SqlRelationalIndex;
			if (relationalIndex != null && relationalIndex.IsUniqueConstraint)
			{
				// A primary key constraint returns -1 under IgnorePrimaryKeys, and other unique
				// constraints return -1 under IgnoreUniqueKeys. Otherwise the result is 1.
				if ((!relationalIndex.IsPrimary || !(bool)options.GetValue("IgnorePrimaryKeys")) &&
					(relationalIndex.IsPrimary || !(bool)options.GetValue("IgnoreUniqueKeys")))
				{
					return 1;
				}
				return -1;
			}
			
			// create xml indexes separately 
			SqlXmlIndex xmlIndex = sqlIndex as SqlXmlIndex;
			if (xmlIndex != null && xmlIndex.IsPrimary)
			{
				// Primary XML indexes get their own order value, 0, which sets them apart from all
				// other indexes.
				return 0;
			}
		
			return 1;
		}
	}
}
