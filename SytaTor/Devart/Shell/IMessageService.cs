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

		bool AskQuestion(IWin32Window owner, string message);
	}
}
