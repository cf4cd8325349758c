namespace Devart.SytaTor
{
	/// <summary>
	/// A saved connection was added to or removed from the connection service.
	/// </summary>
	public delegate void ConnectionEventHandler(object sender, IDataConnection connection);
}
