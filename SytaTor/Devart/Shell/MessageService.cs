/*
 * Shows standard message boxes and a custom-button dialog. Every box gets the product name as its
 * caption unless one is given, and gets the shell's dialog owner when the caller passes none.
 */
using System.Windows.Forms;

namespace Devart.Shell
{
	internal sealed class MessageService : IMessageService
	{
		static string Caption
		{
			// Uses the product name from the shell's product info when a shell exists, else the
			// application's own product name.
			get { return ServiceManager.Shell != null ? ServiceManager.Shell.ProductInfo.ProductName : Application.ProductName; }
		}

		static IWin32Window Owner(IWin32Window owner)
		{
			// Null when the caller gives no owner and there is no window service.
			return owner ?? ServiceManager.Windows?.DialogOwner;
		}

		public void ShowError(IWin32Window owner, string message)
		{
			MessageBox.Show(Owner(owner), message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public void ShowError(IWin32Window owner, string format, params object[] args)
		{
			ShowError(owner, string.Format(format, args));
		}

		public bool AskQuestion(IWin32Window owner, string message)
		{
			return MessageBox.Show(Owner(owner), message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		public string DefaultCaption
		{
			get { return Caption; }
		}

		public void ShowMessage(IWin32Window owner, string message, string caption)
		{
			MessageBox.Show(Owner(owner), message, caption ?? Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public void ShowWarning(IWin32Window owner, string message)
		{
			MessageBox.Show(Owner(owner), message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public int ShowCustomMessage(IWin32Window owner, string message, string caption, string[] buttons, int defaultButton, int cancelButton, MessageBoxIcon icon)
		{
			return ShowCustomMessage(owner, message, caption, null, buttons, defaultButton, cancelButton, icon);
		}

		public int ShowCustomMessage(IWin32Window owner, string message, string caption, string helpKeyword, string[] buttons, int defaultButton, int cancelButton, MessageBoxIcon icon)
		{
			// Closing the dialog with Cancel returns cancelButton itself, so cancelButton 2 gives
			// 2. Any other close returns the form's chosen Result.
			using (CustomMessageForm form = new CustomMessageForm(message, caption ?? Caption, buttons, defaultButton, cancelButton, icon))
				return form.ShowDialog(Owner(owner)) == DialogResult.Cancel ? cancelButton : form.Result;
		}
	}
}
