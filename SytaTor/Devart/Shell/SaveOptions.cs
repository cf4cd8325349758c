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
		All,
		/// <summary>
		/// Save without asking, as part of other work (a wizard saving the file it runs).
		/// </summary>
		SilentSave
	}
}
