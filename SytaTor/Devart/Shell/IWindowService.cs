using System;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// The shell's windows.
	/// </summary>
	public interface IWindowService
	{
		IToolWindow FindToolWindow(Guid id);

		IWindow ActiveWindow { get; set; }

		IWin32Window DialogOwner { get; }
	}
}
