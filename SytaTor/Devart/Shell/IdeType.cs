namespace Devart.Shell
{
	/// <summary>
	/// The kind of host the shell runs in.
	/// </summary>
	public enum IdeType
	{
		Standalone,
		Studio,
		Community,
		DeveloperStudio,
		ManagementStudio,
		VisualStudio,
		VSNetIntegrated
	}
}
