// Stand-in for QWhale.Editor (QWhale editor library), written from the program's callers, which
// only import the namespace: a multi-line code editor on the WinForms RichTextBox, with positions as
// (column, line) points, that colours its text through the lexer it is given.
using System;
using System.Drawing;
using System.Windows.Forms;
using QWhale.Syntax;

namespace QWhale.Editor
{
	public class SyntaxEdit : RichTextBox
	{
		/// <summary>Longer texts stay plain: each edit colours the whole text again.</summary>
		const int MaxColouredLength = 100000;

		ILexer lexer;
		bool colouring;

		public SyntaxEdit()
		{
			Multiline = true;
			AcceptsTab = true;
			WordWrap = false;
			DetectUrls = false;
			ScrollBars = RichTextBoxScrollBars.Both;
			Font = new Font(FontFamily.GenericMonospace, 10f);
		}

		/// <summary>
		/// The lexer whose styles colour the text; null leaves it plain.
		/// </summary>
		public ILexer Lexer
		{
			get { return lexer; }
			set
			{
				lexer = value;
				Colorize();
			}
		}

		/// <summary>
		/// Colours set before the window existed are not kept: the text is coloured again.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Colorize();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (colouring)
				return;
			base.OnTextChanged(e);
			Colorize();
		}

		/// <summary>
		/// Gives each run of characters of one style its colour; the selection and the modified
		/// state stay as they were.
		/// </summary>
		void Colorize()
		{
			string text = Text;
			if (lexer == null || colouring || text.Length > MaxColouredLength)
				return;
			colouring = true;
			bool modified = Modified;
			int selectionStart = SelectionStart, selectionLength = SelectionLength;
			try
			{
				Select(0, TextLength);
				SelectionColor = ForeColor;
				int state = 0, offset = 0;
				foreach (string line in text.Split('\n'))
				{
					short[] styles = new short[line.Length];
					state = lexer.ParseText(state, line, styles);
					for (int start = 0, end; start < line.Length; start = end)
					{
						for (end = start + 1; end < line.Length && styles[end] == styles[start]; end++)
						{
						}
						if (styles[start] > 0 && styles[start] < lexer.Scheme.Styles.Count)
						{
							Select(offset + start, end - start);
							SelectionColor = lexer.Scheme.Styles[styles[start]].ForeColor;
						}
					}
					offset += line.Length + 1;
				}
			}
			finally
			{
				Select(selectionStart, selectionLength);
				Modified = modified;
				colouring = false;
			}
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
