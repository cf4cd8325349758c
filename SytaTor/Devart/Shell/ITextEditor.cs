using System.Drawing;

namespace Devart.Shell
{
	/// <summary>
	/// An editor of text: lines (0-based), caret and selection as (column, line), markers.
	/// </summary>
	public interface ITextEditor
	{
		string Text { get; set; }

		int TextLength { get; }

		bool IsEmpty { get; }

		int LinesCount { get; }

		string GetLine(int line);

		bool Modified { get; set; }

		bool ReadOnly { get; set; }

		Point CaretPosition { get; set; }

		/// <summary>
		/// The selection from (Left, Top) to (Right, Bottom).
		/// </summary>
		Rectangle Selection { get; set; }

		string SelectedText { get; }

		Point OffsetToLineColumn(int offset);

		/// <summary>
		/// Replaces the text from start to end (column, line) with text.
		/// </summary>
		void ReplaceText(Point start, Point end, string text);

		ITextMarkerCollection Markers { get; }

		object UndoManager { get; }

		/// <summary>
		/// The document the editor shows.
		/// </summary>
		IDocument Document { get; set; }

		void SetProperty(string name, object value);

		event TextChangedEventHandler TextChanged;
	}
}
