using System;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The saved connections, in their saved order; the root of the Database Explorer tree.
	/// </summary>
	[System.Runtime.InteropServices.Guid("E75E1092-569A-55A9-8F7C-091C7E033CC3")]
	public interface IDataConnectionService : IHierarchy, System.Collections.IEnumerable
	{
		int Count { get; }

		IDataConnection this[int index] { get; }

		IDataConnection FindConnection(Guid provider, string connectionString, string name);

		/// <summary>
		/// A new connection of the provider with the connection string, added to the list; with
		/// find, an equivalent saved connection instead when there is one.
		/// </summary>
		IDataConnection CreateConnection(Guid provider, string connectionString, string name, bool find);

		IDataConnection AddConnection(IDataConnectionSupport connectionSupport);

		/// <summary>
		/// Asks the user for a new connection of the provider (any, for Guid.Empty) and adds it;
		/// null when the user cancels.
		/// </summary>
		IDataConnection PromptAndAddConnection(Guid targetProvider);

		void ModifyConnection(IDataConnection connection);

		void RemoveConnection(IDataConnection connection);

		/// <summary>
		/// The Connection Manager; the connection selected when it closed, or null.
		/// </summary>
		IDataConnection ManageConnections(Guid providerId, IDataConnection currentConnection);

		void SaveConnections();

		event ConnectionEventHandler ConnectionAdded;

		event ConnectionEventHandler ConnectionRemoved;
	}
}
