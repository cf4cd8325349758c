/*
 * Collects the help-topic keywords of the connection manager, script execution, data
 * synchronization and refactoring dialogs, each made of the namespace followed by the dialog or
 * page name.
 */
namespace Devart.SytaTor
{
	/// <summary>
	/// Help topics of the database dialogs.
	/// </summary>
	public static class DbHelpKeywords
	{
		/// <summary>
		/// As public constants these strings are copied into every caller compiled against them, so
		/// a changed value needs those callers rebuilt.
		/// </summary>
		public const string ConnectionManager = "Devart.SytaTor.ConnectionManager";
		public const string ExecuteScriptFilePage = "Devart.SytaTor.ExecuteScriptFilePage";
		public const string ExecuteScriptProgressPage = "Devart.SytaTor.ExecuteScriptProgressPage";
		public const string ExecuteScriptFinishPage = "Devart.SytaTor.ExecuteScriptFinishPage";
		public const string DataSynchronizationOutputPage = "Devart.SytaTor.DataSynchronizationOutputPage";
		public const string DataSynchronizationOptionsPage = "Devart.SytaTor.DataSynchronizationOptionsPage";
		public const string DataSynchronizationSummaryPage = "Devart.SytaTor.DataSynchronizationSummaryPage";
		public const string DbRefactoringRenameDialog = "Devart.SytaTor.DbRefactoringRenameDialog";
		public const string DbRefactoringPreviewDialog = "Devart.SytaTor.DbRefactoringPreviewDialog";
	}
}
