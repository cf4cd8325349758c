namespace Devart.SytaTor
{
	/// <summary>
	/// A statement (JallaRel.Data.ISqlStatement) of a script is about to run.
	/// </summary>
	public delegate void StatementExecuteEventHandler(object sender, object statement);
}
