namespace Devart.SytaTor.DbObjects.Sql
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Globalization;
	using System.Text;
	
	using JallaRel.Data;
	using Devart.SytaTor;
	using Devart.SytaTor.MsSql;
	using Devart.SytaTor.Utils;
	using Devart.Shell;
	
	/// <summary>
	/// Provides the means for an SqlServer view object execution.
	/// </summary>
	public class SqlView : DbView, IDbDifferenceProvider, IEncryptedObject, ISynchronizableDbObject, IScriptActionView
	{
		#region privates;
		private DateTime modifyDate;
		private bool isEncrypted;
		private DbIndexCollection indexes;
		private DbObjectCollection triggers;
		private bool hasMetadata;
		private bool isSchemaBound;
		private string outerComments;
		private string definitionText;
		private string columnsDefinition;
		private bool systemSource;

		private const int SeparatorToken = 0;
		private const int WhitespaceToken = 4;
		private const int CommentToken = 5;
		private const int KeywordToken = 7;
		private const int TerminatorToken = 11;
		private const int EndOfLineToken = -1;

		/// <summary>
		/// Group names in request order. "Source" comes last so that columns, indexes and triggers
		/// are loaded before the definition is parsed.
		/// </summary>
		internal static string[] DefaultSchemaInfoGroups = new string[] {
															   "Column",
															   "Index",
															   "IndexColumn",
															   "Trigger",
															   "TriggerSource",
															   "Source"
		};

		internal static string[] SystemViewSchemaInfoGroups = new string[] { "Column", "Index", "IndexColumn", "Trigger" };
		internal static string[] PartitionSchemaInfoGroups = new string[] {
																	 "Column",
																	 "Index",
																	 "IndexColumn",
																	 "Trigger",
																	 "IndexPartition"
		};
		#endregion

		/// <summary>
        /// Creates an instance of the <see cref="DbObjects.Sql.SqlView"/>.
		/// </summary>
		/// <param name="viewName">A View name.</param>
		/// <param name="owner">A View owner.</param>
		/// <param name="schema">A View schema.</param>
		/// <param name="connectionSupport">An object that supports a ADO.NET database connection.</param>
		/// <param name="serverInformation">An object that provides access to server information.</param>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public SqlView(string viewName, string owner, string schema, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
			: 
			base(viewName, owner, schema, connectionSupport, serverInformation)
		{
			// Any change to the column collection drops the stored definition text, so scripts
			// then rebuild the column list from the column names.
			Columns.ColumnsChanged += new EventHandler(this.columnsChanged);
		}

		/// <summary>
        /// Creates an instance of the <see cref="DbObjects.Sql.SqlView"/>.
		/// </summary>
		/// <param name="reader">A reader, that contains information about an object.</param>
		/// <param name="isReaderComplex">A flag, indicating whether a reader contains all object related information.</param>
		/// <param name="connectionSupport">An object that supports a ADO.NET database connection.</param>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public SqlView(IDataReader reader, IDataConnectionSupport connectionSupport, bool isReaderComplex)
			: this(String.Empty, String.Empty, String.Empty, connectionSupport, connectionSupport.ServerInformation)
		{
			// The name, owner and schema are replaced by the values read from the reader.
			InitializeFromReader(reader, isReaderComplex);
		}

		/// <summary>
		/// Indicates whether definition includes check option.
		/// </summary>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        [Browsable(false)]
		public override bool CheckOption
		{
			get { return checkOption; }
			set
			{
				if (checkOption != value)
				{
					checkOption = value;
					// Only a real change clears the definition text.
					InvalidateDefinitionText();
				}
			}
		}

		/// <summary>
		/// The date and time the object was last modified.
		/// </summary>
        /// <remarks>
		/// This property is read-only.
		/// </remarks>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlView"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        [ReadOnly(true)]
		public DateTime ModifyDate
		{
			get { return modifyDate; }
			set { modifyDate = value; }
		}

		/// <summary>
		/// Indicates whether metadata for the view columns are written to metadata catalog.
		/// </summary>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlView"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public bool HasMetadata
		{
			get { return hasMetadata; }
			set
			{
				hasMetadata = value;
				InvalidateDefinitionText();
			}
		}

		/// <summary>
		/// Indicates whether the view is created WITH SCHEMABINDING option.
		/// </summary>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlView"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public bool IsSchemaBound
		{
			get { return isSchemaBound; }
			set
			{
				isSchemaBound = value;
				InvalidateDefinitionText();
			}
		}

		/// <summary>
		/// Stores a comment or a collection of comments that describe the view.
		/// </summary>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlView"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public string OuterComments
		{
			get { return outerComments; }
			set
			{
				outerComments = value;
				InvalidateDefinitionText();
			}
		}

		/// <summary>
		/// The view's definition.
		/// </summary>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlView"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public string DefinitionText
		{
			get { return definitionText; }
		}

		/// <summary>
		/// The view's columns.
		/// </summary>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlView"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public string ColumnsDefinition
		{
			get { return columnsDefinition; }
		}

		/// <summary>
		/// The indexes collection of the current sql view object.
		/// </summary>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlView"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        [Browsable(false)]
		public override DbIndexCollection Indexes
		{
			get
			{
				if (indexes == null)
				{
					// The index collection is created lazily and fills itself through
					// CreateIndexes on first use.
					indexes = new DbIndexCollection(this, new CreateObjectsDelegate(this.CreateIndexes));
					// Indexes are not scripted through the collection; BuildScriptWithIndexes
					// appends them after the view.
					indexes.CanGenerateDdl = false;
				}
				return indexes;
			}
		}

		/// <summary>
		/// The triggers collection of the current sql view object.
		/// </summary>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlView"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        [Browsable(false)]
		public DbObjectCollection Triggers
		{
			get
			{
				if (triggers == null)
				{
					triggers = new DbObjectCollection(this, Devart.Shell.GlossaryRes.Triggers,
						new CreateObjectsDelegate(this.CreateTriggers), null, true);
					triggers.CanGenerateDdl = false;
					triggers.ItemType = "Trigger";
				}
				return triggers;
			}
		}
		
		/// <summary>
        /// Indicates whether the view has not been created in the database yet.
		/// </summary>
		/// <remarks>
        /// The value is also applied to every index of the view.
		/// </remarks>
		[Browsable(false)]
		public override bool IsNotCreated
		{
			set
			{
				if (IsNotCreated != value)
				{
					base.IsNotCreated = value;
					// Indexes share the view's not-created state. They are updated only when the
					// value actually changes.
					foreach (DbIndex item in Indexes)
						item.IsNotCreated = value;
				}
			}
		}

		/// <summary>
		/// Returns the schema info groups of the view.
		/// </summary>
		/// <remarks>
		/// Returns group names in the order the correspond to child objects and properties requests order.</remarks>
		/// <returns>An array of group names</returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public override string[] GetSchemaInfoGroups()
		{
			// The returned groups are requested in array order. The system-view set leaves out the
			// source groups because there the definition arrives in the main reader.
			return ((bool)ServerInformation.IsPropertySupported("SupportsSystemView")) ? SystemViewSchemaInfoGroups : DefaultSchemaInfoGroups;
		}

		/// <summary>
		/// Initialize the DatabaseObject data by the given reader.
		/// </summary>
		/// <param name="reader">A reader, that contains the object data.</param>
		/// <param name="isReaderComplex">Indicates whether the reader contains the view definition.</param>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public override void InitializeFromReader(IDataReader reader, bool isReaderComplex)
		{
			base.InitializeFromReader(reader, isReaderComplex);
			// While the reader is applied, systemSource stops the property setters from clearing
			// the definition text. The finally block restores the flag even if reading a column
			// throws.
			systemSource = true;
			try
			{
				Name = reader.GetString(reader.GetOrdinal("table_name"));
				ObjectId = reader.GetInt32(reader.GetOrdinal("object_id"));
				SchemaName = reader.GetString(reader.GetOrdinal("schema_name"));

				object objModifyDate = reader.GetValue(reader.GetOrdinal("modify_date"));
				// A NULL modify_date is stored as DateTime.MinValue.
				ModifyDate = (objModifyDate == DBNull.Value) ? DateTime.MinValue : (DateTime)objModifyDate;
				IsEncrypted = reader.GetBoolean(reader.GetOrdinal("encrypted"));

				CheckOption = reader.GetBoolean(reader.GetOrdinal("with_check_option"));

				// The columns read here exist only when the server supports the system-view
				// catalog. Without it, the schema-binding and metadata flags keep their defaults
				// and the definition is not parsed here.
				if (ServerInformation.IsPropertySupported("SupportsSystemView"))
				{
					IsSchemaBound = reader.GetBoolean(reader.GetOrdinal("is_schema_bound"));
					HasMetadata = reader.GetBoolean(reader.GetOrdinal("has_opaque_metadata"));

					// Encrypted views have no readable definition, so the text is parsed only when
					// the reader carries it and the view is not encrypted.
					if (isReaderComplex && !IsEncrypted)
					{
						definitionText = reader.GetString(reader.GetOrdinal("view_definition"));
						ParseViewDefinitionText(definitionText, false);
					}
				}

			}
			finally
			{
				systemSource = false;
			}
		}

		/// <summary>
		/// Determines whether two objects are equal.
		/// </summary>
        /// <param name="obj">An object to compare with the current object.</param>
        /// <returns>
		/// returns <b>true</b> if the specified object is equal to the current object,
		/// otherwise <b>false</b>.
		/// </returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			
			SqlView sqlview = obj as SqlView;
			if (sqlview == null)
				return false;
			
			// Equality needs base equality plus the same modify date, encryption, schema binding
			// and metadata flags. Because base equality is always required, keeping the base hash
			// code stays consistent with Equals.
			if (base.Equals(obj))
			{
				if (this.ModifyDate.Equals(sqlview.ModifyDate))
				{
					bool valueEquals = this.IsEncrypted;
					if (valueEquals.Equals(sqlview.IsEncrypted))
					{
						valueEquals = this.IsSchemaBound;
						if (valueEquals.Equals(sqlview.IsSchemaBound))
							return this.HasMetadata.Equals(sqlview.HasMetadata);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns a hash code for the current object.  
		/// </summary>
        ///<returns>Returns a 32-bit signed integer that is the hash code for the current object.</returns>
		///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Creates copy of the view
		/// </summary>
		/// <param name="o"></param>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public override void CopyTo(DbObject o)
		{
			// The base copy runs first. The view-specific flags are then set through their
			// setters, which clears the target's definition text unless that object is in a load.
			base.CopyTo(o);
			SqlView view = (SqlView)o;
			view.ModifyDate = ModifyDate;
			view.IsEncrypted = IsEncrypted;
			view.IsSchemaBound = IsSchemaBound;
			view.HasMetadata = HasMetadata;
			view.OuterComments = OuterComments;
			// Indexes are copied last so they are rebuilt under the target view.
			CopyIndexes(view);
		}

		/// <summary>
		/// Implementation of returning view creation script
		/// </summary>
		/// <param name="options">Script generation options</param>
		/// <param name="serverInformation">An object that provides access to server-specific information</param>
		/// <returns>Returns view creation script</returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public override string GetDdlText(IOptionGroup options, IServerInformation serverInformation)
		{
			return BuildScriptWithIndexes(this, options, false);
		}

		/// <summary>
		/// Implementation of returning view deletion script
		/// </summary>
		/// <param name="options">Script generation options</param>
		/// <param name="serverInformation">An object that provides access to server-specific information</param>
		/// <returns>Returns view deletion script</returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public override string GetDropText(IOptionGroup options, IServerInformation serverInformation)
		{
			return FormatDdl("DROP VIEW {0};", GetFullName(Name, options, serverInformation));
		}

		/// <summary>
		/// Clears the current object.
		/// </summary>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public override void ResetDescribe()
		{
			base.ResetDescribe();
			// Marks the indexes as unloaded so the next access queries them again.
			Indexes.Filled = false;
		}

		internal static string BuildScriptWithIndexes(SqlView obj, IOptionGroup options, bool alter)
		{
			StringBuilder sb = new StringBuilder(BuildCreateScript(obj, options, alter));
			// Indexes are scripted only when IncludeIndexes is on (default true) and IgnoreIndexes
			// is off (default false).
			bool includeIndexes = ((bool)GetOptionValue(options, "IncludeIndexes", true)) &&
				!((bool)GetOptionValue(options, "IgnoreIndexes", false));

			// Render indexes, created in one CREATE VIEW scripts
			if (includeIndexes && obj.Indexes.Filled)
			{
				StringBuilder indexScript = new StringBuilder();
				foreach (IDbObject item in obj.Indexes)
					indexScript.Append(FormatDdl("\r\nGO\r\n\r\n{0}", item.GetDdlText(options)));

				if (obj.IsEncrypted && string.IsNullOrEmpty(obj.Sql))
					sb.Insert(sb.Length - "*/".Length, indexScript);
				else
					sb.Append(indexScript);
			}

			return sb.ToString();
		}

		internal static string BuildCreateScript(SqlView obj, IOptionGroup options, bool alter)
		{
			StringBuilder sb = new StringBuilder(2048);
			if (obj.OuterComments != null && !string.IsNullOrEmpty(obj.OuterComments.Trim()))
				sb.Append(obj.OuterComments);
			sb.Append(alter == false ? "CREATE VIEW " : "ALTER VIEW ");
			sb.AppendFormat("{0} ", obj.GetNameWithSchema(obj.Name, options, obj.ServerInformation));
			if (obj.Columns.Count > 0)
			{
				// With no stored definition text, the column list is rebuilt from the column
				// names, e.g. "(a, b, c) ". Otherwise the parsed column text is reused as is.
				if (string.IsNullOrEmpty(obj.DefinitionText))
				{
					sb.Append("(").Append(obj.Columns[0].Name);
					for (int i = 1; i < obj.Columns.Count; i++)
					{
						sb.Append(", ").Append(obj.Columns[i].Name);
					}
					sb.Append(") ");
				}
				else if (!string.IsNullOrEmpty(obj.ColumnsDefinition))
					sb.Append(obj.ColumnsDefinition).Append(" ");
			}
			// The view options are joined under a single WITH. Example: encrypted plus metadata
			// gives "WITH ENCRYPTION, VIEW_METADATA". Schema binding alone gives "WITH
			// SCHEMABINDING".
			if (obj.IsEncrypted)
				sb.Append("WITH ENCRYPTION");
			if (obj.IsSchemaBound)
				sb.Append(obj.IsEncrypted ? ", SCHEMABINDING" : "WITH SCHEMABINDING");
			if (obj.HasMetadata)
				sb.Append(obj.IsEncrypted || obj.IsSchemaBound ? ", VIEW_METADATA" : "WITH VIEW_METADATA");
			sb.AppendLine().Append("AS ").Append(obj.Sql);
			if (obj.CheckOption)
				sb.AppendLine().Append("WITH CHECK OPTION");
			// An encrypted view with no readable body is emitted as a comment, so running the
			// script does not try to create it.
			if (obj.IsEncrypted && string.IsNullOrEmpty(obj.Sql))
			{
				sb.Insert(0, "/* This view is encryped /r/n");
				sb.Append("*/");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Any user edit of a property that shapes the script (columns, flags, comments) drops the
		/// stored definition text. After that, BuildCreateScript lists the columns by name instead
		/// of reusing ColumnsDefinition. Loads from the database run with systemSource set and keep
		/// the text.
		/// </summary>
		private void InvalidateDefinitionText()
		{
			if (systemSource == false)
				definitionText = string.Empty;
		}

		private void ParseViewDefinitionText(string text, bool fromProperties)
		{
			// An empty or null text leaves all parsed fields unchanged.
			if (!string.IsNullOrEmpty(text))
			{
				ICodeLexer lexer = ServiceManager.Languages.GetLanguageService(global::SqlLanguageIds.SqlServer).CreateLexer();
				int token = EndOfLineToken;
				int tokenMinusBefore = 0;
				int tokenPlusBefore = 0;
				int endScriptIndex = 0;
				int withIndex = 0;
				int bracketBefore = 0;
				int firstWord = 0;
				columnsDefinition = null;
				if (fromProperties)
				{
					checkOption = false;
					isEncrypted = false;
					isSchemaBound = false;
					hasMetadata = false;
				}

				for (int i = 0; i < text.Length; i++)
				{
					// The text is lexed one line at a time. A segment runs from the start of the
					// current line up to the newline or the last character.
					if (text[i] == '\n' || (i == text.Length - 1))
					{
						int firstWordIndex = i - 1;
						int lastWordIndex = 0;
						string currentChar = text.Substring(firstWord, i - firstWord);
						if (!string.IsNullOrEmpty(currentChar))
						{
							do
							{
								firstWordIndex = lastWordIndex;
								// The lexer state (tokenMinusBefore) carries over from one line to
								// the next, so a multi-line comment or string is still recognised
								// on later lines.
								token = lexer.GetNextToken(ref tokenMinusBefore, currentChar, ref lastWordIndex, 0);
								if (token == KeywordToken)
								{
									string word = currentChar.Substring(firstWordIndex, lastWordIndex - firstWordIndex).ToUpperInvariant();
									if (word == "CREATE")
									{
										// Everything in front of the CREATE keyword, such as
										// leading comments and blank lines, is kept as the outer
										// comments. It is written to the field directly, so the
										// property setter's definition-text reset is not triggered
										// while parsing.
										outerComments = text.Substring(0, (firstWord + firstWordIndex));
									}
									else if (word == "AS")
									{
										// Only the first AS is recorded, as the offset just past
										// the keyword. Later AS keywords inside the SELECT (column
										// aliases, CAST) are ignored. Example: in "CREATE VIEW v
										// AS SELECT 1", the AS ends at offset 16, so Sql becomes
										// "SELECT 1".
										if (tokenPlusBefore == 0)
											tokenPlusBefore = firstWord + lastWordIndex;
									}
									else if (word == "CHECK")
									{
										// A CHECK that follows AS ends the body at the most recent
										// WITH. Example: for "... FROM t WITH CHECK OPTION", Sql
										// stops before "WITH", so the check option is not kept as
										// part of the body.
										if ((tokenPlusBefore > 0) && (endScriptIndex == 0) && withIndex > 0)
											endScriptIndex = withIndex;

										// Flags are taken from the text only when parsing source
										// text. When the reader supplied them, they are left as
										// read.
										if (fromProperties)
											checkOption = true;
									}
									else if (word == "WITH" && (endScriptIndex == 0))
										withIndex = firstWord + firstWordIndex;
									else if (fromProperties)
									{
										if (word == "ENCRYPTION")
											isEncrypted = true;
										else if (word == "SCHEMABINDING")
											isSchemaBound = true;
										else if (word == "VIEW_METADATA")
											hasMetadata = true;
									}
								}
								else if (token == SeparatorToken)
								{
									// Only single-character separators that come before the AS are
									// considered, so parentheses inside the SELECT never affect
									// the column list.
									if (tokenPlusBefore == 0 && (lastWordIndex - firstWordIndex) == 1)
									{
										if (text[firstWord + firstWordIndex] == '(')
										{
											bracketBefore = firstWord + firstWordIndex;
										}
										else if (text[firstWord + firstWordIndex] == ')')
										{
											// The column list is taken from the last '(' up to and
											// including the matching ')'. BuildCreateScript reuses
											// this text verbatim when a definition text is
											// present.
											columnsDefinition = text.Substring(bracketBefore, (firstWord + lastWordIndex) - bracketBefore);
										}
									}
								}
								else if (token == TerminatorToken && (lastWordIndex - firstWordIndex) == 1 && text[firstWord + firstWordIndex] == ';' && tokenPlusBefore > 0 && endScriptIndex == 0)
									endScriptIndex = firstWord + firstWordIndex;
							} while (token != EndOfLineToken);
						}
						// The next line begins right after the newline.
						firstWord = i + 1;
					}
				}

				// Process sql script
				if (tokenPlusBefore > 0)
				{
					// If there is no ';' and no WITH CHECK, the body runs to the end of the text.
					if (endScriptIndex == 0)
						endScriptIndex = text.Length;
					// If no AS was found, Sql is left as it was.
					this.Sql = text.Substring(tokenPlusBefore, endScriptIndex - tokenPlusBefore).Trim();
				}
			}
		}

		/// <summary>
		/// Creates copy of paremeters with specified names and owner
		/// </summary>
		/// <returns>copy of the object</returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public override object Clone()
		{
			// The clone gets a new instance with the same names and connection, then the base
			// state, flags, comments and indexes are copied into it.
			SqlView newView = new SqlView(Name, Owner, SchemaName, ConnectionSupport, ServerInformation);
			CopyTo(newView);
			return newView;
		}

		#region SchemaOperations
		/// <summary>
		/// Returns objects query string
		/// </summary>
		/// <param name="groupName">Group name for query</param>
		/// <returns>returns objects query string</returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        protected override string GetObjectsQuery(string groupName, SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			switch (groupName)
			{
				case "Source":
					return GetSourcesQuery(schemaType, criteria, schemaCriteria);
				case "Index":
					return GetIndexesQuery(schemaType, criteria, schemaCriteria);
				case "IndexColumn":
					return GetIndexesColumnQuery(schemaType, criteria, schemaCriteria);
				case "Trigger":
					return GetTriggersQuery(schemaType, criteria, schemaCriteria);
				case "TriggerSource":
					return GetTriggersSourceQuery(schemaType, criteria, schemaCriteria);
				default:
					break;
			}
			return base.GetObjectsQuery(groupName, schemaType, criteria, schemaCriteria);
		}

		/// <summary>
		/// Creates the objects of the current table from the data reader 
		/// </summary>
		/// <param name="groupName"></param>
		/// <param name="reader"></param>
		/// <param name="list"></param>
		/// <param name="asyncOperation"></param>
		/// <param name="isReaderComplex"></param>
		/// <param name="refreshObjectCollection">Indicates that objects collection must be refreshed</param>
		/// <param name="cacheObjects">Indicates that objects must be cached in the DbObjectManager</param>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        protected override void CreateSchemaObjects(string groupName, IDataReader reader, IList list, IAsyncOperation asyncOperation, bool isReaderComplex, bool refreshObjectCollection, bool cacheObjects)
		{
			// Rows are applied with systemSource set so the setters keep the definition text. The
			// finally block resets the flag even when loading is cancelled.
			systemSource = true;
			try
			{
				DbObjectCollection baseCollection = null;

				switch (groupName)
				{
					case "Column":
						if (refreshObjectCollection)
							baseCollection = Columns;

						CreateColumns(reader, list, asyncOperation);
						break;
					case "Source":
						CreateSource(reader, asyncOperation);
						break;
					case "Index":
						if (refreshObjectCollection)
							baseCollection = Indexes;

						CreateIndexes(reader, list, asyncOperation);
						break;
					case "IndexPartition":
						SqlTable.ReadIndexCompressions(reader, asyncOperation, this);
						break;
					case "IndexColumn":
						SqlTable.ReadKeyColumns(reader, list, asyncOperation, refreshObjectCollection, this, true);
						break;
					case "Trigger":
						if (refreshObjectCollection)
							baseCollection = Triggers;
						
						CreateTriggers(reader, list, asyncOperation, isReaderComplex, cacheObjects);
						break;
					case "TriggerSource":
						SqlTable.ReadTriggerBodies(reader, asyncOperation, this, Triggers);
						break;
					default:
						// Any group not listed in the schema info arrays is rejected.
						throw new NotSupportedException();
				}

				// Only on a refresh is the existing collection replaced with the rows just read.
				// Otherwise the rows are only added to the list.
				if (baseCollection != null)
				{
					baseCollection.Clear(true);
					baseCollection.AddRange(list);	
				}
			}
			finally
			{
				systemSource = false;
			}
		}

		/// <summary>
		/// Creates query sql expression for the columns, using criterias in it.
		/// </summary>
		/// <param name="schemaType">The current schema type.</param>
		/// <param name="criteria">An object to get information about current object.</param>
		/// <param name="schemaCriteria">An object to choose between user or system.</param>
		/// <returns>Returns a query sql expression for columns.</returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        protected override string GetColumnsSql(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string objectCriteria;
			string backstageCriteria = AnalyzeCriteria(criteria, out objectCriteria, null);

			string filterCriteria;
			string filter = AnalyzeSchemaCriteria(schemaCriteria, out filterCriteria);

			string commandSql = SqlMetadataSql.GetColumnsSqlText(ServerInformation, schemaType);
			// Query placeholders in order: backstage criteria, object criteria, schema filter,
			// filter criteria, object type 'V', and the validated owner. Validation throws on an
			// invalid owner name rather than embedding it.
			return string.Format(CultureInfo.InvariantCulture, commandSql, backstageCriteria, objectCriteria, filter, filterCriteria, "'V'", SqlNameConverter.Instance.Validate(Owner, ValidateOptions.Name | ValidateOptions.RaiseExceptionOnFailure));
		}

		private string GetIndexesQuery(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string objectCriteria;
			string backstageCriteria = AnalyzeCriteria(criteria, out objectCriteria, null);

			string filterCriteria;
			string filter = AnalyzeSchemaCriteria(schemaCriteria, out filterCriteria);

			string commandSql = SqlMetadataSql.GetIndexesViewsSqlText(ServerInformation, schemaType);
			return string.Format(CultureInfo.InvariantCulture, commandSql, backstageCriteria, objectCriteria, filter, filterCriteria, "'V'", SqlNameConverter.Instance.Validate(Owner, ValidateOptions.Name | ValidateOptions.RaiseExceptionOnFailure));
		}

		private void CreateColumns(IDataReader reader, IList list, IAsyncOperation asyncOperation)
		{
			do
			{
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();

				// The reader already stands on a row, so that row is handled first. Rows must be
				// grouped by object. Reading stops at the first row of another object and leaves
				// the reader there for the next object.
				if (reader.GetInt32(reader.GetOrdinal("object_id")) != ObjectId)
					break;

				SqlColumn column = new SqlColumn(reader, this);
				list.Add(column);
			} while (reader.Read());
		}

		private void CreateIndexes(IDataReader reader, IList list, IAsyncOperation asyncOperation)
		{
			do
			{
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();

				// Index rows are grouped by parent object id. The loop stops at the first row of
				// another view.
				if (reader.GetInt32(reader.GetOrdinal("parent_object_id")) != ObjectId)
					break;
				
				SqlRelationalIndex index = new SqlRelationalIndex(reader, this, false);
				list.Add(index);
			} while (reader.Read());
		}

		private void CopyIndexes(SqlView view)
		{
			// Existing target indexes are discarded before copying, so copying twice never
			// duplicates them.
			view.Indexes.Clear();
			foreach (DbIndex index in Indexes)
			{
				SqlRelationalIndex newIndex = new SqlRelationalIndex(index.Name, this);
				index.CopyTo(newIndex, view);
				view.Indexes.Add(newIndex);
			}
			// Filled is copied so the target does not reload indexes from the database over the
			// copies.
			view.Indexes.Filled = Indexes.Filled;
		}

		private string GetIndexesColumnQuery(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string objectCriteria;
			string backstageCriteria = AnalyzeCriteria(criteria, out objectCriteria, null);

			string filterCriteria;
			string filter = AnalyzeSchemaCriteria(schemaCriteria, out filterCriteria);

			string commandSql = SqlMetadataSql.GetIndexColumnsSqlText(ServerInformation, schemaType);
			return string.Format(CultureInfo.InvariantCulture, commandSql, backstageCriteria, objectCriteria, filter, filterCriteria, "'V'", SqlNameConverter.Instance.Validate(Owner, ValidateOptions.Name | ValidateOptions.RaiseExceptionOnFailure));
		}

		private string GetSourcesQuery(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string objectCriteria;
			string backstageCriteria = AnalyzeCriteria(criteria, out objectCriteria, null);

			string filterCriteria;
			string filter = AnalyzeSchemaCriteria(schemaCriteria, out filterCriteria);

			string commandSql = SqlMetadataSql.GetSourcesSqlText(ServerInformation, schemaType, ObjectType);
			// The source query takes one argument fewer; it has no object-type filter and the
			// owner is the fifth value.
			return string.Format(CultureInfo.InvariantCulture, commandSql, backstageCriteria, objectCriteria, filter, filterCriteria, SqlNameConverter.Instance.Validate(Owner, ValidateOptions.Name | ValidateOptions.RaiseExceptionOnFailure));
		}

		private string GetTriggersSourceQuery(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string objectCriteria;
			string backstageCriteria = AnalyzeCriteria(criteria, out objectCriteria, null);

			string filterCriteria;
			string filter = AnalyzeSchemaCriteria(schemaCriteria, out filterCriteria);

			string commandSql = SqlMetadataSql.GetSourcesSqlText(ServerInformation, schemaType, "Trigger");
			return string.Format(CultureInfo.InvariantCulture, commandSql, backstageCriteria, objectCriteria, filter, filterCriteria, "'V'", SqlNameConverter.Instance.Validate(Owner, ValidateOptions.Name | ValidateOptions.RaiseExceptionOnFailure));
		}

		private void CreateIndexes(IList list, IDbCommandExtension command, SchemaType schemaType, IAsyncOperation asyncOperation)
		{
			ReaderReadDelegate readDelegate = delegate(IDataReader reader)
				{
					InternalCreateSchemaObjects("Index", reader, list, asyncOperation, false, true);
				};
			// The columns are created before the index query runs.
			Columns.CreateChildren(null, command, false, schemaType, asyncOperation);
			GetSchemaInfo(GetIndexesQuery(schemaType, new object[] { this }, null), command, asyncOperation, readDelegate);
		}

		private string GetTriggersQuery(SchemaType schemaType, object[] criteria, string schemaCriteria)
		{
			string objectCriteria;
			string backstageCriteria = AnalyzeCriteria(criteria, out objectCriteria, null);

			string filterCriteria;
			string filter = AnalyzeSchemaCriteria(schemaCriteria, out filterCriteria);

			string commandSql = SqlMetadataSql.GetTriggersSqlText(ServerInformation, schemaType, false);
			return string.Format(CultureInfo.InvariantCulture, commandSql, backstageCriteria, objectCriteria, filter, filterCriteria, "'V'", SqlNameConverter.Instance.Validate(Owner, ValidateOptions.Name | ValidateOptions.RaiseExceptionOnFailure));
		}

		private void CreateSource(IDataReader reader, IAsyncOperation asyncOperation)
		{
			StringBuilder source = null;
			do
			{
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();

				// The source may arrive as several rows of text fragments, which are joined in
				// reader order.
				if (reader.GetInt32(reader.GetOrdinal("object_id")) != ObjectId)
					break;
				
				// Encrypted views return no usable text, so their rows are skipped but still
				// consumed.
				if (isEncrypted == false)
				{
					string text = reader.GetString(reader.GetOrdinal("text"));
					if (!string.IsNullOrEmpty(text))
					{
						if (source == null)
							source = new StringBuilder(text.Length);
						source.Append(text);
					}
				}
			} while (reader.Read());

			// If no text was read, the current definition and parsed fields are kept.
			if (source != null)
			{
				definitionText = source.ToString();
				ParseViewDefinitionText(definitionText, true);
			}
		}

		private void CreateTriggers(IDataReader reader, IList list, IAsyncOperation asyncOperation, bool isReaderComplex, bool cacheObjects)
		{
			IDbObjectManager objMan = (cacheObjects) ? ConnectionSupport.DbObjectManager : null;

			// Creating a tempTrigger allows reduce memory allocations
			SqlTrigger tempTrigger = new SqlTrigger(String.Empty, Name, Owner, ConnectionSupport, ServerInformation);
			do
			{
				if (asyncOperation != null && asyncOperation.CancelRequested)
					throw new OperationAbortedException();

				// Trigger rows are grouped by parent_id. The loop stops at the first trigger of
				// another object.
				if (reader.GetInt32(reader.GetOrdinal("parent_id")) != ObjectId)
					break;

				tempTrigger.InitializeFromReader(reader, isReaderComplex);

				// With caching on, an existing cached trigger is reused and re-initialised from
				// the row. Otherwise a new one is built from the reader.
				SqlTrigger trigger = (SqlTrigger)GetObject(cacheObjects, tempTrigger.FullName, tempTrigger.GetType(),
					new object[] { reader, ConnectionSupport });
				trigger.InitializeFromReader(reader, isReaderComplex);
				if (cacheObjects)
					objMan.SetObjectCacheState(trigger, CacheItemState.Attached);

				list.Add(trigger);
			} while (reader.Read());
		}

		private void CreateTriggers(IList list, IDbCommandExtension command, SchemaType schemaType, IAsyncOperation asyncOperation)
		{
			ReaderReadDelegate readDelegate = delegate(IDataReader reader)
				{
					InternalCreateSchemaObjects("Trigger", reader, list, asyncOperation, false, true);
				};

			GetSchemaInfo(GetTriggersQuery(schemaType, new object[] { this }, null), command, asyncOperation, readDelegate);
		}

		private void columnsChanged(object sender, EventArgs e)
		{
			InvalidateDefinitionText();
		}
		#endregion

		#region IDbDifferenceProvider Members
		/// <summary>
		/// Compares current object and specified one, returns <see cref="Difference{Devart.SytaTor.DbObjects.Sql.SqlView}"/>.
		/// </summary>
		/// <param name="target">An object to compare.</param>
		/// <param name="options">A comparison options.</param>
		/// <returns>An object, that stores all difference between comparing objects.</returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public IDbDifference GetDifference(IDbObject target, IOptionGroup options)
		{
			SqlViewDifference difference = null;
			SqlView targetView = (SqlView)target;
			// Property slots: 0 name, 1 encryption, 2 schema binding, 3 view metadata, 4 check
			// option, 5 column names, 6 SQL body.
			DifferencePropertyStates[] propertyStates = new DifferencePropertyStates[7];
			IList<IDbDifference> childs = new List<IDbDifference>();

			List<SqlIndex> deletes;
			List<SqlIndex> creates;
			// With IgnoreIndexes set, index differences are not analysed and cannot by themselves
			// mark the views as different.
			if ((bool)GetOptionValue(options, "IgnoreIndexes", false))
			{
				deletes = null;
				creates = null;
			}
			else
			{
				Difference<SqlIndex>.AnalyzeDbObjectsDifferences(Indexes, targetView.Indexes, options, SqlNameConverter.Instance,
					SqlTable.MappingByIndexAlgorithm, SqlTable.GetIndexInsertOrder, childs, out deletes, out creates);
			}

			// Any index change, added index or removed index counts as a difference.
			bool hasDifference = childs.Count > 0 || deletes != null || creates != null;

			// Names are compared through the SQL name converter, ignoring case.
			if (SqlNameConverter.Instance.Compare(Name, targetView.Name, true) != 0)
			{
				propertyStates[0] = DifferencePropertyStates.Alter;
				hasDifference = true;
			}
			if (IsEncrypted != targetView.IsEncrypted)
			{
				propertyStates[1] = DifferencePropertyStates.Alter;
				hasDifference = true;
			}
			if (IsSchemaBound != targetView.IsSchemaBound)
			{
				propertyStates[2] = DifferencePropertyStates.Alter;
				hasDifference = true;
			}
			if (HasMetadata != targetView.HasMetadata)
			{
				propertyStates[3] = DifferencePropertyStates.Alter;
				hasDifference = true;
			}
			if (CheckOption != targetView.CheckOption)
			{
				propertyStates[4] = DifferencePropertyStates.Alter;
				hasDifference = true;
			}
			// Columns are compared by position. A reordered list counts as changed, and so does a
			// different count.
			if (Columns.Count == targetView.Columns.Count)
			{
				SqlNameConverter converter = SqlNameConverter.Instance;
				for (int i = 0; i < Columns.Count; i++)
				{
					if (converter.Compare(Columns[i].Name, targetView.Columns[i].Name, ValidateOptions.Name | ValidateOptions.RaiseExceptionOnFailure) != 0)
					{
						propertyStates[5] = DifferencePropertyStates.Alter;
						hasDifference = true;
						break;
					}
				}
			}
			else
			{
				propertyStates[5] = DifferencePropertyStates.Alter;
				hasDifference = true;
			}
			bool sqlChanged = false;
			// Two empty bodies are equal. An empty body against a non-empty one is a change.
			if (string.IsNullOrEmpty(this.Sql))
				sqlChanged = (!string.IsNullOrEmpty(targetView.Sql));
			else
			{
				if (string.IsNullOrEmpty(targetView.Sql))
					sqlChanged = true;
				else
				{
					ICodeLexer lexer = ServiceManager.Languages.GetLanguageService(global::SqlLanguageIds.SqlServer).CreateLexer();
					// Bodies are compared after whitespace and comments are removed, ignoring
					// case. Layout-only edits therefore do not produce a difference.
					sqlChanged = !(string.Compare(Normalize(this.Sql, lexer), Normalize(targetView.Sql, lexer), StringComparison.OrdinalIgnoreCase) == 0);
				}
			}

			if (sqlChanged)
			{
				propertyStates[6] = DifferencePropertyStates.Alter;
				hasDifference = true;
			}

			// Null is returned when nothing differs.
			if (hasDifference)
			{
				difference = new SqlViewDifference(this, targetView, options);
				difference.PropertyStates = propertyStates;
			}
			return difference;
		}

		/// <summary>
		/// Returns the text with all whitespace and comment tokens removed and line breaks dropped.
		/// Example: "SELECT a -- x\r\nFROM t" becomes "SELECTaFROMt".
		/// </summary>
		private static string Normalize(string text, ICodeLexer lexer)
		{
			StringBuilder lowcasedText = new StringBuilder();
			int len = text.Length - 1;
			int i = -1;
			int index = 0;
			int token = EndOfLineToken;
			int offset = 0;

			while (i < len)
			{
				index = i + 1;
				i = text.IndexOf('\n', index);
				if (i < 0)
					i = text.Length;

				int count = i - index;
				// A trailing '\r' is cut off so CRLF and LF text normalise the same.
				if ((i > 0) && (text[i - 1] == '\r'))
					count--;
				string s = text.Substring(index, count);
				int end = 0;
				int start = 0;
				while (true)
				{
					start = end;
					// The lexer offset carries over between lines so block comments spanning lines
					// are still dropped.
					token = lexer.GetNextToken(ref offset, s, ref end, 0);
					if (token == EndOfLineToken)
						break;

					if (token != WhitespaceToken && token != CommentToken)
						lowcasedText.Append(s.Substring(start, end - start));
				}
			}
			return lowcasedText.ToString();
		}
		#endregion

		#region IEncryptedObject Members
		/// <summary>
		/// Indicates whether the view was created encryption.
		/// </summary>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public bool IsEncrypted
		{
			get { return isEncrypted; }
			set
			{
				isEncrypted = value;
				// Setting this property, even to its current value, clears the definition text
				// outside loads.
				InvalidateDefinitionText();
			}
		}
		#endregion

		#region ISynchronizableDbObject Members
		/// <summary>
		/// Writes the sourceText to metadata base directly.
		/// </summary>
		/// <param name="sourceText">New source text</param>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public void SetSourceText(string sourceText)
		{
			// The text is stored before parsing. Parsing with fromProperties true also sets the
			// encryption, schema binding, metadata and check-option flags from the keywords it
			// finds.
			definitionText = sourceText;
			ParseViewDefinitionText(sourceText, true);
		}

		#endregion
		#region IInternalObjectProvider Members

		/// <summary>
		/// Not used.
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="list"></param>
		/// <param name="asyncOperation"></param>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        protected override void InternalCreateComments(IDataReader reader, IList list, IAsyncOperation asyncOperation)
		{
			throw new NotSupportedException();
		}
		#endregion

		#region IScriptActionProvider Members

		/// <summary>
		/// Return new object which represent one or actions.
		/// These actions help to avoid deletion of this object because some objects depend on it!
		/// In is main responsibility of this method to form the list of actions which we must do for every dependent object.
		/// For example: remove all CONSTRAINTS from other tables which are depemnd on AdressID in this table.
		/// </summary>
		/// <param name="dependencies"></param>
		/// <param name="shouldRestoreDependencies"></param>
		/// <returns></returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public virtual IList<ScriptAction> RemoveDependencies(IList<DependencyInfo> dependencies, bool shouldRestoreDependencies)
		{
			IList<ScriptAction> res = new List<ScriptAction>();

			//  get list of actions which we should do firs like - delete constaints on dependent objects
			ScriptAction dropAction = new ScriptAction(ScriptActionType.Alter, ScriptActionCategory.DependencyTransaction, this);
			res.Add(dropAction);

			//  add script action to restore depnedent object like insert constraints. This actios must be done in the separate transaction
			if (shouldRestoreDependencies)
			{
				ScriptAction alterAction = new ScriptAction(ScriptActionType.Alter, ScriptActionCategory.RestoreDependency, this);
				res.Add(alterAction);
			}

			return res;
		}

		/// <summary>
		/// Returns true or false to indicate whether this script action is required to remove the dependency.
		/// For example - if we are not required to delete table, but we already have 2 actions - recreate parent actions and recreate dependent actions,
		/// then there will be no need to do it. The reason here is the same - after recreate action everyting what is depend on this will be restored.
		/// </summary>
		/// <param name="dependency"></param>
		/// <returns></returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public bool NeedRemoveDependency(DependencyInfo dependency, IList<ScriptAction> actions)
		{
			// Any Drop or Alter already planned for the object means the dependency must be
			// removed. Null, empty or create-only lists mean it need not be.
			if (actions != null && actions.Count > 0)
			{
				foreach (ScriptAction action in actions)
				{
					if (action.Type ==  ScriptActionType.Drop || action.Type ==  ScriptActionType.Alter)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns script for the specific action. The action is required to detele an object or restore deleted object.
		/// </summary>
		/// <param name="action"></param>
		/// <returns></returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public string GetActionScript(ScriptAction action, IOptionGroup options, IServerInformation serverInformation)
		{
			switch (action.Category)
			{
				case ScriptActionCategory.SchemaItemDefinition:
					if (action.Type == ScriptActionType.Create)
					{
						return BuildCreateScript(this, options, false);
					}
					else if (action.Type == ScriptActionType.Drop)
					{
						// A drop is scripted from the action's view object. If that object is not
						// a DbView, an empty script is returned.
						DbView dbView = action.ScriptView as DbView;
						if (dbView != null)
							return dbView.GetDropText(options);
					}
					break;
				case ScriptActionCategory.DependencyTransaction:
				{
					// Copy the current object and set up IsSchemaBound to false(if it has been enabled) to avoid 
					// possible errors when removing the dependency information
					SqlView remview = new SqlView(this.Name, this.Owner, base.SchemaName, base.ConnectionSupport, base.ServerInformation);
					this.CopyTo(remview);
					remview.IsSchemaBound = false;
					return BuildCreateScript(remview, options, true);
				}
				case ScriptActionCategory.RestoreDependency:
				{
					// Alter the target object to restore removed dependency information
					return BuildCreateScript(this, options, true);
				}
			}
			// Categories without a script of their own yield an empty string.
			return string.Empty;
		}

		/// <summary>
		/// Returns user-friendly text for the action type.
		/// </summary>
		/// <param name="action"></param>
		/// <returns></returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public string GetActionTypeDescription(ScriptAction action)
		{
			switch (action.Type)
			{
				// Other action types have no description and yield an empty string.
				case ScriptActionType.Alter: return DbObjectSR.AlterViews;
				case ScriptActionType.Drop: return DbObjectSR.DropViews;
				case ScriptActionType.Create: return DbObjectSR.CreateViews;
				default: return String.Empty;
			}
		}

		/// <summary>
		/// Returns user-friendly text description for action.
		/// </summary>
		/// <param name="action"></param>
		/// <returns></returns>
        ///<seealso cref="DbObjects.Sql.SqlView"/>
        ///<seealso cref="DbObjects.Sql.SqlIndex"/>
        ///<seealso cref="DbObjects.Sql.SqlTrigger"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbIndex"/>
        ///<seealso cref="Devart.SytaTor.DbObjects.IDbTrigger"/>
        public string GetActionDescription(ScriptAction action)
		{
			switch (action.Type)
			{
				case ScriptActionType.Alter:
					return FormatDdl(DbObjectSR.AlterView, this.NameWithSchema);
				case ScriptActionType.Drop:
					return FormatDdl(DbObjectSR.DropView, this.NameWithSchema);
				case ScriptActionType.Create:
					return FormatDdl(DbObjectSR.CreateView, this.NameWithSchema);
			}
			return string.Empty;
		}
		#endregion
	}
}
