using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The commands of the SQL document (group "Document") that the document and its executor
	/// handle: ConnectedDocument's Execute, ExecuteSelection and ExecuteCurrent, SqlDocument's
	/// StopExecution, Parameters, Previous, Next and History. StudioUI's AddDocumentBars lays
	/// them out; the active document's handlers run them.
	/// </summary>
	public static class SqlDocumentCommands
	{
		public static void AddCommands()
		{
			ICommandService commands = ServiceManager.Commands;
			commands.AddCommand("Execute", "Document", "Sql", CommonServicesSR.ExecuteCmdText, CommonServicesSR.ExecuteCmdToolTip, -1);
			commands.AddCommand("ExecuteSelection", "Document", "Sql", CommonServicesSR.ExecuteSelectionCmdText, CommonServicesSR.ExecuteSelectionCmdToolTip, -1);
			commands.AddCommand("ExecuteCurrent", "Document", "Sql", CommonServicesSR.ExecuteCurrentCmdText, CommonServicesSR.ExecuteCurrentCmdToolTip, -1);
			commands.AddCommand("StopExecution", "Document", "Sql", CommonServicesSR.StopExecutionCmdText, CommonServicesSR.StopExecutionCmdToolTip, -1);
			commands.AddCommand("Parameters", "Document", "Sql", CommonServicesSR.ParametersCmdText, CommonServicesSR.ParametersCmdToolTip, -1);
			commands.AddCommand("Previous", "Document", "Sql", CommonServicesSR.PrevCmdText, CommonServicesSR.PrevCmdToolTip, -1);
			commands.AddCommand("Next", "Document", "Sql", CommonServicesSR.NextCmdText, CommonServicesSR.NextCmdToolTip, -1);
			commands.AddCommand("History", "Document", "Sql", CommonServicesSR.HistoryCmdText, CommonServicesSR.HistoryCmdToolTip, -1);
		}
	}
}
