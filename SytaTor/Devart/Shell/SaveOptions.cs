namespace Devart.Shell
{
	/// <summary>
	/// How documents are saved or closed: Default saves modified documents, None discards their
	/// changes.
	/// </summary>
	public enum SaveOptions
	{
		Default,
		None,
		/// <summary>
		/// Save without asking.
		/// </summary>
		All
	}
}
