namespace Devart.SytaTor
{
	/// <summary>
	/// A saved database connection.
	/// </summary>
	public interface IDataConnection
	{
		IDataConnectionSupport ConnectionSupport { get; }
	}
}
