using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Devart.SytaTor;
using Devart.SytaTor.MsSql;
using Devart.SytaTor.Utils;
using Devart.Shell;
using SchemaType = Devart.SytaTor.SchemaType;

namespace Devart.SytaTor.DbObjects.Sql
{
	/// <summary>
	/// Represents a custom table in SQL Server.
	/// </summary>
	public partial class SqlTable: DbTable, IDbDifferenceProvider, ISynchronizableDbObject, IScriptActionView
	{
		/// <summary>
		/// Schema info groups read for servers without system views. Only this set includes
		/// TriggerSource, so trigger bodies are loaded as a separate step only here.
		/// </summary>
		internal static string[] BaseSchemaInfoGroups = new string[] { "Column", "IndexConstraint", "ConstraintColumn", "IndexColumn", "Trigger", "TriggerSource" };
		/// <summary>
		/// Groups used when the server supports system views but not sparse columns. TriggerSource
		/// is not listed.
		/// </summary>
		internal static string[] SystemViewSchemaInfoGroups = new string[] { "Column", "IndexConstraint", "ConstraintColumn", "IndexColumn", "Trigger" };
		/// <summary>
		/// Groups used when the server supports sparse columns. It adds the table and index
		/// partition groups, which fill Partitions and the index DataCompressions.
		/// </summary>
		internal static string[] SparseSchemaInfoGroups = new string[] { "Column", "IndexConstraint", "ConstraintColumn", "IndexColumn", "Trigger", "TablePartition", "IndexPartition" };


		/// <summary>
		/// {0} is the table name and {1} is the clause. For example, "ALTER TABLE [dbo].[T]\r\n
		/// ADD ..." is built from those two parts.
		/// </summary>
		public const string AlterTablePattern = "ALTER TABLE {0}\r\n  {1}";
		internal const string BatchSeparator = "\r\nGO";
		internal const string DoubleNewLine = "\r\n\r\n";
		/// <summary>
		/// BuildColumnBindingScript trims a trailing copy of this separator by its length. The text
		/// must therefore match exactly what is appended after each statement.
		/// </summary>
		internal const string BatchSeparatorWithNewLines = "\r\nGO\r\n\r\n";
		internal const string UnbindDefaultTemplate = "EXEC sp_unbindefault @objname = N'{0}.{1}'";
		internal const string BindDefaultTemplate = "EXEC sp_bindefault @defname = N'{0}', @objname = N'{1}.{2}'";
		internal const string UnbindRuleTemplate = "EXEC sp_unbindrule @objname = N'{0}.{1}'";
		internal const string BindRuleTemplate = "EXEC sp_bindrule @rulename = N'{0}', @objname = N'{1}.{2}'";

		#region ScriptActionTypes
		/// <summary>
		/// Custom script action codes handled by GetActionScript and both description methods. They
		/// are numbered 51 to 54 and must not collide with the ScriptActionTypes values used in the
		/// same switches.
		/// </summary>
		private const int AlterColumnToBaseTypeAction = 51;
		private const int AlterColumnToUserTypeAction = 52;
		private const int RemoveXmlSchemaCollectionAction = 53;
		private const int RestoreXmlSchemaCollectionAction = 54;
		#endregion

		/// <summary>
		/// Initializes a new instance of the SqlTable class.
		/// </summary>
		/// <param name="name">
		/// The table name.
		/// </param>
		/// <param name="owner">
		/// The table owner.
		/// </param>
		/// <param name="schema">
		/// The table schema.
		/// </param>
		/// <param name="connectionSupport">
		/// A IDataConnectionSupport object that allows objects
		/// to work with IDataConnection.
		/// </param>
		/// <param name="serverInformation">
		/// A IServerInformation object that provides information about
		/// the node of the server hierarchy the object belongs to.
		/// </param>
		public SqlTable(string name, string owner, string schema, IDataConnectionSupport connectionSupport,
            IServerInformation serverInformation)
            : base(name, owner, schema, connectionSupport, serverInformation)
		{
		}

		/// <summary>
		/// Initializes a new instance of the SqlTable class.
		/// </summary>
		/// <param name="reader">
		/// Contains set of schema or data records which
		/// represents an IDataReader object. 
		/// </param>
		/// <param name="connectionSupport">
		/// A IDataConnectionSupport object that provides access to IDataConnection object.
		/// </param>
		public SqlTable(IDataReader reader, IDataConnectionSupport connectionSupport)
			: this(string.Empty, string.Empty, string.Empty, connectionSupport, connectionSupport.ServerInformation)
		{
			// The base overload copies the reader fields into the empty name, owner and schema
			// passed above.
			base.InitializeFromReader(reader);
		}

