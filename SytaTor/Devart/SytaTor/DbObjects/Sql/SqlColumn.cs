using System;
using System.ComponentModel;
using System.Globalization;
using System.Data;
using Devart.SytaTor;
using Devart.SytaTor.MsSql;
using Devart.Shell;
using System.Collections.Generic;
using SR = Devart.SytaTor.DbObjectSR;
using SqlSR = Devart.SytaTor.MsSql.DbObjectSqlSR;
using System.Text;
using Devart.SytaTor.ACT;
using Devart.Shell.Datasources;

namespace Devart.SytaTor.DbObjects.Sql
{
	/// <summary>
	/// Column of a SQL Server table that loads itself from a metadata query row, writes its own
	/// column definition and produces the scripts to add, drop, alter or rename it. The Alter*,
	/// CreateWithoutSparse and RemoveDefault constants are action type codes that GetActionScript,
	/// GetActionTypeDescription and GetActionDescription all switch on, so a new code must be added
	/// to all three or it yields an empty string.
	/// </summary>
	public class SqlColumn: DbColumn, IDbDifferenceProvider, IDbColumnsContainer, IScriptActionView
	{
		#region Constants
		/// <summary>
		/// Pattern that used for generation of DROP COLUMN statement.
		/// </summary>
		public const string DropPattern = "ALTER TABLE {0}\r\n" +
			"  DROP\r\n" +
			"    COLUMN {1}\r\n" +
			"GO";

		/// <summary>
		/// Pattern that used for generation of ALTER COLUMN statement.
		/// </summary>
		public const string AlterColumnPattern = "ALTER TABLE {0}\r\n  ALTER\r\n    COLUMN {1} {2}";

		/// <summary>
		/// Pattern that used for generation of ALTER TABLE header.
		/// </summary>
		public const string AlterTableDefaultPattern = "ALTER TABLE {0}\r\n";

		/// <summary>
		/// "Add sparse" action type.
		/// </summary>
		public const int AlterAddSparseAction = 100;
		/// <summary>
		/// "Drop sparse" action type.
		/// </summary>
		public const int AlterDropSparseAction = 101;
		/// <summary>
		/// "Add rowguid" action type.
		/// </summary>
		public const int AlterAddRowguidAction = 102;
		/// <summary>
		/// "Drop rowguid" action type.
		/// </summary>
		public const int AlterDropRowguidAction = 103;
		/// <summary>
		/// "Add persisted" action type.
		/// </summary>
		public const int AlterAddPersistedAction = 104;
		/// <summary>
		/// "Drop persisted" action type.
		/// </summary>
		public const int AlterDropPersistedAction = 105;
		/// <summary>
		/// "Add not for replication" action type.
		/// </summary>
		public const int AlterAddReplicableAction = 106;
		/// <summary>
		/// "Drop not for replication" action type.
		/// </summary>
		public const int AlterDropReplicableAction = 107;
		/// <summary>
		/// Action type that creates without sparse.
		/// </summary>
		public const int CreateWithoutSparseAction = 108;
		/// <summary>
		/// Drop action type.
		/// </summary>
		public const int RemoveDefaultAction = 109;


		private int	_columnId;
		/// <summary>
		/// Seed and increment start at 1, which GetDdlText treats as the default pair and leaves
		/// out of the IDENTITY clause.
		/// </summary>
		private int	identitySeed		= 1;
		private int	identityIncrement	= 1;

		#endregion Constants

		#region Fields

		/// <summary>
		/// Columns are only set from child data when the column is computed, so for any other
		/// column Columns returns null.
		/// </summary>
		private bool isRowGuid;				bool isIdentity;				bool isMaxLength;
		bool isFileStream;					bool isSparse;					bool isXmlColumnSet;
		bool isNotForReplication;			bool isSystemNamedDefault;		bool isDescendingKey;
		/// <summary>
		/// DefaultName and RuleName start empty rather than null, so the IsNullOrEmpty checks and
		/// the RuleName comparison in GetDifference work on a column that was never loaded.
		/// </summary>
		string computeExpression;						string defaultName			= string.Empty;
		string ruleName				= string.Empty;
		DbColumnCollection childColumns;
		bool isComputed;					bool isPersisted;				bool isDefaultLinked;
		string dataTypeArguments;

		#endregion Fields

