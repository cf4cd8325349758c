namespace Devart.Shell
{
	/// <summary>
	/// The kind of text an editor made by the text editor service holds.
	/// </summary>
	public enum TextEditorType
	{
		Text,
		Sql,
		EditControl
	}
}
