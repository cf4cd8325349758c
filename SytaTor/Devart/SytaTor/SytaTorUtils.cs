using System.Text;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Helpers of the program's commands.
	/// </summary>
	internal static class SytaTorUtils
	{
		/// <summary>
		/// The connection the user works on: the Explorer's current one, or null.
		/// </summary>
		public static IDataConnection GetCurrentConnection(bool fromExplorer)
		{
			IExplorerService explorer = ServiceManager.GetService<IExplorerService>();
			return explorer == null ? null : explorer.CurrentConnection;
		}

		/// <summary>
		/// The name, or the name with the first number after it that no other saved connection
		/// has.
		/// </summary>
		public static string MakeUniqueName(IDataConnection connection, string name)
		{
			IDataConnectionService connections = ServiceManager.TryGetService<IDataConnectionService>();
			string unique = name;
			for (int i = 1; connections != null && IsNameTaken(connections, connection, unique); i++)
				unique = name + i;
			return unique;
		}

		public static bool IsNameTaken(IDataConnectionService connections, IDataConnection connection, string name)
		{
			for (int i = 0; i < connections.Count; i++)
				if (connections[i] != connection && string.Equals(connections[i].Name, name, System.StringComparison.CurrentCultureIgnoreCase))
					return true;
			return false;
		}

		/// <summary>
		/// The Connections section of an error report: each saved connection with its provider,
		/// its connection string without the password, and, when open, the server version.
		/// </summary>
		public static void GenerateConnectionsInfo(StringBuilder text)
		{
			IDataConnectionService connections = ServiceManager.TryGetService<IDataConnectionService>();
			if (connections == null)
				return;
			for (int i = 0; i < connections.Count; i++)
			{
				IDataConnection connection = connections[i];
				text.AppendFormat("{0} ({1}): {2}", connection.Name, connection.Provider, connection.DisplayConnectionString);
				if (connection.IsOpen && connection.ConnectionSupport.ServerInformation != null)
					text.AppendFormat(", {0}", connection.ConnectionSupport.ServerInformation.ServerVersion);
				text.AppendLine();
			}
		}
	}
}
