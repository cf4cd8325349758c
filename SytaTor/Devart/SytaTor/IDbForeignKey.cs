namespace Devart.SytaTor
{
	/// <summary>
	/// A foreign key of a compared table, with the server it lives on.
	/// </summary>
	public interface IDbForeignKey : IDbObject
	{
		IServerInformation ServerInformation { get; }
	}
}
