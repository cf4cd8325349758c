namespace Devart.Shell
{
	/// <summary>
	/// Help topics of the common option pages.
	/// </summary>
	public static class CommonHelpKeywords
	{
		public const string OptionsEnvironment = "Devart.Shell.OptionsEnvironment";
		public const string OptionsEnvironmentOutput = "Devart.Shell.OptionsEnvironmentOutput";
	}
}
