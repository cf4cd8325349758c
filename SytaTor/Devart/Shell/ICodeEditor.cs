using Devart.Shell.LanguageService;

namespace Devart.Shell
{
	/// <summary>
	/// An editor of code: its text has a language source (colouring, statements).
	/// </summary>
	public interface ICodeEditor : ITextEditor
	{
		ICodeSource Source { get; set; }

		/// <summary>
		/// The text of the span.
		/// </summary>
		string GetSpanText(TextSpan span);

		/// <summary>
		/// Whether SetProperty acts on the setting of the name.
		/// </summary>
		bool IsPropertySupported(string name);

		/// <summary>
		/// Begins and ends edits made as one action.
		/// </summary>
		void StartCompoundAction(string name);

		void FinishCompoundAction();

		event System.Windows.Forms.KeyEventHandler KeyDown;
	}
}
