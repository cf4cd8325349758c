using Devart.SytaTor;

namespace Devart.Shell
{
	/// <summary>
	/// The Database Explorer tool window's service.
	/// </summary>
	[System.Runtime.InteropServices.Guid("3E8488A2-1D37-5528-9769-6C6E61CD8682")]
	public interface IExplorerService
	{
		/// <summary>
		/// The connection of the Explorer's selected node, or null.
		/// </summary>
		IDataConnection CurrentConnection { get; }
	}
}
