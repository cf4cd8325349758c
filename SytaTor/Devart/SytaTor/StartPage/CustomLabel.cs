/*
 * Draws an optional icon from the shared image service and a single line of text, and can size
 * itself to fit them. Setting Text, Font, ImageId or AutoSize, and every size change, runs
 * UpdateSize, which applies the measured text-plus-icon size only when AutoSize is on. WndProc
 * handles WM_PAINT itself, calling OnPaint with the update rectangle. WM_ERASEBKGND fills
 * BackColor only when no PaintBackground handler is attached; otherwise OnPaint lets that handler
 * draw the background first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Common;
using Devart.SytaTor.Utils;
using Devart.Shell;
using WinUtils = Devart.Shell.Common.Utils.WinUtils;

namespace Devart.SytaTor.StartPage
{
	public class CustomLabel : Control
	{
		private Image image;
		private bool autosize;
		/// <summary>
		/// -1 means no icon; OnPaint draws one only for ids of 0 or more.
		/// </summary>
		private int imageId = -1;

		public CustomLabel() : base()
		{
			AutoSize = true;
			WinUtils.FixFPU();
			Font = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.Pixel);
			TabStop = false;
		}

		public int ImageId
		{
			get
			{
				return imageId;
			}
			set
			{
				imageId = value;
				// The image is cached for sizing, while OnPaint looks it up again by id.
				image = ServiceManager.Images.GetImage(imageId);
				UpdateSize();
			}
		}

		public Image Icon
		{
			get { return image; }
		}

		public override bool AutoSize
		{
			get
			{
				return autosize;
			}
			set
			{
				autosize = value;
				// Turning AutoSize off keeps the current size.
				if (autosize) UpdateSize();
			}
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				UpdateSize();
			}
		}

		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				UpdateSize();
			}
		}

		protected Size CalculateSize()
		{
			// Reading Handle creates the window handle if it does not exist yet.
			Graphics g = Graphics.FromHwnd(Handle);
			Size result = GetTextExt(g);
			g.Dispose();
			if (image != null)
			{
				// The icon adds its width plus a 4 pixel gap, and the height is the larger of the
				// two. Example: text 60x13 with a 16x16 icon gives 80x16.
				result.Width += image.Width + 4;
				if (image.Height > result.Height) result.Height = image.Height;
			}
			return result;
		}

		protected Size GetTextExt(Graphics g)
		{
			SizeF textSize = g.MeasureString(Text, Font, int.MaxValue);
			return new Size((int)textSize.Width, (int)textSize.Height);
		}

		protected virtual Color GetTextColor()
		{
			return ForeColor;
		}

		private void UpdateSize()
		{
			if (autosize)
			{
				Size = CalculateSize();
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// With AutoSize on, any outside resize is replaced at once by the measured size;
			// assigning an unchanged size raises no further event.
			UpdateSize();
		}

		public event PaintEventHandler PaintBackground;

		protected override void OnPaint(PaintEventArgs e)
		{
			if (PaintBackground != null)
			{
				PaintBackground(this, e);
			}

			int left = 0;
			if (imageId >= 0)
			{
				Image image = ServiceManager.Images.GetImage(imageId);
				if (image != null)
				{
					// The icon is placed at the control's left edge, centred vertically in the
					// client area.
					e.Graphics.DrawImage(image, 0, (Height - image.Height) / 2, image.Width, image.Height);
					left = image.Width + 4;
				}
			}

			Size textSize = GetTextExt(e.Graphics);

			using (SolidBrush brush = new SolidBrush(GetTextColor()))
			{
				// Text is drawn after the icon and gap, centred vertically in the control.
				e.Graphics.DrawString(Text, Font, brush, left, (Height - textSize.Height) / 2);
			}
		}

    protected override void WndProc(ref Message m)
    {
      if (m.Msg == NativeMethods.WM_PAINT)
      {
        Rectangle updateRect = Rectangle.Empty;
        // GetUpdateRect returns nonzero only when there is a region to paint; otherwise the
        // message falls through to base handling.
        if (UnsafeNativeMethods.GetUpdateRect(Handle, ref updateRect, 0) != 0)
        {
          NativeMethods.PAINTSTRUCT paintStruct = default(NativeMethods.PAINTSTRUCT);
          IntPtr dc = UnsafeNativeMethods.BeginPaint(Handle, ref paintStruct);
          if (dc != IntPtr.Zero)
          {
            // An empty update rectangle is widened to the whole control.
            if (updateRect.Size == Size.Empty)
            {
              updateRect = new Rectangle(Point.Empty, Size);
            }
            Graphics g = Graphics.FromHdc(dc);
            OnPaint(new PaintEventArgs(g, updateRect));
            g.Dispose();
          }
          UnsafeNativeMethods.EndPaint(Handle, ref paintStruct);
          m.Result = new IntPtr(0);
          return;
        }
      }
      else if (m.Msg == NativeMethods.WM_ERASEBKGND)
      {
        // With a PaintBackground handler attached, erasing is skipped because that handler paints
        // the background inside OnPaint.
        if (PaintBackground == null)
        {
          Graphics g = Graphics.FromHwnd(m.HWnd);
          using (SolidBrush brush = new SolidBrush(BackColor))
          {
            g.FillRectangle(brush, new Rectangle(Point.Empty, Size));
          }
          g.Dispose();
        }
        m.Result = new IntPtr(0);
        return;
      }

      base.WndProc(ref m);
      

    }
	}
}
