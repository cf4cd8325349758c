namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// One side of a command-line comparison as its switch names it: the kind of storage, a
	/// connection string, or the server, user, password and database it is built from.
	/// </summary>
	public class ProviderAttributes
	{
		public ProviderAttributes(StorageTypes providerType)
		{
			ProviderType = providerType;
		}

		public StorageTypes ProviderType { get; private set; }

		public string Connection { get; set; }

		public string Server { get; set; }

		public string User { get; set; }

		public string Password { get; set; }

		public string Database { get; set; }
	}
}
