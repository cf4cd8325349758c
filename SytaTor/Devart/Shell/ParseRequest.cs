namespace Devart.Shell
{
	/// <summary>
	/// How a source reads its text again.
	/// </summary>
	public enum ParseRequest
	{
		ParseWithoutBuild
	}
}
