/*
 * Paints a tree node that shows one matched source line with the matched span highlighted. All
 * measuring and drawing goes through one shared static StringFormat: left-aligned and vertically
 * centred, with its tab stop reset before each use so measured and painted widths agree. DrawText
 * hands nodes without an IRefactorItem tag, and the root node, to the base painter. Otherwise it
 * takes the first line of the match text, trims it, and shifts the item's span left by the number
 * of stripped leading spaces and tabs before filling the span's bounds.
 */
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Devart.Shell;
using Devart.Shell.Resources;
using Devart.SytaTor.Common;
using System;

namespace Devart.SytaTor
{
  internal sealed class HighlightNodeVC : DefaultNodeVC
  {
    static StringFormat _stringFormat;

    Color _selectionColor;

    static HighlightNodeVC()
    {
      _stringFormat = new StringFormat();
      _stringFormat.Alignment = StringAlignment.Near;
      _stringFormat.LineAlignment = StringAlignment.Center;
    }

    public HighlightNodeVC()
    {
      // Uses the skin's highlight colour when a visual style service is registered, and otherwise
      // the system light control colour.
      IVisualStyleService visualStyles = ServiceManager.TryGetService<IVisualStyleService>();
      if (visualStyles != null)
        _selectionColor = visualStyles.GetColor(SkinColors.HighlightColor);
      else
        _selectionColor = SystemColors.ControlLight;
    }

    public override Size GetCheckSize(TreeControl tc, Node n)
    {
      // A node with no tag and no children gets no check box.
      if (n.Tag == null && n.Nodes.Count == 0)
        return Size.Empty;
      return base.GetCheckSize(tc, n);
    }

    public override Size GetTextSize(TreeControl tc, Node n, Graphics g)
    {
      // Tab width is the width of eight spaces. It is measured as "        ." minus "." because
      // MeasureString drops trailing spaces by default.
      _stringFormat.SetTabStops(0, new float[] { (int)(g.MeasureString("        .", n.NodeFont).Width - g.MeasureString(".", n.NodeFont).Width) });
      SizeF size = g.MeasureString(n.Text, n.NodeFont, int.MaxValue, _stringFormat);
      // The +1 covers width lost when the float is truncated. A height of 1.25 times the font
      // height gives each row padding.
      return new Size((int)size.Width + 1, (int)(n.NodeFont.Height * 1.25));
    }

    public override void DrawText(TreeControl tc, Node n, Graphics g, Rectangle rect, int hotLeft)
    {
      IRefactorItem item = n.Tag as IRefactorItem;
      if (item == null)
      {
        base.DrawText(tc, n, g, rect, hotLeft);
        return;
      }
      else if (this.IsRootNode(tc, n))
      {
        base.DrawText(tc, n, g, rect, hotLeft);
        return;
      }

      string str = PrepareText(item.MatchTextLine);
      int leadSpaceCount = 0;
      while (leadSpaceCount < str.Length && (str[leadSpaceCount] == ' ' || str[leadSpaceCount] == '\t'))
        leadSpaceCount++;

      str = str.Trim();
      // For example, a span starting at column 10 on a line with 4 leading tabs or spaces maps to
      // index 6 in the trimmed string.
      int start = item.Address.TextSpan.Left - leadSpaceCount;
      int length = item.Address.TextSpan.Size.Width;
      Color fore = n.ForeColor;

      SolidBrush brush = new SolidBrush(_selectionColor);
      // For a selected node the whole row is filled with the highlight colour, and the match is
      // then filled with the tree's back colour, so the emphasis inverts.
      if (n.IsSelected)
      {
        g.FillRectangle(brush, rect);
        brush.Color = tc.BackColor;
      }

      _stringFormat.SetTabStops(0, new float[] { (int)(g.MeasureString("        .", n.NodeFont).Width - g.MeasureString(".", n.NodeFont).Width) });
      // The span fill is skipped when it runs past the trimmed text, for example when PrepareText
      // cut the line to 200 characters.
      if (start + length <= str.Length)
      {
        _stringFormat.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(start, length) });
        Region[] rects = g.MeasureCharacterRanges(str, n.NodeFont, rect, _stringFormat);
        RectangleF r = rects[0].GetBounds(g);
        g.FillRectangle(brush, r);
      }

      using (Brush b = new SolidBrush(fore))
        g.DrawString(str, n.NodeFont, b, rect, _stringFormat);

      brush.Dispose();
    }

    /// <summary>
    /// Keeps only the first non-empty line. A line longer than 200 characters becomes its first 196
    /// plus " ...", which is exactly 200. If the split yields no lines, the text is returned
    /// unchanged.
    /// </summary>
    internal static string PrepareText(string text)
    {
      string[] lines = text.Split(
        new string[] { Environment.NewLine, "\n", "\r" },
        StringSplitOptions.RemoveEmptyEntries);
      if (lines != null && lines.Length > 0)
        text = lines[0];
      if (text.Length > 200)
        text = text.Substring(0, 196) + " ...";
      return text;
    }
  }
}
