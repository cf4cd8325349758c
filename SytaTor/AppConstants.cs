/*
 * Holds the string keys, names, GUIDs and help topic strings shared across the application, and a
 * small resizable dialog for editing schema owner mappings. AppConstants and ComInterfaceIds are
 * static holders whose values are fixed when the program is compiled or when each type is first
 * used. HelpTopics builds its topic keys by joining a shared prefix to a dialog name and cannot be
 * created. MappingOwnersForm passes an ISchemaMapping to a MappingEditorControl, turns on its
 * Defaults button once the selection changes, and applies the edits only when OK is clicked, while
 * Cancel closes without applying them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell.Controls;
using Devart.Shell.Utils;
using Devart.SytaTor.MsSql;

/// <summary>
/// Code elsewhere matches these constants by their exact text, so renaming a member is harmless but
/// changing a value changes every lookup, comparison or key built from it.
/// </summary>
internal static class AppConstants {
	#region Constants
	
	public const string Databases = "Databases";
	public const string SupportsSystemView = "SupportsSystemView";
	/// <summary>
	/// Unlike its neighbours, the value carries a dotted prefix before the member name, so a lookup
	/// has to use this constant rather than the bare name text.
	/// </summary>
	public const string SupportsObjectSchemaNameFunction = "SqlConstants.SupportsObjectSchemaNameFunction";
	public const string ConstraintColumn = "ConstraintColumn";
	public const string IndexColumn = "IndexColumn";
	public const string StatisticsColumns = "StatisticsColumns";
	public const string Source = "Source";
	public const string TriggerSource = "TriggerSource";
	public const string ConstraintDetails = "ConstraintDetails";
	public const string IndexConstraint = "IndexConstraint";
	public const string IndexPartition = "IndexPartition";
	public const string TablePartition = "TablePartition";
	public const string Collation = "Collation";
	public const int ProductVersionCode = 560;

	public const string BarManager = "BarManager";
	/// <summary>
	/// Holds the window message name as text, not the numeric message value, so it can only serve
	/// as a string key.
	/// </summary>
	public const string WmSysColorChange = "WM_SYSCOLORCHANGE";
	/// <summary>
	/// Each folder constant ends with a backslash (written as the escaped \\), so appending a name
	/// to it gives a nested path without adding a separator.
	/// </summary>
	public const string DialogsFolder = "Dialogs\\";
	public const string FoldersFolder = "Folders\\";
	public const string MruListsFolder = "MRU Lists\\";
	public const string WindowsFolder = "Windows\\";
	public const string ToolWindowsFolder = "Tool Windows\\";
	public const string UserSettings = "UserSettings";
	public const string WizardsFolder = "Wizards\\";
	public const string ErrorList = "Error List";
	public const string Options = "Options";
	public const string MainForm = "MainForm";
	public const string SmallIcons = "SmallIcons";
	public const string SelectedGroup = "SelectedGroup";
	public const string Documents = "Documents";
	public const string GroupObjects = "GroupObjects";
	public const string NameKey = "Name";
	public const string RecentFiles = "Recent Files";
	public const string TxtExtension = ".txt";
	public const string XmlExtension = ".xml";

	public const string Misc = "Misc";
	public const string Shortcuts = "Shortcuts";
	public const string ToolbarCustomization = "ToolbarCustomization";
	public const string WindowLayouts = "WindowLayouts";
	public const string WizardsSection = "Wizards";
	public const string General = "General";
	public const string Text = "Text";
	public const string Design = "Design";
	public const string Pooling = "Pooling";
	public const string Password = "Password";
	public const string ConnectMode = "Connect Mode";
	public const string ConnectionTimeout = "Connection Timeout";
	public const string Unicode = "Unicode";
	public const string InSingleConnectionMode = "InSingleConnectionMode";
	/// <summary>
	/// Both GUIDs are kept as brace-wrapped text rather than parsed Guid values and differ only in
	/// their final characters, so comparing them means comparing the whole string.
	/// </summary>
	public const string ConnectionGuid = "{5A187EF9-D2FB-4B56-863A-C23A24D086AA}";
	public const string ConnectionGuidAlt = "{5A187EF9-D2FB-4B56-863A-C23A24D086BB}";
	public const string FusionProductName = "sytaTor Fusion";
	public const string SearchMode = "SearchMode";
	public const string LastSearchedObject = "LastSearchedObject";
	public const string LastSearchedData = "LastSearchedData";
	public const string Plan = "Plan";
	public const string Compare = "Compare";
	public const string Tree = "Tree";
	public const string TextResult = "TextResult";

	public const int DefaultTimeoutSeconds = 60;

	public const string EventMonitorGuid = "{33AF1542-2A3D-4687-BD6E-3BD5DAE9066D}";

	//Wizards
	public const string EventMonitorFolder =	"Event Monitor\\";
	/// <summary>
	/// These wizard folders follow the same trailing-backslash rule as the folders above, so they
	/// can be prefixed directly to a setting name.
	/// </summary>
	public const string SessionManagerFolder = "Session Manager\\";
	public const string SecurityManagerFolder = "Security Manager\\";
	public const string SchemaExportWizardFolder =	"Schema Export Wizard\\";
	public const string RecentHosts = "Recent Hosts";


	#region Services

	/// <summary>
	/// Service keys: each value equals its member name, except ParametersEditorKey, whose value
	/// drops the Key suffix.
	/// </summary>
	public const string AdoNetProviderSupport = "AdoNetProviderSupport";
    public const string ComponentBuilder = "ComponentBuilder";
    public const string ConnectionString = "ConnectionString";
    public const string DataConnectionEditor = "DataConnectionEditor";
    public const string DataConnectionPromptDialog = "DataConnectionPromptDialog";
    public const string DataComparison = "DataComparison";
    public const string DmlGenerator = "DmlGenerator";
    public const string DmlGeneratorHelper = "DmlGeneratorHelper";
    public const string DataConnectionSupport = "DataConnectionSupport";
    public const string DbObjectDescriber = "DbObjectDescriber";
    public const string DbScript = "DbScript";
    public const string ObjectComparer = "ObjectComparer";
    public const string SynchronizationHelper = "SynchronizationHelper";
    public const string DbObjectPrivilegesHierarchy = "DbObjectPrivilegesHierarchy";
    public const string DbToolsService = "DbToolsService";
    public const string DirectSupport = "DirectSupport";
    public const string ExecutionPlan = "ExecutionPlan";
    public const string Factory = "Factory";
    public const string LanguageService = "LanguageService";
    public const string ObjectEditorFactory = "ObjectEditorFactory";
    public const string ObjectFindProvider = "ObjectFindProvider";
    public const string Operators = "Operators";
    public const string ParametersEditorKey = "ParametersEditor";
    public const string ProductInfo = "ProductInfo";
    public const string ProviderName = "ProviderName";
    public const string SchemaComparison = "SchemaComparison";
    public const string SchemaObjectNameConverter = "SchemaObjectNameConverter";
    public const string TypesCompatibility = "TypesCompatibility";
    public const string SchemaSynchronizationHelper = "SchemaSynchronizationHelper";
    public const string SecurityManager = "SecurityManager";
    public const string SessionManager = "SessionManager";
    public const string SqlExecutor = "SqlExecutor";
    public const string SqlFunctions = "SqlFunctions";
    public const string SqlGenerator = "SqlGenerator";
    public const string WizardFactory = "WizardFactory";

	#endregion

	#region Controls

	public const string PartitionControl = "PartitionControl";

	#endregion

	#region Editors

	public const string MySqlScript = "MySqlScript";

	#endregion

	#region Forms

	public const string SchemaComparisonForm = "SchemaComparisonForm";

	#endregion

	#region Settings

	/// <summary>
	/// The four synchronization strategy keys split data and schema, each with a file and a direct
	/// variant, so a caller picks one of four by combining both choices.
	/// </summary>
	public const string ScriptSeparator = "ScriptSeparator";
	public const string DataFileSynchronizationStrategy = "DataFileSynchronizationStrategy";
	public const string DataDirectSynchronizationStrategy = "DataDirectSynchronizationStrategy";
	public const string SchemaFileSynchronizationStrategy = "SchemaFileSynchronizationStrategy";
	public const string SchemaDirectSynchronizationStrategy = "SchemaDirectSynchronizationStrategy";
    public const string SqlType = "SqlType";

	#endregion

	//Project
	public const string ExternalConnection = "ExternalConnection";
	/// <summary>
	/// Project keys are plain names, and each value equals its member name.
	/// </summary>
	public const string IgnoreAllErrors = "IgnoreAllErrors";
	public const string PutSqlToOutput = "PutSqlToOutput";
	public const string ShowErrorMessages = "ShowErrorMessages";
	public const string Verbose = "Verbose";
	public const string ScriptCommentGeneral = "ScriptCommentGeneral";
	public const string ScriptCommentCreateObject = "ScriptCommentCreateObject";
	public const string ScriptCommentDropping = "ScriptCommentDropping";
    public const string SourceDataConnectionSupport = "SourceDataConnectionSupport";
    public const string TargetDataConnectionSupport = "TargetDataConnectionSupport";
    public const string SourceSchema = "SourceSchema";
    public const string TargetSchema = "TargetSchema";

	//Editors
	public const string SqlEditor = "SqlEditor";

	#region OptionCategorySqlEditor

	//Categories names
	public const string NewLines     = "NewLines";
	public const string Indentation	 = "Indentation";
	public const string Spacing		 = "Spacing";
	public const string Wrapping     = "Wrapping";

	public const string ProjectBuildPropertyPage = "ProjectBuildPropertyPage";
	public const string ProjectDatabasePropertyPage = "ProjectDatabasePropertyPage";
	public const string ProjectBuildOrderPropertyPage = "ProjectBuildOrderPropertyPage";
	public const string ProjectFile = "ProjectFile";
	public const string ProjectFolder = "ProjectFolder";
	public const string ConnectionItem = "ConnectionItem";
	public const string ServerVersion = "ServerVersion";
	public const string FullName = "FullName";
	public const string Delimiter = "Delimiter";
	public const string StringColumnTypes = "StringColumnTypes";
	public const string DateTimeColumnTypes = "DateTimeColumnTypes";

	// Category string tags
	public const string OptionCategoryInsertReplaceClauses				= "OptionCategoryInsertReplaceClauses[4]";
	/// <summary>
	/// Each tag ends with a bracketed integer that is part of the value, so matching must include
	/// the suffix. The integers repeat across tags ([0] for SqlStatements and DeclarationSpacing,
	/// [1] for Code, RoutineSpacing and SqlStatmentsWrap), so the suffix alone does not identify a
	/// tag.
	/// </summary>
	public const string OptionCategorySelectClauses						= "OptionCategorySelectClauses[3]";
	public const string OptionCategoryUpdateDeleteClauses				= "OptionCategoryUpdateDeleteClauses[5]";
	public const string OptionCategoryNewlinesCode						= "OptionCategoryNewlinesCode[6]";
	public const string OptionCategoryGrantRevokeClauses		        = "OptionCategoryGrantRevokeClauses[7]";
	public const string OptionCategoryEmptyLines						= "OptionCategoryEmptyLines[10]";
	public const string OptionCategorySqlStatements						= "OptionCategorySqlStatements[0]";
	public const string OptionCategoryCode								= "OptionCategoryCode[1]";
	public const string OptionCategoryDeclarationSpacing				= "OptionCategoryDeclarationSpacing[0]";
	public const string OptionCategoryRoutineSpacing					= "OptionCategoryRoutineSpacing[1]";
	public const string OptionCategoryDelimetersSpacing					= "OptionCategoryDelimetersSpacing[2]";
	public const string OptionCategorySqlStatmentsWrap					= "OptionCategorySqlStatmentsWrap[1]";
	public const string OptionCategoryParamDeclWrap						= "OptionCategoryParamDeclWrap[2]";

	#region Options enum converters
	/// <summary>
	/// Each list holds option names separated by a single backslash, four for clause styles and
	/// three in each of the other lists, so splitting on '\\' returns them in the order written
	/// here.
	/// </summary>
	public const string ClauseIndentStyleList = "ClauseIndentStyleNone\\ClauseIndentStyleNormal\\ClauseIndentStyleDynamic\\ClauseIndentStyleAtOffset";

	public const string LabelIndentStyleList = "LabelIndentStyleLeftMost\\LabelIndentStyleShiftLeft\\LabelIndentStyleNormal";

	public const string VariableIndentStyleList = "VariableIndentStyleCompact\\VariableIndentStyleDynamic\\VariableIndentStyleAtOffset";

	public const string ParameterIndentStyleList = "ParameterIndentStyleCompact\\ParameterIndentStyleDynamic\\ParameterIndentStyleAtOffset";

	public const string OperatorSpacingModeList = "OperatorSpacingModeInsert\\OperatorSpacingModeIgnore\\OperatorSpacingModeTrim";

	public const string StackModeList = "StackModeNone\\StackModeStack\\StackModeOnOverflow";

	/// <summary>
	/// Each pair joins an AtOffset entry that also appears in the matching style list above with a
	/// second setting name. For example, ClauseIndentStyleAtOffset is the last of the four
	/// ClauseIndentStyleList entries and is paired here with AlignClauseContentAtOffset.
	/// </summary>
	public const string ClauseIndentOffsetPair = "ClauseIndentStyleAtOffset\\AlignClauseContentAtOffset";

	public const string VariableIndentOffsetPair = "VariableIndentStyleAtOffset\\VariableIndentationOffset";

	public const string ParameterIndentOffsetPair = "ParameterIndentStyleAtOffset\\AlignIndentationOffset";
	#endregion

	#endregion
	
	//Services
	
	#region ConnectionSupport
	
	public const string ConnectionSupport = "ConnectionSupport";
	
	#endregion

	#region ObjectSelectWizardSupport
	
	/// <summary>
	/// Keys for the object-select wizard support; each value equals its member name.
	/// </summary>
	public const string InitialObject = "InitialObject";
	public const string SelectedObjects = "SelectedObjects";
	public const string AllowShowAll = "AllowShowAll";
	public const string OptionGroup = "OptionGroup";
	public const string StructureHierarchy = "StructureHierarchy";
	public const string ShowSecurity = "ShowSecurity";
    public const string SchemaType = "SchemaType";

	#endregion

	#region SchemaOptionGroupSupport
	
	/// <summary>
	/// TableDataOption is the one key in this group whose value, TableData, differs from its member
	/// name.
	/// </summary>
	public const string Caption = "Caption";
	public const string DdlOptionGroup = "DdlOptionGroup";
	public const string DataOnly = "DataOnly";
	public const string TableDataOption = "TableData";
	public const string QuickExport = "QuickExport";
	public const string WizardPropertyAllowAppendTimestamp = "WizardPropertyAllowAppendTimestamp";

	#endregion

	#region CvsSupport
	
	public const string ProjectPath = "ProjectPath";
	public const string SourceIsFiles = "SourceIsFiles";
	public const string IncludeSubFolders = "IncludeSubFolders";
	public const string SelectedItems = "SelectedItems";
	public const string FileMask = "FileMask";
	/// <summary>
	/// The value spells files in lower case, unlike the member name, so a case-sensitive comparison
	/// only matches this exact spelling.
	/// </summary>
	public const string KeepModifiedFilesOpen = "KeepModifiedfilesOpen";

	#endregion

	//Wizards
	#region Wizards

	#region WizardOperations

	public const string DdlGenerator = "DdlGenerator";
	/// <summary>
	/// DdlGenerator, above, is a plain component name, while the Operation entries name the
	/// individual wizard operations.
	/// </summary>
	public const string OperationRestore = "OperationRestore";
	public const string OperationDataBackup = "OperationDataBackup";
	public const string OperationDataBackupReadData = "OperationDataBackupReadData";
	public const string OperationDdlGenerate = "OperationDdlGenerate";

	#endregion
	#region Wizards IDs

    /// <summary>
    /// Wizard IDs equal their member names, so the ID text and the constant name can be read
    /// interchangeably.
    /// </summary>
    public const string DdlWizard = "DdlWizard";
    public const string SqlFormattingWizard = "SqlFormattingWizard";
    public const string SchemaExportWizard = "SchemaExportWizard";
    public const string SchemaImportWizard = "SchemaImportWizard";
    public const string DataComparisonWizard = "DataComparisonWizard";
    public const string SchemaComparisonWizard = "SchemaComparisonWizard";
    public const string DataSynchronizationWizard = "DataSynchronizationWizard";
    public const string SchemaSynchronizationWizard = "SchemaSynchronizationWizard";
    public const string ProjectWizard = "ProjectWizard";
    public const string ExecuteScriptWizard = "ExecuteScriptWizard";

	#endregion
	#region Pages
	
	/// <summary>
	/// Page keys; the first four are the general pages, and the groups after them belong to the
	/// data comparison, schema comparison, synchronization, project and schema import/export flows.
	/// </summary>
	public const string PageObjectSelect = "PageObjectSelect";
	public const string PageDdlOptions = "PageDdlOptions";	
	public const string PageProgress = "PageProgress";
	public const string PageFinish = "PageFinish";

	public const string PageDataComparisonConnections = "PageDataComparisonConnections";
	public const string PageDataComparisonMapping = "PageDataComparisonMapping";
	public const string PageDataComparisonOptions = "PageDataComparisonOptions";

	public const string PageSchemaComparisonSourceTarget = "PageSchemaComparisonSourceTarget";
	public const string PageSchemaComparisonOptions = "PageSchemaComparisonOptions";
	public const string PageSchemaComparisonMapping = "PageSchemaComparisonMapping";
	public const string PageSchemaComparisonObjectsFilter = "PageSchemaComparisonObjectsFilter";

	public const string PageDatabaseSynchronizationOutput = "PageDatabaseSynchronizationOutput";
	public const string PageDatabaseSynchronizationGeneral = "PageDatabaseSynchronizationGeneral";
	public const string PageDatabaseSynchronizationSummary = "PageDatabaseSynchronizationSummary";

	public const string PageSchemaSynchronizationDependencies = "PageSchemaSynchronizationDependencies";

	public const string PageProjectName = "PageProjectName";
    public const string PageProjectImport = "PageProjectImport";
	public const string PageProjectOptions = "PageProjectOptions";

	public const string PageSchemaConnection = "PageSchemaConnection";
	public const string PageSchemaMode= "PageSchemaMode";
    public const string PageSchemaData = "PageSchemaData";
	public const string PageChooseSource = "PageChooseSource";
	public const string PageChooseItemsDirectory = "PageChooseItemsDirectory";
	public const string PageChooseItemsFile = "PageChooseItemsFile";
	public const string PageExecuteScriptFile = "PageExecuteScriptFile";
	
	#endregion
	#endregion

	#region SchemaType Strings

	/// <summary>
	/// Schema type strings mix compact PascalCase values with values that contain spaces, such as
	/// Table Data or Array Type, so code comparing them must keep the space.
	/// </summary>
	public const string Folder = "Folder";
	public const string Constraint = "Constraint";
	public const string CheckConstraint = "CheckConstraint";
	public const string Column = "Column";
	public const string Database = "Database";
	public const string ForeignKey = "ForeignKey";
	public const string Function = "Function";
	public const string Index = "Index";
	public const string Parameter = "Parameter";
	public const string Primary = "Primary";
	public const string Procedure = "Procedure";
	public const string Table = "Table";
	/// <summary>
	/// Its value is the two-word Table Data, not the member name.
	/// </summary>
	public const string TableDataType = "Table Data";
	public const string Trigger = "Trigger";
	public const string Udf = "Udf";
	public const string UdfFull = "UdfFull";
	public const string UniqueKey = "UniqueKey";
	public const string View = "View";
	public const string User = "User";
	public const string Role = "Role";
	public const string Profile = "Profile";
	public const string Statistics = "Statistics";
	public const string InputParameter = "InputParameter";
	public const string OutputParameter = "OutputParameter";
	public const string ReturnValue = "ReturnValue";
	public const string Default = "Default";

    public const string FullTextCatalog = "FullTextCatalog";
    public const string StoredProcedure = "StoredProcedure";
    public const string UserDefinedType = "UserDefinedType";
    public const string Assembly = "Assembly";
    public const string AsymmetricKey = "AsymmetricKey";
    public const string Certificate = "Certificate";
    public const string Contract = "Contract";
    /// <summary>
    /// The value uses an upper-case DDL, unlike the member name, so a case-sensitive match must use
    /// this exact casing.
    /// </summary>
    public const string DdlTrigger = "DDLTrigger";
    public const string EventNotification = "EventNotification";
    public const string MessageType = "MessageType";
    public const string PartitionFunction = "PartitionFunction";
    public const string PartitionScheme = "PartitionScheme";
    public const string Queue = "Queue";
    public const string Route = "Route";
    public const string Service = "Service";
    public const string RemoteServiceBinding = "RemoteServiceBinding";
    public const string SymmetricKey = "SymmetricKey";
    public const string XmlSchemaCollection = "XmlSchemaCollection";
    public const string FullTextStoplist = "FullTextStoplist";

    public const string ArrayType = "Array Type";
    public const string Cluster = "Cluster";
    public const string Dependency = "Dependency";
    public const string Library = "Library";
    public const string Context = "Context";
    public const string EvaluationContext = "Evaluation Context";
    public const string Rule = "Rule";
    public const string RuleSet = "Rule Set";

    public const string Unknown = "Unknown";

    public const string TableType = "Table Type";
    public const string ObjectType = "Object Type";
    public const string TypeBody = "Type Body";
    public const string Package = "Package";
    public const string PackageBody = "Package Body";
    public const string Partition = "Partition";
    public const string Sequence = "Sequence";
    public const string Schema = "Schema";
    public const string Synonym = "Synonym";
    public const string DatabaseLink = "Database Link";
    public const string Tablespace = "Tablespace";
    public const string XmlSchema = "XmlSchema";
    public const string ObjectTable = "Object Table";
    public const string Operator = "Operator";
    public const string XmlTable = "Xml Table";
    public const string MaterializedView = "Materialized View";
    public const string MaterializedViewLog = "Materialized View Log";
    
    public const string Job = "Job";
    public const string Event = "Event";
	
	#endregion

	#region DbObjects

	#region Grouping names

	/// <summary>
	/// Grouping names are the plural forms of the singular type strings above. Udfs is the one
	/// whose casing differs from its member name.
	/// </summary>
	public const string Tables = "Tables";
	public const string Views = "Views";
	public const string Constraints = "Constraints";
	public const string Columns = "Columns";
	public const string Indexes = "Indexes";
	public const string Procedures = "Procedures";
	public const string Functions = "Functions";
	public const string Udfs = "UDFs";
	public const string Triggers = "Triggers";
	public const string Users = "Users";
	public const string Roles = "Roles";
	public const string Profiles = "Profiles";
    public const string SubType = "SubType";
	public const string Security = "Security";
	public const string UserDataType = "UserDataType";
	public const string UserTableType = "UserTableType";
	public const string ClrType = "ClrType";
	
	#endregion

	#endregion

	#region ObjectSearch wizard

	/// <summary>
	/// Upper-case forms of object kinds, kept apart from the mixed-case type strings above, since a
	/// case-sensitive comparison would not match one against the other.
	/// </summary>
	public const string TableUpper = "TABLE";
	public const string ViewUpper = "VIEW";
	public const string ProcedureUpper = "PROCEDURE";
	public const string FunctionUpper = "FUNCTION";
	public const string TriggerUpper = "TRIGGER";
	public const string UdfUpper = "UDF";
	public const string DatabaseUpper = "DATABASE";
	public const string EventUpper = "EVENT";

	#endregion

	#region Table dialog

	/// <summary>
	/// Keys for the table dialog's partition and index organization settings.
	/// </summary>
	public const string PartitionInfo        = "PartitionInfo";
	public const string PartitionColumn      = "PartitionColumn";
	public const string SubPartitionColumn	 = "SubPartitionColumn";
	public const string Template			 = "Template";
	public const string IndexOrganizationInfo= "IndexOrganizationInfo";
	public const string IndexOrganizationStorage = "IndexOrganizationStorage";

	#endregion // Table dialog

	public const string ViewOptions = "ViewOptions";
	public const string Comment     = "Comment";

	/// <summary>
	/// Status strings are upper case, so a case-sensitive comparison against mixed-case text will
	/// not match.
	/// </summary>
	public const string Valid	   = "VALID";
	public const string Invalid	   = "INVALID";

	public const int	MaxItemCount	= 200;

	/// <summary>
	/// Capability flag keys, alongside SupportsSystemView near the top of the class; each value
	/// equals its member name.
	/// </summary>
	public const string SupportsPartitioning = "SupportsPartitioning";
	public const string SupportsSparse = "SupportsSparse";
	public const string SupportsFilestream = "SupportsFilestream";
	public const string SupportsPersistence = "SupportsPersistence";
	public const string SupportsDataCompression = "SupportsDataCompression";
	public const string SupportsPartitionColumn = "SupportsPartitionColumn";
	#endregion
	#region Fields

	/// <summary>
	/// Guid cannot be a const, so these are static readonly values parsed once during type
	/// initialization. A malformed string would throw there and make the whole class unusable on
	/// its first access.
	/// </summary>
	public static readonly Guid ServiceClassId = Guid.Parse("{EE080012-CD49-43C9-8C94-A8FAFAA1525E}");
    public static readonly Guid EditorFactoryId = Guid.Parse("{2991ACCE-39DD-4AD4-825A-30FFE1445E16}");
    public static readonly Guid PropertyPageId = Guid.Parse("{EDBF3794-EB06-4A96-BBED-0C5E40D51D38}");
    public static readonly Guid TrialProductId = Guid.Parse("{AA8AFE9C-7D62-4564-B477-C12E62E0F440}");
    public static readonly Guid WizardClassId = Guid.Parse("{3E02AA62-F0E5-43bf-AE87-C70419725A15}");
    /// <summary>
    /// This one is written without braces. Guid.Parse accepts both forms and gives the same value
    /// either way.
    /// </summary>
    public static readonly Guid CommandSetId = Guid.Parse("011FC400-086D-48E2-A9C1-C015EA7FD660");

	/// <summary>
	/// Nine characters that Windows rejects in file names: both slashes, the pipe, colon,
	/// wildcards, double quote and angle brackets. Control characters, which
	/// Path.GetInvalidFileNameChars also returns, are not in this array.
	/// </summary>
	public static readonly char[] InvalidFileNameChars = { '\\', '|', '/', ':', '*', '?', '\"', '<', '>' };
	#endregion
}
/// <summary>
/// Seven fixed GUIDs parsed once, the first time the type is used. As with the fields above, a
/// parse failure would surface as a type initialization error.
/// </summary>
internal static class ComInterfaceIds {
    public static readonly Guid ServiceGuidOne = Guid.Parse("{22FAD0BA-CC6D-49EE-9C0C-0A12BA977E93}");
    public static readonly Guid ServiceGuidTwo = Guid.Parse("{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}");
    public static readonly Guid ServiceGuidThree = Guid.Parse("{25F7E850-FFA1-11D0-B63F-00A0C922E851}");
    public static readonly Guid ServiceGuidFour = Guid.Parse("{EEFA5220-E298-11D0-8F78-00A0C9110057}");
    public static readonly Guid ServiceGuidFive = Guid.Parse("{D78612C7-9962-4B83-95D9-268046DAD23A}");
    public static readonly Guid ServiceGuidSix = Guid.Parse("{6B756468-B215-4468-8EEC-53A50F1E4FED}");
    public static readonly Guid ServiceGuidSeven = Guid.Parse("{EE938E4B-A05F-41CE-AA85-35B9636AD8C5}");
}
#region Integration
/// <summary>
/// Topic keys are compile-time constants, since const strings joined with + fold into one literal.
/// </summary>
internal sealed class HelpTopics {
		#region Constants

	//Dialogs
    private const string UserDialogs = "Devart.SytaTor.MsSql.";
    /// <summary>
    /// The first four topics write out the same text as the private prefix in full instead of
    /// concatenating it, so they produce the same prefix + name shape as the rest.
    /// </summary>
    public const string ConnectionEditorTopic = "Devart.SytaTor.MsSql.ConnectionEditor";
    public const string ConnectionPromptTopic = "Devart.SytaTor.MsSql.ConnectionPrompt";
    public const string ServerBrowseDialogTopic = "Devart.SytaTor.MsSql.ServerBrowseDialog";
    public const string ParametersEditorTopic = "Devart.SytaTor.MsSql.ParametersEditor";
	/// <summary>
	/// Returned by MappingOwnersForm.HelpKeyword, so renaming the value changes which help topic
	/// that dialog opens.
	/// </summary>
	public const string MappingOwnersFormTopic				= UserDialogs + "MappingOwnersForm";
    
    //Start Page
    public const string StartPageIntroductionTopic = UserDialogs + "StartPageIntroduction";
    public const string  StartPageWhatsNewTopic = UserDialogs + "StartPageWhatsNew";
    public const string  StartPageSqlEditorFeaturesTopic = UserDialogs + "StartPageSqlEditorFeatures";
    public const string  StartPageCreatingAndExecutingSqlTopic = UserDialogs + "StartPageCreatingAndExecutingSQL";
    /// <summary>
    /// The value's spelling differs from the member name, and the value is what any help lookup
    /// receives.
    /// </summary>
    public const string  StartPageDebuggingScriptsAndProcsTopic = UserDialogs + "StartPageDebugginScriptsAndProcs";
    public const string  StartPageWorkingWithSchemaObjectsTopic = UserDialogs + "StartPageWorkingWithSchemaObjects";
    public const string  StartPageManagingDatabaseProjectsTopic = UserDialogs + "StartPageManagingDatabaseProjects";
    public const string  StartPagePerformingAdminTasksTopic = UserDialogs + "StartPagePerformingAdminTasks";
	#endregion

    /// <summary>
    /// The private constructor means no instance can be created; only the constants are used.
    /// </summary>
    private HelpTopics() {
    }
}

#endregion
/// <summary>
/// The dialog owns no mapping state of its own and leaves all reading, resetting and applying to
/// the MappingEditorControl.
/// </summary>
internal class MappingOwnersForm : SizeableDialog {
    private MappingEditorControl mappingEditor; 
    private System.Windows.Forms.Button btDefaults;
    private System.Windows.Forms.Button btOk;
    private System.Windows.Forms.Button btCancel;
	
    /// <summary>
    /// The order matters: InitializeComponent creates the editor and buttons, so localization and
    /// mappingEditor.Initialize would fail on null fields if called first. RefreshView comes last
    /// so the view reflects the mapping just loaded.
    /// </summary>
    internal MappingOwnersForm( ISchemaMapping mapping ) {
        InitializeComponent();
        InitializeLocalization();
        mappingEditor.Initialize( mapping );
        LayoutInfo = Devart.Shell.Utils.LayoutInfo.Both;
        mappingEditor.RefreshView();
    }
    
    /// <summary>
    /// Only forwards to the base. The editor and buttons are in Controls, and a disposed form
    /// disposes its child controls, so they need no separate disposal.
    /// </summary>
    protected override void Dispose( bool disposing ) {
        base.Dispose( disposing );
    }

    /// <summary>
    /// Supplies the key shared through HelpTopics, used with HelpButton set to true in
    /// InitializeComponent.
    /// </summary>
    protected override string HelpKeyword { 
        get {
            return  HelpTopics.MappingOwnersFormTopic;
        }
    }

    /// <summary>
    /// The editor is anchored on all four sides so it grows with the form, and the buttons stay
    /// pinned to the bottom edge. MinimumSize equals the starting Size (355 by 356), so the dialog
    /// can grow but not shrink below its first size. Defaults starts disabled. OK and Cancel carry
    /// DialogResult values and are also the Accept and Cancel buttons, so Enter and Esc close the
    /// dialog the same way a click does. Only OK has a Click handler, so only that path applies the
    /// mapping.
    /// </summary>
    private void InitializeComponent() {
        this.mappingEditor = new MappingEditorControl();
        this.btDefaults = new System.Windows.Forms.Button();
        this.btOk = new System.Windows.Forms.Button();
        this.btCancel = new System.Windows.Forms.Button();
        this.SuspendLayout();
        this.mappingEditor.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
        this.mappingEditor.Location = new System.Drawing.Point(8, 8);
        this.mappingEditor.Size = new System.Drawing.Size(347, 273);
        this.mappingEditor.TabIndex = 0;
        this.mappingEditor.SelectedIndexChange += new EventHandler(OnMappingSelectedIndexChange);
// 
// btDefaults
//
        this.btDefaults.Anchor = AnchorStyles.Bottom|AnchorStyles.Left;
        this.btDefaults.Location = new System.Drawing.Point(8, 289);
        this.btDefaults.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btDefaults.Enabled = false;
        this.btDefaults.Name = "btDefaults";
        this.btDefaults.Size = new System.Drawing.Size(75, 25);
        this.btDefaults.TabIndex = 1;
        this.btDefaults.Click += new System.EventHandler(OnDefaultsClick);
// 
// btOk
//
        this.btOk.Anchor = AnchorStyles.Bottom|AnchorStyles.Right;
        this.btOk.Location = new System.Drawing.Point(180, 289);
        this.btOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btOk.Name = "btOk";
        this.btOk.Size = new System.Drawing.Size(75, 25);
        this.btOk.TabIndex = 2;
        this.btOk.DialogResult = DialogResult.OK;
        this.btOk.Click += new System.EventHandler(OnOkClick);
// 
// btCancel
//
        this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btCancel.Location = new System.Drawing.Point(264, 289);
        this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btCancel.DialogResult = DialogResult.Cancel;
        this.btCancel.Name = "btCancel";
        this.btCancel.Size = new System.Drawing.Size(75, 25);
        this.btCancel.AutoSize = false;
        this.btCancel.TabIndex = 3;
// 
// MappingOwnerForm
//
        this.AcceptButton = this.btOk;
        this.CancelButton = this.btCancel;
        this.ClientSize = new System.Drawing.Size(347, 326);
        this.Controls.AddRange(new System.Windows.Forms.Control[] { this.mappingEditor, this.btOk, this.btCancel, this.btDefaults });
        this.HelpButton = true;
        this.Size = new System.Drawing.Size(355, 356);
		this.MinimumSize = new Size(355, 356);
        this.Name = "MappingOwnerForm";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    /// <summary>
    /// Button and title texts come from resource strings, so this must run after
    /// InitializeComponent has created the buttons.
    /// </summary>
    private void InitializeLocalization() {
        this.btDefaults.Text = SqlCompareRes.MappingOwnersForm_btDefaultsText;
        this.btOk.Text = SqlCompareRes.MappingOwnersForm_btOkText;
        this.btCancel.Text = SqlCompareRes.MappingOwnersForm_btCancelText;
        this.Text = SqlCompareRes.MappingOwnersForm_Text;
    }
        
	/// <summary>
	/// Any selection change enables Defaults, even a change that leaves the mapping as it was.
	/// </summary>
	private void OnMappingSelectedIndexChange(object sender, System.EventArgs e) {
		btDefaults.Enabled = true;
	}

	/// <summary>
	/// Disabling the button again after the reset means Defaults stays off until the next selection
	/// change.
	/// </summary>
	private void OnDefaultsClick(object sender, System.EventArgs e) {
        mappingEditor.ResetDefaults();
		btDefaults.Enabled = false;
	}

    /// <summary>
    /// Runs before the modal dialog closes with OK, so the edits are written to the mapping first.
    /// Cancel has no handler and leaves the mapping unchanged.
    /// </summary>
    private void OnOkClick(object sender, System.EventArgs e) {
        mappingEditor.ApplyMapping();
    }
}
