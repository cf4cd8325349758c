namespace Devart.SytaTor
{
	/// <summary>
	/// The location of the objects read through one connection.
	/// </summary>
	public class ServerLocation : IServerLocation
	{
		readonly IDataConnectionSupport connection;

		public ServerLocation(IDataConnectionSupport connection)
		{
			this.connection = connection;
		}

		public IDataConnectionSupport Connection
		{
			get { return connection; }
		}
	}
}
