/*
 * Collects option names as compile-time string constants, each spelled exactly like its
 * identifier, so code can name an option key by symbol instead of repeating a literal. There are
 * two blocks. The ParserInterface block is mostly Ignore* names. The Language Features block
 * groups its names by prefix: casing, Smart*, brace placement, NewLines*, EmptyLines*,
 * indentation, spacing and list wrapping. The class has no state and no logic, and because it is
 * internal, only its own assembly can use it.
 */
using Devart.SytaTor.LanguageService;


/// <summary>
/// Static and internal, so it is never instantiated. Because every member is const, each value is
/// compiled into the code that uses it rather than read at run time.
/// </summary>
internal static class SqlOptionNames
{
    /* ParserInterface */
    public const string AlterAssemblyDropCreate = "AlterAssemblyDropCreate";
    /// <summary>
    /// The string value, not the identifier, is the key that callers see, so editing a value
    /// changes the key, while renaming only the identifier does not.
    /// </summary>
    public const string CompareCertificatesKeys = "CompareCertificatesKeys";
    public const string ForceColumnOrder = "ForceColumnOrder";
    /// <summary>
    /// This block is in alphabetical order. C# rejects duplicate identifiers but not duplicate
    /// values, so keeping the order makes a repeated value easier to spot.
    /// </summary>
    public const string IgnoreCase = "IgnoreCase";
    public const string IgnoreCheckConstraints = "IgnoreCheckConstraints";
    public const string IgnoreCollations = "IgnoreCollations";
    public const string IgnoreComments = "IgnoreComments";
    public const string IgnoreDefaultConstraints = "IgnoreDefaultConstraints";
    public const string IgnoreExtendedProperties = "IgnoreExtendedProperties";
    public const string IgnoreFilegroupsPartitionSchemes = "IgnoreFilegroupsPartitionSchemes";
    public const string IgnoreForeignKeys = "IgnoreForeignKeys";
    public const string IgnoreIdentitySeedIncrementValues = "IgnoreIdentitySeedIncrementValues";
    public const string IgnoreIndexes = "IgnoreIndexes";
    public const string IgnorePermissions = "IgnorePermissions";
    public const string IgnorePrimaryKeys = "IgnorePrimaryKeys";
    public const string IgnoreStatistics = "IgnoreStatistics";
    public const string IgnoreUniqueKeys = "IgnoreUniqueKeys";
    public const string IgnoreWhiteSpace = "IgnoreWhiteSpace";
    /// <summary>
    /// LoadDbCompletions and SortColumns close the ParserInterface block.
    /// </summary>
    public const string LoadDbCompletions = "LoadDbCompletions";
    public const string SortColumns = "SortColumns";

    /* Language Features */
    public const string FormatOnPaste = "FormatOnPaste";
    /// <summary>
    /// FormatOnPaste and FormatOnDelimeter are the two FormatOn* keys; RightMargin is a separate
    /// key from WrapExceedsRightMargin further down.
    /// </summary>
    public const string FormatOnDelimeter = "FormatOnDelimeter";
    public const string RightMargin = "RightMargin";
	/// <summary>
	/// The four *Case names and the four Smart* names below cover the same four token kinds in the
	/// same order: keywords, builtins, identifiers, and variables with parameters.
	/// </summary>
	public const string KeywordCase = "KeywordCase";
    public const string BuiltinCase = "BuiltinCase";
    public const string IdentifierCase = "IdentifierCase";
    public const string VariableAndParameterCase = "VariableAndParameterCase";

	public const string SmartKeywords = "SmartKeywords";
    public const string SmartBuiltins = "SmartBuiltins";
	public const string SmartIdentifiers = "SmartIdentifiers";
    public const string SmartVariableAndParameters = "SmartVariableAndParameters";

