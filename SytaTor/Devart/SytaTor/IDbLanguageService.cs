using QWhale.Editor.Formatting;

namespace Devart.SytaTor
{
	/// <summary>
	/// The language service of a database provider, as the DML generator asks it for a formatter.
	/// </summary>
	public interface IDbLanguageService
	{
		ICodeFormatter CreateFormatter();

		/// <summary>
		/// A source of the language for an editor's text.
		/// </summary>
		Devart.Shell.LanguageService.ICodeSource CreateSource();

		ISchemaObjectNameConverter NameConverter { get; }
	}
}
