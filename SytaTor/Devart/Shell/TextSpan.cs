using System.Drawing;

namespace Devart.Shell
{
	/// <summary>
	/// A range of text from (Left, Top) to (Right, Bottom): columns and lines.
	/// </summary>
	public struct TextSpan
	{
		public static readonly TextSpan Empty = new TextSpan();

		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public TextSpan(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		/// <summary>
		/// A span of no text (it starts where it ends).
		/// </summary>
		public TextSpan(Point start, Point end)
			: this(start.X, start.Y, end.X, end.Y)
		{
		}

		public Point Start
		{
			get { return new Point(Left, Top); }
		}

		public Point End
		{
			get { return new Point(Right, Bottom); }
		}

		public bool IsEmpty
		{
			get { return Left == Right && Top == Bottom; }
		}

		/// <summary>
		/// Columns (Width) and lines (Height) the span covers past its start.
		/// </summary>
		public Size Size
		{
			get { return new Size(Right - Left, Bottom - Top); }
		}

		public TextSpan Move(int columns, int lines)
		{
			return new TextSpan(Left + columns, Top + lines, Right + columns, Bottom + lines);
		}

		public Rectangle ToRect()
		{
			return Rectangle.FromLTRB(Left, Top, Right, Bottom);
		}
	}
}
