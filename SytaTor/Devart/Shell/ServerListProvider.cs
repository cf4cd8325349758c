using System.Collections.Generic;
using Microsoft.Win32;

namespace Devart.Shell
{
	/// <summary>
	/// Knows the servers the user has connected to: the recent host lists that the connection
	/// editors keep under HKCU &lt;root&gt;MRU Lists.
	/// </summary>
	internal sealed class ServerListProvider : IServerListProvider
	{
		readonly List<string> servers = new List<string>();

		public IList<string> Servers
		{
			get { return servers; }
		}

		public void ScanServers(IList<string> found)
		{
			servers.Clear();
			using (RegistryKey lists = Registry.CurrentUser.OpenSubKey(ServiceManager.Shell.GetRegistryRoot(RegistryHive.CurrentUser) + "MRU Lists"))
				if (lists != null)
					foreach (string name in lists.GetSubKeyNames())
						using (RegistryKey list = lists.OpenSubKey(name))
							foreach (string value in list.GetValueNames())
								if (list.GetValue(value) is string && !servers.Contains((string)list.GetValue(value)))
									servers.Add((string)list.GetValue(value));
			if (found != null)
				foreach (string server in servers)
					found.Add(server);
		}
	}
}
