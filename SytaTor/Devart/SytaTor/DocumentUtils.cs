using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Helpers for the documents of the program.
	/// </summary>
	public static class DocumentUtils
	{
		/// <summary>
		/// The active window's document when it works on a connection, else null.
		/// </summary>
		public static IConnectable GetConnectable()
		{
			IDocumentWindow window = ServiceManager.Windows.ActiveWindow as IDocumentWindow;
			return window == null ? null : window.Document as IConnectable;
		}
	}
}
