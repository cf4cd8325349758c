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
		internal static string RestrictedFunctionalityMessage => ResourceManager.GetString("RestrictedFunctionalityMessage", Culture);
		internal static string NewObjectNewCmdText => ResourceManager.GetString("NewObjectNewCmdText", Culture);
		internal static string NewObjectNewCmdToolTip => ResourceManager.GetString("NewObjectNewCmdToolTip", Culture);
		internal static string EvaluationExpired => ResourceManager.GetString("EvaluationExpired", Culture);
		internal static string EvaluationDaysLeft => ResourceManager.GetString("EvaluationDaysLeft", Culture);
		internal static string EvaluationTitleSuffix => ResourceManager.GetString("EvaluationTitleSuffix", Culture);
		internal static string OrderLinkText => ResourceManager.GetString("OrderLinkText", Culture);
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
		internal static string ExitCmdText => ResourceManager.GetString("ExitCmdText", Culture);
		internal static string ShowStartPageCmdText => ResourceManager.GetString("ShowStartPageCmdText", Culture);
		internal static string ResetWindowLayoutCmdText => ResourceManager.GetString("ResetWindowLayoutCmdText", Culture);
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
