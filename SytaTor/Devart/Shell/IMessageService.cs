using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// Message boxes with the product's caption.
	/// </summary>
	public interface IMessageService
	{
		void ShowError(IWin32Window owner, string message);

		bool AskQuestion(IWin32Window owner, string message);
	}
}
