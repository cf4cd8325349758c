namespace Devart.SytaTor
{
	/// <summary>
	/// A location on a server: the connection the object was read through.
	/// </summary>
	public interface IServerLocation : ILocation
	{
		IDataConnectionSupport Connection { get; }
	}
}
