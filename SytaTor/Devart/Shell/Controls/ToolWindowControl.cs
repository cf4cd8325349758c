using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Base of the controls that tool windows host; its Text is the window's caption.
	/// </summary>
	public class ToolWindowControl : UserControl, IToolWindowControl
	{
	}
}
