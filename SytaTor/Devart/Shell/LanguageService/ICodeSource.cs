using System;
using System.Drawing;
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

		/// <summary>
		/// The lexer of the language (an ISqlLexer for SQL).
		/// </summary>
		object Lexer { get; }

		/// <summary>
		/// The document whose text this is.
		/// </summary>
		IDocument Document { get; set; }

		/// <summary>
		/// The moniker of the text the source reads.
		/// </summary>
		string Moniker { get; set; }

		/// <summary>
		/// The language of the text at the position.
		/// </summary>
		Guid GetLanguageId(Point position);

		/// <summary>
		/// The text was read again.
		/// </summary>
		event EventHandler Parsed;
	}
}
