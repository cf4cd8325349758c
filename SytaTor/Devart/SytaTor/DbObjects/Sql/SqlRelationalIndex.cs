namespace Devart.SytaTor.DbObjects.Sql {
   using System;
   using System.ComponentModel;
   using System.Data;
   using JallaRel.DbTools.Data;
   using Devart.SytaTor;
   using Devart.SytaTor.MsSql;
   using Devart.SytaTor.Interfaces;
   using Devart.Shell;
   using System.Collections.Generic;
   using System.Globalization;
   using System.Text;

   /// <summary>
   /// Represents a relational index.
   /// </summary>
   public class SqlRelationalIndex : SqlIndex, IDbSystemNamedObject, IScriptActionView {
      /// <summary>
      /// Constraint statements name the table with its schema and are used for both primary keys
      /// and unique constraints, not only primary keys.
      /// </summary>
      private const string SQLAlterDropPrimaryKey = "ALTER TABLE {0}\r\n  DROP CONSTRAINT {1}";
      private const string SQLAlterAddPrimaryKey = "ALTER TABLE {0}\r\n  ADD {1}";
      /// <summary>
      /// Action type codes match the ScriptAction.Type values this class handles itself; other
      /// codes go to the base class.
      /// </summary>
      private const int AddNew = 1;
      private const int Drop = 2;

      private bool isUniqueConstr;
      private bool isUnique;
      private bool isPrimary;
      private bool isClustered;
      private string filter;

      private DbObjectCollection includedColumns;
      /// <summary>
      /// Keys are compression settings as written into DATA_COMPRESSION; values are the partition
      /// numbers that setting applies to, listed in ON PARTITIONS when a partition scheme is set.
      /// </summary>
      private Dictionary<string, List<int>> dataCompressions;

      private string partitionScheme;
      private string partitionColumn;
      private string filegroup;
      private bool isDefaultFilegroup;
      private string filestreamFilegroup;
      private string filestreamPartitionScheme;
      private bool isSystemNamed;

      /// <summary>
      /// Initializes a new instance of the SqlRelationalIndex class containing the given name owned by a given <paramref name="table"/>.
      /// </summary>
      /// <param name="name">The index name.</param>
      /// <param name="table">Owner table object</param>
      public SqlRelationalIndex(string name, DbObject table)
         : base(name, table) {
         // Both collections are created here so that CopyTo can clear and refill them on any
         // instance, including one made by Clone.
         dataCompressions = new Dictionary<string, List<int>>();
         includedColumns = new DbObjectCollection(this, GlossaryRes.Columns, new CreateObjectsDelegate(CreateColumns));
      }

      /// <summary>
      /// Initializes a new instance of the SqlRelationalIndex class with the values from given <paramref name="reader"/>.
      /// </summary>
      /// <param name="reader">A data reader used to initialize the instance of the related class.</param>
      /// <param name="table">Owner table object</param>
      /// <param name="primary">Whether this index is a primary key or not.</param>
      public SqlRelationalIndex(IDataReader reader, DbObject table, bool primary)
         : this(string.Empty, table) {
         // Must be set before InitializeFromReader, which reads IsPrimary to decide
         // isUniqueConstr.
         isPrimary = primary;
         InitializeFromReader(reader);
      }

      /// <summary>
      /// Gets a value indicating whether the index is clustered.
      /// </summary>
      /// <value>
      /// If true, the index is clustered.
      /// </value>
      public bool Clustered {
         get { return isClustered; }
      }

      /// <summary>
      /// Gets or sets a filter predicate for a filtered index.
      /// </summary>
      /// <value>
      /// The filter predicate for a filtered index.
      /// </value>
      public string Filter {
         get { return filter; }
         set { filter = value; }
      }

      /// <summary>
      /// Gets a value indicating whether the index is primary.
      /// </summary>
      /// <value>
      /// If true, the index is primary.
      /// </value>
      public bool IsPrimary {
         get { return isPrimary; }
      }

      /// <summary>
      /// Gets a value indicating whether the index is considered as a unique constraint.
      /// </summary>
      /// <value>
      ///   If True, the index is a unique constraint.
      /// </value>
      public bool IsUniqueConstraint {
         get { return isUniqueConstr; }
      }

      /// <summary>
      /// Gets a value indicating whether the index is considered as a unique.
      /// </summary>
      /// <value>
      ///   If True, the index is a unique.
      /// </value>
      public bool IsUnique {
         get { return isUnique; }
      }

      /// <summary>
      /// Gets a collection of the columns, which are not considered as index's columns, but included in the index. 
      /// </summary>
      /// <value>The collection of the columns, which are not considered as index's columns, but included in the index.</value>
      [Browsable(false)]
      public DbObjectCollection IncludedColumns {
         get { return includedColumns; }
      }

      /// <summary>
      /// Gets a dictionary, which stores different data compressions and sets of columns to apply each data compression to.
      /// </summary>
      /// <value>The dictionary of all compression types and the corresponding sets of columns.</value>
      [Browsable(false)]
      public Dictionary<string, List<int>> DataCompressions {
         get { return dataCompressions; }
      }

      /// <summary>
      /// Gets or sets the partition scheme name.
      /// </summary>
      /// <value>The name of partition scheme.</value>
      public string PartitionScheme {
         get { return partitionScheme; }
         set { partitionScheme = value; }
      }

      /// <summary>
      /// Gets or sets a partition column for the index.
      /// </summary>
      /// <value>The partition column for the index.</value>
      public string PartitionColumn {
         get { return partitionColumn; }
         set { partitionColumn = value; }
      }
      
      /// <summary>
      /// Gets or sets the index's filegroup.
      /// </summary>
      /// <value>The filegroup in which the index is created.</value>
      public string Filegroup {
         get { return filegroup; }
         set { filegroup = value; }
      }

      /// <summary>
      /// Gets or sets the index's filestream filegroup.
      /// </summary>
      /// <value>The filestream filegroup in which the index is created.</value>
      public string FilestreamFilegroup {
         get { return filestreamFilegroup; }
         set { filestreamFilegroup = value; }
      }

      /// <summary>
      /// Gets or sets the index's filestream partition scheme.
      /// </summary>
      /// <value>The filestream partition scheme in which the index is created.</value>
      public string FilestreamPartitionScheme {
         get { return filestreamPartitionScheme; }
         set { filestreamPartitionScheme = value; }
      }

      /// <summary>
      /// Gets object identifier that may be used to identify a type of an instances of implementing classes.
      /// </summary>
      public override string ObjectType {
         get {
            // Primary keys are always unique constraints, so isPrimary only picks between the two
            // constraint kinds here; plain indexes use the base type.
            if(isUniqueConstr) {
               if(!isPrimary) return "UniqueKey";
               else return "Primary";
            } else return base.ObjectType;
         }
      }

      /// <summary>
      /// Extracts object properties from the data in the given reader;
      /// </summary>
      /// <param name="reader">An IDataReader used to track the data to extract object properties from.</param>
      /// <param name="isReaderComplex">If true, the reader is complex, in which case it contains information for creating both table and its indexes. Otherwise, the reader is used just to create indexes.</param>
      public override void InitializeFromReader(IDataReader reader, bool isReaderComplex) {
         base.InitializeFromReader(reader, isReaderComplex);
         isClustered = reader.GetBoolean(reader.GetOrdinal("is_clustered"));
         isUnique = reader.GetBoolean(reader.GetOrdinal("is_unique"));
         // A primary key counts as a unique constraint whatever the row says, which routes it to
         // constraint DDL and ALTER TABLE scripts.
         isUniqueConstr = IsPrimary || reader.GetBoolean(reader.GetOrdinal("is_unique_constraint"));
         isSystemNamed = reader.GetBoolean(reader.GetOrdinal("is_system_named"));
         filegroup = reader.GetString(reader.GetOrdinal("file_group"));
         isDefaultFilegroup = reader.GetBoolean(reader.GetOrdinal("is_default_filegroup"));

         // These columns are only read when the server reports this feature, so the fields keep
         // their defaults on other servers and the reader needs no such columns.
         if(ServerInformation.IsPropertySupported("SupportsSystemView")) {
            allowPageLocks = reader.GetBoolean(reader.GetOrdinal("is_allow_page_locks"));
            allowRowLocks = reader.GetBoolean(reader.GetOrdinal("is_allow_row_locks"));
            partitionScheme = reader.GetString(reader.GetOrdinal("partition_scheme"));
         }

         // Filter and filestream columns are read under the same gate as sparse column support; on
         // servers without it they stay null.
         if(ServerInformation.IsPropertySupported("SupportsSparse")) {
            filter = reader.GetString(reader.GetOrdinal("filter_definition"));
            filestreamFilegroup = reader.GetString(reader.GetOrdinal("filestream_filegroup"));
            filestreamPartitionScheme = reader.GetString(reader.GetOrdinal("filestream_partitionscheme"));
         }
      }

      /// <summary>
      /// Creates a copy of the object.
      /// </summary>
      /// <returns>An object that is a copy of this instance.</returns>
      public override object Clone() {
         SqlRelationalIndex obj = new SqlRelationalIndex(this.Name, OwnerObject);
         this.CopyTo(obj);
         return obj;
      }

      /// <summary>
      /// Copies all relevant object properties to a given object.
      /// </summary>
      /// <param name="o">A <see cref="DbObject"/> to copy properties to.</param>
      public override void CopyTo(DbObject o, IDbTable destTable) {
         base.CopyTo(o, destTable);
         SqlRelationalIndex index = o as SqlRelationalIndex;
         index.isClustered = isClustered;
         index.filter = filter;
         index.includedColumns.Clear();
         // The destination's included columns are replaced, not merged, so copying twice leaves no
         // duplicates.
         index.includedColumns.AddRange(includedColumns);
         index.partitionScheme = partitionScheme;
         index.partitionColumn = partitionColumn;
         index.filegroup = filegroup;
         index.isDefaultFilegroup = isDefaultFilegroup;
         index.filestreamFilegroup = filestreamFilegroup;
         index.filestreamPartitionScheme = filestreamPartitionScheme;
         index.isUniqueConstr = isUniqueConstr;
         index.isUnique = isUnique;
         index.isSystemNamed = isSystemNamed;
         index.isPrimary = isPrimary;
         index.dataCompressions.Clear();
         foreach(KeyValuePair<string, List<int>> datacompressionPair in dataCompressions) {
            // The lists of partition numbers are shared by reference with the source, so changing
            // one index's list in place also changes the copy.
            index.dataCompressions[datacompressionPair.Key] = datacompressionPair.Value;
         }
      }

      /// <summary>
      /// Gets DDL text in which the object can be described.
      /// </summary>
      /// <returns>The DDL text describing the index.</returns>
      public override string GetDdlText(Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInformation) {
         // Primary keys and unique constraints give a table-level constraint clause instead of a
         // CREATE INDEX statement.
         if(isUniqueConstr) {
            return GetConstraintDdl(serverInformation);
         } else {
            StringBuilder builder = new StringBuilder();
            MsSql.SqlNameConverter conv = MsSql.SqlNameConverter.Instance;
            builder.Append("CREATE ");
            if (isUnique)
               builder.Append("UNIQUE ");
            if (isClustered)
               builder.Append("CLUSTERED ");
            builder.AppendFormat("INDEX {0}\r\n  ON {1} ", ValidName, OwnerObject.GetFullName(OwnerObject.Name, options, serverInformation));
            AppendColumnsText(builder, columns, true);
            if (includedColumns.Count > 0) {
               builder.Append("\r\n  INCLUDE ");
               AppendColumnsText(builder, includedColumns, false);
            }
            if (!string.IsNullOrEmpty(filter))
               builder.AppendFormat("\r\n  WHERE {0}", filter);
            // Options must follow the column list, INCLUDE and WHERE, because AppendIndexOptions
            // wraps only the text it appends from the current builder length.
            AppendIndexOptions(builder);
            if (serverInformation.IsPropertySupported("SupportsSystemView")) {
               // A partition scheme wins over a filegroup; the default filegroup is left out so
               // the script does not pin the index to whatever is the default now.
               if (!string.IsNullOrEmpty(partitionScheme)) {
                  builder.AppendFormat("\r\n  ON {0} ({1})", conv.Validate(partitionScheme, ValidateOptions.CommentSafe), conv.Validate(partitionColumn, ValidateOptions.CommentSafe));
               } else if (!isDefaultFilegroup && !string.IsNullOrEmpty(filegroup)) {
                  builder.AppendFormat("\r\n  ON {0}", conv.Validate(filegroup, ValidateOptions.CommentSafe));
               }

               // Only one FILESTREAM_ON is written; the filegroup wins over the filestream
               // partition scheme.
               if (!string.IsNullOrEmpty(filestreamFilegroup)) {
                  builder.AppendFormat("\r\n  FILESTREAM_ON {0}", conv.Validate(filestreamFilegroup, ValidateOptions.CommentSafe));
               } else if (!string.IsNullOrEmpty(filestreamPartitionScheme)) {
                  builder.AppendFormat("\r\n  FILESTREAM_ON {0}", conv.Validate(filestreamPartitionScheme, ValidateOptions.CommentSafe));
               }
            }
            return builder.ToString();
         }
      }
        
      private string GetConstraintDdl(IServerInformation serverInformation) {
         StringBuilder builder = new StringBuilder();
         SqlNameConverter conv = SqlNameConverter.Instance;
         // System-named constraints get no CONSTRAINT clause, so the server makes a fresh name
         // instead of reusing the generated one.
         if(!isSystemNamed) builder.Append(FormatDdl("CONSTRAINT {0} ", ValidName));
         builder.Append(IsPrimary ? "PRIMARY KEY " : "UNIQUE ");
         // Only the non-default kind is written: primary keys default to clustered, unique
         // constraints to nonclustered.
         if(isPrimary && !isClustered) builder.Append("NONCLUSTERED ");
         else if(!isPrimary && isClustered) builder.Append("CLUSTERED ");
         AppendColumnsText(builder, columns, true);
         AppendIndexOptions(builder);

         if(serverInformation.IsPropertySupported("SupportsSystemView")) {
            SqlTable ownerSqlTable = OwnerObject as SqlTable;
            if(!string.IsNullOrEmpty(partitionScheme)) {                                       /* if table is partitioned */
               builder.Append(FormatDdl(" ON {0} ({1})", conv.Validate(partitionScheme, ValidateOptions.CommentSafe), conv.Validate(partitionColumn, ValidateOptions.CommentSafe)));
            } else if(!string.IsNullOrEmpty(filegroup)) {                                      /* if table is not partitioned */
               // A nonclustered constraint on a partitioned table gets its filegroup written even
               // when it is the default, since otherwise it would follow the table's partition
               // scheme; any non-default filegroup is always written.
               if(!isClustered && ownerSqlTable != null && (!string.IsNullOrEmpty(ownerSqlTable.PartitionScheme) || !string.IsNullOrEmpty(ownerSqlTable.OverriddenPartitionScheme)) || !isDefaultFilegroup) {
                  builder.Append(FormatDdl(" ON {0}", conv.Validate(filegroup, ValidateOptions.CommentSafe)));
               }
            }
         }
         return builder.ToString();
      }

      /// <summary>
      /// Gets the <see cref="IDbDifference"/> object that represents the difference between current index and given <paramref name="target"/>.
      /// </summary>
      /// <param name="target">A target object to compare with.</param>
      /// <returns>An object describing the difference.</returns>
      public override IDbDifference GetDifference(IDbObject target, IOptionGroup options) {
         // Plain indexes can be left out of comparison, but primary and unique keys are always
         // compared.
         if(!isUniqueConstr && (bool)GetOptionValue(options, "IgnoreIndexes", false)) return null;
         SqlIndexDifference diff = (SqlIndexDifference)base.GetDifference(target, options);
         // When the base finds no difference, a fresh 19-slot array is filled here; indexes 11 to
         // 18 are the slots this class owns.
         DifferencePropertyStates[] states = diff != null ? diff.PropertyStates : new DifferencePropertyStates[19];
         SqlRelationalIndex index = (SqlRelationalIndex)target;
         //Included columns compare
         if(IncludedColumns.Count == index.IncludedColumns.Count) {
            for(int i = 0; i < IncludedColumns.Count; ++i) {
               // Included columns are compared by position, so the same columns in another order
               // count as changed.
               if(!Difference<SqlRelationalIndex>.MappingByNameAlgorithm(IncludedColumns[i], index.IncludedColumns[i], SqlNameConverter.Instance)) {
                  states[14] = DifferencePropertyStates.Changed;
                  break;
               }
            }
         } else {
            states[14] = DifferencePropertyStates.Changed;
         }
         // Two system-generated names are treated as equal even if they differ, since the server
         // picked both.
         states[0] = (isSystemNamed && index.isSystemNamed) || SqlNameConverter.Instance.Compare(this.Name, target.Name) == 0 ? DifferencePropertyStates.Equal : DifferencePropertyStates.Changed;
         states[12] = isClustered == index.isClustered ? DifferencePropertyStates.Equal : DifferencePropertyStates.Changed;
         states[11] = isUniqueConstr == index.isUniqueConstr ? DifferencePropertyStates.Equal : DifferencePropertyStates.Changed;
         // If either side is on the default filegroup the filegroup counts as unchanged, which
         // matches the DDL leaving the default filegroup out.
         states[17] = (filegroup == index.filegroup || isDefaultFilegroup || index.isDefaultFilegroup) ? DifferencePropertyStates.Equal : DifferencePropertyStates.Changed;
         states[18] = filestreamFilegroup == index.filestreamFilegroup ? DifferencePropertyStates.Equal : DifferencePropertyStates.Changed;
         states[13] = filter == index.filter ? DifferencePropertyStates.Equal : DifferencePropertyStates.Changed;
         states[16] = (partitionScheme == index.partitionScheme && partitionColumn == index.partitionColumn) ? DifferencePropertyStates.Equal : DifferencePropertyStates.Changed;
         // Equal counts plus every key found with the same partition list in the same order means
         // no change; a missing key or a list of different length stops the scan at once.
         if(dataCompressions.Count == index.dataCompressions.Count) {
            List<int> moreObjects;
            foreach(var dataCompressionPair in dataCompressions) {
               if(index.dataCompressions.TryGetValue(dataCompressionPair.Key, out moreObjects)) {
                  if(moreObjects.Count == dataCompressionPair.Value.Count) {
                     for(int i = 0; i < moreObjects.Count; i++) {
                        if(moreObjects[i] != dataCompressionPair.Value[i]) {
                           states[15] = DifferencePropertyStates.Changed;
                           // This break leaves only the inner loop, so the outer scan goes on, but
                           // the state is already set and cannot go back.
                           break;
                        }
                     }
                  } else {
                     states[15] = DifferencePropertyStates.Changed;
                     break;
                  }
               } else {
                  states[15] = DifferencePropertyStates.Changed;
                  break;
               }
            }
         } else {
            states[15] = DifferencePropertyStates.Changed;
         }
         // A difference object is made only when some slot is Changed, so null still means equal.
         if (diff == null){
            foreach (DifferencePropertyStates state in states)
            {
            	if(state == DifferencePropertyStates.Changed)
            	{
            		diff = new SqlIndexDifference(this, index, states, options);
            		break;
            	}
            }
         }
         return diff;
      }

      internal override int AppendIndexOptions(StringBuilder builder) {
         // Remembers where the options begin so WITH and the parentheses can be inserted in front
         // of them afterwards.
         int optsLength = builder.Length;
         bool isSys = ServerInformation.IsPropertySupported("SupportsSystemView");
         int optionsCount = base.AppendIndexOptions(builder);
         if(isSys) {
            foreach(var dataCompressionPair in dataCompressions) {
               AppendOptionsList(ref optionsCount, builder, "DATA_COMPRESSION = {0}", dataCompressionPair.Key);
               // Partition numbers are written only for partitioned indexes; otherwise the
               // compression covers the whole index.
               if(!string.IsNullOrEmpty(partitionScheme)) {
                  // A separate counter starts the comma separation over for each partition list.
                  // For example, lists [1, 3] give "ON PARTITIONS(1, 3)".
                  var optCount = 0;
                  builder.Append(" ON PARTITIONS(");
                  foreach(var colNum in dataCompressionPair.Value) {
                     AppendOptionsList(ref optCount, builder, colNum.ToString(CultureInfo.InvariantCulture), null);
                  }
                  builder.Append(')');
               }
            }
         }
         if(optionsCount > 0) {
            if(isSys)
               builder.Insert(optsLength, '(').Append(')');
            // Constraint clauses stay on one line inside ALTER TABLE, so their WITH follows a
            // space, not a line break.
            builder.Insert(optsLength, isUniqueConstr ? " WITH " : "\r\n  WITH ");
         }
         return optionsCount;
      }

      /// <summary>
      /// Gets a value indicating whether the index is really system named.
      /// </summary>
      public bool IsSystemNamed {
         get { return isSystemNamed; }
      }

      public override string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation) {
         // Only adding and dropping primary and unique keys are scripted here, as ALTER TABLE on
         // the owner table; other actions, and all actions on plain indexes, use the base class.
         if(isUniqueConstr && (action.Type == AddNew || action.Type == Drop)) {
            if(action.Type == AddNew) {
               return FormatDdl(SQLAlterAddPrimaryKey, OwnerObject.NameWithSchema, GetConstraintDdl(serverInformation));
            } else if(action.Type == Drop) {
               return FormatDdl(SQLAlterDropPrimaryKey, OwnerObject.NameWithSchema, ValidName);
            }
            // Never reached, because the check above lets only AddNew and Drop through.
            return string.Empty;
         }
         return base.GetActionScript(action, options, serverInformation);
      }

      public override string GetActionTypeDescription(ScriptAction action) {
         if(isUniqueConstr && (action.Type == AddNew || action.Type == Drop)) {
            switch(action.Type) {
               case AddNew:
                  return isPrimary ? DbObjectSR.CreatePrimaryKeys : DbObjectSR.CreateUniqueKeys;
               case Drop:
                  return isPrimary ? DbObjectSR.DropPrimaryKeys : DbObjectSR.DropUniqueKeys;
               default:
                  return null;
            }
         }
         return base.GetActionTypeDescription(action);
      }

      public override string GetActionDescription(ScriptAction action) {
         if(isUniqueConstr && (action.Type == AddNew || action.Type == Drop)) {
            switch(action.Type) {
               case AddNew:
                  return FormatDdl(isPrimary ? DbObjectSR.CreatePrimaryKey : DbObjectSR.CreateUniqueKey, Name);
               case Drop:
                  return FormatDdl(isPrimary ? DbObjectSR.DropPrimaryKey : DbObjectSR.DropUniqueKey, Name);
               default:
                  return null;
            }
         }
         return base.GetActionDescription(action);
      }
   }
}
