namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A live database as one side of a comparison: the database's name and the connection it is
	/// read through.
	/// </summary>
	public class DatabaseMetadataProvider : IMetadataProvider
	{
		protected IDataConnectionSupport connectionSupport;
		protected string schemaName;

		public DatabaseMetadataProvider()
		{
		}

		public DatabaseMetadataProvider(string databaseName, IDataConnectionSupport connectionSupport)
		{
			this.schemaName = databaseName;
			this.connectionSupport = connectionSupport;
		}

		public virtual string Name
		{
			get { return schemaName; }
		}

		public StorageTypes Type
		{
			get { return StorageTypes.Database; }
		}

		/// <summary>
		/// A side can be read once it has a connection and names a database.
		/// </summary>
		public bool IsValid
		{
			get { return connectionSupport != null && !string.IsNullOrEmpty(schemaName); }
		}

		public IDataConnectionSupport ConnectionSupport
		{
			get { return connectionSupport; }
		}

		/// <summary>
		/// The database's name.
		/// </summary>
		public string SchemaName
		{
			get { return schemaName; }
		}

		public IServerInformation ServerInformation
		{
			get { return connectionSupport != null ? connectionSupport.ServerInformation : null; }
		}

		/// <summary>
		/// True when the other side reads the same database through the same connection: one
		/// saved connection serves both sides of a comparison of two of its server's databases.
		/// </summary>
		public bool IsSameConnection(DatabaseMetadataProvider other)
		{
			return other != null && other.connectionSupport != null && connectionSupport != null && other.schemaName == schemaName
				&& (ReferenceEquals(other.connectionSupport, connectionSupport) || other.connectionSupport.ConnectionString == connectionSupport.ConnectionString);
		}
	}
}