    /// <summary>
    /// Three separate keys cover the opening brace, the closing brace and clause content.
    /// </summary>
    public const string PlaceOpenBraceOnNewLine = "PlaceOpenBraceOnNewLine";
    public const string PlaceClosingBraceOnNewLine = "PlaceClosingBraceOnNewLine";
    public const string PlaceClauseContentOnNewLine = "PlaceClauseContentOnNewLine";

    /// <summary>
    /// Most NewLines* names end with the statement kind they belong to, such as InSelect,
    /// InInsertReplace, InUpdateDelete, InCode, InGrantRevoke or InHandler.
    /// </summary>
    public const string NewLinesFromIntoSelect = "NewLinesFromIntoSelect";
    public const string NewLinesWhereInSelect = "NewLinesWhereInSelect";
    /// <summary>
    /// NewLinesWhereHavingInSelect is a distinct key alongside NewLinesWhereInSelect and
    /// NewLinesHavingInSelect, not a combination of them.
    /// </summary>
    public const string NewLinesWhereHavingInSelect = "NewLinesWhereHavingInSelect";
    public const string NewLinesIntoInSelect = "NewLinesIntoInSelect";
    public const string NewLinesGroupByInSelect = "NewLinesGroupByInSelect";
    public const string NewLinesHavingInSelect = "NewLinesHavingInSelect";
    public const string NewLinesOrderByInSelect = "NewLinesOrderByInSelect";
    public const string NewLinesLimitInSelect = "NewLinesLimitInSelect";

    public const string NewLinesIntoInInsertReplace = "NewLinesIntoInInsertReplace";
    public const string NewLinesValuesInInsertReplace = "NewLinesValuesInInsertReplace";
	public const string NewLinesSelectInInsertReplace = "NewLinesSelectInInsertReplace";
	public const string NewLinesOnDuplicateKeyInInsertReplace = "NewLinesOnDuplicateKeyInInsertReplace";

    /// <summary>
    /// Update and delete share one set of keys, just as insert and replace share one set above.
    /// </summary>
    public const string NewLinesSetInUpdateDelete = "NewLinesSetInUpdateDelete";
    public const string NewLinesFromInUpdateDelete = "NewLinesFromInUpdateDelete";
    public const string NewLinesWhereInUpdateDelete = "NewLinesWhereInUpdateDelete";
    public const string NewLinesOrderByInUpdateDelete = "NewLinesOrderByInUpdateDelete";
    public const string NewLinesLimitInUpdateDelete = "NewLinesLimitInUpdateDelete";

    /// <summary>
    /// The InCode names refer to block and flow-control constructs: closing braces, begin lines,
    /// then, do, and goto labels.
    /// </summary>
    public const string NewLinesClosingBraceInCode = "NewLinesClosingBraceInCode";
    public const string SeparateLineBeginInCode = "SeparateLineBeginInCode";
    public const string NewLinesThenForIfCaseInCode = "NewLinesThenForIfCaseInCode";
    public const string NewLinesDoForWhileInCode = "NewLinesDoForWhileInCode";
    public const string NewLinesGotoLabelInCode = "NewLinesGotoLabelInCode";

    /// <summary>
    /// Grant and revoke share four keys, one per clause keyword in the name.
    /// </summary>
    public const string NewLinesOnInGrantRevoke = "NewLinesOnInGrantRevoke";
    public const string NewLinesToFromInGrantRevoke = "NewLinesToFromInGrantRevoke";
    public const string NewLinesRequireInGrantRevoke = "NewLinesRequireInGrantRevoke";
    public const string NewLinesWithInGrantRevoke = "NewLinesWithInGrantRevoke";

    public const string NewLinesWhereInHandler = "NewLinesWhereInHandler";

    public const string NewLinesAlterTable = "NewLinesAlterTable";

