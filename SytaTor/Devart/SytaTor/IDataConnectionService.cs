using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// The saved connections.
	/// </summary>
	[System.Runtime.InteropServices.Guid("E75E1092-569A-55A9-8F7C-091C7E033CC3")]
	public interface IDataConnectionService
	{
		/// <summary>
		/// Asks the user for a new connection of the provider (any, for Guid.Empty) and adds it;
		/// null when the user cancels.
		/// </summary>
		IDataConnection PromptAndAddConnection(Guid targetProvider);
	}
}
