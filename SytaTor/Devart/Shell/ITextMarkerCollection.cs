namespace Devart.Shell
{
	/// <summary>
	/// The markers of an editor's text.
	/// </summary>
	public interface ITextMarkerCollection
	{
		int Count { get; }

		ITextMarker this[int index] { get; }

		/// <summary>
		/// Marks the span (0-based columns and lines); null when the span is outside the text.
		/// </summary>
		ITextMarker Add(TextMarkerType type, TextSpan span);
	}
}
