/*
 * Builds PostgreSQL object models (database, schema, table, column, constraint, index, trigger,
 * rule, function, view) from the current row of an IDataReader over metadata query results. Each
 * public method reads columns by the names in the PgMetadata*Columns constants and fills an
 * ObjectModelName whose parts run from Database down to the object itself. It then sets Parent to
 * a reference that carries only the parent's type. Foreign-key targets, constraint target indexes
 * and trigger or rule targets are built as DbObjectReference chains of Database, Schema and Table.
 * The class keeps no state and never calls Read, so the caller must position the reader on a row
 * before each call.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels.PostgreSql.Describe;

namespace Devart.SytaTor.Compare.PostgreSql
{
	public static class CreateObjectModelHelper
	{
		/// <summary>
		/// Single-letter constraint type codes expected in the constr_type column.
		/// CreateConstraintFromConstrType switches on them, and both p and u produce a unique-key
		/// model.
		/// </summary>
		public const string CheckConstraint = "c";
		public const string ForeignKey = "f";
		public const string PrimaryKey = "p";
		public const string UniqueKey = "u";
		public const string ExclusionConstraint = "x";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PgSqlColumnModel CreateColumn(IDataReader reader, ILocation location, string databaseName,
			DataTypeHelper dataHelper, ISchemaObjectNameConverter converter)
		{
			// The name is started with Database and Schema only, because the next key depends on
			// the owner type.
			var name = new ObjectModelName(converter)
			{
				Parts =
			{
				{ "Database", databaseName },
				{ "Schema", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.SchemaName)) }
			}
			};
			// An owner type of 'v' files the column under a View part and any other value under a
			// Table part. Parent.Type below is Table in both cases.
			string ownerType = reader.GetChar(reader.GetOrdinal(PgMetadataColumnsColumns.OwnerType)) == 'v' ? "View" : "Table";
			name.Parts.Add(ownerType, reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.TableName)));
			name.Parts.Add("Column", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Name)));
			var columnModel = new PgSqlColumnModel(name, location);
			columnModel.Parent = new DbObjectReference();
			columnModel.Parent.Type = DbObjectType.Table;
			columnModel.Position = reader.GetInt32(reader.GetOrdinal(PgMetadataColumnsColumns.Position));
			// The reader reports is_not_null, so the value is inverted to get Nullable.
			columnModel.Nullable = !reader.GetBoolean(reader.GetOrdinal(PgMetadataColumnsColumns.IsNotNull));			
			string dataType = reader.GetString(reader.GetOrdinal(PgMetadataColumnsColumns.FormatedType));
			char typeType = reader.GetChar(reader.GetOrdinal(PgMetadataColumnsColumns.TypeType));
			// ServerDataType splits the formatted type text into a type name list, digit arguments
			// and array/enum flags, which the steps below use.
			ServerDataType serverDataType = new ServerDataType(dataType, typeType);
			
			columnModel.DataType = dataHelper.CreateTypeReference(serverDataType.TypeName, serverDataType.DigitsAsList, null);
			
			// A null Object means the data type helper did not resolve the type name. The column
			// then gets a user data type model named after the last element of the type name list,
			// so a two-part name yields only its second part.
			if (columnModel.DataType.Object == null)
			{
				columnModel.DataType.Type = DbObjectType.UserDataType;
				columnModel.DataType.Object = new PgSqlUserDefinedTypeModel(DbObjectType.UserDataType, location)
				{
					Name = serverDataType.TypeName[serverDataType.TypeName.Count - 1],
				};
			}
			else
			{
				// This branch assumes a resolved type's Object is a PgSqlDataTypeModel, because
				// the cast throws otherwise.
				var dataTypeModel = (PgSqlDataTypeModel)columnModel.DataType.Object;
				dataTypeModel.IsArray = serverDataType.IsArray;
				dataTypeModel.Dimension = reader.GetInt32(reader.GetOrdinal(PgMetadataColumnsColumns.DimensionsNumber));
				// A serial type also marks the column as auto-increment. A false value leaves
				// IsAutoIncrement at whatever the model's default is.
				dataTypeModel.IsSerial = reader.GetBoolean(reader.GetOrdinal(PgMetadataColumnsColumns.IsSerial));
				if (dataTypeModel.IsSerial)
				{
					columnModel.IsAutoIncrement = true;
				}
				// The enum flag is written on the base type's object, not on this type model, and
				// only when the type is a user data type that has a base type.
				if (dataTypeModel.Type.Contains(DbObjectType.UserDataType) && dataTypeModel.BaseType != null)
				{
					((PgSqlUserDefinedTypeModel)dataTypeModel.BaseType.Object).IsEnum = serverDataType.IsEnum;
				}
			}			
			return columnModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DbObjectModel CreateConstraint(IDataReader reader, IServerLocation location, string databaseName,
			ISchemaObjectNameConverter converter)
		{
			// The name starts empty and is passed to the model before any parts exist, because the
			// last part's key is the text of the model's Type, which is only known once the
			// constraint kind is chosen.
			ObjectModelName name = new ObjectModelName(converter);
			DbObjectModel constraintModel = CreateConstraintFromConstrType(
				reader.GetString(reader.GetOrdinal(PgMetadataConstraintColumns.Type)), name, location);
			name.Parts.Add("Database", databaseName);
			var schemaName = reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.SchemaName));
			var tableName = reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.TableName));
			name.Parts.Add("Schema", schemaName);
			name.Parts.Add("Table", tableName);
			name.Parts.Add(DbObjectType.ToString(constraintModel.Type, true),
				reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Name)));
			constraintModel.Parent = new DbObjectReference();
			constraintModel.Parent.Type = DbObjectType.Table;
			// This relies on every model from CreateConstraintFromConstrType implementing
			// IPgSqlConstraintPropertyProvider, because the provider is used below without a null
			// check.
			IPgSqlConstraintPropertyProvider constraintProvider = constraintModel as IPgSqlConstraintPropertyProvider;
			constraintProvider.Deferrable = reader.GetBoolean(reader.GetOrdinal(PgMetadataCommonColumns.Defferable));
			constraintProvider.Deferred = reader.GetBoolean(reader.GetOrdinal(PgMetadataCommonColumns.Deffered));
			constraintProvider.DefinitionText = reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Definition));
			// A NULL column list adds no column references.
			int constrColumnsOrdinal = reader.GetOrdinal(PgMetadataCommonColumns.ColumnNumbers);
			if (!reader.IsDBNull(constrColumnsOrdinal))
			{
				// Column references are named by attribute number strings, not column names. For
				// example, "{1,3}" gives references named "1" and "3".
				IList<string> columnNumbers = SplitColumnNumbers(reader.GetString(constrColumnsOrdinal));
				string columnsDescription = null;
				// Foreign keys tag these columns as their own side (FK_OwnColumn), and every other
				// kind tags them as TargetColumns.
				if (constraintModel.Type == DbObjectType.ForeignKey)
				{
					columnsDescription = "FK_OwnColumn";
				}
				else
				{
					columnsDescription = "TargetColumns";
				}
				for (int i = 0; i < columnNumbers.Count; i++)
				{
					DbObjectReference columnRef = new DbObjectReference();
					columnRef.Description = columnsDescription;
					columnRef.Type = DbObjectType.Column;
					columnRef.Name = columnNumbers[i];					
						constraintProvider.AddReference(columnRef);					
				}				
			}
			// For a foreign key, the referenced table is added to the model itself, with its
			// schema and table taken from the referenced_table_* columns and the database assumed
			// to be the same one.
			if (constraintModel.Type == DbObjectType.ForeignKey)
			{
				DbObjectReference databaseReference = new DbObjectReference();
				databaseReference.Name = databaseName;
				databaseReference.Type = DbObjectType.Database;
				DbObjectReference targetSchemaReference = new DbObjectReference();
				targetSchemaReference.Name = reader.GetString(reader.GetOrdinal(PgMetadataConstraintColumns.ReferencedTableSchema));
				targetSchemaReference.Type = DbObjectType.Schema;
				targetSchemaReference.Parent = databaseReference;
				DbObjectReference targetTableReference = new DbObjectReference();
				targetTableReference.Parent = targetSchemaReference;
				targetTableReference.Description = "TargetObject";
				targetTableReference.Type = DbObjectType.Table;
				targetTableReference.Name = reader.GetString(reader.GetOrdinal(PgMetadataConstraintColumns.ReferencedTableName));

				constraintModel.AddReference(targetTableReference);
			}

			// Check constraints get no TargetIndex. Every other kind, including exclusion
			// constraints, points at an index under the constraint's own table.
			if (constraintModel.Type != DbObjectType.CheckConstraint)
			{
				DbObjectReference databaseReference = new DbObjectReference();
				databaseReference.Name = databaseName;
				databaseReference.Type = DbObjectType.Database;
				DbObjectReference schemaReference = new DbObjectReference();
				schemaReference.Name = schemaName;
				schemaReference.Type = DbObjectType.Schema;
				schemaReference.Parent = databaseReference;
				DbObjectReference tableReference = new DbObjectReference();
				tableReference.Name = tableName;
				tableReference.Type = DbObjectType.Table;
				tableReference.Parent = schemaReference;
				DbObjectReference indexReference = new DbObjectReference();
				indexReference.Type = DbObjectType.Index;
				// The index name comes from the constr_rel_index column only when the server
				// reports SupportExclusionConstraint. Otherwise the constraint's own Name is used
				// as the index name.
				if (location.Connection.ServerInformation.IsPropertySupported("SupportExclusionConstraint"))
				{
					indexReference.Name = reader.GetString(reader.GetOrdinal(PgMetadataConstraintColumns.Index));
				}
				else
				{
					indexReference.Name = constraintModel.Name;
				}
				indexReference.Parent = tableReference;
				constraintProvider.TargetIndex = indexReference;
			}

			return constraintModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PgSqlIndexModel CreateIndex(IDataReader reader, ILocation location, string databaseName, ISchemaObjectNameConverter converter)
		{
			var indexModel = new PgSqlIndexModel(
				new ObjectModelName(converter)
				{
					Parts =
				{
					{ "Database", databaseName },
					{ "Schema", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.SchemaName)) },
					{ "Table", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.TableName)) },
					{ "Index", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Name)) }
				}
				},
				location);
			indexModel.IsUnique = reader.GetBoolean(reader.GetOrdinal(PgMetadataIndexColumns.IsUnique));
			indexModel.IsPrimary = reader.GetBoolean(reader.GetOrdinal(PgMetadataIndexColumns.IsPrimary));
			indexModel.DefinitionText = reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Definition));
			indexModel.Parent = new DbObjectReference();
			indexModel.Parent.Type = DbObjectType.Table;
			// Unlike CreateConstraint, this column is read as a short[] array rather than as text.
			int columnNumberOrdinal = reader.GetOrdinal(PgMetadataCommonColumns.ColumnNumbers);
			if (!reader.IsDBNull(columnNumberOrdinal))
			{
				short[] columns = (short[])reader.GetValue(columnNumberOrdinal);
				for (int i = 0; i < columns.Length; i++)
				{
					// Reading stops at the first negative entry, so for {2,-1,5} only "2" becomes
					// a reference. A zero is not negative and is added as "0".
					if (columns[i] < 0)
					{
						break;
					}
					DbObjectReference columnRef = new DbObjectReference();
					columnRef.Description = "TargetColumns";
					columnRef.Type = DbObjectType.Column;
					columnRef.Name = columns[i].ToString();
					indexModel.AddReference(columnRef);
				}
			}
			return indexModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PgSqlSchemaModel CreateSchema(IDataReader reader, ILocation location, string databaseName, ISchemaObjectNameConverter converter)
		{
			// A schema row takes its schema name from the object_name column, not from
			// schema_name.
			var schemaModel = new PgSqlSchemaModel(
				new ObjectModelName(converter)
				{
					Parts =
				{
					{ "Database", databaseName },
					{ "Schema", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Name)) }
				}
				}, location);
			schemaModel.Parent = new DbObjectReference();
			schemaModel.Parent.Type = DbObjectType.Database;
			return schemaModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PgSqlDatabaseModel CreateDatabase(string databaseName, ILocation location, ISchemaObjectNameConverter converter)
		{
			return
				new PgSqlDatabaseModel(
					new ObjectModelName(converter)
					{
						Parts =
					{
						{ "Database", databaseName }
					}
					}, location);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PgSqlTableModel CreateTable(IDataReader reader, ILocation location, string databaseName,
			ISchemaObjectNameConverter converter)
		{
			// The table's own name comes from object_name, and its schema from schema_name.
			var tableModel = new PgSqlTableModel(
				new ObjectModelName(converter)
				{
					Parts =
				{
					{ "Database", databaseName },
					{ "Schema", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.SchemaName)) },
					{ "Table", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Name)) }
				}
				}, location);
			tableModel.Parent = new DbObjectReference();
			tableModel.Parent.Type = DbObjectType.Schema;
			return tableModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PgSqlTriggerModel CreateTrigger(IDataReader reader, IServerLocation location, string databaseName,
			ISchemaObjectNameConverter converter)
		{
			// The trigger's name has Database, Schema and Trigger parts but no table part, and its
			// Parent is the schema.
			ObjectModelName objectModelName = new ObjectModelName(converter);
			objectModelName.Parts.Add("Database", databaseName);
			objectModelName.Parts.Add("Schema", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.SchemaName)));
			objectModelName.Parts.Add("Trigger", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Name)));
			var trigger = new PgSqlTriggerModel(objectModelName, location);
			trigger.Parent = new DbObjectReference();
			trigger.Parent.Type = DbObjectType.Schema;
			trigger.Target = new DbObjectReference();
			// Enabled codes O, D, R and A map to the fire modes below. Any other code throws
			// ArgumentException.
			trigger.FireMode = GetTriggerFireModeFromString(reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Enabled)));
			trigger.Deferrable = reader.GetBoolean(reader.GetOrdinal(PgMetadataCommonColumns.Defferable));
			trigger.InitialyDeferred = reader.GetBoolean(reader.GetOrdinal(PgMetadataCommonColumns.Deffered));
			// The internal column is read only when the server reports TriggerSource. Otherwise
			// IsConstraintTrigger keeps its default.
			if (location.Connection.ServerInformation.IsPropertySupported("TriggerSource"))
			{
				trigger.IsConstraintTrigger = !reader.GetBoolean(reader.GetOrdinal(PgMetadataTriggerColumns.Internal));
			}			
			var type = reader.GetString(reader.GetOrdinal(PgMetadataTriggerColumns.TableType));
			// A table type of "v", in either case, targets a View. Anything else targets a Table.
			trigger.Target.Type = type.Equals("v", StringComparison.OrdinalIgnoreCase) ? DbObjectType.View : DbObjectType.Table;
			var databaseReference = new DbObjectReference()
			{
				Type = DbObjectType.Database,
				Name = databaseName
			};

			// The target's schema reuses the schema part of the trigger's own name, so a trigger
			// is always taken to live in the same schema as its table.
			var schemaReference = new DbObjectReference()
			{
				Type = DbObjectType.Schema,
				Name = objectModelName.Parts["Schema"],
				Parent = databaseReference
			};
			trigger.Target.Name = reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.TableName));
			trigger.Target.Parent = schemaReference;
			// Because the name lacks the table, the UID gets ":" and the target table name
			// appended. A trigger on table orders ends its UID with ":orders".
			trigger.UID = trigger.UID + ":" + trigger.Target.Name;
			return trigger;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PgSqlRuleModel CreateRule(IDataReader reader, ILocation location, string databaseName, ISchemaObjectNameConverter converter)
		{
			ObjectModelName objectModelName = new ObjectModelName(converter);
			objectModelName.Parts.Add("Database", databaseName);
			objectModelName.Parts.Add("Schema", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.SchemaName)));
			objectModelName.Parts.Add("Rule", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Name)));
			PgSqlRuleModel rule = new PgSqlRuleModel(objectModelName, location);
			rule.Parent = new DbObjectReference();
			rule.Parent.Type = DbObjectType.Schema;
			// Unlike triggers, a rule's target is always typed Table and its UID is left
			// unchanged. The target schema is the rule's own schema.
			rule.Target = new DbObjectReference();
			rule.Target.Type = DbObjectType.Table;
			var databaseReference = new DbObjectReference()
			{
				Type = DbObjectType.Database,
				Name = databaseName
			};

			var schemaReference = new DbObjectReference()
			{
				Type = DbObjectType.Schema,
				Name = objectModelName.Parts["Schema"],
				Parent = databaseReference
			};
			rule.Target.Name = reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.TableName));
			rule.Target.Parent = schemaReference;			
			rule.DefinitionText = reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Definition));
			return rule;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PgSqlFunctionModel CreateFunction(IDataReader reader, ILocation location, string databaseName,
			ISchemaObjectNameConverter converter)
		{
			var functionModel = new PgSqlFunctionModel(
				new ObjectModelName(converter)
				{
					Parts =
				{
					{ "Database", databaseName },
					{ "Schema", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.SchemaName)) },
					{ "Function", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Name)) }
				}
				}, location);
			functionModel.Parent = new DbObjectReference();
			functionModel.Parent.Type = DbObjectType.Schema;
			functionModel.DefinitionText = reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Definition));
			return functionModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PgSqlViewModel CreateView(IDataReader reader, ILocation location, string databaseName, ISchemaObjectNameConverter converter)
		{
			// The view name comes from the view_name column instead of object_name.
			var viewModel = new PgSqlViewModel(
				new ObjectModelName(converter)
				{
					Parts =
				{
					{ "Database", databaseName },
					{ "Schema", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.SchemaName)) },
					{ "View", reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.ViewName)) }
				}
				}, location);
			viewModel.Parent = new DbObjectReference();
			viewModel.Parent.Type = DbObjectType.Schema;
			viewModel.DefinitionText = reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.Definition));
			// The owner is recorded as a User reference named by owner_name, without a parent
			// chain.
			viewModel.OwnerObject = new DbObjectReference();
			viewModel.OwnerObject.Type = DbObjectType.User;
			viewModel.OwnerObject.Name = reader.GetString(reader.GetOrdinal(PgMetadataCommonColumns.OwnerName));
			return viewModel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static DbObjectModel CreateConstraintFromConstrType(string constrType, ObjectModelName name, ILocation location)
		{
			switch (constrType)
			{
				case CheckConstraint:
					return new PgSqlCheckConstraintModel(name, location);
				case ForeignKey:
					return new PgSqlForeignKeyModel(name, location);
				case PrimaryKey:
				case UniqueKey:
					// p and u share a model class, and IsPrimary tells them apart.
					return new PgSqlUniqueKeyModel(name, location)
					{
						IsPrimary = constrType == PrimaryKey,
					};
				case ExclusionConstraint:
					return new PgSqlExclusionConstraintModel(name, location);
				default:
					throw new ArgumentException(String.Format("There is no such constrain type {0}", constrType));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TriggerFireMode GetTriggerFireModeFromString(string enabled)
		{
			switch (enabled)
			{
				case "O":
					return TriggerFireMode.OriginMode;
				case "D":
					return TriggerFireMode.Disabled;
				case "R":
					return TriggerFireMode.ReplicaMode;
				case "A":
					return TriggerFireMode.Always;
				default:
					throw new ArgumentException(String.Format("Unknown trigger fire mode: {0}", enabled));
			}
		}

		/// <summary>
		/// Splits text such as "{1,3}" into its digit runs. Each non-digit ends the current run,
		/// and empty runs are skipped, so "{1,,3}" still gives "1" and "3".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static IList<string> SplitColumnNumbers(string columnNumbersString)
		{
			IList<string> columnNumbers = new List<string>();
			StringBuilder strBuilder = new StringBuilder();
			for (int i = 0; i < columnNumbersString.Length; i++)
			{
				char curChar = columnNumbersString[i];
				if (Char.IsNumber(curChar))
				{
					strBuilder.Append(curChar);
				}
				else
				{
					// A run is only emitted when a non-digit follows it, so digits at the very end
					// of the string are not added. For example, "1,3" yields only "1".
					if (strBuilder.Length > 0)
					{
						columnNumbers.Add(strBuilder.ToString());
						strBuilder.Length = 0;
					}
				}
			}
			return columnNumbers;
		}
	}
}
