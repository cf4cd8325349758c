using System.Collections;

namespace Devart.SytaTor.UI.Interfaces
{
	/// <summary>
	/// Reads the database names of a server; with useFallback a getter that cannot reach the
	/// server's default database reads them through a database that every server has.
	/// </summary>
	public delegate ICollection DatabaseNamesGetter(bool useFallback);
}
