using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A group box for the dialogs' property panels.
	/// </summary>
	public class CustomGroupBox : GroupBox
	{
	}
}
