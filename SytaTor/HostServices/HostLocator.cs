using System.Net;

namespace HostServices
{
	/// <summary>
	/// The machine the program runs on.
	/// </summary>
	internal sealed class HostLocator
	{
		static readonly HostLocator instance = new HostLocator();

		public static HostLocator GetInstance()
		{
			return instance;
		}

		public string GetHostName()
		{
			return Dns.GetHostName();
		}
	}
}
