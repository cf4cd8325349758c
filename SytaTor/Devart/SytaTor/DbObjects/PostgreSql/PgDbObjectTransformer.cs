/*
 * Turns parsed PostgreSQL object models for tables, custom queries and views into PgSqlTable and
 * PgSqlView objects. The public entry picks the object class from the model type and attaches the
 * connection when the model sits on a server location. It then fills the object through the
 * per-kind overloads and sets ObjectId from the model UID. A table is filled in a fixed order:
 * columns, then unique keys, check constraints, foreign keys, indexes and triggers. Keys and
 * indexes look up their columns by name in the rebuilt column list, and indexes look up their
 * unique keys in the rebuilt constraint list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Core;
using Devart.SytaTor.DbObjectModels;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.PostgreSql
{
	public class PgDbObjectTransformer : DbObjectTransformer
	{
		public override IDbObject ToDbObjectFromModel(IIocContainer container, IDbObjectModel model, IServerInformation serverInformation)
		{
			IDbObject dbObject = CreateDbObjectInstance(container, model, serverInformation);

			// The cast uses "as", so a model whose location is not an IServerLocation leaves
			// ConnectionSupport untouched.
			IServerLocation location = model.Location as IServerLocation;
			if (location != null)
				(dbObject as DbObject).ConnectionSupport = location.Connection;

			// ObjectId is set after filling, so the hash of model.UID is the final value whatever
			// the fill assigns.
			ToDbObjectFromModel(container, dbObject, model);
			((DbObject)dbObject).ObjectId = Fnv1aHash(model.UID);
			return dbObject;
		}

		public override IDbObject ToDbObjectFromModel(IIocContainer container, IDbObject dbObject, IDbObjectModel model)
		{
			DbObject dbObject1 = ((DbObject) dbObject);
			dbObject1.InitializeFromModel(model);
			// The switch reads ObjectType as InitializeFromModel just set it. CustomQuery shares
			// the table path, and an unknown type throws before FinishModelDescribe runs.
			switch (dbObject1.ObjectType)
			{
				case "CustomQuery":
				case "Table":
					ToTableObjectFromModel(container, dbObject, model);
					break;
				case "View":
					ToViewObjectFromModel(container, dbObject, model);
					break;
				default:
					throw new ArgumentException(string.Format("Unknown object type:{0}", dbObject1.ObjectType));
			}
			dbObject1.FinishModelDescribe();
			return dbObject;
		}

		private IDbObject CreateDbObjectInstance(IIocContainer container, IDbObjectModel model, IServerInformation serverInformation)
		{
			// The model type becomes a string compared against the same literals as the dispatch
			// below. CustomQuery models are built as PgSqlTable, with empty strings and null for
			// the other constructor arguments.
			string sType = DbObjectType.ToString(model.Type, true);
			switch (sType)
			{
				case "CustomQuery":
				case "Table":						
					return new PgSqlTable(container, model.Name, string.Empty, string.Empty, null, serverInformation);
				case "View":						
					return new PgSqlView(container, model.Name, string.Empty, string.Empty, null, serverInformation);
				default:
					throw new ArgumentException(string.Format("Unknown object type:{0}", sType));
			}
		}

		private static void ToDbObjectFromModel(IIocContainer container, PgSqlCheckConstraint item, IDbObjectModel member)
		{
			// The name is saved because InitializeFromModel can replace it. It is restored only
			// when the model is system-named and the saved name is non-empty.
			string oldName = item.Name;
			item.InitializeFromModel(member);
			// This is a hard cast, so a member that is not an IDbSystemNamedObject throws
			// InvalidCastException.
			var systemNamed = (IDbSystemNamedObject)member;
			if (systemNamed.IsSystemNamed && !string.IsNullOrEmpty(oldName))
				item.Name = oldName;
			item.IsSystemNamed = systemNamed.IsSystemNamed;

			// Condition is copied only from a PgSqlCheckConstraintModel; any other model returns
			// early and the current Condition stays.
			var model = member as PgSqlCheckConstraintModel;
			if (model == null)
				return;
			item.Condition = model.LogicalExpression;
		}

		private static void ToDbObjectFromModel(IIocContainer container, PgSqlColumn item, IDbObjectModel member)
		{
			var model = (PgSqlColumnModel) member;

			item.InitializeFromModel(member);
			// The data type is filled only when the model's type reference resolved to an object.
			// Otherwise item.DataType keeps what InitializeFromModel gave it.
			if (model.DataType.Object != null)
				ToDbObjectFromModel(container, item.DataType, model.DataType.Object);

			item.Collation = model.Collation;
			item.DefaultValue = model.DefaultValue;
			item.Nullable = model.Nullable;
			item.IsUnique = model.IsUnique;
			item.IsPrimary = model.IsPrimary;
		}

		private static void ToDbObjectFromModel(IIocContainer container, IDbColumnType item, IDbObjectModel member)
		{
			PgSqlDataTypeModel model = (PgSqlDataTypeModel) member;
			var type = (PgSqlColumnType) item;
			type.InitializeFromModel(member);
			type.IsArray = model.IsArray;

            // It guarantees that a system type will come in lowercase.
            // Snippet: select 'Int4' created in such way.
		    if (model.IsSystemType)
		    {
                type.Name = model.Name.ToLowerInvariant();   
		    }

			// Example: system type "Int4" with no base type gets Name "int4" and UserDefinedName
			// null. A domain "my_dom" over a base whose full name ends in "INT4" gets
			// UserDefinedName "my_dom" and Name "int4".
			if (model.BaseType == null)
			{
				type.UserDefinedName = model.IsSystemType ? null : model.Name;
				return;
			}
			type.UserDefinedName = model.Name;
			// The last segment of the base type's full name is the unqualified type name used as
			// Name.
			int count = model.BaseType.GetFullName().Count;
			type.Name = model.BaseType.GetFullName()[count - 1].ToLowerInvariant(); //we will send characters of type name in lower case because PostgreSql is CI	
		}

		private static void ToDbObjectFromModel(IIocContainer container, PgSqlForeignKey item, IDbObjectModel member)
		{
			string oldName = item.Name;
			item.InitializeFromModel(member);
			// This checks IsSystemNamed after initialization and restores the old name only if the
			// new one came back empty.
			if (item.IsSystemNamed && string.IsNullOrEmpty(item.Name))
				item.Name = oldName;
		}

		private static void ToDbObjectFromModel(IIocContainer container, PgSqlRelationalIndex item, IDbObjectModel member)
		{
			item.InitializeFromModel(member);
            var model = (PgSqlIndexModel)member;
		    // The owner must be a PgSqlTable whose columns are already rebuilt, because the index
		    // columns are found by name in that list.
		    var table = (PgSqlTable)item.OwnerObject;
            item.Columns.Clear();
		    foreach (var reference in model.Columns)
		    {
                // Unresolved references and names missing from the table are skipped silently.
                if (reference.Object == null) 
                    continue;
		        
                var column = table.Columns[reference.Object.Name];
                if (column == null) 
                    continue;

		        if (item.IsSortOrderSupported)
		        {
		            string order;
		            SortDirection sortOrder;
		            // TryGetValue leaves the default value for a missing column. Anything but
		            // Descending becomes "ASC".
		            model.SortOrders.TryGetValue(column.Name, out sortOrder);
                    if (sortOrder == SortDirection.Descending)
                        order = "DESC";
                    else
                        order = "ASC";

		            // Enum.Parse with ignoreCase maps "DESC" or "ASC" onto the matching
		            // SortOrderType member.
		            item.AddColumn(column, (DbIndex.SortOrderType)Enum.Parse(typeof(DbIndex.SortOrderType), order, true));
		        }
		        else
		        {
                    item.AddColumn(column, DbIndex.SortOrderType.NotSet);
		        }
            }

            // process null values
            IDbObjectModel relatedKeyObjectModel = null;
		    if (model.RelatedKey != null)
		        relatedKeyObjectModel = model.RelatedKey.Object;

		    // Constraints must already be filled, which is why indexes are built after them. When
		    // a matching unique key exists, the index takes uniqueness and the primary flag from
		    // the key; otherwise it takes IsUnique from the model.
		    var uniqueKey = GetUniqueKey(relatedKeyObjectModel, item);
		    if (uniqueKey != null)
		    {
                item.Unique = item.IsUniqueConstraint = true;
                item.IsPrimary = uniqueKey.IsPrimary;
            }
		    else
		    {
                item.Unique = model.IsUnique;
            }
		}

        /// <summary>
        /// The lookup first matches a constraint whose Model is the same reference as the related
        /// key model, then falls back to a constraint named like the index. It returns null when
        /// the owner is not an IDbTable, there are no constraints, or the match is not a
        /// PgSqlUniqueKey.
        /// </summary>
        private static PgSqlUniqueKey GetUniqueKey(IDbObjectModel uniqueKeyModel, IDbObject index)
        {
            var table = index.OwnerObject as IDbTable;
            if (table == null) 
                return null;

            if (table.Constraints == null)
                return null;

            var constraints = table.Constraints as DbObjectCollection;
            if (uniqueKeyModel != null)
            {
                foreach (IDbObject constraint in constraints)
                {
                    if (constraint.Model == uniqueKeyModel)
                        return constraint as PgSqlUniqueKey;
                }
            }

            var idxConstraint = constraints.IndexOf(index.Name);
            return idxConstraint > -1 ? (constraints[idxConstraint] as PgSqlUniqueKey) : null;
        }

        private static void ToTableObjectFromModel(IIocContainer container, IDbObject dbObject, IDbObjectModel model)
		{
			ITableModel tableModel = (ITableModel)model;
			var table = (PgSqlTable)dbObject; 	
			table.IsSystem = tableModel.IsSystem;

			// This is read before PrimaryKey is reset. It is true when there was no primary key or
			// the old one was not created, and the new primary key inherits the flag.
			bool toCreate = table.PrimaryKey == null || table.PrimaryKey.IsNotCreated;
			
			table.PrimaryKey = null;

			table.Columns.Clear();
			foreach (var member in tableModel.Members.GetMembersOfType(DbObjectType.Column))
			{
				var item = new PgSqlColumn(container, member.Name, table);
				ToDbObjectFromModel(container, item, member);
				table.Columns.Add(item);
			}

			// The list is cleared once; unique keys, check constraints and foreign keys are then
			// appended in that order.
			table.Constraints.Clear();
			foreach (var member in tableModel.Members.GetMembersOfType(DbObjectType.UniqueKey))
			{
                var umodel = (UniqueKeyModel)member;
				var item = new PgSqlUniqueKey(container, member.Name, umodel.IsPrimary, table);
				ToDbObjectFromModel(container, item, member);
				table.Constraints.Add(item);
				
				// If several unique keys are primary, the last one processed becomes PrimaryKey.
				if (item.IsPrimary)
				{
					table.PrimaryKey = item;
					table.PrimaryKey.IsNotCreated = toCreate;
				}
			}			
			foreach (var member in tableModel.Members.GetMembersOfType(DbObjectType.CheckConstraint))
			{
				var item = new PgSqlCheckConstraint(container, member.Name, table);
				ToDbObjectFromModel(container, item, member);
				table.Constraints.Add(item);
			}
			foreach (var member in tableModel.Members.GetMembersOfType(DbObjectType.ForeignKey))
			{
				var item = new PgSqlForeignKey(container, member.Name, table);
				ToDbObjectFromModel(container, item, member);
				table.Constraints.Add(item);
			}

			table.Indexes.Clear();
			// Only PgSqlIndexModel members become indexes; other index models are ignored.
			foreach (IDbObjectModel member in tableModel.Members.GetMembersOfType(DbObjectType.Index).Where(i => i is PgSqlIndexModel).ToList())
			{
				var item = new PgSqlRelationalIndex(container, member.Name, table);
				ToDbObjectFromModel(container, item, member);
				table.Indexes.Add(item);
			}

			table.Triggers.Clear();
			foreach (var member in tableModel.Triggers)
			{
				var item = new PgSqlTrigger(container, member, table);
				ToDbObjectFromModel(container, item, member);
				// Each trigger gets its own ObjectId from its own UID, just like the top-level
				// object.
				item.ObjectId = Fnv1aHash(member.UID);
				table.Triggers.Add(item);
			}
			
			// This runs last, once columns, constraints and indexes are all in place.
			DbTable.UpdateColumnsUnique(table);
		}

		private static void ToDbObjectFromModel(IIocContainer container, PgSqlTrigger item, IDbObjectModel member)
		{
			item.InitializeFromModel(member);
			var model = (PgSqlTriggerModel)member;
			// Triggers on a table get "t"; every other target type gets "v".
			item.TableObjectType = model.Target.Type == DbObjectType.Table ? "t" : "v";
			item.Deferrable = model.Deferrable;
			item.InitialyDeferred = model.InitialyDeferred;
			item.IsConstraintTrigger = model.IsConstraintTrigger;
            item.IsDisabled = model.FireMode == TriggerFireMode.Disabled;
		}

		private static void ToDbObjectFromModel(IIocContainer container, PgSqlUniqueKey item, IDbObjectModel member)
		{
			var model = (PgSqlUniqueKeyModel)member;
			string oldName = item.Name;
			item.InitializeFromModel(member);
			// Example: the old name "t_pkey" is kept when the model is system-named. It is also
			// kept when initialization left a system-named key with an empty name.
			if (model.IsSystemNamed || (item.IsSystemNamed && string.IsNullOrEmpty(item.Name)))
                item.Name = oldName;
			item.IsSystemNamed = model.IsSystemNamed;
			item.IsPrimary = model.IsPrimary;

			var table = (PgSqlTable)item.OwnerObject;
			item.Columns.Clear();
			foreach (var mcolumn in model.Columns)
			{
				if (mcolumn.Object == null) 
                    continue;

				// Key columns are looked up by name in the table's rebuilt columns; unknown names
				// and unresolved references are dropped.
				var mcolName = table.Columns[mcolumn.Object.Name];
				if (mcolName != null) 
                    item.Columns.Add(mcolName);
			}
		}

		private static void ToViewObjectFromModel(IIocContainer container, IDbObject dbObject, IDbObjectModel model)
		{
			var viewModel = (PgSqlViewModel)model;
			var item = (PgSqlView)dbObject;
            item.IsGeneralDescribedLocal = true;
			item.Columns.Clear();
			foreach (var member in viewModel.Columns)
			{
				var newItem = new PgSqlColumn(container, member.Name, item);
				ToDbObjectFromModel(container, newItem, member);
				item.Columns.Add(newItem);
			}
			// This is the first fallback: when the model has no columns, a bare column is created
			// for each unresolved reference of type Column.
			if (item.Columns.Count == 0)
			{
				foreach (var reference in viewModel.UnresolvedReferences)
				{
					if (reference.Type == DbObjectType.Column)
					{
						var name = reference.Name;
						item.Columns.Add(new PgSqlColumn(container, name, item));
					}
				}
			}
			// This is the second fallback. Each column reference is matched against the first
			// referenced table (from BodyReference references) that has a column of that name.
			if (item.Columns.Count == 0)
			{				
				// The bitwise test also accepts reference types that combine the Column flag with
				// other flags.
				var columnRefs = viewModel.References.Where(n => (n.Type & DbObjectType.Column) != 0).ToList();
				var tables = viewModel.References.Where(n => n.Description == "BodyReference" && n.Object != null)
						.Select(m => m.Object).OfType<PgSqlTableModel>().ToList();
				IList<IDbObjectModel> addedColumns = new List<IDbObjectModel>();
				foreach (var columnRef in columnRefs)
				{
					string columnName = columnRef.Name;
					PgSqlColumn newItem = null;
					bool done = false;
					foreach (var t in tables)
					{
						var tableColumn = t.Columns.FirstOrDefault(n => n.Name == columnName);
						if (tableColumn != null)
						{
							// Example: two references to "id" that resolve to the same table
							// column add only one view column. The second breaks here with done
							// false and is then skipped by the name check below.
							if (addedColumns.Contains(tableColumn))
								break;
							addedColumns.Add(tableColumn);
							newItem = new PgSqlColumn(container, tableColumn.Name, item);
							ToDbObjectFromModel(container, newItem, tableColumn);
							done = true;
							break;
						}
					}
					if (done == false)
					{
						if (item.Columns.IndexOf(columnName) != -1)
							continue;
						// A reference found in no table, and not already present by name, gets a
						// column named after a fresh PgSqlColumnModel rather than after the
						// reference.
						var columnModel = new PgSqlColumnModel(new ObjectModelName(container.Resolve<ISchemaObjectNameConverter>()), null);
						newItem = new PgSqlColumn(container, columnModel.Name, item);
					}
					item.Columns.Add(newItem);
				}
			}

			item.CheckOption = viewModel.CheckOption;
			item.Sql = viewModel.DefinitionText;
		}
	}
}
