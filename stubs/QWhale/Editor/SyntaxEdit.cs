// Stand-in for QWhale.Editor (QWhale editor library), written from the program's callers, which
// only import the namespace: a multi-line code editor on the WinForms RichTextBox, with positions as
// (column, line) points, that colours its text through the lexer it is given and keeps its own undo.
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

		/// <summary>
		/// An edit as undo takes it back: at an offset, the text removed and the text inserted, and
		/// the selection before it.
		/// </summary>
		sealed class Step
		{
			public int Offset, SelectionStart, SelectionLength;
			public string Removed, Inserted;
		}

		/// <summary>
		/// The edits undo takes back (the last on top) and those redo makes again; the text as the
		/// last edit left it; the selection an edit under way started from (null: the text it
		/// replaces); whether undo or redo is editing.
		/// </summary>
		readonly Stack<Step> undoSteps = new Stack<Step>(), redoSteps = new Stack<Step>();
		string recorded = string.Empty;
		int[] selection;
		bool restoring;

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
		/// A text set comes without colours and is not undone.
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				coloured = null;
				base.Text = value;
				undoSteps.Clear();
				redoSteps.Clear();
			}
		}

		/// <summary>
		/// Text set in place of the selection edits from it.
		/// </summary>
		public override string SelectedText
		{
			get { return base.SelectedText; }
			set
			{
				selection = new[] { SelectionStart, SelectionLength };
				try
				{
					base.SelectedText = value;
				}
				finally
				{
					selection = null;
				}
			}
		}

		/// <summary>
		/// A key typed edits from the selection it finds.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			const int WM_KEYDOWN = 0x100, WM_CHAR = 0x102;
			if (m.Msg != WM_KEYDOWN && m.Msg != WM_CHAR)
			{
				base.WndProc(ref m);
				return;
			}
			selection = new[] { SelectionStart, SelectionLength };
			try
			{
				base.WndProc(ref m);
			}
			finally
			{
				selection = null;
			}
		}

		/// <summary>
		/// Ctrl+Z and Ctrl+Y undo and redo through the editor's own steps, Ctrl+V and Shift+Insert
		/// paste the clipboard's text (the text box's own would run otherwise).
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			bool control = (keyData & Keys.Control) != 0;
			if (control && key == Keys.Z)
				Undo();
			else if (control && key == Keys.Y)
				Redo();
			else if (control && key == Keys.V || key == Keys.Insert && (keyData & Keys.Shift) != 0)
				Paste();
			else
				return base.ProcessCmdKey(ref msg, keyData);
			return true;
		}

		/// <summary>
		/// Puts the clipboard's text in place of the selection, as it is.
		/// </summary>
		public new void Paste()
		{
			if (!ReadOnly && Clipboard.ContainsText())
				SelectedText = Clipboard.GetText();
		}

		public new bool CanUndo
		{
			get { return !ReadOnly && undoSteps.Count > 0; }
		}

		public new bool CanRedo
		{
			get { return !ReadOnly && redoSteps.Count > 0; }
		}

		/// <summary>
		/// Takes back the last edit: its text, the selection before it and (through the text
		/// change) the colours come back.
		/// </summary>
		public new void Undo()
		{
			if (!CanUndo)
				return;
			Step step = undoSteps.Pop();
			Restore(step.Offset, step.Inserted.Length, step.Removed);
			Select(step.SelectionStart, step.SelectionLength);
			ScrollToCaret();
			redoSteps.Push(step);
		}

		/// <summary>
		/// Makes the last edit taken back again, the caret after its text.
		/// </summary>
		public new void Redo()
		{
			if (!CanRedo)
				return;
			Step step = redoSteps.Pop();
			Restore(step.Offset, step.Removed.Length, step.Inserted);
			Select(step.Offset + step.Inserted.Length, 0);
			ScrollToCaret();
			undoSteps.Push(step);
		}

		void Restore(int offset, int length, string text)
		{
			restoring = true;
			try
			{
				Select(offset, length);
				base.SelectedText = text;
			}
			finally
			{
				restoring = false;
			}
		}

		/// <summary>
		/// Keeps the edit that changed the text as a step (unless undo or redo made it); a character
		/// typed right after the characters typed before on its line joins their step, but for a
		/// space after a word: words typed are taken back one by one. A new edit can no longer be
		/// redone over.
		/// </summary>
		void Record()
		{
			string text = Text;
			int head, tail;
			FindChange(recorded, text, out head, out tail);
			Step step = new Step { Offset = head, Removed = recorded.Substring(head, recorded.Length - tail - head), Inserted = text.Substring(head, text.Length - tail - head) };
			recorded = text;
			if (restoring || step.Removed.Length + step.Inserted.Length == 0)
				return;
			step.SelectionStart = selection == null ? head : selection[0];
			step.SelectionLength = selection == null ? step.Removed.Length : selection[1];
			Step last = redoSteps.Count == 0 && undoSteps.Count > 0 ? undoSteps.Peek() : null;
			if (last != null && step.Removed.Length == 0 && step.Inserted.Length == 1 && step.Inserted != "\n"
				&& last.Inserted.Length > 0 && last.Inserted.IndexOf('\n') < 0 && last.Offset + last.Inserted.Length == head
				&& (!char.IsWhiteSpace(step.Inserted[0]) || char.IsWhiteSpace(last.Inserted[last.Inserted.Length - 1])))
				last.Inserted += step.Inserted;
			else
				undoSteps.Push(step);
			redoSteps.Clear();
		}

		/// <summary>
		/// The changed part of a text: the lengths of its head and tail that the text before had too.
		/// </summary>
		static void FindChange(string before, string after, out int head, out int tail)
		{
			head = 0;
			tail = 0;
			while (head < after.Length && head < before.Length && after[head] == before[head])
				head++;
			while (tail < after.Length - head && tail < before.Length - head && after[after.Length - 1 - tail] == before[before.Length - 1 - tail])
				tail++;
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
			Record();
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
			int head, tail, line = 0, start = 0, removed = 0;
			FindChange(coloured, text, out head, out tail);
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
