using System;
using System.Drawing;

namespace Devart.Common
{
	/// <summary>
	/// Win32 messages, flags and structures that the program's controls use.
	/// </summary>
	internal static class NativeMethods
	{
		public const int WM_SIZE = 0x0005;
		public const int WM_PAINT = 0x000F;
		public const int WM_ERASEBKGND = 0x0014;

		/// <summary>
		/// What a window's BeginPaint gives: the device context to paint on, whether the
		/// background still needs erasing and the rectangle to paint.
		/// </summary>
		public struct PAINTSTRUCT
		{
			public IntPtr hdc;
			public bool fErase;
			public Rectangle rcPaint;
		}

		[Flags]
		public enum ScrollInfoMask
		{
			SIF_RANGE = 0x1,
			SIF_PAGE = 0x2,
			SIF_POS = 0x4,
			SIF_TRACKPOS = 0x10
		}

		public enum ScrollBarTypes
		{
			SB_HORZ = 0,
			SB_VERT = 1
		}

		/// <summary>
		/// The range, page and position of a scroll bar; fMask tells which GetScrollInfo fills.
		/// </summary>
		public struct SCROLLINFO
		{
			public ScrollInfoMask fMask;
			public int nMin;
			public int nMax;
			public int nPage;
			public int nPos;
			public int nTrackPos;

			/// <summary>
			/// An empty structure; with all set, every part is asked for.
			/// </summary>
			public SCROLLINFO(bool all)
			{
				fMask = all ? ScrollInfoMask.SIF_RANGE | ScrollInfoMask.SIF_PAGE | ScrollInfoMask.SIF_POS | ScrollInfoMask.SIF_TRACKPOS : 0;
				nMin = nMax = nPage = nPos = nTrackPos = 0;
			}
		}
	}
}
