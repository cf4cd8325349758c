using Devart.SytaTor.LanguageService;

namespace Devart.Shell.LanguageService
{
	/// <summary>
	/// The language side of an editor's text.
	/// </summary>
	public interface ICodeSource
	{
		/// <summary>
		/// Colours the text's lines.
		/// </summary>
		CodeColorizer Colorizer { get; }
	}
}
