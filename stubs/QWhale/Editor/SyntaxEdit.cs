// Stand-in for QWhale.Editor (QWhale editor library), written from the program's callers, which
// only import the namespace: a multi-line code editor on the WinForms RichTextBox, with positions as
// (column, line) points, that colours its text through the lexer it is given.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using QWhale.Syntax;

namespace QWhale.Editor
{
	public class SyntaxEdit : RichTextBox
	{
		/// <summary>
		/// Mono's text box measures a line again each time a part of it is given a colour, which makes
		/// colouring token by token slow: its document's FormatText gives the colour alone, the line
		/// keeping whether it is to be measured (null where the text box has no such document: each run
		/// is selected and coloured).
		/// </summary>
		static readonly FieldInfo documentField = typeof(TextBoxBase).GetField("document", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly Type documentType = typeof(TextBoxBase).Assembly.GetType("System.Windows.Forms.Document");
		static readonly MethodInfo getLine = documentType == null ? null : documentType.GetMethod("GetLine", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly MethodInfo formatText = documentType == null ? null : documentType.GetMethod("FormatText", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly object colorOnly = formatText == null ? null : Enum.Parse(typeof(TextBoxBase).Assembly.GetType("System.Windows.Forms.FormatSpecified"), "Color");
		static readonly FieldInfo recalc = formatText == null ? null : typeof(TextBoxBase).Assembly.GetType("System.Windows.Forms.Line").GetField("recalc", BindingFlags.Instance | BindingFlags.NonPublic);

		ILexer lexer;
		bool colouring;

		/// <summary>
		/// The text as last coloured (null: none of it is), the style each of its characters is shown
		/// in and the state each of its lines ends in.
		/// </summary>
		string coloured;
		short[] shown;
		List<int> states;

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
				coloured = null;
				Colorize();
			}
		}

		/// <summary>
		/// A text set comes without colours.
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				coloured = null;
				base.Text = value;
			}
		}

		/// <summary>
		/// Colours set before the window existed are not kept: the text is coloured again.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			coloured = null;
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
		/// Colours what changed since the text was last coloured (all of it the first time): the lines
		/// from the first changed character on, each read from the state the line before ended in, down
		/// to the first line after the change that starts in the state it started in before; of these,
		/// each run of characters of one style not all shown in its colour gets it. The selection and
		/// the modified state stay as they were.
		/// </summary>
		void Colorize()
		{
			if (lexer == null || colouring || !IsHandleCreated)
				return;
			string text = Text;
			if (coloured == null)
			{
				coloured = string.Empty;
				shown = new short[0];
				states = new List<int> { 0 };
			}
			int head = 0, tail = 0, line = 0, start = 0, removed = 0;
			while (head < text.Length && head < coloured.Length && text[head] == coloured[head])
				head++;
			while (tail < text.Length - head && tail < coloured.Length - head && text[text.Length - 1 - tail] == coloured[coloured.Length - 1 - tail])
				tail++;
			short[] styles = new short[text.Length];
			Array.Copy(shown, styles, head);
			Array.Copy(shown, coloured.Length - tail, styles, text.Length - tail, tail);
			for (int i = head; i < text.Length - tail; i++)
				styles[i] = -1;
			for (int i = head; i < coloured.Length - tail; i++)
				if (coloured[i] == '\n')
					removed++;
			for (int i = head; i < text.Length - tail; i++)
				if (text[i] == '\n')
					removed--;
			for (int i = text.IndexOf('\n'); i >= 0 && i < head; i = text.IndexOf('\n', i + 1))
			{
				line++;
				start = i + 1;
			}
			List<int> ends = states.GetRange(0, line);
			int state = line == 0 ? 0 : states[line - 1];
			object lines = formatText == null ? null : documentField.GetValue(this);
			bool modified = Modified;
			int selectionStart = SelectionStart, selectionLength = SelectionLength, top = -1, bottom = 0;
			colouring = true;
			try
			{
				for (int end; ; start = end + 1, line++)
				{
					if (start > text.Length - tail && state == states[line + removed - 1])
					{
						ends.AddRange(states.GetRange(line + removed, states.Count - line - removed));
						break;
					}
					end = text.IndexOf('\n', start);
					if (end < 0)
						end = text.Length;
					short[] lineStyles = new short[end - start];
					state = lexer.ParseText(state, text.Substring(start, end - start), lineStyles);
					ends.Add(state);
					for (int i = 0; i < lineStyles.Length; i++)
						if (lineStyles[i] < 0 || lineStyles[i] >= lexer.Scheme.Styles.Count)
							lineStyles[i] = 0;
					for (int from = 0, to; from < lineStyles.Length; from = to)
					{
						bool changed = false;
						for (to = from; to < lineStyles.Length && lineStyles[to] == lineStyles[from]; to++)
							changed |= styles[start + to] != lineStyles[to];
						if (!changed)
							continue;
						Paint(lines, line, start, from, to, lineStyles[from]);
						if (top < 0)
							top = start;
						bottom = end;
					}
					Array.Copy(lineStyles, 0, styles, start, lineStyles.Length);
					if (end == text.Length)
						break;
				}
			}
			finally
			{
				Modified = modified;
				colouring = false;
			}
			coloured = text;
			shown = styles;
			states = ends;
			if (top < 0)
				return;
			// Selecting again also points the caret at the text's new runs.
			Select(selectionStart, selectionLength);
			if (lines != null)
			{
				// The lines coloured are drawn again.
				int y = GetPositionFromCharIndex(top).Y;
				Invalidate(new Rectangle(0, y, ClientSize.Width, (bottom < text.Length ? GetPositionFromCharIndex(bottom + 1).Y : ClientSize.Height) - y));
			}
		}

		/// <summary>
		/// Gives the characters from one column of a line to another (the line starting at offset
		/// start) the style's colour.
		/// </summary>
		void Paint(object lines, int line, int start, int from, int to, short style)
		{
			Color color = style > 0 ? lexer.Scheme.Styles[style].ForeColor : ForeColor;
			if (lines == null)
			{
				Select(start + from, to - from);
				SelectionColor = color;
				return;
			}
			object textLine = getLine.Invoke(lines, new object[] { line + 1 });
			object measure = recalc.GetValue(textLine);
			formatText.Invoke(lines, new object[] { textLine, from + 1, textLine, to + 1, null, color, Color.Empty, colorOnly });
			recalc.SetValue(textLine, measure);
		}

		public int LineCount
		{
			get { return GetLineFromCharIndex(int.MaxValue) + 1; }
		}

		public string GetLineText(int line)
		{
			string[] lines = Lines;
			return line < 0 || line >= lines.Length ? string.Empty : lines[line].TrimEnd('\r');
		}

		/// <summary>
		/// The text offset of the (column, line) point, kept inside the text.
		/// </summary>
		public int PointToOffset(Point position)
		{
			int offset = position.Y <= 0 ? 0 : GetFirstCharIndexFromLine(position.Y);
			int length = TextLength;
			return Math.Min((offset < 0 ? length : offset) + Math.Max(position.X, 0), length);
		}

		public Point OffsetToPoint(int offset)
		{
			int line = GetLineFromCharIndex(offset);
			return new Point(offset - GetFirstCharIndexFromLine(line), line);
		}
	}
}
