// Stand-in for QWhale.Editor (QWhale editor library), written from the program's callers, which
// only import the namespace: a multi-line code editor on the WinForms TextBox, with positions as
// (column, line) points.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QWhale.Editor
{
	public class SyntaxEdit : TextBox
	{
		public SyntaxEdit()
		{
			Multiline = true;
			AcceptsTab = true;
			AcceptsReturn = true;
			WordWrap = false;
			ScrollBars = ScrollBars.Both;
			Font = new Font(FontFamily.GenericMonospace, 10f);
		}

		public int LineCount
		{
			get { return Text.Split('\n').Length; }
		}

		public string GetLineText(int line)
		{
			string[] lines = Text.Split('\n');
			return line < 0 || line >= lines.Length ? string.Empty : lines[line].TrimEnd('\r');
		}

		/// <summary>
		/// The text offset of the (column, line) point, kept inside the text.
		/// </summary>
		public int PointToOffset(Point position)
		{
			string text = Text;
			int offset = 0;
			for (int line = 0; line < position.Y && offset < text.Length; line++)
			{
				int next = text.IndexOf('\n', offset);
				offset = next < 0 ? text.Length : next + 1;
			}
			return Math.Min(offset + Math.Max(position.X, 0), text.Length);
		}

		public Point OffsetToPoint(int offset)
		{
			string text = Text;
			int line = 0, lineStart = 0;
			for (int i = 0; i < offset && i < text.Length; i++)
				if (text[i] == '\n')
				{
					line++;
					lineStart = i + 1;
				}
			return new Point(offset - lineStart, line);
		}
	}
}
