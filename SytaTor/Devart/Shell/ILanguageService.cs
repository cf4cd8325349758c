using Devart.Shell.LanguageService;

namespace Devart.Shell
{
	/// <summary>
	/// The language service of an editor's language: it makes the sources that colour the
	/// editor's text.
	/// </summary>
	public interface ILanguageService
	{
		/// <summary>
		/// The container the language's parts (lexer, syntax schema, colorizer) are resolved from.
		/// </summary>
		IIocContainer Container { get; }

		ICodeSource CreateSource();
	}
}
