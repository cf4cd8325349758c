using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Tells the user to wait: a caption in bold over a description, in a border when DrawBorder
	/// is set; while Active it shows the wait cursor.
	/// </summary>
	public class WaitControl : UserControl
	{
		readonly Label caption = new Label { AutoSize = true, Dock = DockStyle.Top };
		readonly Label description = new Label { AutoSize = true, Dock = DockStyle.Top };
		bool active, drawBorder;

		public WaitControl()
		{
			caption.Font = new Font(Font, FontStyle.Bold);
			Controls.Add(description);
			Controls.Add(caption);
		}

		public string Caption
		{
			get { return caption.Text; }
			set { caption.Text = value; }
		}

		public string Description
		{
			get { return description.Text; }
			set { description.Text = value; }
		}

		public bool Active
		{
			get { return active; }
			set
			{
				active = value;
				UseWaitCursor = value;
			}
		}

		public bool DrawBorder
		{
			get { return drawBorder; }
			set
			{
				drawBorder = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (drawBorder)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}
	}
}
