// Stand-in for Crownwood.DotNetMagic.Controls.DefaultNodeVC (DotNetMagic WinForms library), written
// from the program's callers: measures and draws a node's check box and text for a TreeControl.
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
	public class DefaultNodeVC
	{
		/// <summary>The check box size; empty when the tree shows no check boxes.</summary>
		public virtual Size GetCheckSize(TreeControl tc, Node n)
		{
			return tc.CheckStates == CheckStates.None ? Size.Empty : new Size(13, 13);
		}

		public virtual Size GetTextSize(TreeControl tc, Node n, Graphics g)
		{
			Size s = TextRenderer.MeasureText(g, n.Text ?? string.Empty, n.NodeFont);
			return new Size(s.Width, s.Height + 2);
		}

		/// <summary>Draws the text in rect; a selected node is drawn highlighted.</summary>
		public virtual void DrawText(TreeControl tc, Node n, Graphics g, Rectangle rect, int hotLeft)
		{
			Color fore = n.ForeColor;
			if (n.IsSelected)
			{
				g.FillRectangle(tc.Focused ? SystemBrushes.Highlight : SystemBrushes.Control, rect);
				if (tc.Focused)
					fore = SystemColors.HighlightText;
			}
			TextRenderer.DrawText(g, n.Text ?? string.Empty, n.NodeFont, rect, fore,
				TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
		}

		public virtual bool IsRootNode(TreeControl tc, Node n)
		{
			return n.Parent == null;
		}
	}
}
