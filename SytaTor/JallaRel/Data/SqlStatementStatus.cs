namespace JallaRel.Data
{
	/// <summary>
	/// What the script does with a statement once its StatementExecute handlers have run: run it
	/// (Execute), leave it (Skip), or leave it to the handler, which runs it itself
	/// (WaitingForExecution).
	/// </summary>
	public enum SqlStatementStatus
	{
		Execute,
		Skip,
		WaitingForExecution
	}
}
