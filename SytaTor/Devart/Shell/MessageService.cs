using System.Windows.Forms;

namespace Devart.Shell
{
	internal sealed class MessageService : IMessageService
	{
		static string Caption
		{
			get { return ServiceManager.Shell != null ? ServiceManager.Shell.ProductInfo.ProductName : Application.ProductName; }
		}

		static IWin32Window Owner(IWin32Window owner)
		{
			return owner ?? ServiceManager.Windows?.DialogOwner;
		}

		public void ShowError(IWin32Window owner, string message)
		{
			MessageBox.Show(Owner(owner), message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public bool AskQuestion(IWin32Window owner, string message)
		{
			return MessageBox.Show(Owner(owner), message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}
	}
}
