using System.Collections.Generic;

namespace Devart.Shell
{
	/// <summary>
	/// The servers known to the connection dialogs; the shell scans them after start.
	/// </summary>
	public interface IServerListProvider
	{
		void ScanServers(IList<string> servers);
	}
}
