using System;
using System.Collections.Generic;
using System.Drawing;
using Devart.Shell.LanguageService;
using QWhale.Editor;

namespace Devart.Shell
{
	/// <summary>
	/// The code editor of the text editor service, on the QWhale editor: positions are (column,
	/// line), 0-based; markers keep an error's span and tool tip.
	/// </summary>
	public class CodeEditor : SyntaxEdit, ICodeEditor, IUndoManager
	{
		readonly MarkerCollection markers;
		ICodeSource source;
		TextChangedEventHandler textChanged;

		public CodeEditor()
		{
			markers = new MarkerCollection(this);
			TextChanged += delegate
			{
				if (textChanged != null)
					textChanged(this, new TextChangedEventArgs());
			};
			Enter += delegate { ((TextEditorService)ServiceManager.TextEditors).ActiveEditor = this; };
			// A disposed editor (of a closed document) is no longer the active one.
			Disposed += delegate
			{
				if (ServiceManager.TextEditors.ActiveEditor == this)
					((TextEditorService)ServiceManager.TextEditors).ActiveEditor = null;
			};
			CommandBarService bars = ServiceManager.CommandBars as CommandBarService;
			if (bars != null)
			{
				// The text box's own menu would be shown in its place.
				ContextMenu = null;
				ContextMenuStrip = bars.CreatePopupMenu("PopupCodeEditor");
			}
		}

		sealed class Marker : ITextMarker
		{
			readonly MarkerCollection owner;

			public Marker(MarkerCollection owner, TextMarkerType type, TextSpan span)
			{
				this.owner = owner;
				Type = type;
				Span = span;
				IsValid = true;
			}

			public TextMarkerType Type { get; private set; }

			public TextSpan Span { get; private set; }

			public string ToolTip { get; set; }

			public bool IsValid { get; set; }

			public void Delete()
			{
				IsValid = false;
				owner.Items.Remove(this);
			}
		}

		sealed class MarkerCollection : ITextMarkerCollection
		{
			readonly CodeEditor editor;
			public readonly List<ITextMarker> Items = new List<ITextMarker>();

			public MarkerCollection(CodeEditor editor)
			{
				this.editor = editor;
			}

			public int Count
			{
				get { return Items.Count; }
			}

			public ITextMarker this[int index]
			{
				get { return Items[index]; }
			}

			public ITextMarker Add(TextMarkerType type, TextSpan span)
			{
				if (span.Top < 0 || span.Top >= editor.LinesCount)
					return null;
				Marker marker = new Marker(this, type, span);
				Items.Add(marker);
				return marker;
			}
		}

		public ICodeSource Source
		{
			get { return source; }
			set
			{
				source = value;
				if (source is LanguageService.Source)
					((LanguageService.Source)source).Editor = this;
				Lexer = source == null ? null : source.Colorizer;
			}
		}

		public bool IsEmpty
		{
			get { return Text.Trim().Length == 0; }
		}

		public int LinesCount
		{
			get { return LineCount; }
		}

		public string GetLine(int line)
		{
			return GetLineText(line);
		}

		public Point CaretPosition
		{
			get { return OffsetToPoint(SelectionStart + SelectionLength); }
			set { Select(PointToOffset(value), 0); }
		}

		public Rectangle Selection
		{
			get
			{
				Point start = OffsetToPoint(SelectionStart), end = OffsetToPoint(SelectionStart + SelectionLength);
				return Rectangle.FromLTRB(start.X, start.Y, end.X, end.Y);
			}
			set
			{
				int start = PointToOffset(value.Location);
				Select(start, PointToOffset(new Point(value.Right, value.Bottom)) - start);
			}
		}

		public Point OffsetToLineColumn(int offset)
		{
			return OffsetToPoint(offset);
		}

		public void ReplaceText(Point start, Point end, string text)
		{
			int from = PointToOffset(start);
			Select(from, PointToOffset(end) - from);
			SelectedText = text;
		}

		public ITextMarkerCollection Markers
		{
			get { return markers; }
		}

		/// <summary>
		/// The editor undoes and redoes its edits itself.
		/// </summary>
		public object UndoManager
		{
			get { return this; }
		}

		public IDocument Document { get; set; }

		/// <summary>
		/// Settings of the full editor (in-place editing, navigation bar) that this one has not.
		/// </summary>
		public void SetProperty(string name, object value)
		{
		}

		public bool IsPropertySupported(string name)
		{
			return false;
		}

		public string GetSpanText(TextSpan span)
		{
			int from = PointToOffset(span.Start);
			return Text.Substring(from, PointToOffset(span.End) - from);
		}

		/// <summary>
		/// A compound action is not kept as one step: undo takes back each of its edits on its own.
		/// </summary>
		public void StartCompoundAction(string name)
		{
		}

		public void FinishCompoundAction()
		{
		}

		event TextChangedEventHandler ITextEditor.TextChanged
		{
			add { textChanged += value; }
			remove { textChanged -= value; }
		}
	}
}
