namespace Devart.SytaTor.DbObjects.Sql {
    using System;
    using System.Collections;
    using System.Data;
    using JallaRel.DbTools.Data;
    using Devart.SytaTor;
    using Devart.SytaTor.Interfaces;
    using Devart.Shell;
    using Devart.SytaTor.MsSql;
    using System.Globalization;

    /// <summary>
    /// Represents a table constraint which restricts the data that can be stored within a column.
    /// </summary>
    public class SqlCheckConstraint : DbCheckConstraint, IDbDifferenceProvider, IDbSystemNamedObject, IDbColumnsContainer, IScriptActionView {
        private const int AddNew = 1;
        private const int Drop = 2;

        private bool isDefault;
        private bool isNotForReplication;
        /// <summary>
        /// New constraints start enabled; this stays true when the server lacks the is_disabled
        /// column.
        /// </summary>
        private bool enabled = true;
        private bool isSystemNamed;
        private DbColumnCollection columnCollection;

        /// <summary>
        /// Initializes a new instance of the SqlCheckConstraint class containing the given name and owned by a given <paramref name="table"/>.
        /// </summary>
        /// <param name="name">The check constraint name.</param>
        /// <param name="table">The check constraint owner table object.</param>
        public SqlCheckConstraint(string name, SqlTable table)
            : base(name, table) {
        }

        /// <summary>
        /// Initializes a new instance of the SqlCheckConstraint class with the values from the given IDataReader.
        /// </summary>
        /// <param name="reader">A data reader used to initialize the instance of the related class.</param>
        /// <param name="table">The check constraint owner table object.</param>
        public SqlCheckConstraint(IDataReader reader, SqlTable table)
            : this(string.Empty, table) {
            this.InitializeFromReader(reader);
        }

        /// <summary>
        /// Gets or sets whether this check constraint is defined for a default constraint.
        /// </summary>
        /// <value>If true, the check constraint is defined for a default constraint, otherwise it is just a check constraint.</value>
        public bool IsDefault {
            get { return this.isDefault; }
            set { this.isDefault = value; }
        }

        /// <summary>
        /// Gets or sets whether this check constraint is not for replication.
        /// </summary>
        /// <value>If true, the check constraint is not for replication.</value>
        public bool IsNotForReplication {
            get { return this.isNotForReplication; }
            set { this.isNotForReplication = value; }
        }

        /// <summary>
        /// Gets or sets whether this check constraint is enabled or not.
        /// </summary>
        /// <value>If true, the check constraint is enabled.</value>
        public bool Enabled {
            get { return this.enabled; }
            set { this.enabled = value; }
        }        

        /// <summary>
        /// Creates a copy of the current instance.
        /// </summary>
        /// <returns>A new SqlCheckConstraint object as a copy of the current instance.</returns>
        public override object Clone() {
            SqlCheckConstraint c = new SqlCheckConstraint(this.Name, this.OwnerObject as SqlTable);
            this.CopyTo(c);
            return c;
        }

