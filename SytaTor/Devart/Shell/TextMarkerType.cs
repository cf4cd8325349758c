namespace Devart.Shell
{
	/// <summary>
	/// What a marker of an editor's text shows.
	/// </summary>
	public enum TextMarkerType
	{
		Error,
		ErrorMessage,
		TaskListLocation,
		RenameChecked,
		RenameLight
	}
}
