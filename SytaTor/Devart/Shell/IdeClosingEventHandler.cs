namespace Devart.Shell
{
	/// <summary>
	/// The shell is about to close; a handler may cancel.
	/// </summary>
	public delegate void IdeClosingEventHandler(ref bool cancel);
}