        #region Props
        private DateTime l;
        /// <summary>
        /// Gets or sets the date of the last modification of table.
        /// </summary>
        /// <value>
        /// DateTime value that specifies the date of the last 
        /// modification of table.
        /// </value>
        [ReadOnly(true)]
        public DateTime ModifyDate
        {
            get { return l; }
            set { l = value; }
        }

        private string m;
        /// <summary>
        /// Gets or sets the file group in which the table is created.
        /// </summary>
        /// <value>
        /// String value that specifies the name of the file group or default.
        /// </value>
        [ReadOnly(true)]
        public string Filegroup
        {
            get { return m; }
            set { m = value; }
        }

        private bool o;
        /// <summary>
        /// Gets or sets a value indicating whether this table file group is default.
        /// </summary>
        /// <value>
        /// True if this table file group is default; otherwise, False.
        /// </value>
        [Browsable(false)]
        public bool IsDefaultFilegroup
        {
            get { return o; }
            set { o = value; }
        }

        private string n;
        /// <summary>
        /// Gets or sets the name of partition scheme that is overridden on this table level.
        /// </summary>
        /// <value>
        /// String that specifies the name of partition scheme that is overridden on this table level.
        /// </value>
        [ReadOnly(true), Browsable(false)]
        public string OverriddenPartitionScheme
        {
            get
            {
                // Computed lazily once and cached. A later change to Indexes is not reflected
                // until this field is reset to null.
                if (this.n == null)
                {
                    this.n = string.Empty;
                    // When several clustered unique-constraint indexes exist, the last one wins.
                    // The result is empty when none exists.
                    foreach (DbIndex dbIndex in Indexes)
                    {
                        SqlRelationalIndex sqlRelationalIndex = dbIndex as SqlRelationalIndex;
                        if (sqlRelationalIndex != null && sqlRelationalIndex.IsUniqueConstraint && sqlRelationalIndex.Clustered)
                        {
                            this.n = sqlRelationalIndex.PartitionScheme;
                        }
                    }
                }
                return this.n;
            }
        }

        private string p;
        /// <summary>
        /// Gets or sets the file group in which BRO columns are created for table.
        /// </summary>
        /// <value>
        /// String value that specifies the file group of BRO or default.
        /// </value>
        [ReadOnly(true)]
        public string TextFilegroup
        {
            get { return p; }
            set { p = value; }
        }

        private bool q;
        /// <summary>
        /// Gets or sets a value indicating whether this table BRO file group is default.
        /// </summary>
        /// <value>
        /// True if this table BRO file group is default; otherwise, False.
        /// </value>
        [Browsable(false)]
        public bool IsDefaultTextFilegroup
        {
            get { return q; }
            set { q = value; }
        }

        private IDictionary<string, IList<int>> w = new Dictionary<string, IList<int>>();
        /// <summary>
        /// Gets Partitions.
        /// </summary>
        [ReadOnly(true)]
        public IDictionary<string, IList<int>> Partitions
        {
            get { return w; }
        }

        private string r;
        /// <summary>
        /// Gets or sets the name of partition scheme of this instance.
        /// </summary>
        /// <value>
        /// String value that specifies the name of partition scheme of this instance.
        /// </value>
        [ReadOnly(true)]
        public string PartitionScheme
        {
            get { return r; }
            set { r = value; }
        }

        /// <summary>
        /// Gets or sets the name of partition column for partition scheme of this instance.
        /// </summary>
        /// <value>
        /// String value that specifies the name of partition column for partition scheme of this instance.
        /// </value>
        private string s;

        [ReadOnly(true)]
        public string PartitionColumn
        {
            get { return s; }
            set { s = value; }
        }

