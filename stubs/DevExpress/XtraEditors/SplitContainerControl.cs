// Stand-in for DevExpress.XtraEditors.SplitContainerControl (DevExpress WinForms), written from the
// program's callers: two panels side by side (Horizontal) or one above the other, with a splitter
// the user drags.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
	public class SplitGroupPanel : Panel
	{
		/// <summary>Smallest width (or height) the splitter leaves the panel.</summary>
		public int MinSize { get; set; }
	}

	public class SplitContainerControl : Control
	{
		const int SplitterWidth = 5;
		readonly SplitGroupPanel panel1 = new SplitGroupPanel();
		readonly SplitGroupPanel panel2 = new SplitGroupPanel();
		bool horizontal = true;
		int position = 100;
		int dragOffset = -1;

		public SplitContainerControl()
		{
			panel1.Cursor = panel2.Cursor = Cursors.Default;
			Controls.Add(panel1);
			Controls.Add(panel2);
			Horizontal = true;
			Size = new Size(400, 300);
		}

		public SplitGroupPanel Panel1 { get { return panel1; } }
		public SplitGroupPanel Panel2 { get { return panel2; } }

		/// <summary>True puts Panel1 left of Panel2; false puts it above.</summary>
		public bool Horizontal
		{
			get { return horizontal; }
			set { horizontal = value; Cursor = value ? Cursors.VSplit : Cursors.HSplit; PerformLayout(); }
		}

		/// <summary>Width (or height) of Panel1.</summary>
		public int SplitterPosition
		{
			get { return position; }
			set
			{
				if (position == value)
					return;
				position = value;
				PerformLayout();
			}
		}

		int Extent { get { return horizontal ? ClientSize.Width : ClientSize.Height; } }

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int extent = Extent;
			int pos = Math.Max(panel1.MinSize, Math.Min(position, extent - SplitterWidth - panel2.MinSize));
			pos = Math.Max(0, pos);
			int rest = Math.Max(0, extent - pos - SplitterWidth);
			if (horizontal)
			{
				panel1.Bounds = new Rectangle(0, 0, pos, ClientSize.Height);
				panel2.Bounds = new Rectangle(pos + SplitterWidth, 0, rest, ClientSize.Height);
			}
			else
			{
				panel1.Bounds = new Rectangle(0, 0, ClientSize.Width, pos);
				panel2.Bounds = new Rectangle(0, pos + SplitterWidth, ClientSize.Width, rest);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
				dragOffset = (horizontal ? e.X : e.Y) - position;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (dragOffset >= 0)
				SplitterPosition = Math.Max(panel1.MinSize, Math.Min((horizontal ? e.X : e.Y) - dragOffset, Extent - SplitterWidth - panel2.MinSize));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			dragOffset = -1;
		}
	}
}