        /// <summary>
        /// Copies all relevant check constraint properties to a given object.
        /// </summary>
        /// <param name="o">A <see cref="DbObject"/> to copy properties to.</param>
        public override void CopyTo(DbObject o) {
            base.CopyTo(o);
            
            SqlCheckConstraint c = o as SqlCheckConstraint;
            c.isDefault = this.isDefault;
            c.isNotForReplication = this.isNotForReplication;
            c.enabled = this.enabled;
            c.isSystemNamed = this.isSystemNamed;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current check constraint.</returns>
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Initializes object properties on the object specified data reader.
        /// </summary>
        /// <param name="reader">An <see cref="IDataReader"/> that returns the check constraint's description.</param>
        /// <param name="isReaderComplex">If true, the reader is complex, and it contains additional information needed for correct SqlCheckConstraint's initialization.</param>
        public override void InitializeFromReader(IDataReader reader, bool isReaderComplex) {
            object value = null;
            base.InitializeFromReader(reader, isReaderComplex);
            this.Name = reader.GetString(reader.GetOrdinal("name"));
            this.ObjectId = reader.GetInt32(reader.GetOrdinal("object_id"));
            this.SchemaName = reader.GetString(reader.GetOrdinal("schema_name"));
            SqlTable ownerTable = this.OwnerObject as SqlTable;
            SqlColumn column = ownerTable.Columns.GetItemById(reader.GetInt32(reader.GetOrdinal("ck_column_id"))) as SqlColumn;
            
            // Columns stays null when the check is not tied to a single known column.
            if (column != null) {
                this.columnCollection = new DbColumnCollection(ownerTable, null);
                columnCollection.Add(column);
            }
            value = reader.GetValue(reader.GetOrdinal("check_definition"));
            // A null definition leaves Condition as it was.
            if (value != DBNull.Value)
                this.Condition = Convert.ToString(value, CultureInfo.InvariantCulture);
            this.IsNotForReplication = reader.GetBoolean(reader.GetOrdinal("is_not_for_replication"));
            if (ConnectionSupport.ServerInformation.IsPropertySupported("SupportsSystemView")) {
                Enabled = !reader.GetBoolean(reader.GetOrdinal("is_disabled"));
            }
            this.isSystemNamed = reader.GetBoolean(reader.GetOrdinal("is_system_named"));
        }

        /// <summary>
        /// Gets DDL text in which the object can be described.
        /// </summary>
        /// <returns>The DDL text describing the constraint.</returns>
        public override string GetDdlText(Devart.Shell.IOptionGroup options, Devart.SytaTor.IServerInformation serverInformation) {
            // A system-named or unnamed constraint is written without a CONSTRAINT clause, so the
            // server names it.
            if (this.isSystemNamed || string.IsNullOrEmpty(this.FullName))
                return FormatDdl("CHECK {0}({1})", this.isNotForReplication ? "NOT FOR REPLICATION " : string.Empty, Condition);
            else
                return FormatDdl("CONSTRAINT {0} CHECK {1}({2})", this.FullName, this.isNotForReplication ? "NOT FOR REPLICATION " : string.Empty, Condition);
        }

        /// <summary>
        /// Gets an Enumerable collection of the groups of information about Foreign Key Relation.
        /// </summary>
        /// <returns>An Enumerable collection of the groups of information about Foreign Key Relation.</returns>
        public override string[] GetSchemaInfoGroups() {
            return SqlForeignKey.GetSchemaInfoGroups(this.ServerInformation);
        }

        /// <summary>
        /// Reads the enabled state of the check constraint from the specified reader.
        /// </summary>
        /// <param name="reader">A data reader that returns the constraint details.</param>
        /// <param name="groupName">A name of the information group.</param>
        /// <param name="list">A collection where the created objects can be added in.</param>
        /// <param name="asyncOperation">The IAsyncOperation object that is used for execution of an asynchronous operation.</param>
        /// <param name="cacheObjects">If true, objects will be cached for use in future.</param>
        public override void CreateSchemaObjects(IDataReader reader, string groupName, IList list, IAsyncOperation asyncOperation, bool cacheObjects) {
            // Do-while: the caller has already moved to the first row, so it is handled before
            // Read is called.
            do {
                string name = reader.GetString(reader.GetOrdinal("constraint_name"));
                // The result lists every constraint on the table; only the row with this name,
                // matched without regard to case, sets Enabled.
                if (string.Equals(name, this.Name, StringComparison.OrdinalIgnoreCase)) {
                    #region disabled/enabled
                    string state = reader.GetString(reader.GetOrdinal("status_enabled"));
                    if (string.Equals(state, "Disabled", StringComparison.OrdinalIgnoreCase)) {
                        this.enabled = false;
                    } else {
                        this.enabled = true;
                    }
                    #endregion
                }
            } while (reader.Read());
        }

        protected override string GetObjectsQuery(string groupName, SchemaType schemaType, object[] criteria, string schemaCriteria) {
            if (groupName == "ConstraintDetails") {
                CultureInfo inv = CultureInfo.InvariantCulture;
                string sqlForeignKeyColumnDetails = "EXEC ('USE {0}; EXEC sp_helpconstraint @objname = N''{1}'', @nomsg = ''nomsg''')";
                // The table name sits inside two levels of quoted strings, the EXEC text and the
                // N'' literal, so its quotes are doubled twice; the database name sits in one
                // level only.
                object[] paramFormatEx = { EscapeQuotes(SqlNameConverter.Instance.Validate(OwnerObject.Owner, ValidateOptions.CommentSafe), "''"), EscapeQuotes(SqlNameConverter.Instance.Build(SchemaName, Owner), "''''") };
                return string.Format(inv, sqlForeignKeyColumnDetails, paramFormatEx);
            }
            return string.Empty;
        }

        private static string EscapeQuotes(string value, string quoteReplacement) {
            return value == null ? null : value.Replace("'", quoteReplacement);
        }

        #region IDbDifferenceProvider Members

        /// <summary>
        /// Gets the IDbDifference object that represents the difference between current check constraint and given <paramref name="target"/>.
        /// </summary>
        /// <param name="target">A target object to compare with.</param>
        /// <returns>An object describing the difference.</returns>
        public IDbDifference GetDifference(IDbObject target, IOptionGroup options) {
            if((bool)GetOptionValue(options, "IgnoreCheckConstraints", false)) return null;
            SqlCheckConstraint check = (SqlCheckConstraint)target;
            DifferencePropertyStates[] states = new DifferencePropertyStates[4];
            // Names are compared only when both sides chose them; a change in whether a name is
            // system-made is still a difference.
            bool compareNames = !isSystemNamed && !check.isSystemNamed;

            if(isSystemNamed != check.isSystemNamed 
                || compareNames && 
                   !string.Equals(this.Name, check.Name, StringComparison.OrdinalIgnoreCase)) states[0] = DifferencePropertyStates.Changed;
            if(IsNotForReplication != check.IsNotForReplication) states[1] = DifferencePropertyStates.Changed;
            if(Enabled != check.Enabled) states[3] = DifferencePropertyStates.Changed;
            // Conditions are compared without regard to case, so a change only in letter case is
            // not reported.
            if(!string.Equals(this.Condition, check.Condition, StringComparison.OrdinalIgnoreCase)) states[2] = DifferencePropertyStates.Changed;

            bool hasDifference = false;
            foreach(DifferencePropertyStates state in states) {
                // Assigns and tests at once, so hasDifference is true only when the loop breaks on
                // a Changed state.
                if(hasDifference = state.HasFlag(DifferencePropertyStates.Changed))
                    break;
            }
            if(!hasDifference) return null;
            return new SqlCheckConstraintDifference(this, (SqlCheckConstraint)check, options) {
                PropertyStates = states,
            };
        }

        #endregion

        #region IDbSystemNamedObject Members

        /// <summary>
        /// Gets a value indicating whether the object is really system named.
        /// </summary>
        public bool IsSystemNamed {
            get { return this.isSystemNamed; }
        }

        #endregion

        #region IDbColumnCollection Members

        /// <summary>
        /// Gets the IDbColumnCollection of the object.
        /// </summary>
        public IDbColumnCollection Columns {
            get { return columnCollection; }
        }

        #endregion

        public string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation) {
            if (action.Type == AddNew) {
                // GetDdlText writes a CONSTRAINT clause, or just CHECK when system-named, after
                // ADD.
                return DbObject.FormatDdl("ALTER TABLE {0}\r\n  {1}", OwnerObject.GetFullName(OwnerObject.Name, options, serverInformation), DbObject.FormatDdl("ADD {0}", GetDdlText(options)));
            } else if (action.Type == Drop) {
                return DbObject.FormatDdl("ALTER TABLE {0}\r\n  {1}", OwnerObject.GetFullName(OwnerObject.Name, options, serverInformation), DbObject.FormatDdl("DROP CONSTRAINT {0}", ValidName));
            } else
                if (action.Type == 4)
                    return RenameScriptBuilder.BuildRenameDdl(this, "tmp_devart_" + Name);
            return string.Empty;
        }

        public string GetActionTypeDescription(ScriptAction action) {
            if (action.Type == AddNew)
                return DbObjectSqlSR.CreateCheckConstraints;
            else if (action.Type == Drop)
                return DbObjectSqlSR.DropCheckConstraints;
            else if (action.Type == 4)
                return DbObjectSqlSR.Rename;
            return string.Empty;
        }

        public string GetActionDescription(ScriptAction action) {
            if (action.Type == AddNew)
                return DbObject.FormatDdl(DbObjectSqlSR.CreateCheckConstraint, Name);
            else if (action.Type == Drop)
                return DbObject.FormatDdl(DbObjectSqlSR.DropCheckConstraint, Name);
            else if (action.Type == 4)
                return DbObject.FormatDdl(DbObjectSqlSR.RenameDescription, Name, "tmp_devart_" + Name);
            return string.Empty;
        }
    }
}
