using System.Data;

namespace JallaRel.Data
{
	/// <summary>
	/// A provider's connection as the shell drives it: the IDbConnection members, the server's
	/// version and the errors the connection reports (a lost connection among them).
	/// </summary>
	public interface IDbConnectionExtension : IDbConnection
	{
		string ServerVersion { get; }

		event DbConnectionErrorEventHandler Error;
	}
}
