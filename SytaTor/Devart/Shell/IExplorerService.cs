namespace Devart.Shell
{
	/// <summary>
	/// The Database Explorer tool window's service.
	/// </summary>
	public interface IExplorerService
	{
		/// <summary>
		/// The connection of the Explorer's selected node, or null.
		/// </summary>
		IDataConnection CurrentConnection { get; }
	}
}
