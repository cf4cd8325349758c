namespace Devart.Shell
{
	/// <summary>
	/// A marked range of an editor's text (an error's place), with its tool tip.
	/// </summary>
	public interface ITextMarker
	{
		TextMarkerType Type { get; }

		TextSpan Span { get; }

		string ToolTip { get; set; }

		/// <summary>
		/// False once the marker is deleted or its editor closed.
		/// </summary>
		bool IsValid { get; set; }

		void Delete();
	}
}
