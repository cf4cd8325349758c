/*
 * Extends the custom label so that it raises LinkClicked on every mouse button release over the
 * control, checking neither the button nor the release point. LinkColor defaults to a blue
 * assigned in the constructor, while the focused and pressed colors keep Color.Empty until set.
 */
using System;
using DevExpress.XtraTab;
using Color = System.Drawing.Color;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// Displays icon, text and raises LinkClicked on mouse up
	/// </summary>
	public class CustomLinkLabel : CustomLabel
	{
		private Color linkColor;
		private Color focusedLinkColor;
		private Color pressedLinkColor;

		public CustomLinkLabel() : base()
		{
			LinkColor = Color.FromArgb(82, 127, 189);
		}

		public Color LinkColor
		{
			get { return linkColor; }
			set { linkColor = value; }
		}

		public Color FocusedLinkColor
		{
			get { return focusedLinkColor; }
			set { focusedLinkColor = value; }
		}

		public Color PressedLinkColor
		{
			get { return pressedLinkColor; }
			set { pressedLinkColor = value; }
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}

	  protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// Raised after base handling, with empty event arguments.
			if (LinkClicked != null)
				LinkClicked(this, EventArgs.Empty);
		}
		public event EventHandler LinkClicked;
	}
}
