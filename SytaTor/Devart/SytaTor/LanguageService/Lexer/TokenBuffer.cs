using System.Collections.Generic;

namespace Devart.SytaTor.LanguageService.Lexer
{
	/// <summary>
	/// The tokens a lexer read from a line, reused from line to line.
	/// </summary>
	public class TokenBuffer : List<LexerToken>
	{
	}
}
