/*
 * Collects the string keys, object kind names, folder names, option lists, identifiers and two int
 * defaults used across the program, in one static class with no behaviour. String and int members
 * are compile-time constants inlined at each use. The GUID members are static readonly fields
 * parsed when the class is initialized. SqlLanguageService and MsSqlLexer read LanguageServiceId
 * from here, and SqlLanguageServiceGuid repeats the identifier on that service's Guid attribute.
 */
using System;

/// <summary>
/// Declared outside any namespace and internal, so code in this assembly can name it as
/// ServiceConstants without a using directive, and other assemblies cannot see it.
/// </summary>
internal static class ServiceConstants
{
    /// <summary>
    /// Each key is a const whose text is inlined where it is used, so a literal written elsewhere
    /// matches only if it repeats this exact text, case included.
    /// </summary>
    public const string DatabasesKey = "Databases";
    public const string SupportsSystemViewKey = "SupportsSystemView";
    /// <summary>
    /// Unlike the keys around it, this value includes a dotted prefix, so a key rebuilt from the
    /// member name would not equal it.
    /// </summary>
    public const string SupportsObjectSchemaNameFunctionKey = "SqlConstants.SupportsObjectSchemaNameFunction";
    public const string ConstraintColumnKey = "ConstraintColumn";
    public const string IndexColumnKey = "IndexColumn";
    public const string StatisticsColumnsKey = "StatisticsColumns";
    public const string SourceKey = "Source";
    public const string TriggerSourceKey = "TriggerSource";
    public const string ConstraintDetailsKey = "ConstraintDetails";
    public const string IndexConstraintKey = "IndexConstraint";
    public const string IndexPartitionKey = "IndexPartition";
    public const string TablePartitionKey = "TablePartition";
    public const string CollationKey = "Collation";
    public const string PoolingKey = "Pooling";
    public const string PasswordKey = "Password";
    /// <summary>
    /// These two keys contain spaces, which are part of the key text.
    /// </summary>
    public const string ConnectModeKey = "Connect Mode";
    public const string ConnectionTimeoutKey = "Connection Timeout";
    public const string UnicodeKey = "Unicode";
    public const string InSingleConnectionModeKey = "InSingleConnectionMode";
    /// <summary>
    /// Both product identifiers are kept as braced GUID text rather than Guid values, and they
    /// differ only in their last two hex digits. Code that needs a Guid must parse them.
    /// </summary>
    public const string PrimaryProductGuid = "{5A187EF9-D2FB-4B56-863A-C23A24D086AA}";
    public const string SecondaryProductGuid = "{5A187EF9-D2FB-4B56-863A-C23A24D086BB}";
    public const string SytaTorFusionName = "sytaTor Fusion";
    public const string SearchModeKey = "SearchMode";
    public const string LastSearchedObjectKey = "LastSearchedObject";
    public const string LastSearchedDataKey = "LastSearchedData";
    public const string PlanKey = "Plan";
    public const string CompareKey = "Compare";
    public const string TreeKey = "Tree";
    public const string TextResultKey = "TextResult";
    /// <summary>
    /// An int constant among the string keys; like them, it is inlined into each use.
    /// </summary>
    public const int DefaultTimeoutSeconds = 60;
    /// <summary>
    /// Another braced GUID kept as text, unlike the static readonly Guid fields at the end of the
    /// class.
    /// </summary>
    public const string ToolGuid = "{33AF1542-2A3D-4687-BD6E-3BD5DAE9066D}";
    /// <summary>
    /// The folder names end with an escaped backslash, which is one backslash character at run
    /// time, so appending a name to them needs no extra separator.
    /// </summary>
    public const string EventMonitorFolder = "Event Monitor\\";
    public const string SessionManagerFolder = "Session Manager\\";
    public const string SecurityManagerFolder = "Security Manager\\";
    public const string SchemaExportWizardFolder = "Schema Export Wizard\\";
    /// <summary>
    /// The space is part of the key text.
    /// </summary>
    public const string RecentHostsKey = "Recent Hosts";
    public const string AdoNetProviderSupportKey = "AdoNetProviderSupport";
    public const string ComponentBuilderKey = "ComponentBuilder";
    public const string ConnectionStringKey = "ConnectionString";
    public const string DataConnectionEditorKey = "DataConnectionEditor";
    public const string DataConnectionPromptDialogKey = "DataConnectionPromptDialog";
    public const string DataComparisonKey = "DataComparison";
    public const string DmlGeneratorKey = "DmlGenerator";
    public const string DmlGeneratorHelperKey = "DmlGeneratorHelper";
    public const string DataConnectionSupportKey = "DataConnectionSupport";
    public const string DbObjectDescriberKey = "DbObjectDescriber";
    public const string DbScriptKey = "DbScript";
    public const string ObjectComparerKey = "ObjectComparer";
    public const string SynchronizationHelperKey = "SynchronizationHelper";
    public const string DbObjectPrivilegesHierarchyKey = "DbObjectPrivilegesHierarchy";
    public const string DbToolsServiceKey = "DbToolsService";
    public const string DirectSupportKey = "DirectSupport";
    public const string ExecutionPlanKey = "ExecutionPlan";
    public const string FactoryKey = "Factory";
    public const string LanguageServiceKey = "LanguageService";
    public const string ObjectEditorFactoryKey = "ObjectEditorFactory";
    public const string ObjectFindProviderKey = "ObjectFindProvider";
    public const string OperatorsKey = "Operators";
    public const string ParametersEditorKey = "ParametersEditor";
    public const string ProductInfoKey = "ProductInfo";
    public const string ProviderNameKey = "ProviderName";
    public const string SchemaComparisonKey = "SchemaComparison";
    public const string SchemaObjectNameConverterKey = "SchemaObjectNameConverter";
    public const string TypesCompatibilityKey = "TypesCompatibility";
    public const string SchemaSynchronizationHelperKey = "SchemaSynchronizationHelper";
    public const string SecurityManagerKey = "SecurityManager";
    public const string SessionManagerKey = "SessionManager";
    public const string SqlExecutorKey = "SqlExecutor";
    public const string SqlFunctionsKey = "SqlFunctions";
    public const string SqlGeneratorKey = "SqlGenerator";
    public const string WizardFactoryKey = "WizardFactory";
    public const string PartitionControlKey = "PartitionControl";
    public const string MySqlScriptKey = "MySqlScript";
    public const string SchemaComparisonFormKey = "SchemaComparisonForm";
    public const string ScriptSeparatorKey = "ScriptSeparator";
    public const string DataFileSynchronizationStrategyKey = "DataFileSynchronizationStrategy";
    public const string DataDirectSynchronizationStrategyKey = "DataDirectSynchronizationStrategy";
    public const string SchemaFileSynchronizationStrategyKey = "SchemaFileSynchronizationStrategy";
    public const string SchemaDirectSynchronizationStrategyKey = "SchemaDirectSynchronizationStrategy";
    public const string SqlTypeKey = "SqlType";
    public const string ExternalConnectionKey = "ExternalConnection";
    public const string IgnoreAllErrorsKey = "IgnoreAllErrors";
    public const string PutSqlToOutputKey = "PutSqlToOutput";
    public const string ShowErrorMessagesKey = "ShowErrorMessages";
    public const string VerboseKey = "Verbose";
    public const string ScriptCommentGeneralKey = "ScriptCommentGeneral";
    public const string ScriptCommentCreateObjectKey = "ScriptCommentCreateObject";
    public const string ScriptCommentDroppingKey = "ScriptCommentDropping";
    public const string SourceDataConnectionSupportKey = "SourceDataConnectionSupport";
    public const string TargetDataConnectionSupportKey = "TargetDataConnectionSupport";
    public const string SourceSchemaKey = "SourceSchema";
    public const string TargetSchemaKey = "TargetSchema";
    public const string SqlEditorKey = "SqlEditor";
    public const string NewLinesKey = "NewLines";
    public const string IndentationKey = "Indentation";
    public const string SpacingKey = "Spacing";
    public const string WrappingKey = "Wrapping";
    public const string ProjectBuildPropertyPageKey = "ProjectBuildPropertyPage";
    public const string ProjectDatabasePropertyPageKey = "ProjectDatabasePropertyPage";
    public const string ProjectBuildOrderPropertyPageKey = "ProjectBuildOrderPropertyPage";
    public const string ProjectFileKey = "ProjectFile";
    public const string ProjectFolderKey = "ProjectFolder";
    public const string ConnectionItemKey = "ConnectionItem";
    public const string ServerVersionKey = "ServerVersion";
    public const string FullNameKey = "FullName";
    public const string DelimiterKey = "Delimiter";
    public const string StringColumnTypesKey = "StringColumnTypes";
    public const string DateTimeColumnTypesKey = "DateTimeColumnTypes";
    /// <summary>
    /// Option category keys include a bracketed number in their text. The numbers are not unique
    /// across the set: [0] appears on the SQL statements and declaration spacing keys, and [1] on
    /// three keys. So the whole string, not the number, tells the categories apart.
    /// </summary>
    public const string OptionCategoryInsertReplaceClausesKey = "OptionCategoryInsertReplaceClauses[4]";
    public const string OptionCategorySelectClausesKey = "OptionCategorySelectClauses[3]";
    public const string OptionCategoryUpdateDeleteClausesKey = "OptionCategoryUpdateDeleteClauses[5]";
    public const string OptionCategoryNewlinesCodeKey = "OptionCategoryNewlinesCode[6]";
    public const string OptionCategoryGrantRevokeClausesKey = "OptionCategoryGrantRevokeClauses[7]";
    public const string OptionCategoryEmptyLinesKey = "OptionCategoryEmptyLines[10]";
    public const string OptionCategorySqlStatementsKey = "OptionCategorySqlStatements[0]";
    public const string OptionCategoryCodeKey = "OptionCategoryCode[1]";
    public const string OptionCategoryDeclarationSpacingKey = "OptionCategoryDeclarationSpacing[0]";
    public const string OptionCategoryRoutineSpacingKey = "OptionCategoryRoutineSpacing[1]";
    public const string OptionCategoryDelimetersSpacingKey = "OptionCategoryDelimetersSpacing[2]";
    public const string OptionCategorySqlStatmentsWrapKey = "OptionCategorySqlStatmentsWrap[1]";
    public const string OptionCategoryParamDeclWrapKey = "OptionCategoryParamDeclWrap[2]";
    /// <summary>
    /// Each list joins names with a single backslash. Splitting on it gives four entries for
    /// ClauseIndentStyleList and three for each of the other five lists.
    /// </summary>
    public const string ClauseIndentStyleList = "ClauseIndentStyleNone\\ClauseIndentStyleNormal\\ClauseIndentStyleDynamic\\ClauseIndentStyleAtOffset";
    public const string LabelIndentStyleList = "LabelIndentStyleLeftMost\\LabelIndentStyleShiftLeft\\LabelIndentStyleNormal";
    public const string VariableIndentStyleList = "VariableIndentStyleCompact\\VariableIndentStyleDynamic\\VariableIndentStyleAtOffset";
    public const string ParameterIndentStyleList = "ParameterIndentStyleCompact\\ParameterIndentStyleDynamic\\ParameterIndentStyleAtOffset";
    public const string OperatorSpacingModeList = "OperatorSpacingModeInsert\\OperatorSpacingModeIgnore\\OperatorSpacingModeTrim";
    public const string StackModeList = "StackModeNone\\StackModeStack\\StackModeOnOverflow";
    /// <summary>
    /// Each pair holds two backslash-separated names. The first is the last entry of the matching
    /// list above; for example, ClauseIndentStyleAtOffset ends ClauseIndentStyleList.
    /// </summary>
    public const string ClauseIndentStyleAtOffsetPair = "ClauseIndentStyleAtOffset\\AlignClauseContentAtOffset";
    public const string VariableIndentStyleAtOffsetPair = "VariableIndentStyleAtOffset\\VariableIndentationOffset";
    public const string ParameterIndentStyleAtOffsetPair = "ParameterIndentStyleAtOffset\\AlignIndentationOffset";
    public const string ConnectionSupportKey = "ConnectionSupport";
    public const string InitialObjectKey = "InitialObject";
    public const string SelectedObjectsKey = "SelectedObjects";
    public const string AllowShowAllKey = "AllowShowAll";
    public const string OptionGroupKey = "OptionGroup";
    public const string StructureHierarchyKey = "StructureHierarchy";
    public const string ShowSecurityKey = "ShowSecurity";
    public const string SchemaTypeKey = "SchemaType";
    public const string CaptionKey = "Caption";
    public const string DdlOptionGroupKey = "DdlOptionGroup";
    public const string DataOnlyKey = "DataOnly";
    /// <summary>
    /// TableDataKey and TableDataKind differ only by a space, so they are distinct strings.
    /// </summary>
    public const string TableDataKey = "TableData";
    public const string QuickExportKey = "QuickExport";
    public const string WizardPropertyAllowAppendTimestampKey = "WizardPropertyAllowAppendTimestamp";
    public const string ProjectPathKey = "ProjectPath";
    public const string SourceIsFilesKey = "SourceIsFiles";
    public const string IncludeSubFoldersKey = "IncludeSubFolders";
    public const string SelectedItemsKey = "SelectedItems";
    public const string FileMaskKey = "FileMask";
    /// <summary>
    /// The key text is KeepModifiedfilesOpen with a lower-case f, so a case-sensitive match needs
    /// this exact spelling.
    /// </summary>
    public const string KeepModifiedFilesOpenKey = "KeepModifiedfilesOpen";
    public const string DdlGeneratorKey = "DdlGenerator";
    public const string OperationRestoreKey = "OperationRestore";
    public const string OperationDataBackupKey = "OperationDataBackup";
    public const string OperationDataBackupReadDataKey = "OperationDataBackupReadData";
    public const string OperationDdlGenerateKey = "OperationDdlGenerate";
    public const string DdlWizardKey = "DdlWizard";
    public const string SqlFormattingWizardKey = "SqlFormattingWizard";
    public const string SchemaExportWizardKey = "SchemaExportWizard";
    public const string SchemaImportWizardKey = "SchemaImportWizard";
    public const string DataComparisonWizardKey = "DataComparisonWizard";
    public const string SchemaComparisonWizardKey = "SchemaComparisonWizard";
    public const string DataSynchronizationWizardKey = "DataSynchronizationWizard";
    public const string SchemaSynchronizationWizardKey = "SchemaSynchronizationWizard";
    public const string ProjectWizardKey = "ProjectWizard";
    public const string ExecuteScriptWizardKey = "ExecuteScriptWizard";
    /// <summary>
    /// Every page key starts with the text Page, and no other value in the class does, so a prefix
    /// test on it selects exactly these keys.
    /// </summary>
    public const string PageObjectSelectKey = "PageObjectSelect";
    public const string PageDdlOptionsKey = "PageDdlOptions";
    public const string PageProgressKey = "PageProgress";
    public const string PageFinishKey = "PageFinish";
    public const string PageDataComparisonConnectionsKey = "PageDataComparisonConnections";
    public const string PageDataComparisonMappingKey = "PageDataComparisonMapping";
    public const string PageDataComparisonOptionsKey = "PageDataComparisonOptions";
    public const string PageSchemaComparisonSourceTargetKey = "PageSchemaComparisonSourceTarget";
    public const string PageSchemaComparisonOptionsKey = "PageSchemaComparisonOptions";
    public const string PageSchemaComparisonMappingKey = "PageSchemaComparisonMapping";
    public const string PageSchemaComparisonObjectsFilterKey = "PageSchemaComparisonObjectsFilter";
    public const string PageDatabaseSynchronizationOutputKey = "PageDatabaseSynchronizationOutput";
    public const string PageDatabaseSynchronizationGeneralKey = "PageDatabaseSynchronizationGeneral";
    public const string PageDatabaseSynchronizationSummaryKey = "PageDatabaseSynchronizationSummary";
    public const string PageSchemaSynchronizationDependenciesKey = "PageSchemaSynchronizationDependencies";
    public const string PageProjectNameKey = "PageProjectName";
    public const string PageProjectImportKey = "PageProjectImport";
    public const string PageProjectOptionsKey = "PageProjectOptions";
    public const string PageSchemaConnectionKey = "PageSchemaConnection";
    public const string PageSchemaModeKey = "PageSchemaMode";
    public const string PageSchemaDataKey = "PageSchemaData";
    public const string PageChooseSourceKey = "PageChooseSource";
    public const string PageChooseItemsDirectoryKey = "PageChooseItemsDirectory";
    public const string PageChooseItemsFileKey = "PageChooseItemsFile";
    public const string PageExecuteScriptFileKey = "PageExecuteScriptFile";
    /// <summary>
    /// Kind values are stored as written, and several contain spaces, such as Table Data, Array
    /// Type and Materialized View Log.
    /// </summary>
    public const string FolderKind = "Folder";
    public const string ConstraintKind = "Constraint";
    public const string CheckConstraintKind = "CheckConstraint";
    public const string ColumnKind = "Column";
    public const string DatabaseKind = "Database";
    public const string ForeignKeyKind = "ForeignKey";
    public const string FunctionKind = "Function";
    public const string IndexKind = "Index";
    public const string ParameterKind = "Parameter";
    /// <summary>
    /// The value is Primary, without the Key suffix that the member name carries.
    /// </summary>
    public const string PrimaryKeyKind = "Primary";
    public const string ProcedureKind = "Procedure";
    public const string TableKind = "Table";
    public const string TableDataKind = "Table Data";
    public const string TriggerKind = "Trigger";
    public const string UdfKind = "Udf";
    public const string UdfFullKind = "UdfFull";
    public const string UniqueKeyKind = "UniqueKey";
    public const string ViewKind = "View";
    public const string UserKind = "User";
    public const string RoleKind = "Role";
    public const string ProfileKind = "Profile";
    public const string StatisticsKindKind = "Statistics";
    public const string InputParameterKind = "InputParameter";
    public const string OutputParameterKind = "OutputParameter";
    public const string ReturnValueKind = "ReturnValue";
    public const string DefaultKind = "Default";
    public const string FullTextCatalogKind = "FullTextCatalog";
    public const string StoredProcedureKind = "StoredProcedure";
    public const string UserDefinedTypeKind = "UserDefinedType";
    public const string AssemblyKind = "Assembly";
    public const string AsymmetricKeyKind = "AsymmetricKey";
    public const string CertificateKind = "Certificate";
    public const string ContractKind = "Contract";
    /// <summary>
    /// The value is written DDLTrigger, with capitals that differ from the member name.
    /// </summary>
    public const string DdlTriggerKind = "DDLTrigger";
    public const string EventNotificationKind = "EventNotification";
    public const string MessageTypeKind = "MessageType";
    public const string PartitionFunctionKind = "PartitionFunction";
    public const string PartitionSchemeKind = "PartitionScheme";
    public const string QueueKind = "Queue";
    public const string RouteKind = "Route";
    public const string ServiceKind = "Service";
    public const string RemoteServiceBindingKind = "RemoteServiceBinding";
    public const string SymmetricKeyKind = "SymmetricKey";
    public const string XmlSchemaCollectionKind = "XmlSchemaCollection";
    public const string FullTextStoplistKind = "FullTextStoplist";
    public const string ArrayTypeKind = "Array Type";
    public const string ClusterKind = "Cluster";
    public const string DependencyKind = "Dependency";
    public const string LibraryKind = "Library";
    public const string ContextKind = "Context";
    public const string EvaluationContextKind = "Evaluation Context";
    public const string RuleKind = "Rule";
    public const string RuleSetKind = "Rule Set";
    public const string UnknownKind = "Unknown";
    public const string TableTypeKind = "Table Type";
    public const string ObjectTypeKind = "Object Type";
    public const string TypeBodyKind = "Type Body";
    public const string PackageKind = "Package";
    public const string PackageBodyKind = "Package Body";
    public const string PartitionKind = "Partition";
    public const string SequenceKind = "Sequence";
    public const string SchemaKind = "Schema";
    public const string SynonymKind = "Synonym";
    public const string DatabaseLinkKind = "Database Link";
    public const string TablespaceKind = "Tablespace";
    public const string XmlSchemaKind = "XmlSchema";
    public const string ObjectTableKind = "Object Table";
    public const string OperatorKind = "Operator";
    public const string XmlTableKind = "Xml Table";
    public const string MaterializedViewKind = "Materialized View";
    public const string MaterializedViewLogKind = "Materialized View Log";
    public const string JobKind = "Job";
    public const string EventKind = "Event";
    /// <summary>
    /// These keys hold plural forms; UdfsKey is UDFs in capitals, while UdfKind is Udf.
    /// </summary>
    public const string TablesKey = "Tables";
    public const string ViewsKey = "Views";
    public const string ConstraintsKey = "Constraints";
    public const string ColumnsKey = "Columns";
    public const string IndexesKey = "Indexes";
    public const string ProceduresKey = "Procedures";
    public const string FunctionsKey = "Functions";
    public const string UdfsKey = "UDFs";
    public const string TriggersKey = "Triggers";
    public const string UsersKey = "Users";
    public const string RolesKey = "Roles";
    public const string ProfilesKey = "Profiles";
    public const string SubTypeKey = "SubType";
    public const string SecurityKey = "Security";
    public const string UserDataTypeKey = "UserDataType";
    public const string UserTableTypeKey = "UserTableType";
    public const string ClrTypeKey = "ClrType";
    /// <summary>
    /// Upper-case forms exist here for eight kinds only; the other kinds have no upper-case
    /// constant.
    /// </summary>
    public const string UpperTableKind = "TABLE";
    public const string UpperViewKind = "VIEW";
    public const string UpperProcedureKind = "PROCEDURE";
    public const string UpperFunctionKind = "FUNCTION";
    public const string UpperTriggerKind = "TRIGGER";
    public const string UpperUdfKind = "UDF";
    public const string UpperDatabaseKind = "DATABASE";
    public const string UpperEventKind = "EVENT";
    public const string PartitionInfoKey = "PartitionInfo";
    public const string PartitionColumnKey = "PartitionColumn";
    public const string SubPartitionColumnKey = "SubPartitionColumn";
    public const string TemplateKey = "Template";
    public const string IndexOrganizationInfoKey = "IndexOrganizationInfo";
    public const string IndexOrganizationStorageKey = "IndexOrganizationStorage";
    public const string ViewOptionsKey = "ViewOptions";
    public const string CommentKey = "Comment";
    /// <summary>
    /// Both values are upper case, and INVALID contains VALID as a substring, so a substring test
    /// for ValidStatus also matches InvalidStatus.
    /// </summary>
    public const string ValidStatus = "VALID";
    public const string InvalidStatus = "INVALID";
    /// <summary>
    /// The second int constant in the class, inlined into each use like DefaultTimeoutSeconds.
    /// </summary>
    public const int DefaultLimit = 200;
    /// <summary>
    /// Two more Supports keys appear near the top of the class, SupportsSystemViewKey and
    /// SupportsObjectSchemaNameFunctionKey, so a search for all of them must cover both places.
    /// </summary>
    public const string SupportsPartitioningKey = "SupportsPartitioning";
    public const string SupportsSparseKey = "SupportsSparse";
    public const string SupportsFilestreamKey = "SupportsFilestream";
    public const string SupportsPersistenceKey = "SupportsPersistence";
    public const string SupportsDataCompressionKey = "SupportsDataCompression";
    public const string SupportsPartitionColumnKey = "SupportsPartitionColumn";
    /// <summary>
    /// Guid cannot be a const, so these fields are static readonly and parsed from text during type
    /// initialization. A malformed literal would fail at that point rather than at compile time,
    /// and the class would then be unusable.
    /// </summary>
    public static readonly Guid FirstServiceGuid = new Guid("{EE080012-CD49-43C9-8C94-A8FAFAA1525E}");
    public static readonly Guid SecondServiceGuid = new Guid("{2991ACCE-39DD-4AD4-825A-30FFE1445E16}");
    public static readonly Guid ThirdServiceGuid = new Guid("{EDBF3794-EB06-4A96-BBED-0C5E40D51D38}");
    /// <summary>
    /// SqlLanguageService passes this to its base constructor, and MsSqlLexer.CreateRepository uses
    /// it as the repository key.
    /// </summary>
    public static readonly Guid LanguageServiceId = new Guid("{AA8AFE9C-7D62-4564-B477-C12E62E0F440}");
    /// <summary>
    /// Holds the same value as the Guid attribute on SqlLanguageService, whose Id property returns
    /// that attribute's GUID. Both texts have to be changed together for the two to stay equal.
    /// </summary>
    public static readonly Guid SqlLanguageServiceGuid = new Guid("{3E02AA62-F0E5-43bf-AE87-C70419725A15}");
}
