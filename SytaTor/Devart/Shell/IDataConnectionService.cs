using System;

namespace Devart.Shell
{
	/// <summary>
	/// The saved connections.
	/// </summary>
	public interface IDataConnectionService
	{
		/// <summary>
		/// Asks the user for a new connection of the provider (any, for Guid.Empty) and adds it;
		/// null when the user cancels.
		/// </summary>
		IDataConnection PromptAndAddConnection(Guid targetProvider);
	}
}
