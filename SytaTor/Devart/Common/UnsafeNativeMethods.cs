using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Devart.Common
{
	/// <summary>
	/// The Win32 calls the program makes, done with managed calls where they must also work under
	/// Mono on Linux.
	/// </summary>
	internal static class UnsafeNativeMethods
	{
		static readonly IntPtr CurrentProcess = new IntPtr(-1);

		/// <summary>
		/// Mono's window layer: its paint start and end validate a window the way BeginPaint and
		/// EndPaint do; without them a window whose WM_PAINT is handled is painted again and again.
		/// </summary>
		static readonly Type XplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
		static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly Dictionary<IntPtr, Tuple<object, PaintEventArgs>> painting = new Dictionary<IntPtr, Tuple<object, PaintEventArgs>>();

		/// <summary>
		/// The pseudo handle of the current process, as kernel32 gives it.
		/// </summary>
		public static IntPtr GetCurrentProcess()
		{
			return CurrentProcess;
		}

		/// <summary>
		/// Ends the current process at once with the exit code; other processes are not ended.
		/// </summary>
		public static bool TerminateProcess(IntPtr process, uint exitCode)
		{
			if (process != CurrentProcess)
				return false;
			Environment.Exit((int)exitCode);
			return true;
		}
	
		/// <summary>
		/// A window painted while it is shown has all its client area to update (a WM_PAINT comes
		/// only then); 0 where the paint can't be taken over, so the control paints as usual.
		/// </summary>
		public static int GetUpdateRect(IntPtr hWnd, ref Rectangle rect, int erase)
		{
			Control control = Control.FromHandle(hWnd);
			if (XplatUI == null || control == null || control.ClientSize.IsEmpty)
				return 0;
			rect = control.ClientRectangle;
			return 1;
		}

		/// <summary>
		/// Starts painting the window: validates it, erases its background through WM_ERASEBKGND
		/// with the device context as Windows does, and gives the device context.
		/// </summary>
		public static IntPtr BeginPaint(IntPtr hWnd, ref NativeMethods.PAINTSTRUCT ps)
		{
			object[] args = { Message.Create(hWnd, NativeMethods.WM_PAINT, IntPtr.Zero, IntPtr.Zero), hWnd, true };
			PaintEventArgs e = (PaintEventArgs)XplatUI.GetMethod("PaintEventStart", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
			if (e == null)
				return IntPtr.Zero;
			painting[hWnd] = Tuple.Create(args[0], e);
			ps.hdc = e.Graphics.GetHdc();
			ps.rcPaint = e.ClipRectangle;
			object[] erase = { Message.Create(hWnd, NativeMethods.WM_ERASEBKGND, ps.hdc, IntPtr.Zero) };
			WndProc.Invoke(Control.FromHandle(hWnd), erase);
			ps.fErase = ((Message)erase[0]).Result == IntPtr.Zero;
			return ps.hdc;
		}

		/// <summary>
		/// Ends the painting that BeginPaint started.
		/// </summary>
		public static bool EndPaint(IntPtr hWnd, ref NativeMethods.PAINTSTRUCT ps)
		{
			Tuple<object, PaintEventArgs> paint;
			if (!painting.TryGetValue(hWnd, out paint))
				return false;
			painting.Remove(hWnd);
			paint.Item2.Graphics.ReleaseHdc(ps.hdc);
			XplatUI.GetMethod("PaintEventEnd", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { paint.Item1, hWnd, true, paint.Item2 });
			return true;
		}

		/// <summary>
		/// The range and position of a window's scroll bar, which under Windows Forms is a child
		/// ScrollBar control; false when the window has none.
		/// </summary>
		public static bool GetScrollInfo(IntPtr hWnd, int bar, ref NativeMethods.SCROLLINFO si)
		{
			Control control = Control.FromHandle(hWnd);
			ScrollBar scrollBar = control == null ? null : control.Controls.OfType<ScrollBar>().FirstOrDefault(b =>
				b is VScrollBar == (bar == (int)NativeMethods.ScrollBarTypes.SB_VERT));
			if (scrollBar == null)
				return false;
			si.nMin = scrollBar.Minimum;
			si.nMax = scrollBar.Maximum;
			si.nPage = scrollBar.LargeChange;
			si.nPos = si.nTrackPos = scrollBar.Value;
			return true;
		}

		/// <summary>
		/// The window of the program that has captured the mouse, or IntPtr.Zero.
		/// </summary>
		public static IntPtr GetCapture()
		{
			foreach (Form form in Application.OpenForms)
			{
				Control captured = FindCapture(form);
				if (captured != null)
					return captured.Handle;
			}
			return IntPtr.Zero;
		}

		static Control FindCapture(Control control)
		{
			if (control.Capture)
				return control;
			foreach (Control child in control.Controls)
			{
				Control captured = FindCapture(child);
				if (captured != null)
					return captured;
			}
			return null;
		}

		/// <summary>
		/// The handle of the window's parent control (for a form, its owner); zero at the top.
		/// </summary>
		public static IntPtr GetParent(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			Control parent = control == null ? null : control.Parent ?? (control is Form ? ((Form)control).Owner : null);
			return parent == null ? IntPtr.Zero : parent.Handle;
		}

		/// <summary>
		/// GWL_STYLE (-16) of a window, as far as Windows Forms knows it: WS_SYSMENU (0x80000) for a
		/// form with a control box, WS_CHILD (0x40000000) for a child control; 0 otherwise.
		/// </summary>
		public static int GetWindowLong(IntPtr hWnd, int index)
		{
			Control control = Control.FromHandle(hWnd);
			if (index != -16 || control == null)
				return 0;
			Form form = control as Form;
			if (form != null && !form.TopLevel)
				return 0x40000000;
			return form != null ? (form.ControlBox ? 0x80000 : 0) : 0x40000000;
		}
	}
}
