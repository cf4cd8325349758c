using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A plain border strip: fills its bounds with the border colour, e.g. a one-pixel line docked at
	/// a panel's edge.
	/// </summary>
	public class BorderControl : Control
	{
		public BorderControl()
		{
			SetStyle(ControlStyles.Selectable, false);
			SetStyle(ControlStyles.ResizeRedraw, true);
			TabStop = false;
			BackColor = SystemColors.ControlDark;
		}
	}
}
