/*
 * Pairs a connection support with the name of the database a describer reads, keeping both fixed
 * for the object's life.
 */
using Devart.Shell;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// The source a describer reads: a database through a connection.
	/// </summary>
	public class ServerObjectSourceConnection
	{
		private readonly IDataConnectionSupport connectionSupport;
		private readonly string databaseName;

		public ServerObjectSourceConnection(IIocContainer container, IDataConnectionSupport connectionSupport, string databaseName)
		{
			// Neither value is checked, so a null passes through to whoever reads the properties.
			this.connectionSupport = connectionSupport;
			this.databaseName = databaseName;
		}

		public IDataConnectionSupport ConnectionSupport
		{
			get { return connectionSupport; }
		}

		public string DatabaseName
		{
			get { return databaseName; }
		}
	}
}
