using System;
using System.Drawing;

namespace Devart.Shell.Common.Utils
{
	/// <summary>
	/// Fonts and screen facts for the program's forms and drawn controls.
	/// </summary>
	public static class WinUtils
	{
		/// <summary>
		/// Resets the floating-point unit before fonts are made, which printer and video drivers
		/// may leave changed on 32-bit Windows. The runtimes the program runs on keep floating
		/// point in SSE registers that no driver touches, so there is nothing to reset.
		/// </summary>
		public static void FixFPU()
		{
		}

		/// <summary>
		/// The font of the program's dialogs.
		/// </summary>
		public static readonly Font FontTahoma = new Font("Tahoma", 8.25f);

		public static readonly Font FontTahomaBold = new Font(FontTahoma, FontStyle.Bold);

		/// <summary>
		/// True when the screen runs with more than 96 dots per inch.
		/// </summary>
		public static bool SystemHasLargeFonts
		{
			get
			{
				using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
					return g.DpiY > 96;
			}
		}
	}
}
