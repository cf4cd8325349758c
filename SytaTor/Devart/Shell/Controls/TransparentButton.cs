/*
 * A Windows Forms control that paints itself over its parent's background. Mouse enter and leave
 * toggle a hover flag that adds a dark border while enabled. Setting Kind, Image or ImageLocation,
 * or changing Enabled, invalidates the control so the next paint reflects it. Painting draws Image
 * when one is set; otherwise it draws a glyph for Kind, scaled to the control's size and coloured
 * from ForeColor, or gray text when disabled.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A flat button without a background of its own that draws the glyph of its Kind (close, left
	/// or right arrow) or its Image at ImageLocation; the glyph is greyed when disabled.
	/// </summary>
	public class TransparentButton : Control
	{
		ButtonPredefines kind = ButtonPredefines.Glyph;
		ImageLocation imageLocation;
		Image image;
		bool hot;

		public TransparentButton()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			// Not selectable, so clicking it never takes keyboard focus.
			SetStyle(ControlStyles.Selectable, false);
			BackColor = Color.Transparent;
			Cursor = Cursors.Hand;
		}

		public ButtonPredefines Kind
		{
			get { return kind; }
			set { kind = value; Invalidate(); }
		}

		public ImageLocation ImageLocation
		{
			get { return imageLocation; }
			set { imageLocation = value; Invalidate(); }
		}

		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		protected override void OnMouseEnter(System.EventArgs e)
		{
			base.OnMouseEnter(e);
			hot = true;
			Invalidate();
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);
			hot = false;
			Invalidate();
		}

		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = ClientRectangle;
			if (hot && Enabled)
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
			if (image != null)
			{
				// Only MiddleCenter and MiddleRight move the image horizontally; any other
				// location draws at the left edge. The image is always centred vertically. For
				// example, a 16x16 image in a 40x20 button at MiddleRight lands at (24, 2).
				int x = imageLocation == ImageLocation.MiddleCenter ? (r.Width - image.Width) / 2
					: imageLocation == ImageLocation.MiddleRight ? r.Width - image.Width : 0;
				if (Enabled)
					e.Graphics.DrawImage(image, x, (r.Height - image.Height) / 2, image.Width, image.Height);
				else
					ControlPaint.DrawImageDisabled(e.Graphics, image, x, (r.Height - image.Height) / 2, Color.Transparent);
				// An image replaces the glyph entirely.
				return;
			}
			Color color = Enabled ? ForeColor : SystemColors.GrayText;
			// s is a quarter of the shorter side, at least 2. For example, a 20x16 button gives cx
			// 10, cy 8 and s 4.
			int cx = r.Width / 2, cy = r.Height / 2, s = System.Math.Max(2, System.Math.Min(r.Width, r.Height) / 4);
			using (Pen pen = new Pen(color, 2))
			using (Brush brush = new SolidBrush(color))
			{
				// Any other kind, including the default Glyph with no Image, paints only the hover
				// border.
				switch (kind)
				{
					// The cross is the two diagonals of a square of side 2s around the centre.
					case ButtonPredefines.Close:
						e.Graphics.DrawLine(pen, cx - s, cy - s, cx + s, cy + s);
						e.Graphics.DrawLine(pen, cx - s, cy + s, cx + s, cy - s);
						break;
					// A left-pointing triangle with its upright side at cx + s/2 and its tip at cx
					// - s/2 - 1. The right-pointing case below mirrors it.
					case ButtonPredefines.DropDownLeftBottom:
						e.Graphics.FillPolygon(brush, new[] { new Point(cx + s / 2, cy - s), new Point(cx + s / 2, cy + s), new Point(cx - s / 2 - 1, cy) });
						break;
					case ButtonPredefines.DropDownRightBottom:
						e.Graphics.FillPolygon(brush, new[] { new Point(cx - s / 2, cy - s), new Point(cx - s / 2, cy + s), new Point(cx + s / 2 + 1, cy) });
						break;
				}
			}
		}
	}
}
