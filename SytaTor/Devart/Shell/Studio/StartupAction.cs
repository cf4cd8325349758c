namespace Devart.Shell
{
	/// <summary>
	/// What the shell does at start (option Shell.StartupAction).
	/// </summary>
	public enum StartupAction
	{
		ShowStartupPage,
		ShowEmptyEnvironment,
		LoadLastProject,
		CreateNewSql,
		CreateNewQuery,
		ShowDataComparison,
		ShowSchemaComparison
	}

	public enum HelpType
	{
		Html,
		Online
	}
}
