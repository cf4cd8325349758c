namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// Where an object stands with the server: just made (Untouched), or read from it.
	/// </summary>
	public enum DbObjectState
	{
		Untouched,
		Described
	}
}
