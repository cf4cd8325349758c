namespace Devart.SytaTor
{
	/// <summary>
	/// Which schema objects a connection shows: those of the current schema, all but the system
	/// ones, or all grouped by their kind.
	/// </summary>
	public enum SchemaType
	{
		Current,
		System,
		Groups
	}
}