        private string t;
        /// <summary>
        /// Gets or sets the file group in which varbinery(max) columns are created.
        /// </summary>
        /// <value>
        /// String value that specifies the name of the file group or default.
        /// </value>
        [ReadOnly(true)]
        public string FilestreamFilegroup
        {
            get { return t; }
            set { t = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether FILESTREAM columns are created on the default FILESTREAM filegroup.
        /// </summary>
        /// <value>
        /// True if FILESTREAM columns are created on the default 
        /// FILESTREAM filegroup; otherwise, False.
        /// </value>
        private bool u;

        [Browsable(false)]
        public bool IsDefaultFilestreamFilegroup
        {
            get { return u; }
            set { u = value; }
        }

        private string v;
        /// <summary>
        /// Gets or sets FILESTREAM partition scheme name.
        /// </summary>
        /// <value>
        /// The name of FILESTREAM partition scheme.
        /// </value>
        [ReadOnly(true)]
        public string FilestreamPartitionScheme
        {
            get { return v; }
            set { v = value; }
        }

        internal string TempName
        {
            // Temporary name used by the Rename script action. For example, a table named Orders
            // becomes tmp_devart_Orders.
            get { return "tmp_devart_" + this.Name; }
        }
        #endregion

        public override string[] GetSchemaInfoGroups()
        {
			// Checked from the richest feature set down, so a server that supports sparse columns
			// gets the sparse groups even though it also supports system views.
			if (ServerInformation.IsPropertySupported("SupportsSparse"))
			{
				return SparseSchemaInfoGroups;
			}
			if (ServerInformation.IsPropertySupported("SupportsSystemView"))
			{
				return SystemViewSchemaInfoGroups;
			}
			return BaseSchemaInfoGroups;
        }

		public override void InitializeFromReader(IDataReader reader, bool isReaderComplex)
		{
			base.InitializeFromReader(reader, isReaderComplex);
			this.Name = reader.GetString(reader.GetOrdinal("table_name"));
			this.ObjectId = reader.GetInt32(reader.GetOrdinal("object_id"));
			this.SchemaName = reader.GetString(reader.GetOrdinal("schema_name"));
			object dbcDate = reader.GetValue(reader.GetOrdinal("modify_date"));
			// A null modify_date becomes DateTime.MinValue. QueryObjectState always treats
			// MinValue as Modified.
			ModifyDate = dbcDate == DBNull.Value ? DateTime.MinValue : (DateTime)dbcDate;
			this.m = reader.GetString(reader.GetOrdinal("filegroup"));
			this.o = reader.GetBoolean(reader.GetOrdinal("filegroup_default"));
			this.p = reader.GetString(reader.GetOrdinal("text_filegroup"));
			this.q = reader.GetBoolean(reader.GetOrdinal("text_filegroup_default"));
			// These columns exist only in the system-view query. On older servers, partition and
			// FILESTREAM fields keep their previous values.
			if (ServerInformation.IsPropertySupported("SupportsSystemView"))
			{
				this.r = reader.GetString(reader.GetOrdinal("partition_scheme")) ?? string.Empty;
				this.s = reader.GetString(reader.GetOrdinal("partition_column")) ?? string.Empty;
				this.t = reader.GetString(reader.GetOrdinal("filestream_filegroup"));
				this.v = reader.GetString(reader.GetOrdinal("filestream_partition_scheme"));
				this.u = reader.GetBoolean(reader.GetOrdinal("filestream_filegroup_default"));
			}
		}

		public override bool Equals(object obj)
		{
			if (base.Equals(obj))
			{
				// Two tables that are equal by base identity still differ when the server modify
				// date differs. A refreshed object therefore does not equal a stale one.
				return ModifyDate.Equals(((SqlTable)obj).ModifyDate);
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Only the base hash is used, which keeps equal objects hashing alike even though
			// Equals also compares ModifyDate.
			return base.GetHashCode();
		}

		public override DbColumn CreateColumn()
		{
			SqlColumn column = new SqlColumn(DbObjectCollection.GetDefaultObjectName(Columns, "column"), this);
			// New columns default to varchar(20) until the user changes them.
			column.DataType = (SqlColumnType)"varchar";
			column.Length = 20;
			return column;
		}

		public override void CreatePrimaryKey(DbColumn column)
		{
			string keyName = SqlNameConverter.Instance.Validate("PK_" + this.Name);
			PrimaryKey = new SqlUniqueKey(keyName, true, this);
			PrimaryKey.Columns.Add(column);
			// The primary key is kept at the front of Constraints.
			Constraints.Insert(0, PrimaryKey);
		}

		public override DbObject CreateConstraint(string type)
		{
			string constraintName = string.Empty;
			if (type == "ForeignKey")
			{
				constraintName = DbObjectCollection.GetDefaultObjectName(Constraints, this.Name + "_FK");
			}
			else
			{
				constraintName = DbObjectCollection.GetDefaultObjectName(Constraints, type);
			}
			return CreateConstraint(type, constraintName);
		}

		public override DbObjectState GetObjectState()
		{
			DbObjectState state = DbObjectState.None;
			try
			{
				// Any state other than Unmodified, including an exception or a missing row (None),
				// clears the cached description so it is re-read.
				state = QueryObjectState(ConnectionSupport, this.Owner, ObjectId, ModifyDate);
			}
			finally
			{
				if (state != DbObjectState.Unmodified)
				{
					ResetDescribe();
				}
			}
			return state;
		}

		protected override DbObject CreateConstraint(string type, string constraintName)
		{
			switch (type)
			{
				case "UniqueKey":
					return new SqlUniqueKey(constraintName, false, this);
				case "Primary":
					if (PrimaryKey != null)
					{
						throw new MessageException(DbErrorsRes.PrimaryKeyAlreadyExists);
					}
					return new SqlUniqueKey(constraintName, true, this);
				case "ForeignKey":
					return new SqlForeignKey(constraintName, this);
				default:
					return new SqlCheckConstraint(constraintName, this);
			}
		}

        /// <summary>
        /// schemaName is the database name here: it is placed before ".sys.objects". Returns None
        /// when no row matches tableId, Modified when the date is unknown or differs, and
        /// Unmodified otherwise.
        /// </summary>
        static internal DbObjectState QueryObjectState(IDataConnectionSupport connectionSupport, string schemaName,
            int tableId, DateTime dateTime)
        {
            DbObjectState dos = DbObjectState.None;
            string query = string.Format(CultureInfo.InvariantCulture,
													   connectionSupport.ServerInformation.IsPropertySupported("SupportsSystemView")
													   ? "SELECT modify_date FROM {0}.sys.objects WITH(NOLOCK) WHERE object_id = {1}"
													   : "SELECT refdate AS modify_date FROM {0}.dbo.sysobjects WITH(NOLOCK) WHERE id = {1}", SqlNameConverter.Instance.Validate(schemaName), tableId);

            QueryHelper.ExecuteReader(connectionSupport, query, delegate(IDataReader reader)
            {
                if (reader.Read())
                {
                    object dbcDate = reader.GetValue(reader.GetOrdinal("modify_date"));
                    DateTime objectModifyDate = dbcDate == DBNull.Value ? DateTime.MinValue : (DateTime)dbcDate;
                    // An exact DateTime comparison is used, so any difference in the stored modify
                    // date counts as a change.
                    if (objectModifyDate == DateTime.MinValue || !objectModifyDate.Equals(dateTime))
                        dos = DbObjectState.Modified;
                    else
                        dos = DbObjectState.Unmodified;
                }
            }
            );

            return dos;
        }

		// base functionality methods: object's cloning and copying: Clone, CopyTo
		public override object Clone()
		{
			SqlTable clone = new SqlTable(Name, Owner, SchemaName, ConnectionSupport, ServerInformation);
			CopyTo(clone);
			return clone;
		}


		static internal string BuildColumnBindingScript(IList columns, bool drop, IOptionGroup options)
		{
			// A null or empty column list yields an empty string, and callers append nothing.
			if (columns == null || columns.Count == 0) return string.Empty;

			StringBuilder sb = new StringBuilder();
			SqlNameConverter sc = SqlNameConverter.Instance;

			// Both flags are inverted: true means the option is off. Binding statements are
			// produced only when the corresponding Ignore option is not set.
			bool ignoreDefaultConstraints = !(bool)DbObject.GetOptionValue(options, "IgnoreDefaultConstraints", false);
			bool ignoreCheckConstaraints = !(bool)DbObject.GetOptionValue(options, "IgnoreCheckConstraints", false);

			foreach (SqlColumn column in columns)
			{
				if (drop)
				{
					// Unbinding targets only columns bound with sp_bindefault or sp_bindrule.
					// Declared constraints are scripted elsewhere.
					if (ignoreDefaultConstraints && column.IsDefaultLinked)
						sb.Append(DbObject.FormatDdl(UnbindDefaultTemplate + BatchSeparatorWithNewLines, column.OwnerObject.NameWithSchema, column.ValidName));
					if (ignoreCheckConstaraints && column.RuleLinked)
						sb.Append(DbObject.FormatDdl(UnbindRuleTemplate + BatchSeparatorWithNewLines, column.OwnerObject.NameWithSchema, column.ValidName));
				}
				else
				{
					if (ignoreDefaultConstraints && column.IsDefaultLinked)
						sb.Append(DbObject.FormatDdl(BindDefaultTemplate + BatchSeparatorWithNewLines, sc.Validate(column.DefaultName), column.OwnerObject.NameWithSchema, column.ValidName));
					if (ignoreCheckConstaraints && column.RuleLinked)
						sb.Append(DbObject.FormatDdl(BindRuleTemplate + BatchSeparatorWithNewLines, sc.Validate(column.RuleName), column.OwnerObject.NameWithSchema, column.ValidName));
				}
			}
			// Removes the separator after the last statement, so the caller can put its own
			// separator in front.
			if (sb.Length > 0) sb.Length -= BatchSeparatorWithNewLines.Length;
			return sb.ToString();
		}
		public override string GetDdlText(IOptionGroup options, IServerInformation serverInformation)
		{
			// Each following statement is prefixed with a GO batch separator, so every index lands
			// in its own batch after CREATE TABLE.
			StringBuilder sb = new StringBuilder(GetConstraintsScript(options, serverInformation, true));

			if (!(bool)DbObject.GetOptionValue(options, "IgnoreIndexes", false) && Indexes.Filled)
			{
				List<SqlXmlIndex> xmlIndexes = null;
				foreach (IDbObject index in Indexes)
				{
					SqlXmlIndex xmlIndex = index as SqlXmlIndex;
					if (xmlIndex != null && !xmlIndex.IsPrimary)
					{
						if (xmlIndexes == null)
						{
							xmlIndexes = new List<SqlXmlIndex>();
						}
						xmlIndexes.Add(xmlIndex);
					}
					else
					{
						SqlRelationalIndex relationalIndex = index as SqlRelationalIndex;
						// Indexes backing unique or primary key constraints are skipped because
						// GetConstraintsScript already writes them inline.
						if (relationalIndex == null || !relationalIndex.IsUniqueConstraint)
						{
							// Secondary XML indexes are held back and written after all other
							// indexes, since they need the primary XML index to exist first.
							sb.Append(DbObject.FormatDdl("{0}{1}", BatchSeparatorWithNewLines, index.GetDdlText(options, serverInformation)));
						}
					}
				}

				// XML index must be built after primary key
				if (xmlIndexes != null)
				{
					foreach (SqlXmlIndex xmlIndex in xmlIndexes)
					{
						sb.Append(DbObject.FormatDdl("{0}{1}", BatchSeparatorWithNewLines, xmlIndex.GetDdlText(options, serverInformation)));
					}
				}
			}

			{
				// Default and rule bindings come last because sp_bindefault and sp_bindrule need
				// the table to exist.
				string bindingScript = BuildColumnBindingScript(Columns, false, options);
				if (!string.IsNullOrEmpty(bindingScript))
				{
					sb.AppendFormat("{0}{1}", BatchSeparatorWithNewLines, bindingScript);
				}
				return sb.ToString();
			}
		}

		string GetConstraintsScript(IOptionGroup options, IServerInformation serverInformation, bool verbose)
		{
			StringBuilder sb = new StringBuilder(2048);
			sb.Append(DbObject.FormatDdl("CREATE TABLE {0} (\r\n  {1}", this.GetFullName(Name, options, serverInformation), DbObjectCollection.Format(Columns, ",\r\n  ", false, false, options, serverInformation)));

			// With verbose off, options become null, so every Ignore option reads its default
			// (false) and every key and constraint is scripted.
			if (!verbose)
				options = null;

			if (PrimaryKey != null && !(bool)DbObject.GetOptionValue(options, "IgnorePrimaryKeys", false))
			{
				// Assumes the primary key's index is present in Indexes under the same name.
				SqlRelationalIndex index = (Indexes[Indexes.IndexOf(PrimaryKey.Name)]) as SqlRelationalIndex;
				sb.Append(",\r\n  ");
				sb.Append(index.GetDdlText(options, serverInformation));
			}

			if (Indexes.Filled && !(bool)DbObject.GetOptionValue(options, "IgnoreUniqueKeys", false))
			{
				for (int i = 0; i < Indexes.Count; i++)
				{
					SqlRelationalIndex index = Indexes[i] as SqlRelationalIndex;
					// Only unique constraints other than the primary key are added here. The
					// primary key was written just above.
					if (index != null && !index.IsPrimary && index.IsUniqueConstraint && index.IsUnique)
					{
						sb.Append(",\r\n  ");
						sb.Append(index.GetDdlText(options, serverInformation));
					}
				}
			}

			if (Constraints.Filled)
			{
				bool ignoreForeignKeys = (bool)DbObject.GetOptionValue(options, "IgnoreForeignKeys", false);
				bool ignoreCheckConstraints = (bool)DbObject.GetOptionValue(options, "IgnoreCheckConstraints", false);
				foreach (DbObject constraint in Constraints)
				{
					// Unique keys are skipped because they appear above through their backing
					// indexes.
					if (constraint is SqlUniqueKey)
						continue;
					if (constraint is SqlForeignKey && ignoreForeignKeys)
						continue;
					if (constraint is SqlCheckConstraint && ignoreCheckConstraints)
						continue;
					sb.Append(",\r\n  ");
					sb.Append(constraint.GetDdlText(options, serverInformation));
				}
			}
			sb.Append("\r\n)");

			if (!(bool)DbObject.GetOptionValue(options, "IgnoreFilegroupsPartitionSchemes", false))
			{
				// A partition scheme takes precedence over a filegroup. ON is written only when
				// the filegroup is not the server default.
				if (!string.IsNullOrEmpty(this.r))
				{
					sb.AppendFormat("\r\nON {0} ({1})", SqlNameConverter.Instance.Validate(this.r), SqlNameConverter.Instance.Validate(this.s));
				}
				else if (!this.o && !string.IsNullOrEmpty(this.m))
				{
					sb.AppendFormat("\r\nON {0}", SqlNameConverter.Instance.Validate(this.m));
				}
				if (!this.q && !string.IsNullOrEmpty(this.p))
				{
					sb.AppendFormat("\r\nTEXTIMAGE_ON {0}", SqlNameConverter.Instance.Validate(this.p));
				}
				// Filestream and compression clauses are added only when the server reports
				// support for them.
				if (ServerInformation.IsPropertySupported("SupportsFilestream"))
				{
					AppendFilestreamStatement(sb);
				}
				if (ServerInformation.IsPropertySupported("SupportsDataCompression"))
				{
					AppendPartitions(sb);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Gets a sql statement to delete the table.
		/// </summary>
		/// <param name="options">An IOptionGroup object that contains the drop generation options.</param>
		/// <param name="serverInformation">	An IServerInformation object that provides information
		/// about the node of the server hierarchy the object belongs to.</param>
		/// <returns>
		/// A string value that contains a sql statament to delete the object.
		/// </returns>
		public override string GetDropText(IOptionGroup options, IServerInformation serverInformation)
		{
			return DbObject.FormatDdl("DROP TABLE {0}", this.GetFullName(Name, options, serverInformation));
		}

		protected override void CopyToGeneral(IDbObject o)
		{
			base.CopyToGeneral(o);

			SqlTable table = (SqlTable)o;
			table.ModifyDate = ModifyDate;
			// Partitions is not copied, so a clone has no data compression entries.
			table.Filegroup = m;
			table.FilestreamFilegroup = t;
			table.v = this.v;
			table.TextFilegroup = p;
			table.PartitionColumn = s;
			table.PartitionScheme = PartitionScheme;
			table.o = this.o;
			table.q = this.q;
			table.u = this.u;
		}

		/// <summary>
		/// Gets a sql statement to read objects of <b>Column</b> collection.
		/// </summary>
		/// <param name="schemaType">An SchemaType object that specifies
		/// whether the Microsoft SQL Server schema is global or local.</param>
		/// <param name="criteria">An array that contains a collection of the following fields: Name, Catalog,
		/// Schema, and Type. Each of these criteria can be used to perform
		/// wildcard string filtering, BINARY comparison of the catalog and schema
		/// criteria, or OBJECT_ID routine comparison. The supported restricted values of these
		 /// fields are defined by the properties of the SchemaCriteria class.</param>
		/// <param name="schemaCriteria"> A string value that contains an universal criterion for limitation selection,
		/// which fits all list objects.</param>
		/// <returns>
		/// A string containing a Transact-SQL statement.
		/// </returns>
        protected override string GetColumnsSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string name;
			string nameCriteria = DbObject.AnalyzeCriteria(criteria, out name);
			string schemaStr;
			string schemaCriteriaStr = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out schemaStr);
			// The arguments fill the numbered placeholders of the catalog query. 'U' restricts it
			// to user tables, and the owner fills the last slot.
			return string.Format(CultureInfo.InvariantCulture,
								 SqlMetadataSql.GetColumnsSqlText(ServerInformation, schemaType), nameCriteria, name, schemaCriteriaStr, schemaStr, "'U'", SqlNameConverter.Instance.Validate(this.Owner));
		}

        protected override string GetTriggersSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
        {
            string name;
            string condition = DbObject.AnalyzeCriteria(criteria, out name);
			string schemaStr;
			string schemaCriteriaStr = DbObject.AnalyzeSchemaCriteria(schemaCriteria, out schemaStr);
			return string.Format(CultureInfo.InvariantCulture, 
				SqlMetadataSql.GetTriggersSqlText(ServerInformation, schemaType, false),
				condition,
				name,
				schemaCriteriaStr,
				schemaStr,
				"'U'",
				SqlNameConverter.Instance.Validate(this.Owner));
        }

		/// <summary>
		/// Initializes collection of colums from its IDataReader object.
		/// </summary>
		/// <param name="reader">IDataReader object.</param>
		/// <param name="list">Colection of columns.</param>
		/// <param name="asyncOperation">IAsyncOperation object.</param>
        protected override void InternalCreateColumns(IDataReader reader, System.Collections.IList list, IAsyncOperation asyncOperation)
        {
			// ColumnId is the zero-based position in reader order. The comparer uses it to pair
			// renamed columns and to check column order.
			int columnId = 0;
			List<SqlColumn> computedColumns = null;
			do
			{
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();

				// The reader may hold rows for several tables in object_id order. Reading stops at
				// the first row of another table, leaving that row unread for the next consumer.
				if (reader.GetInt32(reader.GetOrdinal("object_id")) != ObjectId)
					break;
				SqlColumn column = new SqlColumn(reader, this);
				column.ColumnId = columnId;
				columnId++;
				if (column.IsComputed)
				{
					if (computedColumns == null)
					{
						computedColumns = new List<SqlColumn>();
					}
					computedColumns.Add(column);
				}
				list.Add(column);
			}
			while (reader.Read());

			if (computedColumns != null)
			{
				// Dependencies are resolved after the loop because a computed column may reference
				// a column that appears later.
				AnalyzeComputedColumnsDependencies(computedColumns, list);
			}
        }

		private static void AnalyzeComputedColumnsDependencies(IList<SqlColumn> computedColumns, IList columns)
		{
			foreach (SqlColumn column in computedColumns)
			{
				// Matches identifier-like tokens with optional brackets. Every token that names a
				// column of this table, compared case-insensitively, is added once as a source
				// column.
				Regex regex = new Regex(@"(\[)?[a-zA-Z_#][a-zA-Z0-9_#$\s]*(\])?",
										RegexOptions.Multiline | RegexOptions.IgnoreCase);
				MatchCollection matches = regex.Matches(column.ComputeExpression);
				if (matches != null && matches.Count > 0)
				{
					foreach (Match match in matches)
					{
						string matchStr = match.Value.TrimStart('[').TrimEnd(']');
						foreach (SqlColumn source in columns)
						{
							// Duplicates are prevented by the IndexOf check, so an expression that
							// repeats a column adds it only once.
							if (string.Compare(source.Name, matchStr, StringComparison.OrdinalIgnoreCase) == 0
								&& column.Columns.IndexOf(source) < 0)
							{
								column.Columns.Add(source);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Initializes collection of triggers from its IDataReader object.
		/// </summary>
		/// <param name="reader">IDataReader object.</param>
		/// <param name="list">Colection of triggers.</param>
		/// <param name="asyncOperation">IAsyncOperation object.</param>
		/// <param name="cacheObjects"> Indicates whether need to cache the objects.</param>
        protected override void InternalCreateTriggers(IDataReader reader, System.Collections.IList list, IAsyncOperation asyncOperation, bool isReaderComplex, bool cacheObjects)
        {
			IDbObjectManager manager = cacheObjects ? ConnectionSupport.DbObjectManager : null;
			// A reusable template whose FullName is used as the cache key before the real trigger
			// is fetched or created.
			SqlTrigger objectTemplate = new SqlTrigger(string.Empty, Name, Owner, ConnectionSupport, ServerInformation);
			do
			{	
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();
				// Stops at the first row belonging to another parent table, leaving that row for
				// the next reader.
				if (reader.GetInt32(reader.GetOrdinal("parent_id")) != this.ObjectId)
					return;

				objectTemplate.InitializeFromReader(reader, isReaderComplex);
				SqlTrigger trigger = (SqlTrigger)GetObject(cacheObjects, objectTemplate.FullName, objectTemplate.GetType(), new object[] { reader, this.ConnectionSupport });
				trigger.InitializeFromReader(reader, isReaderComplex);
				if (cacheObjects)
				{
					manager.SetObjectCacheState(trigger, CacheItemState.Filled);
				}
				list.Add(trigger);
			}
			while (reader.Read());
        }

        private void Create(IDataReader reader, System.Collections.IList list, IAsyncOperation asyncOperation, bool refreshObjectCollection)
        {
            // PrimaryKey is reset even when the collections are kept, so a dropped primary key
            // does not stay cached.
            PrimaryKey = null;
            if (refreshObjectCollection)
            {
                Indexes.Clear();
                Constraints.Clear();
            }
            do
            {
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();

				if (reader.GetInt32(reader.GetOrdinal("parent_object_id")) != ObjectId)
					return;

				DbIndex index = null;
				DbObject constraint = null;
				string type = reader.GetString(reader.GetOrdinal("type"));
				switch (type)
				{
					case ("F"):
						{
							constraint = new SqlForeignKey(reader, this);
							break;
						}

					case ("PK"):
					case ("UQ"):
						{
							// PK and UQ rows each yield two objects: an index for Indexes and a
							// key for Constraints. Both share the row's name.
							bool primary = (type == "PK");
							index = new SqlRelationalIndex(reader, this, primary);
							SqlUniqueKey key = new SqlUniqueKey(reader, primary, this);
							if (primary)
							{
								PrimaryKey = key;
							}
							constraint = key;
							break;
						}

					case ("C"):
						{
							constraint = new SqlCheckConstraint(reader, this);
							break;
						}

					default:
                        {
                            // is_xml is read only on system-view servers and is_spatial only on
                            // sparse-capable servers, because older queries do not return these
                            // columns.
                            if (ServerInformation.IsPropertySupported("SupportsSystemView") && reader.GetBoolean(reader.GetOrdinal("is_xml")))
                            {
                                index = new SqlXmlIndex(reader, this);
                            }
                            else
                                if (ServerInformation.IsPropertySupported("SupportsSparse") &&
                                    reader.GetBoolean(reader.GetOrdinal("is_spatial")))
                                {
                                    index = new SqlSpatialIndex(reader, this);
                                }
                                else
                                {
                                    index = new SqlRelationalIndex(reader, this, false);
                                }
				            break;
                        }
				}

				if (index != null)
				{
					// Without a refresh, objects go only to the caller's list and the table
					// collections stay as they were.
					if (refreshObjectCollection)
						Indexes.Add(index);
					list.Add(index);
				}

				if (constraint != null)
				{
					if (refreshObjectCollection)
						Constraints.Add(constraint);
					list.Add(constraint);
				}
            }
            while (reader.Read());
        }

		public override void CreateChildren(System.Collections.IList list, JallaRel.Data.IDbCommandExtension command, bool force, SchemaType schemaType, IAsyncOperation asyncOperation)
		{
			base.CreateChildren(list, command, force, schemaType, asyncOperation);
			// Triggers are appended after the base children.
			list.Add(Triggers);
		}

		protected override void CreateSchemaObjects(string groupName, IDataReader reader, System.Collections.IList list, IAsyncOperation asyncOperation, bool isReaderComplex, bool refreshObjectCollection, bool cacheObjects)
		{
			switch (groupName)
			{
				case "IndexConstraint":
					Create(reader, list, asyncOperation, refreshObjectCollection);
					return;
				case "TablePartition":
					// Partition and compression groups only fill dictionaries and add nothing to
					// list.
					ReadPartitionCompressions(reader, asyncOperation, this);
					return;
				case "IndexPartition":
					ReadIndexCompressions(reader, asyncOperation, this);
					return;
				case "ConstraintColumn":
					ReadKeyColumns(reader, list, asyncOperation, refreshObjectCollection, this, false);
					return;
				case "IndexColumn":
					ReadKeyColumns(reader, list, asyncOperation, refreshObjectCollection, this, true);
					return;
				case "TriggerSource":
					ReadTriggerBodies(reader, asyncOperation, this, Triggers);
					return;
				default:
					base.CreateSchemaObjects(groupName, reader, list, asyncOperation, isReaderComplex, refreshObjectCollection, cacheObjects);
					return;
			}
		}

		protected override string GetObjectsQuery(string groupName, SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			switch (groupName)
			{
				case "IndexConstraint":
					return GetIndexConstraintSql(schemaType, criteria, schemaCriteria);
				case "TablePartition":
					return GetPartitionTableSql(schemaType, criteria, schemaCriteria);
				case "IndexPartition":
					return GetIndexPartitionSql(schemaType, criteria, schemaCriteria);
				case "IndexColumn":
					return GetIndexColumnSql(schemaType, criteria, schemaCriteria);
				case "ConstraintColumn":
					return GetConstraintColumnSql(schemaType, criteria, schemaCriteria);
				case "TriggerSource":
					return GetTriggersSourceSql(schemaType, criteria, schemaCriteria);
				default:
					return base.GetObjectsQuery(groupName, schemaType, criteria, schemaCriteria);
			}
		}
	}
}