	/// <summary>
	/// Each EmptyLines* name refers to one construct, and its middle word says whether it is After,
	/// Around or Before that construct.
	/// </summary>
	public const string EmptyLinesAfterDeclarationBlock = "EmptyLinesAfterDeclarationBlock";
	public const string EmptyLinesAroundIfCase = "EmptyLinesAroundIfCase";
	public const string EmptyLinesAroundLoopRepeatWhile = "EmptyLinesAroundLoopRepeatWhile";
	public const string EmptyLinesBeforeGoto = "EmptyLinesBeforeGoto";
	public const string EmptyLinesAroundDDL = "EmptyLinesAroundDDL";
	public const string EmptyLinesBeforeSameTypeStatementBlock = "EmptyLinesBeforeSameTypeStatementBlock";

	/// <summary>
	/// VariableIndentation and VariableIndentationOffset are two separate keys, as are
	/// AlignClauseContentAtOffset and AlignIndentationOffset.
	/// </summary>
	public const string IndentClauses = "IndentClauses";
	public const string ClauseContentIndentation = "ClauseContentIndentation";
	public const string AlignClauseContentAtOffset = "AlignClauseContentAtOffset";
	public const string IndentBlockContents = "IndentBlockContents";
	public const string IndentBeginEnd = "IndentBeginEnd";
	public const string IndentFlowControlStatementContent = "IndentFlowControlStatementContent";
	public const string LabelIndentation = "LabelIndentation";
    public const string VariableIndentation = "VariableIndentation";
    public const string VariableIndentationOffset = "VariableIndentationOffset";
	public const string ParameterIndentation = "ParameterIndentation";
	public const string AlignIndentationOffset = "AlignIndentationOffset";

	/// <summary>
	/// The InsertSpace* names come in pairs: before and after for comma and dot, and within versus
	/// within-empty for argument-list parentheses.
	/// </summary>
	public const string InsertSpaceForDbObjectDecl = "InsertSpaceForDbObjectDecl";
	public const string InsertSpaceForMethodDeclWithinArgList = "InsertSpaceForMethodDeclWithinArgList";
	public const string InsertSpaceForMethodDeclWithinEmptyArgList = "InsertSpaceForMethodDeclWithinEmptyArgList";
	public const string InsertSpacesBetweenRoutineNameOpenParenthesis = "InsertSpacesBetweenRoutineNameOpenParenthesis";
	public const string InsertSpacesWithinArgListParenthesis = "InsertSpacesWithinArgListParenthesis";
	public const string InsertSpacesWithinEmptyArgListParenthesis = "InsertSpacesWithinEmptyArgListParenthesis";
	public const string InsertSpaceAfterComma = "InsertSpaceAfterComma";
	public const string InsertSpaceAfterDot = "InsertSpaceAfterDot";
	public const string InsertSpaceBeforeComma = "InsertSpaceBeforeComma";
	public const string InsertSpaceBeforeDot = "InsertSpaceBeforeDot";
	/// <summary>
	/// SpacingForArithmeticOperators is the only spacing key without the InsertSpace prefix.
	/// </summary>
	public const string SpacingForArithmeticOperators = "SpacingForArithmeticOperators";

	/// <summary>
	/// Each Stack* name pairs one list with one statement kind, such as the column list in
	/// insert/replace or in create view.
	/// </summary>
	public const string WrapExceedsRightMargin = "WrapExceedsRightMargin";
    public const string StackSelectIntoListInSelect = "StackSelectIntoListInSelect";
    public const string StackGroupByListItems = "StackGroupByListItems";
    public const string StackOrderOrderByListItems = "StackOrderOrderByListItems";
    public const string StackSetListItemsInUpdate = "StackSetListItemsInUpdate";
    public const string StackColumnListItemsInInsertReplace = "StackColumnListItemsInInsertReplace";
    public const string StackValuesListItemsInInsertReplace = "StackValuesListItemsInInsertReplace";
    public const string StackColumnListItemsInCreateView = "StackColumnListItemsInCreateView";
    /// <summary>
    /// Constant order has no effect in C#, so new names can go into whichever group they fit.
    /// </summary>
    public const string SetWrappingForParamDeclaration = "SetWrappingForParamDeclaration";
}
