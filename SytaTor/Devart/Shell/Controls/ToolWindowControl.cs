using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Base of the controls that tool windows host; its Text is the window's caption.
	/// </summary>
	public class ToolWindowControl : UserControl, IToolWindowControl
	{
		/// <summary>
		/// Called when the program's visual style changes; without a visual style service the
		/// style never changes.
		/// </summary>
		protected virtual void OnDefaultStyleChanged(IVisualStyleService visualStyleService)
		{
		}
	}
}
