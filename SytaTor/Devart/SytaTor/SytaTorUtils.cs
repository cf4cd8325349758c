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
	}
}
