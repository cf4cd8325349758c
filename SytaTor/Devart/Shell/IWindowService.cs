using System;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// The shell's windows.
	/// </summary>
	[System.Runtime.InteropServices.Guid("DF7AE453-29AA-55B4-BCEA-F63C7552CBCC")]
	public interface IWindowService
	{
		IToolWindow FindToolWindow(Guid id);

		IWindow ActiveWindow { get; set; }

		IWin32Window DialogOwner { get; }

		/// <summary>
		/// A window was made (a tool window on its first request, a document window when it opens).
		/// </summary>
		event Action<IWindow> WindowCreated;

		/// <summary>
		/// Shows the window (activated or not) from any thread.
		/// </summary>
		void ShowWindowThreadSafe(IWindow window, bool activate);

		/// <summary>
		/// Gives the control and its children the look of the program's windows.
		/// </summary>
		void AdjustControlsStyle(Control control);

		/// <summary>
		/// Opens the document in a window of its own (its window when it has one) and activates it.
		/// </summary>
		IDocumentWindow CreateDocumentWindow(IDocument document);
	}
}
