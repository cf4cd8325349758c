// Stand-in for the licence server that App.Licensing's provider asks (the maker's service, which
// no part holds and no registry serves), written from its caller: it is asked with a request and
// answers as a server that refuses every licence (a reply whose first byte is 1, a rejection).
namespace App.Licensing
{
	public sealed class LicenseVerifier
	{
		public LicenseVerifier(string serverAddress)
		{
			ServerAddress = serverAddress;
		}

		public string ServerAddress { get; private set; }

		public byte[] Send(byte[] request)
		{
			return new byte[] { 1 };
		}
	}
}
