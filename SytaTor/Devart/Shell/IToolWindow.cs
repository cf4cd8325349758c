/*
 * Extends IWindow with docking state, the hosted control and showing without activation.
 */
using System.Windows.Forms;

namespace Devart.Shell
{
	public interface IToolWindow : IWindow
	{
		bool Tabbed { get; set; }

		bool AutoHides { get; }

		bool IsControlCreated { get; }

		Control HostedControl { get; }

		void ShowNoActivate();
	}
}
