using System.Globalization;
using System.Resources;

namespace Devart.Shell
{
	/// <summary>
	/// Strings of the resource "Devart.Shell.SR".
	/// </summary>
	internal static class SR
	{
		static ResourceManager resourceMan;

		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.Shell.SR", typeof(SR).Assembly)); }
		}

		internal static string CriticalModuleFailed => ResourceManager.GetString("CriticalModuleFailed", Culture);
		internal static string OperationAlreadyRunning => ResourceManager.GetString("OperationAlreadyRunning", Culture);
		internal static string ErrorListWindowCaption => ResourceManager.GetString("ErrorListWindowCaption", Culture);
		internal static string ErrorListDescription => ResourceManager.GetString("ErrorListDescription", Culture);
		internal static string ErrorListFile => ResourceManager.GetString("ErrorListFile", Culture);
		internal static string ErrorListLine => ResourceManager.GetString("ErrorListLine", Culture);
		internal static string ErrorListColumn => ResourceManager.GetString("ErrorListColumn", Culture);
		internal static string CannotChangeConnectionWhileOperation => ResourceManager.GetString("CannotChangeConnectionWhileOperation", Culture);
		internal static string Continue => ResourceManager.GetString("Continue", Culture);
		internal static string Stop => ResourceManager.GetString("Stop", Culture);
		internal static string ErrorNavigationFailedExists => ResourceManager.GetString("ErrorNavigationFailedExists", Culture);
		internal static string ErrorWithPosition => ResourceManager.GetString("ErrorWithPosition", Culture);
		internal static string FetchResult => ResourceManager.GetString("FetchResult", Culture);
		internal static string FileSizeTooLarge => ResourceManager.GetString("FileSizeTooLarge", Culture);
		internal static string InvalidLargeValue => ResourceManager.GetString("InvalidLargeValue", Culture);
		internal static string InvalidParameterOrValue => ResourceManager.GetString("InvalidParameterOrValue", Culture);
		internal static string InvalidSqlFile => ResourceManager.GetString("InvalidSqlFile", Culture);
		internal static string InvalidSqlFileWithMessage => ResourceManager.GetString("InvalidSqlFileWithMessage", Culture);
		internal static string NoObjectError => ResourceManager.GetString("NoObjectError", Culture);
		internal static string ParameterExists => ResourceManager.GetString("ParameterExists", Culture);
		internal static string SqlDocument_CloseExecuting => ResourceManager.GetString("SqlDocument_CloseExecuting", Culture);
		internal static string SqlDocument_Done => ResourceManager.GetString("SqlDocument_Done", Culture);
		internal static string SqlDocument_Executing => ResourceManager.GetString("SqlDocument_Executing", Culture);
		internal static string SqlDocument_ExecutionStopped => ResourceManager.GetString("SqlDocument_ExecutionStopped", Culture);
		internal static string SqlDocument_RetrievingData => ResourceManager.GetString("SqlDocument_RetrievingData", Culture);
		internal static string SqlDocument_ScriptSucceded => ResourceManager.GetString("SqlDocument_ScriptSucceded", Culture);
		internal static string SqlExecutor_CanContinue => ResourceManager.GetString("SqlExecutor_CanContinue", Culture);
		internal static string SqlExecutor_SFExecuteSucceeded => ResourceManager.GetString("SqlExecutor_SFExecuteSucceeded", Culture);
		internal static string SqlExecutor_SPExecuteFailed => ResourceManager.GetString("SqlExecutor_SPExecuteFailed", Culture);
		internal static string SqlExecutor_SPExecuteSucceeded => ResourceManager.GetString("SqlExecutor_SPExecuteSucceeded", Culture);
		internal static string StatementInfo_AffectSucceeded => ResourceManager.GetString("StatementInfo_AffectSucceeded", Culture);
		internal static string StatementInfo_DatabaseCreated => ResourceManager.GetString("StatementInfo_DatabaseCreated", Culture);
		internal static string StatementInfo_DatabaseDropped => ResourceManager.GetString("StatementInfo_DatabaseDropped", Culture);
		internal static string StatementInfo_DeleteSucceeded => ResourceManager.GetString("StatementInfo_DeleteSucceeded", Culture);
		internal static string StatementInfo_DmlSucceded => ResourceManager.GetString("StatementInfo_DmlSucceded", Culture);
		internal static string StatementInfo_ExecuteFailed => ResourceManager.GetString("StatementInfo_ExecuteFailed", Culture);
		internal static string StatementInfo_ExecuteTime => ResourceManager.GetString("StatementInfo_ExecuteTime", Culture);
		internal static string StatementInfo_FunctionAltered => ResourceManager.GetString("StatementInfo_FunctionAltered", Culture);
		internal static string StatementInfo_FunctionCreated => ResourceManager.GetString("StatementInfo_FunctionCreated", Culture);
		internal static string StatementInfo_FunctionDropped => ResourceManager.GetString("StatementInfo_FunctionDropped", Culture);
		internal static string StatementInfo_GrantSucceeded => ResourceManager.GetString("StatementInfo_GrantSucceeded", Culture);
		internal static string StatementInfo_IndexCreated => ResourceManager.GetString("StatementInfo_IndexCreated", Culture);
		internal static string StatementInfo_InsertSucceeded => ResourceManager.GetString("StatementInfo_InsertSucceeded", Culture);
		internal static string StatementInfo_ObjectAltered => ResourceManager.GetString("StatementInfo_ObjectAltered", Culture);
		internal static string StatementInfo_ObjectCreated => ResourceManager.GetString("StatementInfo_ObjectCreated", Culture);
		internal static string StatementInfo_PackageBodyCreated => ResourceManager.GetString("StatementInfo_PackageBodyCreated", Culture);
		internal static string StatementInfo_PackageBodyDropped => ResourceManager.GetString("StatementInfo_PackageBodyDropped", Culture);
		internal static string StatementInfo_PackageCreated => ResourceManager.GetString("StatementInfo_PackageCreated", Culture);
		internal static string StatementInfo_PackageDropped => ResourceManager.GetString("StatementInfo_PackageDropped", Culture);
		internal static string StatementInfo_ProcedureAltered => ResourceManager.GetString("StatementInfo_ProcedureAltered", Culture);
		internal static string StatementInfo_ProcedureCreated => ResourceManager.GetString("StatementInfo_ProcedureCreated", Culture);
		internal static string StatementInfo_ProcedureDropped => ResourceManager.GetString("StatementInfo_ProcedureDropped", Culture);
		internal static string StatementInfo_QueryOpened => ResourceManager.GetString("StatementInfo_QueryOpened", Culture);
		internal static string StatementInfo_QueryTime => ResourceManager.GetString("StatementInfo_QueryTime", Culture);
		internal static string StatementInfo_RecordsSelected => ResourceManager.GetString("StatementInfo_RecordsSelected", Culture);
		internal static string StatementInfo_RevokeSucceeded => ResourceManager.GetString("StatementInfo_RevokeSucceeded", Culture);
		internal static string StatementInfo_Row => ResourceManager.GetString("StatementInfo_Row", Culture);
		internal static string StatementInfo_Rows => ResourceManager.GetString("StatementInfo_Rows", Culture);
		internal static string StatementInfo_StatementSucceded => ResourceManager.GetString("StatementInfo_StatementSucceded", Culture);
		internal static string StatementInfo_TableAltered => ResourceManager.GetString("StatementInfo_TableAltered", Culture);
		internal static string StatementInfo_TableCreated => ResourceManager.GetString("StatementInfo_TableCreated", Culture);
		internal static string StatementInfo_TableDropped => ResourceManager.GetString("StatementInfo_TableDropped", Culture);
		internal static string StatementInfo_TriggerCreated => ResourceManager.GetString("StatementInfo_TriggerCreated", Culture);
		internal static string StatementInfo_TriggerDropped => ResourceManager.GetString("StatementInfo_TriggerDropped", Culture);
		internal static string StatementInfo_TypeBodyCreated => ResourceManager.GetString("StatementInfo_TypeBodyCreated", Culture);
		internal static string StatementInfo_TypeBodyDropped => ResourceManager.GetString("StatementInfo_TypeBodyDropped", Culture);
		internal static string StatementInfo_TypeCreated => ResourceManager.GetString("StatementInfo_TypeCreated", Culture);
		internal static string StatementInfo_TypeDropped => ResourceManager.GetString("StatementInfo_TypeDropped", Culture);
		internal static string StatementInfo_UnknownTime => ResourceManager.GetString("StatementInfo_UnknownTime", Culture);
		internal static string StatementInfo_UpdateSucceeded => ResourceManager.GetString("StatementInfo_UpdateSucceeded", Culture);
		internal static string StatementInfo_UserBreak => ResourceManager.GetString("StatementInfo_UserBreak", Culture);
		internal static string StatementInfo_ViewAltered => ResourceManager.GetString("StatementInfo_ViewAltered", Culture);
		internal static string StatementInfo_ViewCreated => ResourceManager.GetString("StatementInfo_ViewCreated", Culture);
		internal static string StatementInfo_ViewDropped => ResourceManager.GetString("StatementInfo_ViewDropped", Culture);
		internal static string RestrictedFunctionalityMessage => ResourceManager.GetString("RestrictedFunctionalityMessage", Culture);
		internal static string NewObjectNewCmdText => ResourceManager.GetString("NewObjectNewCmdText", Culture);
		internal static string NewObjectNewCmdToolTip => ResourceManager.GetString("NewObjectNewCmdToolTip", Culture);
		internal static string EvaluationExpired => ResourceManager.GetString("EvaluationExpired", Culture);
		internal static string EvaluationDaysLeft => ResourceManager.GetString("EvaluationDaysLeft", Culture);
		internal static string LicenseFilesFilter => ResourceManager.GetString("LicenseFilesFilter", Culture);
		internal static string ServerNameLocalhost => ResourceManager.GetString("ServerNameLocalhost", Culture);
		internal static string ServerNameLocalhostSqlExpress => ResourceManager.GetString("ServerNameLocalhostSqlExpress", Culture);
		internal static string ServerNameLocalhostExpress => ResourceManager.GetString("ServerNameLocalhostExpress", Culture);
		internal static string ServerNameLocalhostSql2005 => ResourceManager.GetString("ServerNameLocalhostSql2005", Culture);
		internal static string ServerNameLocalhostSql2008 => ResourceManager.GetString("ServerNameLocalhostSql2008", Culture);
		internal static string ServerNameLocalhostSqlExpressParenthesis => ResourceManager.GetString("ServerNameLocalhostSqlExpressParenthesis", Culture);
		internal static string ServerNameLocalhostExpressParenthesis => ResourceManager.GetString("ServerNameLocalhostExpressParenthesis", Culture);
		internal static string EvaluationTitleSuffix => ResourceManager.GetString("EvaluationTitleSuffix", Culture);
		internal static string DataSourceType_Database => ResourceManager.GetString("DataSourceType_Database", Culture);
		internal static string OrderLinkText => ResourceManager.GetString("OrderLinkText", Culture);
		internal static string SaveChangesQuestion => ResourceManager.GetString("SaveChangesQuestion", Culture);
		internal static string BinaryFileQuestion => ResourceManager.GetString("BinaryFileQuestion", Culture);
		internal static string CloseButtonText => ResourceManager.GetString("CloseButtonText", Culture);
		internal static string FileMenu => ResourceManager.GetString("FileMenu", Culture);
		internal static string NewMenu => ResourceManager.GetString("NewMenu", Culture);
		internal static string EditMenu => ResourceManager.GetString("EditMenu", Culture);
		internal static string ViewMenu => ResourceManager.GetString("ViewMenu", Culture);
		internal static string OtherWindowsMenu => ResourceManager.GetString("OtherWindowsMenu", Culture);
		internal static string ToolsMenu => ResourceManager.GetString("ToolsMenu", Culture);
		internal static string WindowMenu => ResourceManager.GetString("WindowMenu", Culture);
		internal static string HelpMenu => ResourceManager.GetString("HelpMenu", Culture);
		internal static string StandardToolbar => ResourceManager.GetString("StandardToolbar", Culture);
		internal static string OpenCmdText => ResourceManager.GetString("OpenCmdText", Culture);
		internal static string OpenCmdToolTip => ResourceManager.GetString("OpenCmdToolTip", Culture);
		internal static string SaveCmdText => ResourceManager.GetString("SaveCmdText", Culture);
		internal static string ExitCmdText => ResourceManager.GetString("ExitCmdText", Culture);
		internal static string ShowStartPageCmdText => ResourceManager.GetString("ShowStartPageCmdText", Culture);
		internal static string ResetWindowLayoutCmdText => ResourceManager.GetString("ResetWindowLayoutCmdText", Culture);
		internal static string ShowContentsCmdText => ResourceManager.GetString("ShowContentsCmdText", Culture);
		internal static string FeedbackCmdText => ResourceManager.GetString("FeedbackCmdText", Culture);
		internal static string SuggestFeatureCmdText => ResourceManager.GetString("SuggestFeatureCmdText", Culture);
		internal static string CheckUpdatesCmdText => ResourceManager.GetString("CheckUpdatesCmdText", Culture);
		internal static string AboutCmdText => ResourceManager.GetString("AboutCmdText", Culture);
		internal static string AboutText => ResourceManager.GetString("AboutText", Culture);
		internal static string ExecuteScriptCaption => ResourceManager.GetString("ExecuteScriptCaption", Culture);
		internal static string InvalidRecentFile => ResourceManager.GetString("InvalidRecentFile", Culture);
		internal static string MultipleSchemas => ResourceManager.GetString("MultipleSchemas", Culture);
		internal static string FileNotFound => ResourceManager.GetString("FileNotFound", Culture);
		internal static string CannotOpenFile => ResourceManager.GetString("CannotOpenFile", Culture);
		internal static string OpenFileFilter => ResourceManager.GetString("OpenFileFilter", Culture);
		internal static string ProviderNotLoaded => ResourceManager.GetString("ProviderNotLoaded", Culture);
		internal static string OutputWindowCaption => ResourceManager.GetString("OutputWindowCaption", Culture);
		internal static string OutputWindowCmdText => ResourceManager.GetString("OutputWindowCmdText", Culture);
		internal static string DatabaseExplorerCaption => ResourceManager.GetString("DatabaseExplorerCaption", Culture);
		internal static string DatabaseExplorerCmdText => ResourceManager.GetString("DatabaseExplorerCmdText", Culture);
		internal static string PropertyWindowCaption => ResourceManager.GetString("PropertyWindowCaption", Culture);
		internal static string PropertyWindowCmdText => ResourceManager.GetString("PropertyWindowCmdText", Culture);
		internal static string ConnectionEditorTestText => ResourceManager.GetString("ConnectionEditorTestText", Culture);
		internal static string ConnectionEditorNewCaption => ResourceManager.GetString("ConnectionEditorNewCaption", Culture);
		internal static string ConnectionEditorModifyCaption => ResourceManager.GetString("ConnectionEditorModifyCaption", Culture);
		internal static string ConnectionEditorChooseProvider => ResourceManager.GetString("ConnectionEditorChooseProvider", Culture);
		internal static string ConnectionEditorForm_EmptyConnectionString => ResourceManager.GetString("ConnectionEditorForm_EmptyConnectionString", Culture);
		internal static string DatabaseProviderObjectFactory_NotSupported => ResourceManager.GetString("DatabaseProviderObjectFactory_NotSupported", Culture);
		internal static string DataConnectionEditor_ConnectionNull => ResourceManager.GetString("DataConnectionEditor_ConnectionNull", Culture);
		internal static string DatabaseIsEmpty => ResourceManager.GetString("DatabaseIsEmpty", Culture);
		internal static string ExecuteScriptMenuText => ResourceManager.GetString("ExecuteScriptMenuText", Culture);
		internal static string FileExecuteScriptCmdTooltip => ResourceManager.GetString("FileExecuteScriptCmdTooltip", Culture);
		internal static string DataComparisonNewCmdText => ResourceManager.GetString("DataComparisonNewCmdText", Culture);
		internal static string DataComparisonNewCmdTooltip => ResourceManager.GetString("DataComparisonNewCmdTooltip", Culture);
		internal static string NewConnectionNewCmdText => ResourceManager.GetString("NewConnectionNewCmdText", Culture);
		internal static string NewSqlEditorNewCmdText => ResourceManager.GetString("NewSqlEditorNewCmdText", Culture);
		internal static string NewSqlEditorCmdToolTip => ResourceManager.GetString("NewSqlEditorCmdToolTip", Culture);
		internal static string NewQueryBuilderNewCmdText => ResourceManager.GetString("NewQueryBuilderNewCmdText", Culture);
		internal static string NewQueryBuilderCmdToolTip => ResourceManager.GetString("NewQueryBuilderCmdToolTip", Culture);
		internal static string HelpCmdText => ResourceManager.GetString("HelpCmdText", Culture);
		internal static string HelpCmdTooltip => ResourceManager.GetString("HelpCmdTooltip", Culture);
		internal static string DatabaseBar_DisplayName => ResourceManager.GetString("DatabaseBar_DisplayName", Culture);
		internal static string ExecuteScriptWizard_Caption => ResourceManager.GetString("ExecuteScriptWizard_Caption", Culture);
		internal static string ExecuteScriptWizard_ActionText => ResourceManager.GetString("ExecuteScriptWizard_ActionText", Culture);
		internal static string AbortQuestion => ResourceManager.GetString("AbortQuestion", Culture);
		internal static string FileExecution => ResourceManager.GetString("FileExecution", Culture);
		internal static string SqlDocument_ExecutionStarted => ResourceManager.GetString("SqlDocument_ExecutionStarted", Culture);
		internal static string RestoringFile => ResourceManager.GetString("RestoringFile", Culture);
		internal static string ExecuteScriptFilePage_Caption => ResourceManager.GetString("ExecuteScriptFilePage_Caption", Culture);
		internal static string ExecuteScriptFilePage_Description => ResourceManager.GetString("ExecuteScriptFilePage_Description", Culture);
		internal static string ExecuteScriptProgressPage_Caption => ResourceManager.GetString("ExecuteScriptProgressPage_Caption", Culture);
		internal static string ProgressPage_Description => ResourceManager.GetString("ProgressPage_Description", Culture);
		internal static string FinishPage_Caption => ResourceManager.GetString("FinishPage_Caption", Culture);
		internal static string FinishPage_Description => ResourceManager.GetString("FinishPage_Description", Culture);
		internal static string BackupWizard_SaveAndProceed => ResourceManager.GetString("BackupWizard_SaveAndProceed", Culture);
		internal static string SqlDocument_ScriptFailed => ResourceManager.GetString("SqlDocument_ScriptFailed", Culture);
		internal static string ExecutingScript => ResourceManager.GetString("ExecutingScript", Culture);
		internal static string UserAbort => ResourceManager.GetString("UserAbort", Culture);
		internal static string ExecuteScriptFinishPage_Succeeded => ResourceManager.GetString("ExecuteScriptFinishPage_Succeeded", Culture);
		internal static string ExecuteScriptFinishPage_Successfully => ResourceManager.GetString("ExecuteScriptFinishPage_Successfully", Culture);
		internal static string RestoreFinishPage_RestoreFailMsg => ResourceManager.GetString("RestoreFinishPage_RestoreFailMsg", Culture);
		internal static string InvalidPath => ResourceManager.GetString("InvalidPath", Culture);
	}
}
