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

		/// <summary>
		/// Whether the moniker names a file (a path with an extension), not another kind of
		/// document.
		/// </summary>
		public static bool IsDocumentFileBased(string moniker)
		{
			return !string.IsNullOrEmpty(moniker) && moniker.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0 && System.IO.Path.HasExtension(moniker);
		}
	}
}
