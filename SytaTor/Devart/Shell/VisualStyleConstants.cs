using System.Drawing;

namespace Devart.Shell
{
	/// <summary>
	/// The fonts of the program's own drawn controls: the system's dialog font and its bold form.
	/// </summary>
	public static class VisualStyleConstants
	{
		public static readonly Font FontUI = SystemFonts.MessageBoxFont;

		public static readonly Font FontUIBold = new Font(FontUI, FontStyle.Bold);
	}
}
