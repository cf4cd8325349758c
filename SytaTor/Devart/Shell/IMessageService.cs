using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// Message boxes with the product's caption.
	/// </summary>
	[System.Runtime.InteropServices.Guid("C98B264C-2025-5DD2-A054-C3451B3C3105")]
	public interface IMessageService
	{
		void ShowError(IWin32Window owner, string message);

		void ShowError(IWin32Window owner, string format, params object[] args);

		bool AskQuestion(IWin32Window owner, string message);

		/// <summary>
		/// The caption of the program's messages.
		/// </summary>
		string DefaultCaption { get; }

		void ShowMessage(IWin32Window owner, string message, string caption);

		void ShowWarning(IWin32Window owner, string message);

		/// <summary>
		/// A message with the buttons given; the index of the button chosen, the cancel button's
		/// when the user closes the box, -1 when there is none.
		/// </summary>
		int ShowCustomMessage(IWin32Window owner, string message, string caption, string[] buttons, int defaultButton, int cancelButton, MessageBoxIcon icon);

		/// <summary>
		/// The same, with the help topic the box's help refers to.
		/// </summary>
		int ShowCustomMessage(IWin32Window owner, string message, string caption, string helpKeyword, string[] buttons, int defaultButton, int cancelButton, MessageBoxIcon icon);
	}
}
