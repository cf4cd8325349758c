using Crownwood.DotNetMagic.Controls;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// The shell's tree of checkable, selectable nodes (on the DotNetMagic tree).
	/// </summary>
	public class CustomTreeView : TreeControl
	{
	}
}
