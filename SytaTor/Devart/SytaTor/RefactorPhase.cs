namespace Devart.SytaTor
{
	/// <summary>
	/// Where a refactoring stands: its dependencies found, its script running, or ended.
	/// </summary>
	public enum RefactorPhase
	{
		DependenciesReady,
		ScriptExecution,
		Completed,
		Canceled,
		Failed
	}
}
