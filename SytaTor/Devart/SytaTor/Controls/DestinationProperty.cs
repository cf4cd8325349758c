namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// The properties of a side of a comparison: its name (the database), its connection, and
	/// the database chosen on the connection.
	/// </summary>
	public enum DestinationProperty
	{
		Name,
		Connection,
		DefaultCatalog
	}
}
