namespace Devart.Shell
{
	/// <summary>
	/// What is done with the text at the caret.
	/// </summary>
	public enum TextAction
	{
		Execute
	}
}
