using System.Drawing;
using System.Windows.Forms;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// The framed panel of the start page that hosts one content control; the content paints its
	/// background from the frame so that it blends with the panel.
	/// </summary>
	internal interface IFrameControl
	{
		/// <summary>
		/// Draws the part of the frame's back area that lies under bounds of control, a control
		/// inside the frame, moved by offset.
		/// </summary>
		void DrawBackground(Control control, Graphics g, Rectangle bounds, Point offset);

		/// <summary>
		/// The colour of the back area at the relative point (u, v), each from 0 to 1.
		/// </summary>
		Color GetBackColor(float u, float v);
	}
}
