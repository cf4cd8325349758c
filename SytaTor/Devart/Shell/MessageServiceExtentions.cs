using System;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// The short forms of the message service's calls.
	/// </summary>
	public static class MessageServiceExtentions
	{
		public static void ShowMessage(this IMessageService messages, IWin32Window owner, string message)
		{
			messages.ShowMessage(owner, message, messages.DefaultCaption);
		}

		public static void ShowError(this IMessageService messages, IWin32Window owner, Exception exception)
		{
			messages.ShowError(owner, exception.Message);
		}

		public static void ShowWarning(this IMessageService messages, IWin32Window owner, string format, params object[] args)
		{
			messages.ShowWarning(owner, string.Format(format, args));
		}

		/// <summary>
		/// Asks with the buttons; the button chosen (defaultButton also when the dialog is
		/// closed).
		/// </summary>
		public static int ShowCustomMessage(this IMessageService messages, IWin32Window owner, string message, string caption, string[] buttons, int defaultButton)
		{
			return messages.ShowCustomMessage(owner, message, caption, buttons, defaultButton, defaultButton, MessageBoxIcon.Question);
		}
	}
}