		/// <summary>
		/// Initializes a new instance of the <b>SqlColumn</b> class with the specified name and object as owner.
		/// </summary>
		/// <param name="columnName">The name of the column.</param>
		/// <param name="owner">The object containing this column.</param>
		public SqlColumn(string columnName, DbObject owner)
			: base(columnName, owner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <b>SqlColumn</b> class with the specified data reader and object as owner.
		/// </summary>
		/// <param name="reader">The data reader containing information about the column.</param>
		/// <param name="owner">The object containing this column.</param>
		public SqlColumn(IDataReader reader, DbObject owner)
			: this(string.Empty, owner)
		{
			// Only the one-argument overload is called here; the reader overload below fills the
			// name, so the empty name passed to the constructor is replaced.
			base.InitializeFromReader(reader);
		}

		#region Local Properties

		/// <summary>
		/// Gets the ID of the column.
		/// </summary>
		/// <value>An integer value specifying the ID of the column.</value>
		[Browsable(false)]
		public int ColumnId
		{
			get { return _columnId; }
			internal set { _columnId = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether value of the column is the rowguidcol.
		/// </summary>
		/// <value>
		/// True if value of the column is the rowguidcol; otherwise, false.
		/// </value>
		[Browsable(false)]
		public bool IsRowGuid
		{
			get { return isRowGuid; }
			set { isRowGuid = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the column is identity.
		/// </summary>
		/// <value>
		/// True - if the column is identity; <br></br>
		/// False - if the column is not identity.
		/// </value>
		public bool IsIdentity
		{
			get { return isIdentity; }
			set { isIdentity = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the column is max length.
		/// </summary>
		/// <value>
		/// True - if the column is max length; <br></br>
		/// False - if the column is not max length.
		/// </value>
		[Browsable(false)]
		public bool IsMaxLength
		{
			get { return isMaxLength; }
			set { isMaxLength = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the column is a file stream.
		/// </summary>
		/// <value>
		/// True - if the column is a file stream; <br></br>
		/// False - if the column is not a file stream.
		/// </value>
		[Browsable(false)]
		public bool IsFileStream
		{
			get { return isFileStream; }
			set { isFileStream = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the column is XML column set.
		/// </summary>
		/// <value>
		/// True - if the column is XML column set; <br></br>
		/// False - if the column is not XML column set.
		/// </value>
		[Browsable(false)]
		public bool IsXmlColumnSet
		{
			get { return isXmlColumnSet; }
			set { isXmlColumnSet = value; }
		}

		/// <summary>
		/// Gets or sets the value indicating whether the column is sparse.
		/// </summary>
		/// <value>
		/// True - if the column is sparse;<br></br>
		/// False - if the column is not sparse.
		/// </value>
		[Browsable(false)]
		public bool IsSparse
		{
			get { return isSparse; }
			set { isSparse = value; }
		}

		/// <summary>
		/// Gets value that indicates whether the column is a SystemNamed default.
		/// </summary>
		/// <value>
		///   <para>True - if the column is a SystemNamed default;</para>
		/// ,
		///   <para>False - if the column is not a SystemNamed default.</para>
		/// </value>
		[Browsable(false)]
		public bool IsSystemNamedDefault
		{
			get { return isSystemNamedDefault; }
			set { isSystemNamedDefault = value; }
		}

		[Browsable(false)]
		public string DefaultName
		{
			get { return defaultName; }
			set { defaultName = value; }
		}

		[Browsable(false)]
		public string RuleName
		{
			get { return ruleName; }
			set { ruleName = value; }
		}

		/// <summary>
		/// Gets or sets the XML schema collection for the column.
		/// </summary>
		/// <value>
		/// A string value specifying the XML schema collection for the column.
		/// </value>
		[Browsable(false)]
		public string XmlSchemaCollection
		{
			// Casts DataType to SqlColumnType, which holds because CreateColumnType always returns
			// one; a DataType set from elsewhere to another type would throw here.
			get { return ((SqlColumnType) DataType).XmlSchemaCollection; }
			set { ((SqlColumnType) DataType).XmlSchemaCollection = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether XML document is used for the column.
		/// </summary>
		/// <value>
		/// True - if XML document is used for the column; <br></br>
		/// False - otherwise.
		/// </value>
		[Browsable(false)]
		public bool IsXmlDocument
		{
			get { return ((SqlColumnType) DataType).IsXmlDocument; }
			set { ((SqlColumnType) DataType).IsXmlDocument = value; }
		}

		/// <summary>
		/// Gets or sets arguments of the data type.
		/// </summary>
		/// <value>A string value specifying arguments of the data type.</value>
		public string DataTypeArguments
		{
			get { return dataTypeArguments; }
			set { dataTypeArguments = value; }
		}

		/// <summary>
		/// Gets or sets the identity seed.
		/// </summary>
		/// <value>an integer specifying seed.</value>
		[Browsable(false)]
		public int IdentitySeed
		{
			get { return identitySeed; }
			set { identitySeed = value; }
		}

		/// <summary>
		/// Gets or sets the increment by which the seed is incremented.
		/// </summary>
		/// <value>an integer specifying increment.</value>
		[Browsable(false)]
		public int IdentityIncrement
		{
			get { return identityIncrement; }
			set { identityIncrement = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the column is not for replication.
		/// </summary>
		/// <value>
		/// True - if the column is not for replication;<br></br>
		/// False - if the column is for replication.
		/// </value>
		[Browsable(false)]
		public bool IsNotForReplication
		{
			get { return isNotForReplication; }
			set { isNotForReplication = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the key is descending.
		/// </summary>
		/// <value>
		///   <para>True - if the key is descending;</para>
		/// ,
		///   <para>False - if the key is not descending.</para>
		/// </value>
		[Browsable(false)]
		public bool IsDescendingKey
		{
			get { return isDescendingKey; }
			set { isDescendingKey = value; }
		}

		/// <summary>
		/// Gets or sets the compute column expression.
		/// </summary>
		/// <value>A string value specifying the compute column expression.</value>
		public string ComputeExpression
		{
			get { return computeExpression; }
			set { computeExpression = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the column is computed or not.
		/// </summary>
		/// <value>
		///   <para>True - if the column is computed;</para>
		/// ,
		///   <para>False - if the column is not computed.</para>
		/// </value>
		public bool IsComputed
		{
			get { return isComputed; }
			set { isComputed = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the column is persisted.
		/// </summary>
		/// <value>
		/// True - if the column is persisted;  <br></br>
		/// False - if the column is not persisted.
		/// </value>
		[Browsable(false)]
		public bool IsPersisted
		{
			get { return isPersisted; }
			set { isPersisted = value; }
		}

		/// <summary>
		/// Gets value that indicates whether the column defaults is linked.
		/// </summary>
		/// <value>
		///   <para>True - if the column defaults is linked;</para>
		/// ,
		///   <para>False - if the column defaults is not linked.</para>
		/// </value>
		[Browsable(false)]
		public bool IsDefaultLinked
		{
			// Read only; it is set only by InitializeDefaultValue and copied by CopyTo.
			get { return isDefaultLinked; }
		}

		[Browsable(false)]
		public bool RuleLinked
		{
			// A rule counts as linked whenever a rule name is present, so an empty name means no
			// rule.
			get { return !string.IsNullOrEmpty(ruleName); }
		}

		[ReadOnly(true)]
		public string DataTypeOwner
		{
			get
			{
				// Only user-defined types report a schema; native types give an empty owner.
				SqlColumnType dataType = (SqlColumnType) DataType;
				if (dataType.IsUserDefined)
					return dataType.SchemaName;
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets collection of child columns of the column.
		/// </summary>
		/// <value>The <b>DbColumnCollection</b> containing child columns.</value>
		[Browsable(false)]
		public IDbColumnCollection Columns
		{
			get { return childColumns; }
		}

		/// <summary>
		/// Gets the script of drop the default.
		/// </summary>
		/// <value>The script of drop the default.</value>
		private string RemoveDefaultScript
		{
			get
			{
				// The ALTER TABLE header from AlterTableDefaultPattern already ends in a line
				// break, which is why this pattern starts straight with the DROP line.
				const string s = "{0}" +
					"  DROP" + "\r\n" +
					"    CONSTRAINT {1}";
				return DbObject.FormatDdl(s, 
					DbObject.FormatDdl(AlterTableDefaultPattern, OwnerObject.NameWithSchema), 
					SqlNameConverter.Instance.Validate(DefaultName, ValidateOptions.MustBeUnique));
			}
		}

		#endregion Local Properties

		#region Implements interface IDbDifferenceProvider

		/// <summary>
		/// Compares this column with target property by property and returns null when nothing
		/// differs. The slot order is fixed and must match what SqlColumnDifference reads: 0 name,
		/// 1 default value, 2 data type, 3 identity, 4 not for replication, 5 collation, 6
		/// nullability, 7 filestream, 8 rowguidcol, 9 sparse, 10 computed expression, 11 persisted,
		/// 12 default name, 13 rule name. Target must be a SqlColumn, or the cast throws.
		/// </summary>
		public IDbDifference GetDifference(IDbObject target, IOptionGroup options)
		{
			SqlColumn sqlColumn = (SqlColumn) target;
			DifferencePropertyStates[] propStates = new DifferencePropertyStates[14];

			DifferencePropertyStates difference = DifferencePropertyStates.PropertyChanged;
			// A property that differs but is covered by an Ignore option is still recorded with
			// the ignored flag, so it stays visible without making the columns unequal.
			DifferencePropertyStates ignoredDifference = DifferencePropertyStates.PropertyChanged | DifferencePropertyStates.PropertyIgnored;
			bool ignoreDefaultConstraints = (bool) GetOptionValue(options, "IgnoreDefaultConstraints", false);
			bool ignoreIdentityValues = (bool) GetOptionValue(options, "IgnoreIdentitySeedIncrementValues", false);
			bool ignoreCollations = (bool) GetOptionValue(options, "IgnoreCollations", false);

			if (SqlNameConverter.Instance.Compare(Name, sqlColumn.Name) != 0)
				propStates[0] = difference;
			// Computed columns take their type from the expression, so their data types are not
			// compared.
			if (!isComputed && !DataType.IsEqual(sqlColumn.DataType))
				propStates[2] = difference;
			// Default values are compared only when neither side has a bound default, since a
			// bound default's text comes from the parsed function body.
			if (!IsDefaultLinked && !sqlColumn.IsDefaultLinked && DefaultValue != sqlColumn.DefaultValue)
				propStates[1] = ignoreDefaultConstraints ? ignoredDifference : difference;
			// System-generated default names differ from server to server, so the names are
			// compared only when both defaults are user-named.
			if (IsSystemNamedDefault != sqlColumn.IsSystemNamedDefault ||
				!IsSystemNamedDefault && SqlNameConverter.Instance.Compare(DefaultName, sqlColumn.DefaultName) != 0)
				propStates[12] = ignoreDefaultConstraints ? ignoredDifference : difference;
			if (RuleName != sqlColumn.RuleName)
				propStates[13] = difference;
			if (IsIdentity != sqlColumn.IsIdentity)
				propStates[3] = difference;
			else if (IdentitySeed != sqlColumn.IdentitySeed ||
				IdentityIncrement != sqlColumn.IdentityIncrement)
				propStates[3] = ignoreIdentityValues ? ignoredDifference : difference;
			if (IsNotForReplication != sqlColumn.IsNotForReplication)
				propStates[4] = difference;
			// Collation counts only when both types are native; user-defined types carry their own
			// collation.
			if (string.Compare(Collation, sqlColumn.Collation, StringComparison.OrdinalIgnoreCase) != 0 &&
				((SqlColumnType) DataType).IsNativeType && ((SqlColumnType) sqlColumn.DataType).IsNativeType)
				propStates[5] = ignoreCollations ? ignoredDifference : difference;
			if (Nullable != sqlColumn.Nullable)
				propStates[6] = difference;
			if (IsFileStream != sqlColumn.IsFileStream)
			{
				propStates[7] = difference;
				// Marks the difference as one the target server cannot express, so it can be
				// reported without a script. Sparse checks target's server and uses the same rule.
				if (!sqlColumn.ServerInformation.IsPropertySupported("SupportsFilestream"))
					propStates[7] |= DifferencePropertyStates.PropertyNotSupported;
			}
			if (IsRowGuid != sqlColumn.IsRowGuid)
				propStates[8] = difference;
			if (IsSparse != sqlColumn.IsSparse)
			{
				propStates[9] = difference;
				if (!target.ServerInformation.IsPropertySupported("SupportsSparse"))
					propStates[9] |= DifferencePropertyStates.PropertyNotSupported;
			}
			if (string.Compare(ComputeExpression, sqlColumn.ComputeExpression, StringComparison.OrdinalIgnoreCase) != 0)
				propStates[10] = difference;
			if (IsPersisted != sqlColumn.IsPersisted)
			{
				propStates[11] = difference;
				if (!sqlColumn.ServerInformation.IsPropertySupported("SupportsPersistence"))
					propStates[11] |= DifferencePropertyStates.PropertyNotSupported;
			}

			SqlColumnDifference columnDifference = null;
			// The result is created at the first changed slot and starts as equal. It turns
			// unequal, and the loop stops, at the first change that is not ignored. If every
			// change is ignored, a difference object is still returned with IsEqual true.
			foreach (DifferencePropertyStates states in propStates)
			{
				if ((states & DifferencePropertyStates.PropertyChanged) != 0)
				{
					if (columnDifference == null)
					{
						columnDifference = new SqlColumnDifference(this, sqlColumn, options);
						 // The array itself is handed over, not a copy; later writes to propStates
						 // would show up in the difference.
						 columnDifference.PropertyStates = propStates;
						columnDifference.SetInconsistentProperties();
						columnDifference.IsEqual = true;
					}
					if ((states & DifferencePropertyStates.PropertyIgnored) == 0)
					{
						columnDifference.IsEqual = false;
						break;
					}
				}
			}

			return columnDifference;
		}

		#endregion

		#region Implements abstract DbColumn members

		/// <summary>
		/// Gets a list of actions that need be performed to drop this column from the debase.
		/// </summary>
		public override IList<ScriptAction> GetDropActions()
		{
			IList<ScriptAction> list = new List<ScriptAction>();
			// A named, unbound default constraint has to be dropped before the column, so its
			// removal is queued first. A bound default is skipped because it is not a constraint
			// on this table.
			if (!string.IsNullOrEmpty(DefaultName) && !isDefaultLinked)
				list.Add(new ScriptAction(RemoveDefaultAction, ScriptActionCategory.NonDestructive, this));
			list.Add(new ScriptAction(ScriptAction.DropAction, ScriptActionCategory.Destructive, this));
			return list;
		}


		/// <summary>
		/// Gets the script of the column which is defined by the specified action.
		/// </summary>
		/// <param name="action">
		/// The action that defines the needed script.
		/// </param>
		/// <param name="options">
		/// Options used to generate the script.
		/// </param>
		/// <param name="serverInformation">
		/// The server information.
		/// </param>
		/// <returns>A string with the script of the action.</returns>
		public string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation)
		{
			switch (action.Type)
			{
				case ScriptAction.CreateAction:
					return DbObject.FormatDdl("ALTER TABLE {0}\r\n  {1} {2}",
											  OwnerObject.NameWithSchema, "ADD", GetDdlText(action.IgnoreOptions ? null : options, serverInformation));
				case ScriptAction.DropAction:
					return DbObject.FormatDdl("ALTER TABLE {0}\r\n  {1} {2}", OwnerObject.NameWithSchema,
											  "DROP COLUMN", ValidName);
				case ScriptAction.AlterByRecreateAction:
					// Recreation renames the column to a temporary name built from the prefix and
					// its current name.
					return RenameScriptBuilder.BuildRenameDdl(this, "tmp_devart_" + Name);

				case RemoveDefaultAction:
					return RemoveDefaultScript;

				case AlterAddSparseAction:
					return DbObject.FormatDdl(SqlColumn.AlterColumnPattern, OwnerObject.NameWithSchema, ValidName, "ADD SPARSE"); ;

				case AlterDropSparseAction:
					return DbObject.FormatDdl(SqlColumn.AlterColumnPattern, OwnerObject.NameWithSchema, ValidName, "DROP SPARSE"); ;

				case AlterAddRowguidAction:
					return DbObject.FormatDdl(SqlColumn.AlterColumnPattern, OwnerObject.NameWithSchema, ValidName, "ADD ROWGUIDCOL"); ;

				case AlterDropRowguidAction:
					return DbObject.FormatDdl(SqlColumn.AlterColumnPattern, OwnerObject.NameWithSchema, ValidName, "DROP ROWGUIDCOL"); ;

				case AlterAddPersistedAction:
					return DbObject.FormatDdl(SqlColumn.AlterColumnPattern, OwnerObject.NameWithSchema, ValidName, "ADD PERSISTED"); ;

				case AlterDropPersistedAction:
					return DbObject.FormatDdl(SqlColumn.AlterColumnPattern, OwnerObject.NameWithSchema, ValidName, "DROP PERSISTED"); ;

				case AlterAddReplicableAction:
					return DbObject.FormatDdl(SqlColumn.AlterColumnPattern, OwnerObject.NameWithSchema, ValidName, "ADD NOT FOR REPLICATION"); ;

				case AlterDropReplicableAction:
					return DbObject.FormatDdl(SqlColumn.AlterColumnPattern, OwnerObject.NameWithSchema, ValidName, "DROP NOT FOR REPLICATION"); ;

				case CreateWithoutSparseAction:
					// Sparse is switched off only while the text is built and is restored in
					// finally, so the column keeps its state even if GetDdlText throws.
					bool oldIsSparse = isSparse;
					try
					{
						isSparse = false;
						// Unlike CreateAction, this branch always passes the options, whatever
						// IgnoreOptions says.
						return DbObject.FormatDdl("ALTER TABLE {0}\r\n  {1} {2}", OwnerObject.NameWithSchema, "ADD", GetDdlText(options, serverInformation));
					}
					finally
					{
						isSparse = oldIsSparse;
					}
			}
			// Unknown action types yield an empty script rather than an error.
			return string.Empty;
		}

		/// <summary>
		/// Gets text describing the context of the specified action.
		/// </summary>
		/// <param name="action">The ACT action object.</param>
		/// <returns>A string value specifying the context of the specified action.</returns>
		public string GetActionTypeDescription(ScriptAction action)
		{
			switch (action.Type)
			{
				case ScriptAction.CreateAction:
				case CreateWithoutSparseAction:
					return SR.CreateColumns;
				case ScriptAction.DropAction:
					return SR.DropColumns;
				case AlterAddSparseAction:
				case AlterDropSparseAction:
				case AlterAddRowguidAction:
				case AlterDropRowguidAction:
				case AlterAddPersistedAction:
				case AlterDropPersistedAction:
				case AlterAddReplicableAction:
				case AlterDropReplicableAction:
					return SR.AlterColumns;
				case RemoveDefaultAction:
					return SqlSR.UnbindColumnDefaultsAndRules;
			}
			return string.Empty;
		}


		/// <summary>
		/// Gets text describing the specified action.
		/// </summary>
		/// <param name="action">The ACT action object.</param>
		/// <returns>A string value specifying text describing the specified action.</returns>
		public string GetActionDescription(ScriptAction action)
		{
			switch (action.Type)
			{
				case ScriptAction.CreateAction:
				case CreateWithoutSparseAction:
					return DbObject.FormatDdl(SR.CreateColumn, Name);
				case ScriptAction.DropAction:
					return DbObject.FormatDdl(SR.DropColumn, Name);
				case AlterAddSparseAction:
				case AlterDropSparseAction:
				case AlterAddRowguidAction:
				case AlterDropRowguidAction:
				case AlterAddPersistedAction:
				case AlterDropPersistedAction:
				case AlterAddReplicableAction:
				case AlterDropReplicableAction:
					return DbObject.FormatDdl(SR.AlterColumn, Name);
				case RemoveDefaultAction:
					return DbObject.FormatDdl(SqlSR.UnbindColumnDefaultsAndRulesDescription, NameWithSchema);
			}
			return string.Empty;
		}

		/// <summary>
		/// Makes a copy of the current instance.
		/// </summary>
		/// <returns>A copy of the current instance.</returns>
		public override object Clone()
		{
			SqlColumn sourceColumn = new SqlColumn(Name, OwnerObject);
			CopyTo(sourceColumn);
			return sourceColumn;
		}

		/// <summary>
		/// Copies all the information about the source object to the target.
		/// </summary>
		/// <param name="o">Target object.</param>
		public override void CopyTo(DbObject o)
		{
			base.CopyTo(o);

			SqlColumn sqlColumn	= (SqlColumn) o;
			sqlColumn.ColumnId					= _columnId;
			sqlColumn.isIdentity				= isIdentity;
			sqlColumn.isRowGuid					= isRowGuid;
			sqlColumn.identitySeed				= identitySeed;
			sqlColumn.identityIncrement			= identityIncrement;
			sqlColumn.computeExpression			= computeExpression;
			// Child columns are shared by reference, not copied, so the clone and the source hold
			// the same collection.
			sqlColumn.childColumns				= childColumns;
			sqlColumn.isComputed				= isComputed;
			sqlColumn.isFileStream				= isFileStream;
			sqlColumn.isSparse					= isSparse;
			sqlColumn.isXmlColumnSet			= isXmlColumnSet;
			sqlColumn.isPersisted				= isPersisted;
			sqlColumn.RuleName					= ruleName;
			sqlColumn.DefaultName				= defaultName;
			sqlColumn.isNotForReplication		= isNotForReplication;
			sqlColumn.isSystemNamedDefault		= isSystemNamedDefault;
			sqlColumn.isMaxLength				= isMaxLength;
			sqlColumn.dataTypeArguments			= dataTypeArguments;
			sqlColumn.isDescendingKey			= isDescendingKey;
			sqlColumn.Collation					= Collation;
			// isDefaultLinked has no setter, so it is copied through the field; the clone must
			// keep it or it would script a bound default as a constraint.
			sqlColumn.isDefaultLinked			= isDefaultLinked;
		}

		/// <summary>
		/// Creates an object of SqlColumnType class depending on the underlying data access provider.
		/// </summary>
		/// <returns>The new instance of the SqlColumnType class.</returns>
		protected override DbColumnType CreateColumnType()
		{
			return new SqlColumnType();
		}


		/// <summary>
		/// Initializes the column with values from the specified data reader.
		/// </summary>
		/// <param name="reader">The data reader containing information about the column.</param>
		/// <param name="isReaderComplex">A value indicating whether the data reader is returning data from a query based on more than one tables.</param>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="reader"/> parameter is <b>null</b>.
		/// </exception>
		public override void InitializeFromReader(IDataReader reader, bool isReaderComplex)
		{
			base.InitializeFromReader(reader, isReaderComplex);

			object objValue = null;
			// Every column name read below must be present in the metadata query, or GetOrdinal
			// throws; the filestream, XML, persisted and sparse columns are needed only when the
			// server supports them.
			Name = reader.GetString(reader.GetOrdinal("column_name"));
			ObjectId = reader.GetInt32(reader.GetOrdinal("column_id"));

			DataType.Name = reader.GetString(reader.GetOrdinal("data_type"));
			SqlColumnType ct = (SqlColumnType) DataType;
			if (reader.GetBoolean(reader.GetOrdinal("is_user_defined")))
			{
				ct.UserDefinedName = reader.GetString(reader.GetOrdinal("user_type"));
				ct.SchemaName = reader.GetString(reader.GetOrdinal("type_schema_name"));
			}

			// Precision, scale and length are reset so that a type which does not use them keeps 0
			// rather than a previous value.
			Precision = Scale = Length = 0;
			if (ct.IsApproximateNumeric || ct.IsExactNumeric || ct.IsMoney || ct.IsInteger)
			{
				objValue = reader.GetValue(reader.GetOrdinal("numeric_precision"));
				if (!(objValue is DBNull))
				{
					Precision = Convert.ToInt32(objValue, CultureInfo.InvariantCulture);
				}

				objValue = reader.GetValue(reader.GetOrdinal("numeric_scale"));
				if (!(objValue is DBNull))
				{
					Scale = Convert.ToInt32(objValue, CultureInfo.InvariantCulture);
				}
			}

			if (ct.IsBlob || ct.IsString || ct.IsText || ct.IsBinary)
			{
				objValue = reader.GetValue(reader.GetOrdinal("character_maximum_length"));
				if (!(objValue is DBNull))
				{
					Length = Convert.ToInt32(objValue, CultureInfo.InvariantCulture);
				}
			}
			// A maximum length of -1 marks a max type, for example varchar with length -1 becomes
			// "varchar(max)". Other types keep -1 in Length.
			if (Length == -1)
			{
				if (ct.Name == "varchar")
					DataType.Name = "varchar(max)";
				else if (ct.Name == "nvarchar")
					DataType.Name = "nvarchar(max)";
				else if (ct.Name == "varbinary")
					DataType.Name = "varbinary(max)";
			}

			Nullable = reader.GetBoolean(reader.GetOrdinal("is_nullable"));
			IsRowGuid = reader.GetBoolean(reader.GetOrdinal("is_rowguidcol"));
			IsIdentity = reader.GetBoolean(reader.GetOrdinal("is_identity"));
			// Seed and increment are read only for identity columns; the other columns keep 1 and
			// 1.
			if (IsIdentity)
			{
				objValue = reader.GetValue(reader.GetOrdinal("identity_increment"));
				if (!Convert.IsDBNull(objValue))
				{
					IdentityIncrement = Convert.ToInt32(objValue, CultureInfo.InvariantCulture);
				}

				objValue = reader.GetValue(reader.GetOrdinal("identity_seed"));
				if (!Convert.IsDBNull(objValue))
				{
					IdentitySeed = Convert.ToInt32(objValue, CultureInfo.InvariantCulture);
				}
			}

			InitializeDefaultValue(reader);

			objValue = reader.GetValue(reader.GetOrdinal("rule_name"));
			RuleName = Convert.IsDBNull(objValue) ? string.Empty : objValue.ToString();

			IsComputed = reader.GetBoolean(reader.GetOrdinal("is_computed"));
			if (IsComputed)
			{
				objValue = reader.GetValue(reader.GetOrdinal("computed_text"));
				ComputeExpression = Convert.IsDBNull(objValue) ? string.Empty : objValue.ToString();
				// Any computed column gets an empty child collection owned by the table; other
				// columns keep null.
				childColumns = new DbColumnCollection(OwnerObject, null);
			}

			IsNotForReplication = reader.GetBoolean(reader.GetOrdinal("is_not_for_replication"));
			objValue = reader.GetValue(reader.GetOrdinal("collation"));
			Collation = Convert.IsDBNull(objValue) ? string.Empty : objValue.ToString();

			if (ConnectionSupport.ServerInformation.IsPropertySupported("SupportsSystemView"))
			{
				IsFileStream = reader.GetBoolean(reader.GetOrdinal("is_filestream"));
				objValue = reader.GetValue(reader.GetOrdinal("xml_schema_collection"));
				XmlSchemaCollection = Convert.IsDBNull(objValue) ? string.Empty : objValue.ToString();
				IsXmlDocument = reader.GetBoolean(reader.GetOrdinal("is_xml_document"));
				objValue = reader.GetValue(reader.GetOrdinal("is_persisted"));
				if (!Convert.IsDBNull(objValue))
				{
					IsPersisted = Convert.ToBoolean(objValue, CultureInfo.InvariantCulture);
				}
			}

			if (ConnectionSupport.ServerInformation.IsPropertySupported("SupportsSparse"))
			{
				IsSparse = reader.GetBoolean(reader.GetOrdinal("is_sparse"));
				IsXmlColumnSet = reader.GetBoolean(reader.GetOrdinal("is_xml_column_set"));
			}
		}

		private void InitializeDefaultValue(IDataReader reader)
		{
			object objValue = reader.GetValue(reader.GetOrdinal("constraint_name"));
			DefaultName = Convert.IsDBNull(objValue) ? string.Empty : objValue.ToString();

			// A DBNull here is not checked for and would throw, so the query must always return
			// this column.
			isDefaultLinked = Convert.ToBoolean(
				reader.GetValue(reader.GetOrdinal("is_default_linked")),
				CultureInfo.InvariantCulture);

			objValue = reader.GetValue(reader.GetOrdinal("column_default"));
			if (!Convert.IsDBNull(objValue))
			{
				// A bound default holds a CREATE DEFAULT text, from which only the part after AS
				// is kept.
				DefaultValue = isDefaultLinked ? ParseFunctionText(objValue.ToString()) : objValue.ToString();
			}

			// Takes off one pair of outer parentheses, for example "((0))" becomes "(0)"; values
			// of two characters or fewer, such as "()", are left as they are.
			if (DefaultValue.Length > 2 && DefaultValue[0] == '(' && DefaultValue[DefaultValue.Length - 1] == ')')
			{
				// remove parentheses around the string
				DefaultValue = DefaultValue.Substring(1, DefaultValue.Length - 2);
			}

			objValue = reader.GetValue(reader.GetOrdinal("is_system_named_constraint"));
			if (!Convert.IsDBNull(objValue))
			{
				IsSystemNamedDefault = Convert.ToBoolean(objValue, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Gets a value containing the body of the function that is returned by specified text.
		/// </summary>
		/// <param name="text">The text returned by the function.</param>
		/// <returns>
		/// A string value containing the body of the function that is returned by specified text.
		/// </returns>
		private static string ParseFunctionText(string text)
		{
			// Splitting on both CR and LF gives an empty entry between them, which the loop skips
			// because it has length 0. Lexer state carries over from line to line, so comments and
			// strings that span lines are read correctly.
			string[] lines = text.Split(Environment.NewLine.ToCharArray());
			ICodeLexer scanner = ServiceManager.Languages.GetLanguageService(SqlLanguageIds.SqlLanguage).CreateLexer();
			int scanState = 0;
			bool foundAs = false;
			StringBuilder funcBody = new StringBuilder(128);
			for (int i = 0; i < lines.Length; i++)
			{
				int newPos, tokPos = 0;
				while (tokPos < lines[i].Length)
				{
					newPos = tokPos;
					int token = scanner.GetNextToken(ref scanState, lines[i], ref tokPos, 0);
					// Once the AS keyword is found, every later token other than whitespace and
					// comments is joined with single spaces, so the line breaks and spacing of the
					// body are lost.
					if (foundAs)
					{
						if (token == (int) TokenID.WhiteSpace || token == (int) TokenID.Comment)
							continue;
						else if (token != (int) TokenID.EndOfFile)
						{
							if (funcBody.Length > 0)
								funcBody.Append(' ');
							funcBody.Append(lines[i].Substring(newPos, tokPos - newPos));
						}
					}
					else if (token == (int) TokenID.Identifier)
					{
						// Only a two-character identifier can be AS; the comparison ignores
						// case, so "as" in lower or mixed case is matched too.
						if (tokPos - newPos == 2)
						{
							string ident = lines[i].Substring(newPos, tokPos - newPos);
							foundAs = string.Compare("AS", ident, StringComparison.OrdinalIgnoreCase) == 0;
						}
					}
				}
			}

			return funcBody.ToString();
		}

		/// <summary>
		/// Writes the column definition that follows ADD, for example "[Price] decimal(10, 2) NOT
		/// NULL CONSTRAINT [DF_Price] DEFAULT 0". Computed and column-set columns return early with
		/// none of the later clauses.
		/// </summary>
		public override string GetDdlText(IOptionGroup options, IServerInformation serverInformation)
		{
			StringBuilder builder = new StringBuilder(256);
			bool addDefaultConstraint = !(bool) GetOptionValue(options, "IgnoreDefaultConstraints", false);
			bool addIdentity = !(bool) GetOptionValue(options, "IgnoreIdentitySeedIncrementValues", false);
			bool addCollation = !(bool) GetOptionValue(options, "IgnoreCollations", false);

			builder.Append(ValidName);
			builder.Append(" ");

			if (isComputed)
				return GenerateComputedColumnScript(builder);
			if (isXmlColumnSet)
			{
				builder.Append("XML COLUMN_SET FOR ALL_SPARSE_COLUMNS");
				return builder.ToString();
			}

			SqlColumnType dataType = DataType as SqlColumnType;
			builder.Append(dataType.GetTypeString());
			if (ServerInformation.IsPropertySupported("SupportsFilestream") && isFileStream)
				builder.Append(" FILESTREAM");

			// COLLATE is written only when it differs from the server's collation, ignoring case,
			// so columns that use the server default stay unmarked.
			string colltn = (string) serverInformation.GetProperty("Collation");
			if (addCollation && !string.IsNullOrEmpty(Collation) && string.Compare(Collation, colltn, StringComparison.OrdinalIgnoreCase) != 0)
				builder.AppendFormat(" COLLATE {0}", Collation);

			// The sysname and timestamp types are taken as NOT NULL by default here, so the
			// nullability keyword is reversed for them: NULL is written only when they allow
			// nulls.
			bool isSystemName = dataType.UserDefinedName == "sysname";
			bool isTimestamp = DataType.Name.Equals("timestamp", StringComparison.OrdinalIgnoreCase);
			if (!Nullable && !isSystemName && !isTimestamp)
				builder.Append(" NOT NULL");
			else if (Nullable && (isSystemName || isTimestamp))
				builder.Append(" NULL");

			if (isIdentity)
			{
				builder.Append(" IDENTITY");
				if (addIdentity)
				{
					// Seed and increment are written only when either is not 1, for example (100,
					// 5); (1, 1) gives plain IDENTITY.
					if (identitySeed != 1 || identityIncrement != 1)
						builder.Append(DbObject.FormatDdl(" ({0}, {1})", identitySeed, identityIncrement));
				}
				if (isNotForReplication)
					builder.Append(" NOT FOR REPLICATION");
			}
			else
			{
				// An identity column gets no default clause, since the two branches exclude each
				// other.
				if (addDefaultConstraint && !isDefaultLinked)
				{
					// CONSTRAINT is written only for user-named defaults; a system-named default
					// gets a bare DEFAULT, so the server makes up a new name.
					if (!isSystemNamedDefault && !string.IsNullOrEmpty(DefaultValue))
						builder.Append(DbObject.FormatDdl(" CONSTRAINT {0}",
							SqlNameConverter.Instance.Validate(DefaultName, ValidateOptions.MustBeUnique)));
					if (!string.IsNullOrEmpty(DefaultValue))
						builder.Append(DbObject.FormatDdl(" DEFAULT {0}", DefaultValue));
				}
			}

			if (isRowGuid)
				builder.Append(" ROWGUIDCOL");

			if (ServerInformation.IsPropertySupported("SupportsSparse") && isSparse)
				builder.Append(" SPARSE");

			return builder.ToString();
		}

		public override string GetDropText(IOptionGroup options, IServerInformation serverInformation)
		{
			// Unlike GetActionScript's drop, the table name here goes through GetFullName with the
			// options, and the pattern ends with a GO batch separator.
			return DbObject.FormatDdl(DropPattern,
				OwnerObject.GetFullName(OwnerObject.Name, options, serverInformation), ValidName);
		}

		private string GenerateComputedColumnScript(StringBuilder builder)
		{
			builder.Append(DbObject.FormatDdl("AS {0}", ComputeExpression));
			// PERSISTED and its NOT NULL are added only where the server supports persistence; a
			// computed column that is not persisted never gets NOT NULL.
			if (ServerInformation.IsPropertySupported("SupportsPersistence") && isPersisted)
			{
				builder.Append(" PERSISTED");
				if (!Nullable)
					builder.Append(" NOT NULL");
			}

			return builder.ToString();
		}

		#endregion
	}
}
