using System.Collections;

namespace Devart.SytaTor.UI.Interfaces
{
	/// <summary>
	/// Reads the database names of a server; with useFallback a getter may answer from what it
	/// knows without asking the server.
	/// </summary>
	public delegate ICollection DatabaseNamesGetter(bool useFallback);
}
