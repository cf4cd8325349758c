using Devart.Shell.LanguageService;

namespace Devart.Shell
{
	/// <summary>
	/// An editor of code: its text has a language source (colouring, statements).
	/// </summary>
	public interface ICodeEditor : ITextEditor
	{
		ICodeSource Source { get; set; }
	}
}
