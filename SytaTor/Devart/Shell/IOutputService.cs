namespace Devart.Shell
{
	/// <summary>
	/// The Output window's panes ("General", ...).
	/// </summary>
	[System.Runtime.InteropServices.Guid("1D7E3C2B-4A59-5E86-B0F1-6C2D8E4A9B32")]
	public interface IOutputService
	{
		/// <summary>
		/// Adds a line to the pane; with activate the Output window is shown.
		/// </summary>
		void OutputString(string pane, string text, bool activate);

		/// <summary>
		/// Writes the text of an error (of the Error List) to the pane.
		/// </summary>
		void OutputErrorString(string pane, string text, IError error);

		/// <summary>
		/// Whether the Output window follows the lines added to the pane (it does by default).
		/// </summary>
		void SetScroll(string pane, bool scroll);

		/// <summary>
		/// The Output window.
		/// </summary>
		IToolWindow Window { get; }
	}
}
