/*
 * Serves the localized texts used by the rest of the code, such as parser and analyzer error
 * messages, completion descriptions, operator menu captions and the formatter wizard and profile
 * dialog texts, as static string properties. The ResourceManager property builds one manager on
 * first use. Each text getter asks that manager for its key, using the culture stored through
 * Culture, so a culture set once affects every later read from any caller. No getter caches its
 * text; each read performs a fresh lookup, and nothing here formats or checks the returned string.
 */
namespace Devart.SytaTor 
{
    using System;
    using System.CodeDom.Compiler;
	using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed accessor class for the resource set "Devart.SytaTor.LanguageServiceSR". Every
    /// text property reads through one shared ResourceManager with the culture held in Culture.
    /// Property names match resource keys one for one. Renaming a property without renaming the key
    /// in the .resx changes nothing at run time, but changing the key string alone makes that
    /// property return null.
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class LanguageServiceSR
    {
        /// <summary>
        /// The class has only static members, so no instance carries state. This internal
        /// constructor lets code in the assembly create an object, but that object gives access to
        /// nothing the static members do not already expose.
        /// </summary>
        internal LanguageServiceSR()
        {
        }

        /// <summary>
        /// Holds the single shared manager. It stays null until the ResourceManager getter first
        /// runs and is never reset or replaced after that, apart from the unlocked first-use case
        /// described below.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// Null by default. ResourceManager.GetString treats a null culture as the calling thread's
        /// current UI culture, so until Culture is set, each thread sees texts in its own UI
        /// language.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// EditorBrowsable Advanced only hides the member from some editor completion lists. The
        /// member stays callable from any code in the assembly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                // The check and the assignment are not locked. Two threads arriving together may
                // each build a manager; the later assignment replaces the earlier one, and from
                // then on every caller shares whichever remains.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must equal the name of the .resources manifest embedded in the
                    // assembly that contains this class. Satellite assemblies for other cultures
                    // are resolved relative to that same assembly. If even the neutral resources
                    // cannot be found, GetString throws MissingManifestResourceException instead
                    // of returning null.
                    ResourceManager temp = new ResourceManager("Devart.SytaTor.LanguageServiceSR", typeof(LanguageServiceSR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The backing field is static, so a value set here applies process-wide to every getter
        /// below, not only to the thread that sets it. Set it before texts are read; strings
        /// already returned keep the language they were read in. Setting it back to null makes
        /// lookups follow each calling thread's UI culture again.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// When the chosen culture lacks a key, each getter falls back through its parent cultures
        /// to the neutral resources. It returns null only if no level has the key. For example,
        /// with Culture set to de-DE, the lookup tries de-DE, then de, then the neutral set.
        /// </summary>
        internal static string AliasCannotBeEmpty
        {
            get
            {
                return ResourceManager.GetString("AliasCannotBeEmpty", resourceCulture);
            }
        }

        /// <summary>
        /// The text comes back exactly as stored. None of these getters applies string.Format, so
        /// any placeholder in the text is filled by the caller, and the caller's arguments must
        /// match what the resource text expects.
        /// </summary>
        internal static string AliasIsTooLong
        {
            get
            {
                return ResourceManager.GetString("AliasIsTooLong", resourceCulture);
            }
        }

        /// <summary>
        /// Keys are looked up by exact, case-sensitive name, because the manager's IgnoreCase is
        /// left at its default of false. A key differing from the .resx entry only in letter case
        /// yields null.
        /// </summary>
        internal static string AsteriskInSubqueryNoFunction
        {
            get
            {
                return ResourceManager.GetString("AsteriskInSubqueryNoFunction", resourceCulture);
            }
        }

        internal static string AutoFormatAction
        {
            get
            {
                return ResourceManager.GetString("AutoFormatAction", resourceCulture);
            }
        }

        internal static string BuiltInObjectDescription
        {
            get
            {
                return ResourceManager.GetString("BuiltInObjectDescription", resourceCulture);
            }
        }

        /// <summary>
        /// The properties are ordered alphabetically by key, ignoring case, not by topic. That is
        /// why the join texts here, JoinContainsCondition and JoinIsConnectedWithOtherJoins sit far
        /// apart.
        /// </summary>
        internal static string CannotParseJoin
        {
            get
            {
                return ResourceManager.GetString("CannotParseJoin", resourceCulture);
            }
        }

        /// <summary>
        /// These keys come in DirectoryMode and FileMode variants for caption, description and the
        /// lbSelectedItems text. Each variant is its own key, so supporting another mode means
        /// adding one key per text and one property per key.
        /// </summary>
        internal static string ChooseItemsPage_DirectoryMode_Caption
        {
            get
            {
                return ResourceManager.GetString("ChooseItemsPage_DirectoryMode_Caption", resourceCulture);
            }
        }

        internal static string ChooseItemsPage_DirectoryMode_Description
        {
            get
            {
                return ResourceManager.GetString("ChooseItemsPage_DirectoryMode_Description", resourceCulture);
            }
        }

        internal static string ChooseItemsPage_FileMode_Caption
        {
            get
            {
                return ResourceManager.GetString("ChooseItemsPage_FileMode_Caption", resourceCulture);
            }
        }

        internal static string ChooseItemsPage_FileMode_Description
        {
            get
            {
                return ResourceManager.GetString("ChooseItemsPage_FileMode_Description", resourceCulture);
            }
        }

        internal static string ChooseItemsPage_lbSelectedItems_DirectoryMode
        {
            get
            {
                return ResourceManager.GetString("ChooseItemsPage_lbSelectedItems_DirectoryMode", resourceCulture);
            }
        }

        internal static string ChooseItemsPage_lbSelectedItems_FileMode
        {
            get
            {
                return ResourceManager.GetString("ChooseItemsPage_lbSelectedItems_FileMode", resourceCulture);
            }
        }

        internal static string ChooseSourcePage_Caption
        {
            get
            {
                return ResourceManager.GetString("ChooseSourcePage_Caption", resourceCulture);
            }
        }

        internal static string ChooseSourcePage_Description
        {
            get
            {
                return ResourceManager.GetString("ChooseSourcePage_Description", resourceCulture);
            }
        }

        /// <summary>
        /// ClauseSupportError and UnsupportedClause further down are separate keys with separate
        /// properties. Reading one never returns the other's text, whatever their wording.
        /// </summary>
        internal static string ClauseSupportError
        {
            get
            {
                return ResourceManager.GetString("ClauseSupportError", resourceCulture);
            }
        }

        /// <summary>
        /// Short one-word keys such as this one, DataType, Identifier, Number and String are looked
        /// up like every other key. A property named after a common type name still reads only its
        /// own resource entry.
        /// </summary>
        internal static string Columns
        {
            get
            {
                return ResourceManager.GetString("Columns", resourceCulture);
            }
        }

        internal static string CommonSyntaxError
        {
            get
            {
                return ResourceManager.GetString("CommonSyntaxError", resourceCulture);
            }
        }

        /// <summary>
        /// The four CompletionDescription keys share a prefix only by naming convention. Each
        /// getter does its own lookup, and nothing here picks one of them from an item's kind.
        /// </summary>
        internal static string CompletionDescription_Alias
        {
            get
            {
                return ResourceManager.GetString("CompletionDescription_Alias", resourceCulture);
            }
        }

        internal static string CompletionDescription_Body
        {
            get
            {
                return ResourceManager.GetString("CompletionDescription_Body", resourceCulture);
            }
        }

        internal static string CompletionDescription_Method
        {
            get
            {
                return ResourceManager.GetString("CompletionDescription_Method", resourceCulture);
            }
        }

        internal static string CompletionDescription_UnsignedAlias
        {
            get
            {
                return ResourceManager.GetString("CompletionDescription_UnsignedAlias", resourceCulture);
            }
        }

        internal static string ConstructionCannotBeEmpty
        {
            get
            {
                return ResourceManager.GetString("ConstructionCannotBeEmpty", resourceCulture);
            }
        }

        internal static string DataType
        {
            get
            {
                return ResourceManager.GetString("DataType", resourceCulture);
            }
        }

        internal static string Delimiter
        {
            get
            {
                return ResourceManager.GetString("Delimiter", resourceCulture);
            }
        }

        /// <summary>
        /// Both DmlStatementAnalyzer keys use the underscore prefix style, while
        /// DMLStatementsBlockTitle below uses a different capitalization. Since lookup is
        /// case-sensitive, each property must keep its key's exact spelling.
        /// </summary>
        internal static string DmlStatementAnalyzer_ColumnAlreadyUsed
        {
            get
            {
                return ResourceManager.GetString("DmlStatementAnalyzer_ColumnAlreadyUsed", resourceCulture);
            }
        }

        internal static string DmlStatementAnalyzer_TableNotContainColumn
        {
            get
            {
                return ResourceManager.GetString("DmlStatementAnalyzer_TableNotContainColumn", resourceCulture);
            }
        }

        internal static string DMLStatementsBlockTitle
        {
            get
            {
                return ResourceManager.GetString("DMLStatementsBlockTitle", resourceCulture);
            }
        }

        /// <summary>
        /// The Error-prefixed keys are grouped together only by the alphabetical order. Other error
        /// texts, such as CommonSyntaxError, are spread through the class under their own names.
        /// </summary>
        internal static string ErrorMultipleAsteriskNotAllowed
        {
            get
            {
                return ResourceManager.GetString("ErrorMultipleAsteriskNotAllowed", resourceCulture);
            }
        }

        internal static string ErrorNoKnownStatements
        {
            get
            {
                return ResourceManager.GetString("ErrorNoKnownStatements", resourceCulture);
            }
        }

        internal static string ErrorSelectStatementExpected
        {
            get
            {
                return ResourceManager.GetString("ErrorSelectStatementExpected", resourceCulture);
            }
        }

        /// <summary>
        /// Like every getter, this returns null rather than throwing when the key is missing from
        /// all cultures while the neutral resources themselves exist. Callers that concatenate or
        /// format the result will then see null.
        /// </summary>
        internal static string ExpressionDepthExceed
        {
            get
            {
                return ResourceManager.GetString("ExpressionDepthExceed", resourceCulture);
            }
        }

        internal static string FileNotExist
        {
            get
            {
                return ResourceManager.GetString("FileNotExist", resourceCulture);
            }
        }

        internal static string FormatAction
        {
            get
            {
                return ResourceManager.GetString("FormatAction", resourceCulture);
            }
        }

        /// <summary>
        /// The FormatProfileService keys and FormatterRestrictionMessage are independent entries.
        /// Removing one from the .resx leaves its property compiling but returning null at run
        /// time.
        /// </summary>
        internal static string FormatProfileService_CannotLoadProfile
        {
            get
            {
                return ResourceManager.GetString("FormatProfileService_CannotLoadProfile", resourceCulture);
            }
        }

        internal static string FormatProfileService_WrongFormat
        {
            get
            {
                return ResourceManager.GetString("FormatProfileService_WrongFormat", resourceCulture);
            }
        }

        internal static string FormatterRestrictionMessage
        {
            get
            {
                return ResourceManager.GetString("FormatterRestrictionMessage", resourceCulture);
            }
        }

        internal static string FormattingCancelled
        {
            get
            {
                return ResourceManager.GetString("FormattingCancelled", resourceCulture);
            }
        }

        internal static string Identifier
        {
            get
            {
                return ResourceManager.GetString("Identifier", resourceCulture);
            }
        }

        /// <summary>
        /// Incomplete and IncompleteStatement are distinct keys. One name being a prefix of the
        /// other has no effect on the lookup, which matches whole names only.
        /// </summary>
        internal static string Incomplete
        {
            get
            {
                return ResourceManager.GetString("Incomplete", resourceCulture);
            }
        }

        internal static string IncompleteStatement
        {
            get
            {
                return ResourceManager.GetString("IncompleteStatement", resourceCulture);
            }
        }

        /// <summary>
        /// The two column-quantity keys differ only by the word Results. A caller choosing between
        /// them must name the right property, since neither getter inspects any statement.
        /// </summary>
        internal static string InsertColumnQuantityDifferent
        {
            get
            {
                return ResourceManager.GetString("InsertColumnQuantityDifferent", resourceCulture);
            }
        }

        internal static string InsertResultsColumnQuantityDifferent
        {
            get
            {
                return ResourceManager.GetString("InsertResultsColumnQuantityDifferent", resourceCulture);
            }
        }

        internal static string InvalidFilterExpression
        {
            get
            {
                return ResourceManager.GetString("InvalidFilterExpression", resourceCulture);
            }
        }

        internal static string JoinContainsCondition
        {
            get
            {
                return ResourceManager.GetString("JoinContainsCondition", resourceCulture);
            }
        }

        internal static string JoinIsConnectedWithOtherJoins
        {
            get
            {
                return ResourceManager.GetString("JoinIsConnectedWithOtherJoins", resourceCulture);
            }
        }

        internal static string MemoryCapacity
        {
            get
            {
                return ResourceManager.GetString("MemoryCapacity", resourceCulture);
            }
        }

        internal static string MismatchedSymbol
        {
            get
            {
                return ResourceManager.GetString("MismatchedSymbol", resourceCulture);
            }
        }

        /// <summary>
        /// This dialog uses six keys, five marked ErrorMsg and one ExceptionMsg. That marking is
        /// part of each key name and carries no behavior here; each property still just returns its
        /// text.
        /// </summary>
        internal static string NewFormattingProfileDialog_DefaultOptions_Text
        {
            get
            {
                return ResourceManager.GetString("NewFormattingProfileDialog_DefaultOptions_Text", resourceCulture);
            }
        }

        internal static string NewFormattingProfileDialog_ErrorMsg_EmptyProfileName
        {
            get
            {
                return ResourceManager.GetString("NewFormattingProfileDialog_ErrorMsg_EmptyProfileName", resourceCulture);
            }
        }

        internal static string NewFormattingProfileDialog_ErrorMsg_InvalidProfileName
        {
            get
            {
                return ResourceManager.GetString("NewFormattingProfileDialog_ErrorMsg_InvalidProfileName", resourceCulture);
            }
        }

        internal static string NewFormattingProfileDialog_ErrorMsg_PathInvalidCharacters
        {
            get
            {
                return ResourceManager.GetString("NewFormattingProfileDialog_ErrorMsg_PathInvalidCharacters", resourceCulture);
            }
        }

        internal static string NewFormattingProfileDialog_ErrorMsg_ProfileNameExist
        {
            get
            {
                return ResourceManager.GetString("NewFormattingProfileDialog_ErrorMsg_ProfileNameExist", resourceCulture);
            }
        }

        internal static string NewFormattingProfileDialog_ErrorMsg_ProfilePathExist
        {
            get
            {
                return ResourceManager.GetString("NewFormattingProfileDialog_ErrorMsg_ProfilePathExist", resourceCulture);
            }
        }

        internal static string NewFormattingProfileDialog_ExceptionMsg_InvalidProfile
        {
            get
            {
                return ResourceManager.GetString("NewFormattingProfileDialog_ExceptionMsg_InvalidProfile", resourceCulture);
            }
        }

        internal static string NoColumnToInsertToFound
        {
            get
            {
                return ResourceManager.GetString("NoColumnToInsertToFound", resourceCulture);
            }
        }

        internal static string Number
        {
            get
            {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }

        /// <summary>
        /// Most operator keys end in MenuText, but OperatorsNotGreater and OperatorsNotLesser below
        /// do not. Code that builds key names from a pattern instead of using these properties
        /// would miss those two.
        /// </summary>
        internal static string OperatorsBetweenMenuText
        {
            get
            {
                return ResourceManager.GetString("OperatorsBetweenMenuText", resourceCulture);
            }
        }

        internal static string OperatorsEqualityMenuText
        {
            get
            {
                return ResourceManager.GetString("OperatorsEqualityMenuText", resourceCulture);
            }
        }

        internal static string OperatorsGreaterMenuText
        {
            get
            {
                return ResourceManager.GetString("OperatorsGreaterMenuText", resourceCulture);
            }
        }

        internal static string OperatorsGreaterOrEqualMenuText
        {
            get
            {
                return ResourceManager.GetString("OperatorsGreaterOrEqualMenuText", resourceCulture);
            }
        }

        internal static string OperatorsLesserMenuText
        {
            get
            {
                return ResourceManager.GetString("OperatorsLesserMenuText", resourceCulture);
            }
        }

        internal static string OperatorsLesserOrEqualMenuText
        {
            get
            {
                return ResourceManager.GetString("OperatorsLesserOrEqualMenuText", resourceCulture);
            }
        }

        internal static string OperatorsNoneMenuText
        {
            get
            {
                return ResourceManager.GetString("OperatorsNoneMenuText", resourceCulture);
            }
        }

        internal static string OperatorsNotBetweenMenuText
        {
            get
            {
                return ResourceManager.GetString("OperatorsNotBetweenMenuText", resourceCulture);
            }
        }

        internal static string OperatorsNotEqualityMenuText
        {
            get
            {
                return ResourceManager.GetString("OperatorsNotEqualityMenuText", resourceCulture);
            }
        }

        /// <summary>
        /// This key lacks the MenuText suffix, so the property name matches it without one.
        /// Renaming the key to follow the others' pattern would require changing the string here
        /// too.
        /// </summary>
        internal static string OperatorsNotGreater
        {
            get
            {
                return ResourceManager.GetString("OperatorsNotGreater", resourceCulture);
            }
        }

        internal static string OperatorsNotLesser
        {
            get
            {
                return ResourceManager.GetString("OperatorsNotLesser", resourceCulture);
            }
        }

        /// <summary>
        /// The key alone fixes which entry is read. Any size limit the message refers to is decided
        /// wherever the text is used, not in this getter.
        /// </summary>
        internal static string OutlineErrorMessage_MaxScriptSize
        {
            get
            {
                return ResourceManager.GetString("OutlineErrorMessage_MaxScriptSize", resourceCulture);
            }
        }

        /// <summary>
        /// The returned text is the same for every call in a given culture. Counts or thresholds,
        /// if the message needs them, are supplied by the caller's formatting.
        /// </summary>
        internal static string ParsingTooMuchSyntaxErrors
        {
            get
            {
                return ResourceManager.GetString("ParsingTooMuchSyntaxErrors", resourceCulture);
            }
        }

        internal static string QueryNotSupported
        {
            get
            {
                return ResourceManager.GetString("QueryNotSupported", resourceCulture);
            }
        }

        internal static string QuotedIdentifier
        {
            get
            {
                return ResourceManager.GetString("QuotedIdentifier", resourceCulture);
            }
        }

        internal static string RemoveLastSubqueryElement
        {
            get
            {
                return ResourceManager.GetString("RemoveLastSubqueryElement", resourceCulture);
            }
        }

        internal static string ScriptObjectDescription
        {
            get
            {
                return ResourceManager.GetString("ScriptObjectDescription", resourceCulture);
            }
        }

        /// <summary>
        /// Seven SelectStatementAnalyzer keys follow. Each getter reads only its own entry, so the
        /// analyzer's set of messages can grow by adding a key and a matching property, in
        /// alphabetical position.
        /// </summary>
        internal static string SelectStatementAnalyzer_ColumnAliasCannotBeUsedHere
        {
            get
            {
                return ResourceManager.GetString("SelectStatementAnalyzer_ColumnAliasCannotBeUsedHere", resourceCulture);
            }
        }

        internal static string SelectStatementAnalyzer_ColumnIsAmbiguous
        {
            get
            {
                return ResourceManager.GetString("SelectStatementAnalyzer_ColumnIsAmbiguous", resourceCulture);
            }
        }

        internal static string SelectStatementAnalyzer_DualInJoin
        {
            get
            {
                return ResourceManager.GetString("SelectStatementAnalyzer_DualInJoin", resourceCulture);
            }
        }

        internal static string SelectStatementAnalyzer_DuplicateColumnName
        {
            get
            {
                return ResourceManager.GetString("SelectStatementAnalyzer_DuplicateColumnName", resourceCulture);
            }
        }

        internal static string SelectStatementAnalyzer_ObjectHasNoColumns
        {
            get
            {
                return ResourceManager.GetString("SelectStatementAnalyzer_ObjectHasNoColumns", resourceCulture);
            }
        }

        internal static string SelectStatementAnalyzer_UnableToParseText
        {
            get
            {
                return ResourceManager.GetString("SelectStatementAnalyzer_UnableToParseText", resourceCulture);
            }
        }

        internal static string SelectStatementAnalyzer_UnknownIdentifier
        {
            get
            {
                return ResourceManager.GetString("SelectStatementAnalyzer_UnknownIdentifier", resourceCulture);
            }
        }

        internal static string ServerObjectDescription
        {
            get
            {
                return ResourceManager.GetString("ServerObjectDescription", resourceCulture);
            }
        }

        internal static string ServerVariable
        {
            get
            {
                return ResourceManager.GetString("ServerVariable", resourceCulture);
            }
        }

        /// <summary>
        /// The SqlFormatterWizard keys cover action text, caption, progress, result and an
        /// ignore-error question. Each property is looked up independently and in the same culture
        /// as every other text here.
        /// </summary>
        internal static string SqlFormatterWizard_ActionText
        {
            get
            {
                return ResourceManager.GetString("SqlFormatterWizard_ActionText", resourceCulture);
            }
        }

        internal static string SqlFormatterWizard_Caption
        {
            get
            {
                return ResourceManager.GetString("SqlFormatterWizard_Caption", resourceCulture);
            }
        }

        internal static string SqlFormatterWizard_IgnoreErrorQuestion
        {
            get
            {
                return ResourceManager.GetString("SqlFormatterWizard_IgnoreErrorQuestion", resourceCulture);
            }
        }

        internal static string SqlFormatterWizard_ProgressPageCaption
        {
            get
            {
                return ResourceManager.GetString("SqlFormatterWizard_ProgressPageCaption", resourceCulture);
            }
        }

        internal static string SqlFormatterWizard_ProgressPageDescription
        {
            get
            {
                return ResourceManager.GetString("SqlFormatterWizard_ProgressPageDescription", resourceCulture);
            }
        }

        internal static string SqlFormatterWizard_ProgressText
        {
            get
            {
                return ResourceManager.GetString("SqlFormatterWizard_ProgressText", resourceCulture);
            }
        }

        internal static string SqlFormatterWizard_Result
        {
            get
            {
                return ResourceManager.GetString("SqlFormatterWizard_Result", resourceCulture);
            }
        }

        internal static string SqlFormatterWizard_ResultMessage
        {
            get
            {
                return ResourceManager.GetString("SqlFormatterWizard_ResultMessage", resourceCulture);
            }
        }

        /// <summary>
        /// ResultMessage and ResultMessageNoModified are separate entries. Which one appears
        /// depends entirely on which property the caller reads.
        /// </summary>
        internal static string SqlFormatterWizard_ResultMessageNoModified
        {
            get
            {
                return ResourceManager.GetString("SqlFormatterWizard_ResultMessageNoModified", resourceCulture);
            }
        }

        /// <summary>
        /// StatementDelimiter is a different key from Delimiter above. The two properties never
        /// share a value unless the .resx gives them the same text.
        /// </summary>
        internal static string StatementDelimiter
        {
            get
            {
                return ResourceManager.GetString("StatementDelimiter", resourceCulture);
            }
        }

        internal static string String
        {
            get
            {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }

        internal static string SubqueriesAreNotAllowedInGroup
        {
            get
            {
                return ResourceManager.GetString("SubqueriesAreNotAllowedInGroup", resourceCulture);
            }
        }

        /// <summary>
        /// A missing key here, as anywhere in this class, yields null. It does not produce an empty
        /// string or the key name.
        /// </summary>
        internal static string SyntaxIsDisabled
        {
            get
            {
                return ResourceManager.GetString("SyntaxIsDisabled", resourceCulture);
            }
        }

        internal static string Target
        {
            get
            {
                return ResourceManager.GetString("Target", resourceCulture);
            }
        }

        /// <summary>
        /// These options-page keys mostly come in Msg and Title pairs. Each half is a separate
        /// lookup, so a dialog built from a pair may show texts from different fallback levels if
        /// only one half is translated.
        /// </summary>
        internal static string TextEditorFormattingProfileOptionsPage_CancelWarning_Msg
        {
            get
            {
                return ResourceManager.GetString("TextEditorFormattingProfileOptionsPage_CancelWarning_Msg", resourceCulture);
            }
        }

        internal static string TextEditorFormattingProfileOptionsPage_DeleteProfileWarning_Msg
        {
            get
            {
                return ResourceManager.GetString("TextEditorFormattingProfileOptionsPage_DeleteProfileWarning_Msg", resourceCulture);
            }
        }

        internal static string TextEditorFormattingProfileOptionsPage_DeleteProfileWarning_Title
        {
            get
            {
                return ResourceManager.GetString("TextEditorFormattingProfileOptionsPage_DeleteProfileWarning_Title", resourceCulture);
            }
        }

        internal static string TextEditorFormattingProfileOptionsPage_FileReadOnly_Msg
        {
            get
            {
                return ResourceManager.GetString("TextEditorFormattingProfileOptionsPage_FileReadOnly_Msg", resourceCulture);
            }
        }

        /// <summary>
        /// The lowercase s in saveFileDialog is part of the key. Because GetString is
        /// case-sensitive here, writing SaveFileDialog in the .resx would make this property return
        /// null.
        /// </summary>
        internal static string TextEditorFormattingProfileOptionsPage_saveFileDialog_Title
        {
            get
            {
                return ResourceManager.GetString("TextEditorFormattingProfileOptionsPage_saveFileDialog_Title", resourceCulture);
            }
        }

        internal static string TextEditorFormattingProfileOptionsPage_ShowInFolderWarning_Msg
        {
            get
            {
                return ResourceManager.GetString("TextEditorFormattingProfileOptionsPage_ShowInFolderWarning_Msg", resourceCulture);
            }
        }

        internal static string TextEditorFormattingProfileOptionsPage_ShowInFolderWarning_Title
        {
            get
            {
                return ResourceManager.GetString("TextEditorFormattingProfileOptionsPage_ShowInFolderWarning_Title", resourceCulture);
            }
        }

        /// <summary>
        /// UnexpectedSymbol and MismatchedSymbol above are distinct entries. The getter performs no
        /// check of its own on any symbol.
        /// </summary>
        internal static string UnexpectedSymbol
        {
            get
            {
                return ResourceManager.GetString("UnexpectedSymbol", resourceCulture);
            }
        }

        internal static string UnsupportedClause
        {
            get
            {
                return ResourceManager.GetString("UnsupportedClause", resourceCulture);
            }
        }

        /// <summary>
        /// This is the last property. New entries follow the same pattern: a static getter whose
        /// string matches the .resx key exactly, placed by alphabetical order of the key.
        /// </summary>
        internal static string UserVariable
        {
            get
            {
                return ResourceManager.GetString("UserVariable", resourceCulture);
            }
        }
    }
}
